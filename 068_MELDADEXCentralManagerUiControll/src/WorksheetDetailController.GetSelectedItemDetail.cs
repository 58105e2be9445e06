/*
 * Adds one item chosen in a popup to the worksheet detail grid, which the view holds as a DataSet,
 * and shapes the new rows by the kind of worksheet. AddNewItem first checks the id and, for most
 * kinds, rejects an item already in the first table. It then loads the item, choosing a lookup by
 * id alone or a store-specific one by kind, and for the Item kind also loads the item's supplier
 * list. It fills either one new row or one row per supplier, sets the store-availability column,
 * appends the rows to the first table and asks the view to refresh. Callers read the returned
 * string: empty on success, otherwise a message or "0".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers.Helper;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.UiControllers
{
	/// <summary>
	/// WorksheetDetailController class
	/// </summary>
	public partial class WorksheetDetailController
	{

		/// <summary>
		/// Gets the selected supplier item detail.
		/// </summary>
		/// <param name="itemId">The selected item identifier.</param>
		/// <returns>returns the error message of the validation, otherwise an empty string</returns>
		public async Task<string> AddNewItem(int itemId, int quantityOrderded = 1)
		{
			// The view's DataSet is edited in place; every read and addition below uses its first
			// table.
			var worksheetDetailSource = _view.Contents;
			// viewFilter is what ItemAddKind returns for the popup context's DataSource, and every
			// later branch keys off it.
			var viewFilter = ItemAddKind(((PopUpDetailContext)_context).DataSource);
			// The id and duplicate checks run only when the view has contents.
			if (worksheetDetailSource != null)
			{
				if (itemId == 0)
				{
					// An id of 0 is rejected before any query is made.
					return CentralResource.MSG_INVALID_ITEM;
				}
				else if (viewFilter != DataSourceKind.BaseItemForSale && worksheetDetailSource.Tables[0].AsEnumerable().Any(row => itemId == (int)row["ItemID"]))
				{
					// Reached when the ItemID already appears in a row; BaseItemForSale worksheets
					// skip this check, so the same item can be added as several lines.
					return CentralResource.MSG_ITEM_ALREADY_EXISTS;
				}
			}

			// itemModel is dynamic, so member reads below such as itemModel.Price are bound at run
			// time and a missing member fails only when it is read.
			dynamic itemModel = null;
			IEnumerable<WorkSheet_SupplierList> supplierList = null;
			List<WorkSheet_SupplierList> supplierSelectList = null;
			// Collects one row per supplier for the Item kind; its count also feeds the ID
			// numbering in that loop.
			var newRowWithSupplierList = new List<DataRow>();
			DataRow newRow = null;
			switch (viewFilter)
			{
				case DataSourceKind.ItemForSale:
				case DataSourceKind.BlockSales:
					// ItemForSale and BlockSales always use the lookup by id alone.
					itemModel = await _itemQueries.GetItemByIdAsync(itemId);
					break;
				default:
					// TaxExempt, R03Addition and a central-server transfer spanning several stores
					// load the item without a store; every other kind here uses the store-specific
					// lookup for the first entry of _stores.
					if (viewFilter == DataSourceKind.TaxExempt || viewFilter == DataSourceKind.R03Addition || (viewFilter == DataSourceKind.InventoryTransferInternalOrderCentralServer && IsMultipleStoreInOneWorksheet))
					{
						itemModel = await _itemQueries.GetItemByIdAsync(itemId);
					}
					else
					{
						itemModel = await _itemQueries.GetItemDynamicDataByItemIDAndStoreIdAsync(itemId, _stores[0].StoreID);
					}
					break;
			}
			if (itemModel == null)
			{
				// A missing item returns "0" rather than a message, and nothing is added to the
				// table.
				return "0";
			}
			switch (viewFilter)
			{
				case DataSourceKind.Item:
					// Only the Item kind needs supplier rows; a null or empty list stops the add
					// with a fixed message before any row is built.
					supplierList = await _itemQueries.GetItemSupplierListByItemIdsAsync(itemId);
					supplierSelectList = (List<WorkSheet_SupplierList>)supplierList;
					if (supplierSelectList == null || !supplierSelectList.Any())
					{
						return "Unable to add this item to the worksheet.";
					}
					break;
				default:
					break;
			}
			// A blank row with the table's schema, filled below by kind; the Item kind builds
			// separate rows per supplier instead.
			newRow = worksheetDetailSource.Tables[0].NewRow();
			switch (viewFilter)
			{
				case DataSourceKind.Item:
					// Each supplier entry becomes its own row, carrying the supplier's values in
					// both the Current* columns and the SL_* columns.
					foreach (var item in supplierSelectList)
					{
						var copyRow = worksheetDetailSource.Tables[0].NewRow();
						// A temporary negative ID is derived from the current row count plus the
						// copies built so far. For example, 4 existing rows give -5, then -6.
						copyRow["ID"] = (worksheetDetailSource.Tables[0].Rows.Count + newRowWithSupplierList.Count + 1) * -1;
						copyRow["ItemID"] = item.ItemID;
						copyRow["ItemLookupCode"] = item.ItemLookupCode;
						copyRow["SupplierName"] = item.SupplierName;
						copyRow["Description"] = item.Description;
						copyRow["worksheetID"] = _worksheet.ID;
						copyRow["SupplierListID"] = item.SupplierListID;

						copyRow["CurrentMinimumOrder"] = item.CurrentMinimumOrder;
						copyRow["CurrentCost"] = item.CurrentCost;
						copyRow["CurrentReorderNumber"] = item.CurrentReorderNumber;
						copyRow["CurrentMasterPackQuantity"] = item.CurrentMasterPackQuantity;;
						copyRow["CurrentTaxRate"] = item.CurrentTaxRate;
						copyRow["SL_MinimumOrder"] = item.CurrentMinimumOrder;
						copyRow["SL_Cost"] = item.CurrentCost;
						copyRow["SL_ReorderNumber"] = item.CurrentReorderNumber;
						copyRow["SL_MasterPackQuantity"] = item.CurrentMasterPackQuantity;;
                        int taxId = item.CurrentTaxRate;
                        // The tax rate id is looked up in ItemTaxes to show its name; an id with
                        // no match gives an empty description.
                        var taxDetails = ItemTaxes.FirstOrDefault(t => t.Id == taxId);
						copyRow["SL_TaxRate"] = taxId;
                        copyRow["TaxDescription"] = taxDetails != null ? taxDetails.Name : "";
						newRowWithSupplierList.Add(copyRow);
					}
					break;
				case DataSourceKind.ItemPricing:
				case DataSourceKind.ItemPricingWithCosts:
				case DataSourceKind.Allocation:
				case DataSourceKind.RestockAllocation:
					// Temporary negative ID from the row count, e.g. 7 existing rows give -8; each
					// single-row kind below uses the same formula.
					newRow["ID"] = (worksheetDetailSource.Tables[0].Rows.Count + 1) * -1;
					newRow["ItemID"] = itemModel.ID;
					newRow["ItemLookupCode"] = itemModel.ItemLookupCode;
					newRow["Description"] = itemModel.Description;
					newRow["Price"] = itemModel.Price;
					newRow["Cost"] = itemModel.Cost;
					newRow["TaxID"] = itemModel.TaxID;
					newRow["ProfitMargin"] = _itemTaxProfitMarginCalc.GetProfitMarginAsync(itemModel.TaxID, itemModel.Price, itemModel.Cost);
					newRow["PriceLevelA"] = itemModel.PriceA;
					newRow["PriceLevelB"] = itemModel.PriceB;
					newRow["PriceLevelC"] = itemModel.PriceC;
					newRow["MSRP"] = itemModel.MSRP;
					newRow["SalePrice"] = itemModel.SalePrice;
					// Sale dates are written only when present, so the columns otherwise keep
					// their default.
					if (itemModel.SaleStartDate != null) newRow["SaleStartDate"] = itemModel.SaleStartDate;
					if (itemModel.SaleEndDate != null) newRow["SaleEndDate"] = itemModel.SaleEndDate;
					newRow["LowerBound"] = itemModel.PriceLowerBound;
					newRow["UpperBound"] = itemModel.PriceUpperBound;
					newRow["BuydownPrice"] = itemModel.BuydownPrice;
					newRow["BuydownQuantity"] = itemModel.BuydownQuantity;
					newRow["WorksheetID"] = _worksheet.ID;
					break;
				case DataSourceKind.ItemForSale:
					newRow["ID"] = (worksheetDetailSource.Tables[0].Rows.Count + 1) * -1;
					newRow["ItemID"] = itemModel.ID;
					newRow["ItemLookupCode"] = itemModel.ItemLookupCode;
					newRow["Description"] = itemModel.Description;
					newRow["Price"] = itemModel.Price;
					newRow["Cost"] = itemModel.Cost;
					newRow["PriceLevelA"] = itemModel.PriceA;
					newRow["PriceLevelB"] = itemModel.PriceB;
					newRow["PriceLevelC"] = itemModel.PriceC;
					newRow["MSRP"] = itemModel.MSRP;
					newRow["SalePrice"] = itemModel.SalePrice;
					if (itemModel.SaleStartDate != null) newRow["SaleStartDate"] = itemModel.SaleStartDate;
					if (itemModel.SaleEndDate != null) newRow["SaleEndDate"] = itemModel.SaleEndDate;
					newRow["LowerBound"] = itemModel.PriceLowerBound;
					newRow["UpperBound"] = itemModel.PriceUpperBound;
					newRow["BuydownPrice"] = itemModel.BuydownPrice;
					newRow["BuydownQuantity"] = itemModel.BuydownQuantity;
					newRow["WorksheetID"] = _worksheet.ID;
					break;
				case DataSourceKind.InventoryTransferInternalOrderRetailLocation:
					newRow["ID"] = (worksheetDetailSource.Tables[0].Rows.Count + 1) * -1;
					newRow["ItemID"] = itemModel.ID;
					newRow["ItemLookupCode"] = itemModel.ItemLookupCode;
					newRow["Description"] = itemModel.Description;
					newRow["TaxID"] = itemModel.TaxID;
					newRow["WorksheetID"] = _worksheet.ID;
					break;
				case DataSourceKind.InventoryTransferInternalOrderCentralServer:
					newRow["ID"] = (worksheetDetailSource.Tables[0].Rows.Count + 1) * -1;
					newRow["ItemID"] = itemModel.ID;
					newRow["ItemLookupCode"] = itemModel.ItemLookupCode;
					newRow["Description"] = itemModel.Description;
					newRow["ReorderPoint"] = itemModel.ReorderPoint;
					newRow["RestockLevel"] = itemModel.RestockLevel;
					newRow["WorksheetID"] = _worksheet.ID;
					// Set here but replaced by the availability lookup after the switch, since
					// this kind is not excluded there.
					newRow[_colKeyStoreAvailability] = true;
					if (!IsMultipleStoreInOneWorksheet)
					{
						// Old values are kept only for a single-store worksheet, where the
						// store-specific lookup supplied them.
						newRow["OldReorderPoint"] = itemModel.ReorderPoint;
						newRow["OldRestockLevel"] = itemModel.RestockLevel;
					}
					break;
				case DataSourceKind.ItemList:
					newRow["ID"] = (worksheetDetailSource.Tables[0].Rows.Count + 1) * -1;
					newRow["ItemID"] = itemModel.ID;
					newRow["worksheetID"] = _worksheet.ID;
					newRow["ItemLookupCode"] = itemModel.ItemLookupCode;
					newRow["Description"] = itemModel.Description;
					break;
				case DataSourceKind.R03Addition:
					newRow["ID"] = (worksheetDetailSource.Tables[0].Rows.Count + 1) * -1;
					newRow["ItemID"] = itemModel.ID;
					newRow["ItemLookupCode"] = itemModel.ItemLookupCode;
					newRow["Description"] = itemModel.Description;
					newRow["OldPrice"] = itemModel.Price;
					newRow["Price"] = itemModel.Price;
					newRow["Cost"] = itemModel.Cost;
					newRow["MSRP"] = itemModel.MSRP;
					newRow["WorksheetID"] = _worksheet.ID;
					break;
				case DataSourceKind.BaseItemForSale:
					// Cost comes from the supplier on POHeaderModel; a supplier cost of zero falls
					// back to the item's own cost, e.g. supplier 0 and item 3.20 use 3.20.
					SupplierListWithItemCostModel suppItem = await _poPlannerQueries.GetSupplierCost(POHeaderModel.SupplierID, itemModel.ID);
					var decimalCost = suppItem.Cost == decimal.Zero ? suppItem.ItemCost : suppItem.Cost;

					newRow["ID"] = (worksheetDetailSource.Tables[0].Rows.Count + 1) * -1;
					newRow["ItemID"] = itemModel.ID;
					newRow["OrderNumber"] = suppItem.ReorderNumber;
					newRow["ItemLookupCode"] = itemModel.ItemLookupCode;
					newRow["ItemDescription"] = itemModel.Description;
					newRow["Quantity"] = quantityOrderded;
					// Price and Extended both use the cost converted with CurrentCurrency;
					// Extended multiplies it by the quantity, e.g. 2.50 and 4 give 10.00.
					newRow["Price"] = GlobalUtils.ExchangeCostFCtoLC(CurrentCurrency, decimalCost);
					newRow["Extended"] = GlobalUtils.ExchangeCostFCtoLC(CurrentCurrency, decimalCost) * (decimal)quantityOrderded;
					newRow["TaxPercent"] = suppItem.TaxPercent;
					newRow["TaxRate"] = suppItem.TaxRate;
					newRow["WorksheetID"] = _worksheet.ID;
					var supplierTaxDetails = ItemTaxes.FirstOrDefault(t => t.Id == suppItem.TaxRate);
					newRow["TaxDescription"] = supplierTaxDetails != null ? supplierTaxDetails.Name : "";
					break;
				case DataSourceKind.InventoryTransferInternalOrderCustomerFulfilment:
					var transferItem = new ItemModel
					{
						ID = itemModel.ID,
						ItemLookupCode = itemModel.ItemLookupCode,
						Description = itemModel.Description,
						Cost = itemModel.Cost
					};
					// The source store is the first store whose Originator is non-zero and the
					// destination the first with Originator zero; a missing store becomes id 0.
					// Only the first returned item is used.
					var itemWithGivenQty = (await _inventoryTransferQueries
						.GetItemsWithGivenFixedQtyAsync(new ItemModel[] { transferItem }, _stores.FirstOrDefault(s => s.Originator != 0)?.StoreID ?? 0
						, new int[] { _stores.FirstOrDefault(s => s.Originator == 0)?.StoreID ?? 0 }
						, quantityOrderded)).FirstOrDefault();

					newRow["ID"] = (worksheetDetailSource.Tables[0].Rows.Count + 1) * -1;
					newRow["ItemID"] = itemModel.ID;
					// When no item comes back, price, quantities, availability and Extended all
					// fall to zero.
					newRow["Price"] = itemWithGivenQty?.Price ?? 0m;
					newRow["ItemLookupCode"] = itemModel.ItemLookupCode;
					newRow["ItemDescription"] = itemModel.Description;
					newRow["worksheetID"] = _worksheet.ID;
					newRow["QuantityAtSource"] = itemWithGivenQty?.QuantityAtSource ?? 0d;
					newRow["QuantityAtDestination"] = itemWithGivenQty?.QuantityAtDestination ?? 0d;
					newRow["Quantity"] = itemWithGivenQty?.Quantity ?? 0d;
					// The booleans are stored as 1 or 0.
					newRow[_colKeyStoreAvailability] = Convert.ToInt32(itemWithGivenQty?.StoreAvailability ?? false);
					newRow["SourceStoreAvailability"] = Convert.ToInt32(itemWithGivenQty?.SourceStoreAvailability ?? false);
					newRow["Extended"] = (itemWithGivenQty?.Price ?? 0m) * (decimal)quantityOrderded;
					break;
				case DataSourceKind.TaxExempt:
					newRow["ID"] = (worksheetDetailSource.Tables[0].Rows.Count + 1) * -1;
					newRow["ItemID"] = itemModel.ID;
					newRow["ItemLookupCode"] = itemModel.ItemLookupCode;
					newRow["Description"] = itemModel.Description;
					newRow["QuantityDiscountID"] = itemModel.QuantityDiscountID;
					// The new discount starts at 0 while the current one stays in
					// QuantityDiscountID.
					newRow["NewQuantityDiscountID"] = 0;
					newRow["WorksheetID"] = _worksheet.ID;
					break;
				case DataSourceKind.BlockSales:
					newRow["ID"] = (worksheetDetailSource.Tables[0].Rows.Count + 1) * -1;
					newRow["ItemID"] = itemModel.ID;
					newRow["ItemLookupCode"] = itemModel.ItemLookupCode;
					newRow["Description"] = itemModel.Description;
					newRow["BlockSalesType"] = itemModel.BlockSalesType;
					newRow["BlockSalesReason"] = itemModel.BlockSalesReason;
					newRow["BlockSalesScheduleID"] = itemModel.BlockSalesScheduleID;
					// Block dates, like sale dates, are set only when present.
					if(itemModel.BlockSalesBeforeDate != null) newRow["BlockSalesBeforeDate"] = itemModel.BlockSalesBeforeDate;
					if(itemModel.BlockSalesAfterDate != null) newRow["BlockSalesAfterDate"] = itemModel.BlockSalesAfterDate;
					newRow["WorksheetID"] = _worksheet.ID;
					break;
				default:
					break;
			}
			if (newRow != null)
			{
				if (viewFilter != DataSourceKind.InventoryTransferInternalOrderCustomerFulfilment && viewFilter != DataSourceKind.Item)
				{
					// Availability is asked for this single ItemID; any store in the result marks
					// the row 1, none marks it 0. Customer fulfilment keeps the flags from the
					// transfer query, and Item rows are handled per supplier below.
					var availableIn = await GetAvailabilityOfItem(new int[] { Convert.ToInt32(newRow["ItemID"]) });
					newRow[_colKeyStoreAvailability] = availableIn.Count() > 0 ? 1 : 0;
				}
				if (viewFilter == DataSourceKind.Item)
				{
					foreach (var supplierRow in newRowWithSupplierList)
					{
						// Each supplier row gets its own availability check and is appended to the
						// table in list order.
						var supplierRowAvailableIn = await GetAvailabilityOfItem(new int[] { Convert.ToInt32(supplierRow["ItemID"]) });
						supplierRow[_colKeyStoreAvailability] = supplierRowAvailableIn.Count() > 0 ? 1 : 0;
						worksheetDetailSource.Tables[0].Rows.Add(supplierRow);
					}
				}
				else
				{
					worksheetDetailSource.Tables[0].Rows.Add(newRow);
				}
				// The view is refreshed once, after all rows for this add are in the table.
				await _view.RefreshAfterAddNewRowAsync();
			}
			// An empty string signals success to the caller.
			return "";
		}

	}
}
