/*
 * Turns one imported spreadsheet entry into a new worksheet row, or into several rows for the
 * supplier-list layout, in the first table of the view's data set. The item is looked up by lookup
 * code, and then its dynamic data is read for the first store. The worksheet's data source kind
 * decides which entry type the entry is cast to and which columns are filled. Spreadsheet values
 * usually win over stored item values, and a lookup code with no item still gets a row with ItemID
 * 0. Store availability is then set, the rows are added and the view is refreshed, and a status
 * code tells the caller whether anything went wrong.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.ImportExport;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.UiControllers
{
    public partial class WorksheetDetailController
    {
        /// <summary>
        /// Returns 0 when the row was built from a known item. Returns -1 when the lookup code
        /// matched no item and a placeholder was used. Returns -2 when quantity or price text in a
        /// PeldaVex340 entry failed to parse; -2 is assigned after -1 and so wins. Returns 0
        /// without adding anything when the item exists but has no dynamic data for the first
        /// store. quantityOrderded is read only by the PeldaVex330 transfer layout.
        /// </summary>
        private async Task<int> PopulateDataByImportModel(string itemLookupCode, IImportModel entry, int quantityOrderded)
        {
            // Starts at 0 for success; only the placeholder path (-1) and parse failures (-2)
            // change it.
            var rtnValue = 0;

            // The lookup code is the only key used to find the item. A null result is not an error
            // and leads to the placeholder path in every case below.
            var itemModel = await _itemQueries.GetItemByItemLookupCodeAsync(itemLookupCode);

            // The view's data set; every layout writes into its first table.
            var contents = _view.Contents;
            // Declared dynamic so it can hold either the queried view model or an
            // ItemDynamicViewModel placeholder. Member access on it is resolved at run time, and
            // expressions that read from it are dynamic too.
            dynamic itemDynamicViewModel = null;

            if (itemModel != null)
            {
                // Dynamic data is read for the first entry of _stores only. If the item exists but
                // this returns null, the method returns before any row is built. After this block
                // the item and its dynamic data are therefore both null or both set, so the "both
                // null" tests below mean "item not found".
                itemDynamicViewModel = await _itemQueries.GetItemDynamicDataByItemIDAndStoreIdAsync(itemModel.ID, _stores[0].StoreID);

                if (itemDynamicViewModel == null)
                {
                    return rtnValue;
                }
            }

            // The row takes the table's schema but is not attached yet. It is only added at the
            // end, after availability is set, and for supplier-list imports the per-supplier rows
            // are added in its place.
            var dr = contents.Tables[0].NewRow();
            // Collects the per-supplier rows of the PeldaVex303 layout; its count later decides
            // whether dr or these rows are added.
            var itemSupplierListData = new List<DataRow>();

            // The popup context's data source kind selects the entry type that entry is cast to;
            // an entry of another type makes the cast throw.
            var datasource = ((PopUpDetailContext)_context).DataSource;
            switch (datasource)
            {
                case DataSourceKind.ImportFromExcelPeldaVex251:
                    {
                        var content = (Entry251)entry;

                        // Placeholder for an unknown item: ID 0 with the spreadsheet's own lookup
                        // code and description, so the row can still be shown. The -1 return tells
                        // the caller the item was not found. The other layouts repeat this
                        // pattern.
                        if (itemModel == null && itemDynamicViewModel == null)
                        {
                            itemDynamicViewModel = new ItemDynamicViewModel();
                            itemDynamicViewModel.ID = 0;
                            itemDynamicViewModel.ItemLookupCode = content.ItemLookupCode;
                            itemDynamicViewModel.Description = content.Description;
                            rtnValue = -1;
                        }
                        itemModel = new ItemModel
                        {
                            ID = itemDynamicViewModel.ID,
                            ItemLookupCode = itemDynamicViewModel.ItemLookupCode,
                            Description = itemDynamicViewModel.Description
                        };

                        // New rows get a negative ID from the current row count. With 3 rows
                        // already in the table the new row gets -4, and the one after it -5.
                        dr["ID"] = (contents.Tables[0].Rows.Count + 1) * -1;
                        dr["ItemID"] = itemDynamicViewModel.ID;
                        dr["ItemLookupCode"] = itemDynamicViewModel.ItemLookupCode;
                        dr["Description"] = itemDynamicViewModel.Description;
                        // Each price column takes the spreadsheet value when present and otherwise
                        // the stored value for the first store, so blank cells keep current
                        // prices.
                        dr["Price"] = content.Price ?? itemDynamicViewModel.Price;
                        // In this layout Cost comes only from the stored data, never from the
                        // spreadsheet.
                        dr["Cost"] = itemDynamicViewModel.Cost;
                        dr["ProfitMargin"] = content.ProfitMargin;
                        dr["PriceLevelA"] = content.PriceA ?? itemDynamicViewModel.PriceA;
                        dr["PriceLevelB"] = content.PriceB ?? itemDynamicViewModel.PriceB;
                        dr["PriceLevelC"] = content.PriceC ?? itemDynamicViewModel.PriceC;
                        // MSRP and the bounds are text in the entry, so blank or whitespace-only
                        // text counts as missing, just as null does.
                        dr["MSRP"] = string.IsNullOrWhiteSpace(content.MSRP) ? itemDynamicViewModel.MSRP : content.MSRP;
                        dr["SalePrice"] = content.SalePrice ?? itemDynamicViewModel.SalePrice;
                        // When neither the entry nor the stored data has a date, DBNull.Value is
                        // written and the cell stays empty.
                        dr["SaleStartDate"] = content.SaleStartDate ?? itemDynamicViewModel.SaleStartDate ?? DBNull.Value as object;
                        dr["SaleEndDate"] = content.SaleEndDate ?? itemDynamicViewModel.SaleEndDate ?? DBNull.Value as object;
                        dr["LowerBound"] = string.IsNullOrWhiteSpace(content.LowerBound)
                            ? Convert.ToString(itemDynamicViewModel.LowerBound)
                            : content.LowerBound;
                        dr["UpperBound"] = string.IsNullOrWhiteSpace(content.UpperBound)
                            ? Convert.ToString(itemDynamicViewModel.UpperBound)
                            : content.UpperBound;
                        // The stored buydown price is converted from decimal to double before it
                        // is used as the fallback.
                        dr["BuydownPrice"] = content.BuydownPrice ?? decimal.ToDouble(itemDynamicViewModel.BuydownPrice);
                        dr["BuydownQuantity"] = content.BuydownQuantity ?? itemDynamicViewModel.BuydownQuantity;
                        dr["WorksheetID"] = _worksheet.ID;
                    }
                    break;

                case DataSourceKind.ImportFromExcelPeldaVex261:
                    {
                        var content_Entry261 = (Entry261)entry;

                        if (itemModel == null && itemDynamicViewModel == null)
                        {
                            itemDynamicViewModel = new ItemDynamicViewModel();
                            itemDynamicViewModel.ID = 0;
                            itemDynamicViewModel.ItemLookupCode = content_Entry261.ItemLookupCode;
                            itemDynamicViewModel.Description = content_Entry261.Description;
                            rtnValue = -1;
                        }

                        // This layout fills only the identity columns and WorksheetID; the other
                        // columns keep the values a new row starts with.
                        dr["ID"] = (contents.Tables[0].Rows.Count + 1) * -1;
                        dr["ItemID"] = itemDynamicViewModel.ID;
                        dr["ItemLookupCode"] = itemDynamicViewModel.ItemLookupCode;
                        dr["Description"] = itemDynamicViewModel.Description;
                        dr["WorksheetID"] = _worksheet.ID;
                    }
                    break;

                case DataSourceKind.ImportFromExcelPeldaVex303:
                    {
                        var content = (Entry303)entry;

                        if (itemModel == null && itemDynamicViewModel == null)
                        {
                            itemDynamicViewModel = new ItemDynamicViewModel();
                            itemDynamicViewModel.ID = 0;
                            itemDynamicViewModel.ItemLookupCode = content.ItemLookupCode;
                            itemDynamicViewModel.Description = content.Description;
                            rtnValue = -1;
                        }

                        dr["ID"] = (contents.Tables[0].Rows.Count + 1) * -1;
                        dr["ItemID"] = itemDynamicViewModel.ID;
                        dr["ItemLookupCode"] = itemDynamicViewModel.ItemLookupCode;
                        dr["Description"] = itemDynamicViewModel.Description;
                        dr["WorksheetID"] = _worksheet.ID;

                        // Existing supplier lists are looked up only for known items. For an
                        // unknown item itemModel is still null here, so the else branch fills dr
                        // from the spreadsheet alone.
                        var supplierListWithCost = itemModel != null
                            ? await _itemQueries.GetItemSupplierListByItemIdsAsync(itemModel.ID)
                            : null;

                        if (supplierListWithCost != null && supplierListWithCost.Any())
                        {
                            foreach (var supplierList in supplierListWithCost)
                            {
                                // One row per supplier list, each copying dr's identity values, so
                                // all of them share dr's negative ID. dr itself is not added in
                                // this case.
                                var row = contents.Tables[0].NewRow();
                                row["ID"] = dr["ID"];
                                row["ItemID"] = dr["ItemID"];
                                row["ItemLookupCode"] = dr["ItemLookupCode"];
                                row["Description"] = dr["Description"];
                                row["WorksheetID"] = _worksheet.ID;
                                row["SupplierListID"] = supplierList.SupplierListID;

                                row["SupplierName"] = supplierList.SupplierName;
                                // The Current* columns hold the stored supplier values, while the
                                // SL_* columns below hold the values to apply.
                                row["CurrentMinimumOrder"] = supplierList.CurrentMinimumOrder;
                                row["CurrentCost"] = supplierList.CurrentCost;
                                row["CurrentReorderNumber"] = supplierList.CurrentReorderNumber;
                                row["CurrentMasterPackQuantity"] = supplierList.CurrentMasterPackQuantity;
                                row["CurrentTaxRate"] = supplierList.CurrentTaxRate;

                                // Each SL_ value is the spreadsheet's value when given, else the
                                // current supplier value. For example, an empty SL_Cost with a
                                // current cost of 2.50 writes 2.50.
                                row["SL_MinimumOrder"] = content.SL_MinimumOrder ?? supplierList.CurrentMinimumOrder;
                                row["SL_Cost"] = content.SL_Cost ?? supplierList.CurrentCost;
                                row["SL_ReorderNumber"] = !string.IsNullOrWhiteSpace(content.SL_ReorderNumber)
                                    ? content.SL_ReorderNumber
                                    : supplierList.CurrentReorderNumber;
                                row["SL_MasterPackQuantity"] = content.SL_MasterPackQuantity ??
                                                               supplierList.CurrentMasterPackQuantity;


                                IdAndName itemTax = null;
                                // Tax is matched by exact, case-sensitive name against ItemTaxes.
                                // A blank description or no match leaves itemTax null, so
                                // SL_TaxRate keeps the supplier's current rate and TaxDescription
                                // is empty.
                                if (!string.IsNullOrWhiteSpace(content.TaxDescription))
                                {
                                    itemTax = ItemTaxes.FirstOrDefault(t => t.Name == content.TaxDescription);
                                }

                                row["SL_TaxRate"] = itemTax?.Id ?? supplierList.CurrentTaxRate;

                                row["TaxDescription"] = itemTax != null ? itemTax.Name : "";

                                itemSupplierListData.Add(row);
                            }
                        }
                        else
                        {
                            // With no stored supplier lists every value comes from the
                            // spreadsheet, and nullable numbers are written as DBNull.Value when
                            // absent.
                            dr["SupplierName"] = content.SupplierName;
                            dr["CurrentMinimumOrder"] = content.CurrentMinimumOrder;
                            dr["CurrentCost"] = content.CurrentCost;
                            dr["CurrentReorderNumber"] = content.CurrentReorderNumber;
                            dr["CurrentMasterPackQuantity"] = content.CurrentMasterPackQuantity;
                            dr["CurrentTaxRate"] = content.CurrentTaxRate;

                            dr["SL_MinimumOrder"] = (object)content.SL_MinimumOrder ?? DBNull.Value;
                            dr["SL_Cost"] = (object)content.SL_Cost ?? DBNull.Value;
                            dr["SL_ReorderNumber"] = content.SL_ReorderNumber;
                            dr["SL_MasterPackQuantity"] = (object)content.SL_MasterPackQuantity ?? DBNull.Value;

                            // Here SL_TaxRate copies the spreadsheet's current tax rate; it is not
                            // resolved from TaxDescription as in the branch above.
                            dr["SL_TaxRate"] = content.CurrentTaxRate;
                            dr["TaxDescription"] = content.TaxDescription;
                        }
                    }
                    break;

                case DataSourceKind.ImportFromExcelPeldaVex304:
                    {
                        var content_Entry304 = (Entry304)entry;

                        if (itemModel == null && itemDynamicViewModel == null)
                        {
                            itemDynamicViewModel = new ItemDynamicViewModel();
                            itemDynamicViewModel.ID = 0;
                            itemDynamicViewModel.ItemLookupCode = content_Entry304.ItemLookupCode;
                            itemDynamicViewModel.Description = content_Entry304.Description;
                            rtnValue = -1;
                        }

                        dr["ID"] = (contents.Tables[0].Rows.Count + 1) * -1;
                        dr["ItemID"] = itemDynamicViewModel.ID;
                        dr["ItemLookupCode"] = itemDynamicViewModel.ItemLookupCode;
                        dr["Description"] = itemDynamicViewModel.Description;
                        // itemModel is null for an unknown item, so Cost, MSRP and OldPrice become
                        // DBNull.Value in that case.
                        dr["Cost"] = itemModel?.Cost ?? DBNull.Value as object;
                        dr["MSRP"] = itemModel?.MSRP ?? DBNull.Value as object;
                        dr["OldPrice"] = itemModel?.Price ?? DBNull.Value as object;
                        // NewPrice wins when present. Otherwise a multi-store worksheet uses the
                        // price on the item record, and a single-store worksheet uses the price
                        // from the first store's dynamic data.
                        dr["Price"] = content_Entry304.NewPrice ?? (this.IsMultipleStoreInOneWorksheet ? itemModel?.Price ?? DBNull.Value as object : itemDynamicViewModel.Price);
                        dr["WorksheetID"] = _worksheet.ID;
                    }
                    break;

                case DataSourceKind.ImportFromExcelPeldaVex308:
                    {
                        var content_Entry308 = (Entry308)entry;

                        if (itemModel == null && itemDynamicViewModel == null)
                        {
                            itemDynamicViewModel = new ItemDynamicViewModel();
                            itemDynamicViewModel.ID = 0;
                            itemDynamicViewModel.ItemLookupCode = content_Entry308.ItemLookupCode;
                            itemDynamicViewModel.Description = content_Entry308.Description;
                            // The placeholder also carries the entry's reorder point and restock
                            // level, although the row below reads them from the entry directly.
                            itemDynamicViewModel.ReorderPoint = content_Entry308.ReorderPoint;
                            itemDynamicViewModel.RestockLevel = content_Entry308.RestockLevel;
                            rtnValue = -1;
                        }
                        itemModel = new ItemModel
                        {
                            ID = itemDynamicViewModel.ID,
                            ItemLookupCode = itemDynamicViewModel.ItemLookupCode,
                            Description = itemDynamicViewModel.Description
                        };

                        dr["ID"] = (contents.Tables[0].Rows.Count + 1) * -1;
                        dr["ItemID"] = itemDynamicViewModel.ID;
                        dr["ItemLookupCode"] = itemDynamicViewModel.ItemLookupCode;
                        dr["Description"] = itemDynamicViewModel.Description;
                        dr["WorksheetID"] = _worksheet.ID;
                        // In a multi-store worksheet the entry's values become the reorder point
                        // and restock level directly. Otherwise the entry is also read as
                        // Entry308PerStore: its base values go into the Old* columns and its New*
                        // values into the current ones.
                        if (this.IsMultipleStoreInOneWorksheet == true)
                        {
                            dr["ReorderPoint"] = content_Entry308.ReorderPoint;
                            dr["RestockLevel"] = content_Entry308.RestockLevel;
                        }
                        else
                        {
                            var entry308PerStore = (Entry308PerStore)entry;
                            dr["OldReorderPoint"] = content_Entry308.ReorderPoint;
                            dr["ReorderPoint"] = entry308PerStore.NewReorderPoint;
                            dr["OldRestockLevel"] = content_Entry308.RestockLevel;
                            dr["RestockLevel"] = entry308PerStore.NewRestockLevel;
                        }
                    }
                    break;

                case DataSourceKind.ImportFromExcelPeldaVex340:
                    {
                        var isShowCostInfo = _isShowCostInfo;

                        // _isShowCostInfo picks the layout. With cost info, the entry carries its
                        // own price and extended amount as Entry340Extend. Without it, the price
                        // comes from the cost for the purchase order's supplier.
                        if (isShowCostInfo)
                        {
                            var content = (Entry340Extend)entry;

                            if (itemModel == null && itemDynamicViewModel == null)
                            {
                                itemDynamicViewModel = new ItemDynamicViewModel();
                                itemDynamicViewModel.ID = 0;
                                itemDynamicViewModel.ItemLookupCode = content.ItemLookupCode;
                                itemDynamicViewModel.Description = content.Description;
                                rtnValue = -1;
                            }
                            dr["ID"] = (contents.Tables[0].Rows.Count + 1) * -1;
                            dr["ItemID"] = itemDynamicViewModel.ID;
                            dr["OrderNumber"] = content.OrderNumber;
                            dr["ItemLookupCode"] = itemDynamicViewModel.ItemLookupCode;
                            dr["ItemDescription"] = content.Description;

                            // Text that fails to parse is written as 0 and sets the -2 code, but
                            // the row is still added. For example, a Qty of "abc" gives Quantity 0
                            // and a return of -2.
                            double qty = 0;
                            if (!double.TryParse(content.Qty, out qty))
                            {
                                rtnValue = -2;
                            }
                            dr["Quantity"] = qty;

                            // Price and Extended are parsed as decimal using the current culture's
                            // number format.
                            decimal price = 0;
                            if (!decimal.TryParse(content.Price, out price))
                            {
                                rtnValue = -2;
                            }
                            dr["Price"] = price;

                            decimal extended = 0;
                            if (!decimal.TryParse(content.Extended, out extended))
                            {
                                rtnValue = -2;
                            }
                            dr["Extended"] = extended;

                            // TaxRate holds a tax ID and starts at 0, meaning no tax. A
                            // case-insensitive name match in ItemTaxes replaces it with that tax's
                            // Id.
                            dr["TaxRate"] = 0;
                            if (!string.IsNullOrWhiteSpace(content.TaxDescription))
                            {
                                var salesTax = ItemTaxes.FirstOrDefault(t =>
                                    t.Name.Equals(content.TaxDescription, StringComparison.OrdinalIgnoreCase));
                                dr["TaxRate"] = salesTax?.Id ?? 0;
                                // TaxDescription is written only when the entry names a tax; an
                                // unmatched name writes an empty string and keeps tax ID 0.
                                dr["TaxDescription"] = salesTax != null ? salesTax.Name : "";
                            }
                            dr["WorksheetID"] = _worksheet.ID;
                        }
                        else
                        {
                            var content = (Entry340)entry;

                            if (itemModel == null && itemDynamicViewModel == null)
                            {
                                itemDynamicViewModel = new ItemDynamicViewModel();
                                itemDynamicViewModel.ID = 0;
                                itemDynamicViewModel.ItemLookupCode = content.ItemLookupCode;
                                itemDynamicViewModel.Description = content.Description;
                                rtnValue = -1;
                            }

                            // For an unknown item, the ID passed here is the placeholder's 0.
                            SupplierListWithItemCostModel itemSuppliersCost = await _poPlannerQueries
                                .GetSupplierCost(this.POHeaderModel.SupplierID, itemDynamicViewModel.ID);

                            // A missing supplier cost is replaced by a new model so the reads
                            // below do not hit null.
                            if (itemSuppliersCost == null)
                            {
                                itemSuppliersCost = new SupplierListWithItemCostModel();
                            }


                            // The supplier's Cost is used unless it is 0, in which case ItemCost
                            // is used. For example, Cost 0 and ItemCost 4.50 with Qty 3 give Price
                            // 4.50 and Extended 13.50.
                            decimal MinimumOrder = itemSuppliersCost.Cost == 0 ? itemSuppliersCost.ItemCost : itemSuppliersCost.Cost;

                            dr["ID"] = (contents.Tables[0].Rows.Count + 1) * -1;
                            dr["ItemID"] = itemDynamicViewModel.ID;
                            dr["OrderNumber"] = content.OrderNumber;
                            dr["ItemLookupCode"] = itemDynamicViewModel.ItemLookupCode;
                            dr["ItemDescription"] = content.Description;
                            dr["TaxRate"] = 0;

                            if (!string.IsNullOrWhiteSpace(content.TaxDescription))
                            {
                                var salesTax = ItemTaxes.FirstOrDefault(t => t.Name.Equals(content.TaxDescription, StringComparison.OrdinalIgnoreCase));
                                dr["TaxRate"] = salesTax?.Id ?? 0;
                                dr["TaxDescription"] = salesTax != null ? salesTax.Name : "";
                            }

                            double qty = 0;
                            if (!double.TryParse(content.Qty, out qty))
                            {
                                rtnValue = -2;
                            }
                            dr["Quantity"] = qty;
                            dr["Price"] = MinimumOrder;
                            // Quantity is parsed as double and cast to decimal for the
                            // multiplication, so a failed parse makes Extended 0.
                            dr["Extended"] = MinimumOrder * (decimal)qty;
                            dr["WorksheetID"] = _worksheet.ID;
                        }

                        // Runs for both PeldaVex340 layouts. A non-zero tax ID set above is looked
                        // up in SalesTaxes by TaxRateID to fill TaxPercent; with no match,
                        // TaxPercent is left unset.
                        var taxID = Convert.ToInt32(dr["TaxRate"]);
                        if (taxID != 0)
                        {
                            SalesTaxModel idAndName = SalesTaxes.FirstOrDefault(t => t.TaxRateID == taxID);
                            if (idAndName != null)
                            {
                                dr["TaxPercent"] = idAndName.Percentage;
                            }
                        }
                    }
                    break;

                case DataSourceKind.ImportFromExcelPeldaVex330:
                    {
                        var content = (Entry330)entry;

                        if (itemModel == null && itemDynamicViewModel == null)
                        {
                            itemDynamicViewModel = new ItemDynamicViewModel();
                            itemDynamicViewModel.ID = 0;
                            itemDynamicViewModel.ItemLookupCode = content.ItemLookupCode;
                            itemDynamicViewModel.Description = content.Description;
                            itemDynamicViewModel.Quantity = content.QtytoXfer;
                            rtnValue = -1;
                        }
                        // The item model is rebuilt from the dynamic data, including Cost, because
                        // the transfer query below takes item models as input.
                        itemModel = new ItemModel
                        {
                            ID = itemDynamicViewModel.ID,
                            ItemLookupCode = itemDynamicViewModel.ItemLookupCode,
                            Description = itemDynamicViewModel.Description,
                            Cost = itemDynamicViewModel.Cost
                        };

                        // The source store is the first in _stores with a non-zero Originator, and
                        // the only destination is the first with Originator 0; each falls back to
                        // store ID 0 when none exists. Only the first result is used, and a null
                        // result leaves Price 0 and both availability flags 0.
                        var transferOrderModel = (await _inventoryTransferQueries.GetItemsWithGivenFixedQtyAsync(
                                new[] { itemModel },
                                _stores.FirstOrDefault(s => s.Originator != 0)?.StoreID ?? 0,
                                new[] { _stores.FirstOrDefault(s => s.Originator == 0)?.StoreID ?? 0 },
                                quantityOrderded))
                            .FirstOrDefault();

                        dr["ID"] = (contents.Tables[0].Rows.Count + 1) * -1;
                        dr["ItemID"] = itemDynamicViewModel.ID;
                        dr["Price"] = transferOrderModel?.Price ?? decimal.Zero;
                        dr["ItemLookupCode"] = itemDynamicViewModel.ItemLookupCode;
                        dr["ItemDescription"] = itemDynamicViewModel.Description;
                        dr["worksheetID"] = this._worksheet.ID;
                        dr["QuantityAtSource"] = content.QtyatSource;
                        dr["QuantityAtDestination"] = content.QtyatDest;
                        dr["Quantity"] = content.QtytoXfer;
                        // The transfer result's availability booleans are stored as 1 or 0, so
                        // this layout skips the general availability check further down.
                        dr[_colKeyStoreAvailability] = Convert.ToInt32(transferOrderModel?.StoreAvailability ?? false);
                        dr["SourceStoreAvailability"] = Convert.ToInt32(transferOrderModel?.SourceStoreAvailability ?? false);
                    }
                    break;

                case DataSourceKind.ImportFromExcelPeldaVex351:
                    {
                        var content_Entry351 = (Entry351)entry;

                        if (itemModel == null && itemDynamicViewModel == null)
                        {
                            itemDynamicViewModel = new ItemDynamicViewModel();
                            itemDynamicViewModel.ID = 0;
                            itemDynamicViewModel.ItemLookupCode = content_Entry351.ItemLookupCode;
                            itemDynamicViewModel.Description = content_Entry351.Description;
                            rtnValue = -1;
                        }

                        dr["ID"] = (contents.Tables[0].Rows.Count + 1) * -1;
                        dr["ItemID"] = itemDynamicViewModel.ID;
                        dr["ItemLookupCode"] = itemDynamicViewModel.ItemLookupCode;
                        dr["Description"] = itemDynamicViewModel.Description;
                        // For each price-related column, the spreadsheet value wins. Otherwise a
                        // multi-store worksheet falls back to the item record, which gives
                        // DBNull.Value for an unknown item, and a single-store worksheet falls
                        // back to the first store's dynamic data.
                        dr["Price"] = content_Entry351.Price ?? (this.IsMultipleStoreInOneWorksheet ? itemModel?.Price ?? DBNull.Value as object : itemDynamicViewModel.Price);
                        dr["Cost"] = content_Entry351.Cost ?? (this.IsMultipleStoreInOneWorksheet ? itemModel?.Cost ?? DBNull.Value as object : itemDynamicViewModel.Cost);
                        dr["PriceLevelA"] = content_Entry351.PriceA ?? (this.IsMultipleStoreInOneWorksheet ? itemModel?.PriceA ?? DBNull.Value as object : itemDynamicViewModel.PriceA);
                        dr["PriceLevelB"] = content_Entry351.PriceB ?? (this.IsMultipleStoreInOneWorksheet ? itemModel?.PriceB ?? DBNull.Value as object : itemDynamicViewModel.PriceB);
                        dr["PriceLevelC"] = content_Entry351.PriceC ?? (this.IsMultipleStoreInOneWorksheet ? itemModel?.PriceC ?? DBNull.Value as object : itemDynamicViewModel.PriceC);
                        dr["MSRP"] = string.IsNullOrWhiteSpace(content_Entry351.MSRP) ? (this.IsMultipleStoreInOneWorksheet ? itemModel?.MSRP ?? DBNull.Value as object : itemDynamicViewModel.MSRP) : content_Entry351.MSRP;
                        dr["SalePrice"] = content_Entry351.SalePrice ?? (this.IsMultipleStoreInOneWorksheet ? itemModel?.SalePrice ?? DBNull.Value as object : itemDynamicViewModel.SalePrice);
                        dr["SaleStartDate"] = content_Entry351.SaleStartDate ?? (this.IsMultipleStoreInOneWorksheet ? itemModel?.SaleStartDate ?? DBNull.Value as object : itemDynamicViewModel.SaleStartDate ?? DBNull.Value as object);
                        dr["SaleEndDate"] = content_Entry351.SaleEndDate ?? (this.IsMultipleStoreInOneWorksheet ? itemModel?.SaleEndDate ?? DBNull.Value as object : itemDynamicViewModel.SaleEndDate ?? DBNull.Value as object);
                        // In the multi-store fallback the bounds come from the item record's
                        // PriceLowerBound and PriceUpperBound; in the single-store one, from the
                        // dynamic data converted to text.
                        dr["LowerBound"] = string.IsNullOrWhiteSpace(content_Entry351.LowerBound)
                                ? (this.IsMultipleStoreInOneWorksheet ? itemModel?.PriceLowerBound ?? DBNull.Value as object : Convert.ToString(itemDynamicViewModel.LowerBound)) : content_Entry351.LowerBound;
                        dr["UpperBound"] = string.IsNullOrWhiteSpace(content_Entry351.UpperBound)
                                ? (this.IsMultipleStoreInOneWorksheet ? itemModel?.PriceUpperBound ?? DBNull.Value as object : Convert.ToString(itemDynamicViewModel.UpperBound)) : content_Entry351.UpperBound;
                        dr["BuydownPrice"] = content_Entry351.BuydownPrice ?? (this.IsMultipleStoreInOneWorksheet ? itemModel?.BuydownPrice ?? DBNull.Value as object : decimal.ToDouble(itemDynamicViewModel.BuydownPrice));
                        dr["BuydownQuantity"] = content_Entry351.BuydownQuantity ?? (this.IsMultipleStoreInOneWorksheet ? itemModel?.BuydownQuantity ?? DBNull.Value as object : itemDynamicViewModel.BuydownQuantity);
                        dr["WorksheetID"] = _worksheet.ID;
                    }
                    break;
            }

            if (dr != null)
            {
                // Availability is set here only for a row that will be added as dr. The transfer
                // layout has already set its flags, and supplier rows are checked one by one
                // below.
                if (datasource == DataSourceKind.ImportFromExcelPeldaVex330
                    || (datasource == DataSourceKind.ImportFromExcelPeldaVex303 && itemSupplierListData.Count > 0))
                {
                }
                else
                {
                    // Availability is 1 when GetAvailabilityOfItem returns any item ID for this
                    // item, else 0; for a placeholder the ID passed is 0.
                    var itemIds = await this.GetAvailabilityOfItem(new[] { Convert.ToInt32(dr["ItemID"]) });

                    dr[_colKeyStoreAvailability] = itemIds.Count() > 0 ? 1 : 0;
                }

                if (datasource == DataSourceKind.ImportFromExcelPeldaVex303 && itemSupplierListData.Count > 0)
                {
                    // Each supplier row gets its own availability check and is then added to the
                    // table.
                    foreach (var itemSupplierListRow in itemSupplierListData)
                    {
                        var itemIds = await this.GetAvailabilityOfItem(new[] { Convert.ToInt32(itemSupplierListRow["ItemID"]) });

                        itemSupplierListRow[_colKeyStoreAvailability] = itemIds.Count() > 0 ? 1 : 0;

                        contents.Tables[0].Rows.Add(itemSupplierListRow);
                    }
                }
                else
                {
                    contents.Tables[0].Rows.Add(dr);
                }

                // The view refreshes once, after all rows for this entry are in the table.
                await _view.RefreshAfterAddNewRowAsync();
            }

            // rtnValue is returned even when a row was added, so -1 and -2 mean the row went in
            // with problems, not that it was skipped.
            return rtnValue;
        }
    }
}
