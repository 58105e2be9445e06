/*
 * Fills a worksheet detail view with data and copies header fields between the worksheet record
 * and the view. LoadContentsAsync picks a query based on the context's data source kind, projects
 * each row into an anonymous shape and converts it to a DataSet for _view.Contents. The
 * ContentsLoaded flag turns later calls into no-ops. HistoryAsync fills _view.History, and
 * SetViewFromData and SetDataFromView copy fields in opposite directions. AddNewSupplier appends a
 * locally numbered row to the first table of the loaded contents. ExecuteInTransactionAsync runs a
 * callback inside a transaction context, recording and logging any exception before rethrowing it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;
using MELDADEX.Central.Models.Security;

namespace MELDADEX.Central.Manager.UiControllers
{
	public partial class WorksheetDetailController
	{
		public async Task LoadContentsAsync()
		{
			// The flag is set only at the end of the method, so a query that throws leaves it
			// false and a later call tries again.
			if (ContentsLoaded) return;

			// Each case replaces _view.Contents with a DataSet whose column names are the
			// anonymous type's property names. A kind not listed here leaves Contents unchanged
			// but is still marked as loaded.
			switch (_context.DataSource)
			{
				case DataSourceKind.ItemPricing:
				// Both pricing kinds share one query and one column set, which includes TaxID.
				case DataSourceKind.ItemPricingWithCosts: {
					_view.Contents = (await _queries.GetWorksheetUpdateItemPricesViewByWorksheetIdAsync(_worksheet.ID))
						.Select(i => new
						{
							ID = i.ID,
							ItemID = i.ItemID,
							ItemLookupCode = i.ItemLookupCode,
							Description = i.Description,
							Price = i.Price,
							Cost = i.Cost,
							ProfitMargin = i.ProfitMargin,
							PriceLevelA = i.PriceLevelA,
							PriceLevelB = i.PriceLevelB,
							PriceLevelC = i.PriceLevelC,
							MSRP = i.MSRP,
							SalePrice = i.SalePrice,
							SalesStartDate = i.SaleStartDate,
							SaleEndDate = i.SaleEndDate,
							LowerBound = i.LowerBound,
							UpperBound = i.UpperBound,
							BuydownPrice = i.BuydownPrice,
							BuydownQuantity = i.BuydownQuantity,
							WorksheetID = i.WorksheetID,
							StoreAvailability = i.StoreAvailability,
							TaxID = i.TaxID
						})
						.ToDataSet();

					break;
				}
				// Same columns as the ItemPricing case except TaxID. The column is named
				// SalesStartDate while its source is SaleStartDate, so bindings must use the
				// projected name.
				case DataSourceKind.ItemPricing351: {
					_view.Contents = (await _queries.GetWorksheet351UpdateItemPricesRegularViewByWorksheetIdAsync(_worksheet.ID))
						.Select(i => new
						{
							ID = i.ID,
							ItemID = i.ItemID,
							ItemLookupCode = i.ItemLookupCode,
							Description = i.Description,
							Price = i.Price,
							Cost = i.Cost,
							ProfitMargin = i.ProfitMargin,
							PriceLevelA = i.PriceLevelA,
							PriceLevelB = i.PriceLevelB,
							PriceLevelC = i.PriceLevelC,
							MSRP = i.MSRP,
							SalePrice = i.SalePrice,
							SalesStartDate = i.SaleStartDate,
							SaleEndDate = i.SaleEndDate,
							LowerBound = i.LowerBound,
							UpperBound = i.UpperBound,
							BuydownPrice = i.BuydownPrice,
							BuydownQuantity = i.BuydownQuantity,
							WorksheetID = i.WorksheetID,
							StoreAvailability = i.StoreAvailability
						})
						.ToDataSet();

					break;
				}
				// OldPrice sits beside Price, so the grid shows the prior and the new price as
				// separate columns.
				case DataSourceKind.ItemPricingRegular: {
					_view.Contents = (await _queries.GetWorksheetUpdateItemPricesRegularAsync(_worksheet.ID))
						.Select(i => new
						{
							ID = i.ID,
							ItemID = i.ItemID,
							ItemLookupCode = i.ItemLookupCode,
							Description = i.Description,
							MSRP = i.MSRP,
							Cost = i.Cost,
							OldPrice = i.OldPrice,
							Price = i.Price,
							WorksheetID = i.WorksheetID,
							StoreAvailability = i.StoreAvailability,
							TaxID = i.TaxID,
						})
						.ToDataSet();

					break;
				}
				// Pairs the old and new reorder point and the old and new restock level for each
				// item.
				case DataSourceKind.RestockDetail: {
					_view.Contents = (await _queries.GetWorksheetRestockingInfoAsync(_worksheet.ID))
						.Select(i => new
						{
							ID = i.ID,
							ItemID = i.ItemID,
							ItemLookupCode = i.ItemLookupCode,
							Description = i.Description,
							OldReorderPoint = i.OldReorderPoint,
							ReorderPoint = i.ReorderPoint,
							OldRestockLevel = i.OldRestockLevel,
							RestockLevel = i.RestockLevel,
							WorksheetID = i.WorksheetID,
							StoreAvailability = i.StoreAvailability
						})
						.ToDataSet();

					break;
				}
				// Carries only item identity, description and store availability.
				case DataSourceKind.Download: {
					_view.Contents = (await _queries.GetWorkhseetDownloadItemsByWorksheetIdAsync(_worksheet.ID))
						.Select(i => new
						{
							WorksheetID = i.WorksheetID,
							ID = i.ID,
							ItemID = i.ItemID,
							ItemLookupCode = i.ItemLookupCode,
							Description = i.Description,
							StoreAvailability = i.StoreAvailability
						})
						.ToDataSet();

					break;
				}
				case DataSourceKind.WorksheetUpdateItemTaxes: {
					// The tax list is fetched every time this kind loads, unlike Purchase, which
					// fetches it only when _itemTaxes is null.
					_itemTaxes = (await _storeQueries.GetAllItemTaxesAsync()).ToArray();
					
					// Current* and SL_* columns sit side by side for comparison. The lowercase
					// worksheetID column name matches what AddNewSupplier writes.
					var data = (await _queries.GetWorksheetSupplierListByIdAsync(_worksheet.ID))
						.Select(d => new
						{
							ID = d.ID,
							ItemLookupCode = d.ItemLookupCode,
							Description = d.Description,
							SupplierName = d.SupplierName,
							ItemID = d.ItemID,
							worksheetID = d.worksheetID,
							SupplierListID = d.SupplierListID,
							CurrentMinimumOrder = d.CurrentMinimumOrder,
							CurrentCost = d.CurrentCost,
							CurrentReorderNumber = d.CurrentReorderNumber,
							CurrentMasterPackQuantity = d.CurrentMasterPackQuantity,
							CurrentTaxRate = d.CurrentTaxRate,
							SL_MinimumOrder = d.SL_MinimumOrder,
							SL_Cost = d.SL_Cost,
							SL_ReorderNumber = d.SL_ReorderNumber,
							SL_MasterPackQuantity = d.SL_MasterPackQuantity,
							SL_TaxRate = d.SL_TaxRate,
							TaxDescription = d.TaxDescription,
							StoreAvailability = d.StoreAvailability
						}).ToDataSet();

					_view.Contents = data;

					break;
				}
				case DataSourceKind.WorksheetItemSalesTax: {
					_view.Contents = (await _queries.GetWorksheetItemTaxByWorksheetIdAsync(_worksheet.ID))
						.Select(i => new
						{
							ID = i.ID,
							ItemID = i.ItemID,
							WorksheetID = i.WorksheetID,
							ItemLookupCode = i.ItemLookupCode,
							Description = i.Description,
							TaxID = i.TaxID,
							StoreAvailability = i.StoreAvailability
						})
						.ToDataSet();

					// Runs after Contents is assigned because it receives the new DataSet.
					await UpdateStoreTaxAsync(_view.Contents);

					break;
				}
				case DataSourceKind.Purchase: {
					// Both caches are filled only when _itemTaxes is null, so if _itemTaxes is
					// already set, _taxes is not fetched here.
					if (_itemTaxes == null)
					{
						_itemTaxes = (await _storeQueries.GetAllItemTaxesAsync()).ToArray();
						_taxes = await _poPlannerQueries.GetTaxesAsync();
					}

					// The header purchase order record is loaded before the rows.
					await LoadWorksheetHeaderPORecordAsync(null);

					// Extended is Quantity cast to decimal times Price; for example, 3 × 2.50
					// gives 7.50.
					_view.Contents = (await _queries.GetWorksheetPurchaseOrderByWorksheetIdAsync(_worksheet.ID))
						.Select(i => new
						{
							ID = i.ID,
							WorksheetID = i.WorksheetID,
							ItemID = i.ItemID,
							ItemLookupCode = i.ItemLookupCode,
							OrderNumber = i.OrderNumber,
							ItemDescription = i.ItemDescription,
							Quantity = i.Quantity,
							Price = i.Price,
							Extended = (decimal)i.Quantity * i.Price,
							TaxPercent = i.TaxPercent,
							StoreAvailability = i.StoreAvailability,
							TaxRate = i.TaxRate,
							TaxDescription = i.TaxDescription
						})
						.ToDataSet();

					break;
				}
				case DataSourceKind.InventoryTransfer:
				case DataSourceKind.StoreToStoreTransfer: {
					// The source is the first store whose Originator is not ToStore, and the
					// destination is the first one that is. A missing side falls back to 0. For
					// example, stores [A (from), B (ToStore)] give A.StoreID and B.StoreID.
					var locationFrom = _stores.FirstOrDefault(s => s.Originator != WorksheetStoreTypes.ToStore)?.StoreID ?? 0;
					var locationTo = _stores.FirstOrDefault(s => s.Originator == WorksheetStoreTypes.ToStore)?.StoreID ?? 0;

					_view.Contents = (await _inventoryTransferQueries.GetInventoryTransferWorksheetContentsByWorksheetIdAsync(_worksheet.ID,
							locationFrom,
							locationTo))
						.Select(i => new
						{
							ID = i.ID,
							ItemID = i.ItemID,
							WorksheetID = i.WorksheetID,
							ItemLookupCode = i.ItemLookupCode,
							Price = i.Price,
							ItemDescription = i.ItemDescription,
							QuantityAtSource = i.QuantityAtSource,
							QuantityAtDestination = i.QuantityAtDestination,
							Quantity = i.Quantity,
							StoreAvailability = i.StoreAvailability,
							SourceStoreAvailability = i.SourceStoreAvailability,
							Extended = (decimal)i.Quantity * i.Price
						})
						.ToDataSet();
					
					break;
				}
				case DataSourceKind.ItemBlockSales: {
					// A null result skips the assignment, leaving the previous Contents in place
					// while still marking contents as loaded.
					var data = await _queries.GetWorksheetItemBlockSalesByWorksheetIdAsync(_worksheet.ID);
					if (data != null) {
						_view.Contents = data.Select(i => new
						{
							ID = i.ID,
							ItemID = i.ItemID,
							ItemLookupCode = i.ItemLookupCode,
							Description = i.Description,
							WorksheetID = i.WorksheetID,
							StoreAvailability = i.StoreAvailability,
							BlockSalesType = i.BlockSalesType,
							BlockSalesReason = i.BlockSalesReason,
							BlockSalesScheduleID = i.BlockSalesScheduleID,
							BlockSalesBeforeDate = i.BlockSalesBeforeDate,
							BlockSalesAfterDate = i.BlockSalesAfterDate,
						}).ToDataSet();
					}
					break;
				}
				case DataSourceKind.ItemDiscount: {
					var data = await _queries.GetWorksheetItemDiscountByWorksheetIdAsync(_worksheet.ID);
					if (data != null) {
						// Discount IDs that IsPricingTableType accepts are set to 0 on the models
						// before projection, so the NewQuantityDiscountID column shows 0 for them;
						// QuantityDiscountID is left unchanged.
						foreach (var model in data) {
							if (IsPricingTableType(model.NewQuantityDiscountID)) {
								model.NewQuantityDiscountID = 0;
							}
						}

						_view.Contents = data.Select(i => new
						{
							ID = i.ID,
							ItemID = i.ItemID,
							ItemLookupCode = i.ItemLookupCode,
							Description = i.Description,
							WorksheetID = i.WorksheetID,
							StoreAvailability = i.StoreAvailability,
							QuantityDiscountID = i.QuantityDiscountID,
							NewQuantityDiscountID = i.NewQuantityDiscountID
						}).ToDataSet();
					}
					break;
				}
			}

			ContentsLoaded = true;
		}

		/// <summary>
		/// Passes the given types straight to the query; params allows calls with any number of
		/// types.
		/// </summary>
		public async Task<List<IdAndName>> GetQuantityDiscountsByTypeAsync(params QuantityDiscountType[] types)
		{
			return await _queries.GetQuantityDiscountsByTypeAsync(types);
		}

		public async Task HistoryAsync()
		{
			IEnumerable<WorksheetHistoryModel> historyData;

			// A copy is queried with ID 0, and only entries whose status is Active are kept.
			if (_context.IsCopy)
			{
				// The query result is enumerated once by the projection below.
				historyData = await _queries.GetWorksheetHistoryByWorksheetIdAsync(0);

				_view.History = historyData.Where(h => h.Status == (int)WorksheetStatus.Active)
					.Select(h =>
					{
						// StoreID 0 gives an empty name; a known ID gives its name; an unknown ID
						// such as 7 gives "7".
						string storeName;
						return new
						{
							ID = h.ID,
							Status = ((WorksheetStatus)h.Status).ToString().ToSentenceCase().ToTitleCase(),
							HistoryDate = h.HistoryDate,
							StoreName = h.StoreID == 0
								? string.Empty
								: _storeNamesById.TryGetValue(h.StoreID, out storeName) ? storeName : h.StoreID.ToString(),
							Comment = h.Comment
						};
					})
					.ToDataSet();
			}
			else
			{
				// A saved worksheet keeps history entries of every status, using the same
				// projection as the copy branch.
				historyData = await _queries.GetWorksheetHistoryByWorksheetIdAsync(_worksheet.ID);

				_view.History = historyData
					.Select(h =>
					{
						string storeName;
						return new
						{
							ID = h.ID,
							Status = ((WorksheetStatus)h.Status).ToString().ToSentenceCase().ToTitleCase(),
							HistoryDate = h.HistoryDate,
							StoreName = h.StoreID == 0
								? string.Empty
								: _storeNamesById.TryGetValue(h.StoreID, out storeName) ? storeName : h.StoreID.ToString(),
							Comment = h.Comment
						};
					})
					.ToDataSet();
			}
		}

		public async Task OnUpdateItemContentFieldAsync(string columnName, int ID, object value)
		{

		}

		/// <summary>
		/// EndTransactionAsync is reached only when func completes. On an exception, Error is set
		/// on the context before the using block disposes it, then the exception is logged and
		/// rethrown with `throw;`, which keeps the original stack.
		/// </summary>
		private async Task ExecuteInTransactionAsync(Func<IMeldadexTransactionContext, Task> func)
		{
			using (var context = await _data.StartTransactionContextAsync())
			{
				try
				{
					await func(context);
					await context.EndTransactionAsync();
				}
				catch (Exception ex)
				{
					context.Error = ex;
					await _logger.LogErrorAsync(ex);
					throw;
				}
			}
		}

		private void SetViewFromData()
		{
			_view.Title = _worksheet.Title;
			_view.EffectiveDate = _worksheet.EffectiveDate;
			// The enum name goes through sentence casing and then title casing for display.
			_view.Status = ((WorksheetStatus)_worksheet.Status).ToString().ToSentenceCase().ToTitleCase();
			string style;
			// A style not found in KnownStyles is shown as its numeric text.
			_view.Style = KnownStyles.TryGetValue(_worksheet.Style, out style) ? style : _worksheet.Style.ToString();
			// A copy shows "0" as its reference because it has no saved ID yet.
			_view.Reference = _context.IsCopy ? "0" : _worksheet.ID.ToString();
			_view.Notes = _worksheet.Notes;
			// CanApprove depends on the worksheet's status, while CanApproveWorksheet depends on
			// the logged-in user's permission; the view receives both separately.
			_view.CanApprove = _worksheet.Status == (int) WorksheetStatus.Active;
			_view.CanApproveWorksheet = _securityMgr.LoggedUser.ApproveWorksheet;

			// Transfer kinds get a LocationID and a From/To label. Stores missing from
			// _storeNamesById are filtered out first, so the indexer lookup in Select finds every
			// key.
			if (_context.DataSource == DataSourceKind.StoreToStoreTransfer || _context.DataSource == DataSourceKind.InventoryTransfer)
				_view.Stores = _stores.Where(s => _storeNamesById.ContainsKey(s.StoreID))
					.Select(s => new
					{
						ID = s.ID,
						LocationID = s.StoreID,
						Originator = s.Originator != WorksheetStoreTypes.ToStore ? "From" : "To",
						StoreName = _storeNamesById[s.StoreID],
						Status = ((WorksheetStatus)s.Status).ToString().ToSentenceCase().ToTitleCase()
					})
					.ToDataSet();
			else
				_view.Stores = _stores.Where(s => _storeNamesById.ContainsKey(s.StoreID))
					.Select(s => new
					{
						ID = s.ID,
						StoreId = s.StoreID,
						StoreName = _storeNamesById[s.StoreID],
						Status = ((WorksheetStatus)s.Status).ToString().ToSentenceCase().ToTitleCase()
					})
					.ToDataSet();
		}

		/// <summary>
		/// Only Title, EffectiveDate and Notes are copied back; status, style and other fields are
		/// not written from the view.
		/// </summary>
		private void SetDataFromView()
		{
			_worksheet.Title = _view.Title;
			_worksheet.EffectiveDate = _view.EffectiveDate;
			_worksheet.Notes = _view.Notes;
		}

		/// <summary>
		/// Returns "Supplier already exists" for a duplicate, "0" when the supplier is not found or
		/// no contents are loaded, and an empty string once the row is added.
		/// </summary>
		public async Task<string> AddNewSupplier(int supplierId)
		{
			var dsContents = _view.Contents;
			// The duplicate check runs before the supplier query. Field<int> requires table 0 to
			// have an integer SupplierID column.
			if (dsContents != null && dsContents.Tables[0].AsEnumerable().Any(rw => rw.Field<int>("SupplierID") == supplierId))
				return "Supplier already exists";

			// A missing supplier or missing contents both give "0".
			var supplier = await _supplierQueries.GetSupplierByIdAsync(supplierId);
			if (supplier == null || dsContents == null) return "0";

			var newrow = dsContents.Tables[0].NewRow();
			// The ID is negative and based on the row count; with 4 rows the new row gets -5,
			// which keeps unsaved rows apart from positive stored IDs.
			newrow["ID"] = (dsContents.Tables[0].Rows.Count + 1) * (-1);
			newrow["worksheetID"] = _worksheet.ID;
			newrow["SupplierID"] = supplier.ID;
			newrow["SupplierCode"] = supplier.Code;
			newrow["SupplierName"] = supplier.SupplierName;
			newrow["SupplierContact"] = supplier.ContactName;
			newrow["SupplierPhone"] = supplier.PhoneNumber;
			newrow["IsTaxExempt"] = supplier.POASupplier.TaxGroupID == 1; //Use this property to show "Yes" and "No" 
			newrow["MinOrderValue"] = supplier.POASupplier.MinOrderValue;
			// The new-value columns start at false and 0 until the user edits them.
			newrow["IsTaxExemptNew"] = false;
			newrow["MinOrderValueNew"] = 0;
			if (newrow != null)
			{
				// The row is attached to the table only here; NewRow alone does not add it.
				dsContents.Tables[0].Rows.Add(newrow);
				// The view refreshes after the row is added so the grid shows it.
				await _view.RefreshAfterAddNewRowAsync();
			}

			return string.Empty;
		}
	}
}
