/*
 * Writes a worksheet card back to the database. ValidateImportWorksheetContent and the duplicate
 * check at the start of SaveAsync stop a save before anything is written. SaveAsync then runs one
 * transaction callback: it writes the header and stores, applies pending deletions, passes each
 * new or changed contents row to SaveContentRowAsync (which picks its command by ContentKind), and
 * writes an order's header and charges. Only after the callback completes are the deletion lists,
 * the store flag and the DataTables' row states reset, so the next save sends only later edits.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using CENTRALRES = MELDADEX.APP.Resources.CentralResource;

namespace MELDADEX.Central.Manager.UiControllers
{
    public partial class WorksheetDetailController
    {
        /// <summary>
        /// Rows an import could not match (ItemID 0, shown in orange) must be removed before the worksheet is saved or
        /// approved: false, with a message, while any is left.
        /// </summary>
        public bool ValidateImportWorksheetContent()
        {
            // No contents, or contents without an ItemID column, leave nothing to check, so the
            // worksheet passes.
            if (_view.Contents == null || !_view.Contents.Tables[0].Columns.Contains("ItemID")) return true;

            // Deleted rows are skipped because reading a field of a deleted DataRow throws, and a
            // DBNull ItemID counts as 0. Example: rows with ItemID 12, DBNull and 0, plus a
            // deleted row with 0, give notFound 2.
            var notFound = _view.Contents.Tables[0].AsEnumerable()
                .Count(row => row.RowState != DataRowState.Deleted && Convert.ToInt32(row["ItemID"] == DBNull.Value ? 0 : row["ItemID"]) == 0);
            if (notFound == 0) return true;

            // The count goes into the message, and false tells the caller to stop; the rows
            // themselves are left for the user to remove.
            MessageBox.Show(notFound + @" records(s) do not exist in the database. Remove the records displayed in Orange before saving this worksheet.",
                CENTRALRES.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return false;
        }

        /// <summary>
        /// Saves the worksheet as the card shows it, in one transaction: a copy as a new worksheet with its stores, the
        /// header (title, effective date, notes), the stores chosen, the contents deleted, added and changed, an order's
        /// header and charges; then approves it when asked. Returns the reason a save is refused (an item twice), else an empty
        /// string.
        /// </summary>
        public async Task<string> SaveAsync(bool saveAndApprove = false, bool copyAndApprove = false)
        {
            // Null when the view has no contents set; the duplicate check and the row loop are
            // then skipped.
            var contents = _view.Contents?.Tables[0];
            if (contents != null && contents.Columns.Contains("ItemID"))
            {
                // With a SupplierListID column, the key handed to ValidateDuplicate is the item
                // and supplier list pair, so one item may appear under two supplier lists;
                // otherwise ItemID alone is the key.
                var keys = contents.Columns.Contains("SupplierListID") ? new[] { "ItemID", "SupplierListID" } : new[] { "ItemID" };
                // This return comes before the transaction, so a refused save writes nothing and
                // leaves every pending change in place.
                if (!ValidateDuplicate(keys)) return CENTRALRES.MSG_ITEM_ALREADY_EXISTS;
            }

            // Only the purchase order view model has charges; for every other view this is null,
            // and the charge loop below runs over nothing.
            var charges = (_view as IWorksheetPODetailViewModel)?.Charges?.Tables[0];
            SetDataFromView();
            // Read once, so every step in the callback sees the same copy decision.
            var isCopy = _context.IsCopy;

            await ExecuteInTransactionAsync(async context =>
            {
                if (isCopy)
                {
                    // The inserted worksheet replaces _worksheet, so its new ID is the one stamped
                    // on the stores here and on every contents row and charge written below.
                    _worksheet = await _commands.InsertWorksheetAsync(context, _worksheet);
                    foreach (var store in _stores)
                    {
                        store.WorksheetID = _worksheet.ID;
                        await _commands.InsertWorksheetStoreAsync(context, store);
                    }
                }
                else
                {
                    await _commands.UpdateWorksheetAsync(context, _worksheet);
                    // The recipient stores are rewritten only when the card changed them;
                    // otherwise no store command runs.
                    if (_worksheetReceipientStoresHasChanged)
                    {
                        // The store IDs reach UpdateWorksheetRecipientStoresAsync through a
                        // session temp table, created on the transaction's own connection and
                        // transaction so the command can read it; the command is given the table's
                        // name, not the IDs.
                        await context.Connection.ExecuteAsync(@"CREATE TABLE #WorksheetStores (StoreID int NOT NULL)", null, context.Transaction);
                        foreach (var store in _stores)
                        {
                            await context.Connection.ExecuteAsync(@"INSERT INTO #WorksheetStores (StoreID) VALUES (@StoreID)", new { store.StoreID }, context.Transaction);
                        }
                        await _commands.UpdateWorksheetRecipientStoresAsync(context, _worksheet.ID, "#WorksheetStores");
                        // Dropped before the callback ends, so a later save on the same connection
                        // can create #WorksheetStores again without a name clash.
                        await context.Connection.ExecuteAsync(@"DROP TABLE #WorksheetStores", null, context.Transaction);
                    }
                }

                // A copy skips the deletions: the rows listed belong to the source worksheet, and
                // the copy instead leaves deleted rows out through the filter below.
                if (_deletedContents.Any() && !isCopy)
                {
                    await _commands.DeleteWorksheetContentAsync(context, ContentKind, _deletedContents.ToArray());
                }
                if (_deletedCharges.Any() && !isCopy)
                {
                    await _commands.DeleteWorksheetPOChargesAsync(context, _deletedCharges.ToArray());
                }

                if (contents != null)
                {
                    // A copy inserts every row that is not deleted, unchanged ones included, since
                    // the new worksheet starts empty; a normal save sends only Added and Modified
                    // rows, because deletions went through the lists above.
                    foreach (var row in contents.AsEnumerable().Where(r => isCopy ? r.RowState != DataRowState.Deleted : r.RowState == DataRowState.Added || r.RowState == DataRowState.Modified))
                    {
                        await SaveContentRowAsync(context, row, isCopy);
                    }
                }

                // An order's header, as its PO dialog left it, and its charges (order rows holding the charge's ID negated).
                if (_poHeaderModel != null && !isCopy)
                {
                    await _commands.UpdateWorksheetHeaderPurchaseOrderAsync(context, _poHeaderModel);
                }
                // The isCopy test inside the filter means a copy writes no charges; missing
                // charges give an empty sequence, and only Added or Modified charge rows are sent.
                foreach (var row in charges?.AsEnumerable().Where(r => !isCopy && (r.RowState == DataRowState.Added || r.RowState == DataRowState.Modified)) ?? Enumerable.Empty<DataRow>())
                {
                    // Quantity, Price and TaxRate go through Decimal, so an absent or null value
                    // is written as 0; ID and ItemID are converted directly and throw on DBNull.
                    await _commands.UpdateWorksheetPurchaseOrderAsync(context, new WorksheetPurchaseOrderModel
                    {
                        ID = Convert.ToInt32(row["ID"]), WorksheetID = _worksheet.ID, ItemID = Convert.ToInt32(row["ItemID"]), ItemDescription = row["ItemDescription"] as string,
                        Quantity = Convert.ToDouble(Decimal(row, "Quantity")), Price = Decimal(row, "Price"), TaxRate = Convert.ToDouble(Decimal(row, "TaxRate"))
                    });
                }

                if (saveAndApprove || copyAndApprove)
                {
                    // Approval runs inside the same callback after every write, so it sees the
                    // saved header, stores and contents.
                    await ApproveCurrentWorksheetAsync(context);
                }
            });

            // Reached only when the callback finished without throwing; after a failure, the
            // deletion lists, the store flag and the row states stay as they were, so saving again
            // resends the same changes.
            _deletedContents.Clear();
            _deletedCharges.Clear();
            _worksheetReceipientStoresHasChanged = false;
            // AcceptChanges makes Added and Modified rows Unchanged and removes Deleted rows, so
            // the next save finds only edits made after this one.
            contents?.AcceptChanges();
            charges?.AcceptChanges();
            return string.Empty;
        }

        /// <summary>
        /// The contents table the card's kind keeps its rows in, as the delete command names it.
        /// </summary>
        private DataSourceKind ContentKind
        {
            get
            {
                // Maps the card's data source to the contents kind used by both the delete command
                // and SaveContentRowAsync's switch; for example, ItemPricingWithCosts becomes
                // Prices, and its rows go to UpdateWorksheetUpdateItemPricesAsync.
                switch (_context.DataSource)
                {
                    case DataSourceKind.ItemPricing:
                    case DataSourceKind.ItemPricingWithCosts:
                    case DataSourceKind.ItemPricing351:
                        return DataSourceKind.Prices;
                    case DataSourceKind.WorksheetUpdateItemTaxes:
                        return DataSourceKind.Worksheet_SupplierList;
                    case DataSourceKind.ItemPricingRegular:
                        return DataSourceKind.PriceLevel;
                    case DataSourceKind.RestockDetail:
                        return DataSourceKind.ReOrder;
                    case DataSourceKind.WorksheetItemSalesTax:
                        return DataSourceKind.Tax;
                    case DataSourceKind.Download:
                        return DataSourceKind.Items;
                    case DataSourceKind.ItemBlockSales:
                        return DataSourceKind.BlockSales;
                    case DataSourceKind.ItemDiscount:
                        return DataSourceKind.QuantityDiscount;
                    case DataSourceKind.Purchase:
                        return DataSourceKind.PurchaseOrders;
                    default:
                        // Kinds with no mapping pass through unchanged, as InventoryTransfer does
                        // to reach its own case in SaveContentRowAsync.
                        return _context.DataSource;
                }
            }
        }

        /// <summary>
        /// One contents row: a new row (a negative ID, or any row of a copy) is inserted, a changed one updated.
        /// </summary>
        private async Task SaveContentRowAsync(IMeldadexTransactionContext context, DataRow row, bool isCopy)
        {
            // For a copy, every row is written with ID 0, so it is inserted under the new
            // worksheet rather than updating the source worksheet's row.
            var id = isCopy ? 0 : Convert.ToInt32(row["ID"]);
            // ItemID is converted directly, so a DBNull value throws here, unlike the columns read
            // through Decimal.
            var itemId = Convert.ToInt32(row["ItemID"]);
            // A kind that matches none of the cases writes nothing for the row.
            switch (ContentKind)
            {
                case DataSourceKind.Prices:
                    // The sale start date comes from a SalesStartDate column when it is present
                    // and not null, else from SaleStartDate. BuydownQuantity reads as 0 when its
                    // column is absent or null, and each row gets a freshly generated SyncGuid.
                    await _commands.UpdateWorksheetUpdateItemPricesAsync(context, new WorksheetUpdateItemPricesView
                    {
                        ID = id,
                        WorksheetID = _worksheet.ID,
                        ItemID = itemId,
                        Price = Decimal(row, "Price"),
                        Cost = Decimal(row, "Cost"),
                        PriceLevelA = Decimal(row, "PriceLevelA"),
                        PriceLevelB = Decimal(row, "PriceLevelB"),
                        PriceLevelC = Decimal(row, "PriceLevelC"),
                        MSRP = Decimal(row, "MSRP"),
                        SalePrice = Decimal(row, "SalePrice"),
                        SaleStartDate = Date(row, "SalesStartDate") ?? Date(row, "SaleStartDate"),
                        SaleEndDate = Date(row, "SaleEndDate"),
                        LowerBound = Decimal(row, "LowerBound"),
                        UpperBound = Decimal(row, "UpperBound"),
                        BuydownPrice = Decimal(row, "BuydownPrice"),
                        BuydownQuantity = row.Table.Columns.Contains("BuydownQuantity") && row["BuydownQuantity"] != DBNull.Value ? Convert.ToDouble(row["BuydownQuantity"]) : 0,
                        SyncGuid = _syncGuidGenerator.GenerateSyncGuid()
                    });
                    break;
                case DataSourceKind.Worksheet_SupplierList:
                    // SupplierListID and SL_ReorderNumber are copied as the raw cell values; the
                    // decimal-to-int casts drop the fraction, so an SL_MinimumOrder of 12.9 is
                    // written as 12.
                    var supplierItem = new WorkSheet_SupplierList
                    {
                        ID = id, worksheetID = _worksheet.ID, SupplierListID = row["SupplierListID"], SL_MinimumOrder = (int)Decimal(row, "SL_MinimumOrder"),
                        SL_Cost = (double)Decimal(row, "SL_Cost"), SL_ReorderNumber = row["SL_ReorderNumber"], SL_MasterPackQuantity = (int)Decimal(row, "SL_MasterPackQuantity"),
                        SL_TaxRate = (int)Decimal(row, "SL_TaxRate"), SyncGuid = _syncGuidGenerator.GenerateSyncGuid()
                    };
                    await _commands.UpdateWorksheet_SupplierListAsync(context, supplierItem);
                    break;
                case DataSourceKind.PriceLevel:
                    await _commands.UpdateWorksheetItemPricesAsync(context, new WorksheetUpdateItemPricesModel
                    {
                        ID = id, WorksheetID = _worksheet.ID, ItemID = itemId, Price = Decimal(row, "Price"), SyncGuid = _syncGuidGenerator.GenerateSyncGuid()
                    });
                    break;
                case DataSourceKind.ReOrder:
                    // Reorder point and restock level are read as decimals and converted to
                    // double, and are 0 when absent.
                    await _commands.UpdateWorksheetItemRestockAsync(context, new WorksheetUpdateItemRestockModel
                    {
                        ID = id, WorksheetID = _worksheet.ID, ItemID = itemId,
                        ReorderPoint = Convert.ToDouble(Decimal(row, "ReorderPoint")), RestockLevel = Convert.ToDouble(Decimal(row, "RestockLevel"))
                    });
                    break;
                case DataSourceKind.Tax:
                    // TaxID is read as a decimal and cast to int, and is 0 when the column is
                    // absent or null.
                    await _commands.UpdateWorksheetItemTaxAsync(context, new Worksheet_ItemTaxModel
                    {
                        ID = id, WorksheetID = _worksheet.ID, ItemID = itemId, TaxID = (int)Decimal(row, "TaxID"), SyncGuid = _syncGuidGenerator.GenerateSyncGuid()
                    });
                    break;
                case DataSourceKind.Items:
                    await _commands.InsertWorksheetDownloadItemsAsync(context, new WorksheetDownloadItemModel
                    {
                        ID = id, WorksheetID = _worksheet.ID, ItemID = itemId, SyncGuid = _syncGuidGenerator.GenerateSyncGuid()
                    });
                    break;
                case DataSourceKind.BlockSales:
                    // Block sales dates stay null when absent; type and schedule ID fall back to 0
                    // and are truncated to int.
                    var blockSales = new Worksheet_ItemBlockSalesModel
                    {
                        WorksheetID = _worksheet.ID, ItemID = itemId, BlockSalesType = (int)Decimal(row, "BlockSalesType"),
                        BlockSalesReason = row["BlockSalesReason"] as string, BlockSalesScheduleID = (int)Decimal(row, "BlockSalesScheduleID"),
                        BlockSalesBeforeDate = Date(row, "BlockSalesBeforeDate"), BlockSalesAfterDate = Date(row, "BlockSalesAfterDate"),
                        SyncGuid = _syncGuidGenerator.GenerateSyncGuid()
                    };
                    // The command reads the row's own ID as the worksheet model's, which the model derives from.
                    ((WorksheetModel)blockSales).ID = id;
                    await _commands.UpdateWorksheetItemBlockSalesAsync(context, blockSales);
                    break;
                case DataSourceKind.QuantityDiscount:
                    // Same pattern as block sales: the ID is set through the WorksheetModel base
                    // before the command runs.
                    var discount = new Worksheet_ItemDiscountModel
                    {
                        WorksheetID = _worksheet.ID, ItemID = itemId, NewQuantityDiscountID = (int)Decimal(row, "NewQuantityDiscountID"),
                        SyncGuid = _syncGuidGenerator.GenerateSyncGuid()
                    };
                    ((WorksheetModel)discount).ID = id;
                    await _commands.UpdateWorksheetItemDiscountsAsync(context, discount);
                    break;
                case DataSourceKind.InventoryTransfer:
                    await _commands.Update_Worksheet_InventoryTransfer(context, new WorksheetInventoryTransferOrderModel
                    {
                        ID = id, WorksheetID = _worksheet.ID, ItemID = itemId, Quantity = Convert.ToDouble(Decimal(row, "Quantity"))
                    });
                    break;
                case DataSourceKind.PurchaseOrders:
                    // ItemDescription and OrderNumber become null when the cell is DBNull, since
                    // the as cast yields null for a non-string.
                    await _commands.UpdateWorksheetPurchaseOrderAsync(context, new WorksheetPurchaseOrderModel
                    {
                        ID = id, WorksheetID = _worksheet.ID, ItemID = itemId, ItemDescription = row["ItemDescription"] as string, OrderNumber = row["OrderNumber"] as string,
                        Quantity = Convert.ToDouble(Decimal(row, "Quantity")), Price = Decimal(row, "Price"), TaxRate = Convert.ToDouble(Decimal(row, "TaxRate"))
                    });
                    break;
            }
        }

        /// <summary>
        /// The name the item add gives each style's contents where it is not the kind the card loads them under
        /// (the add's 303 rows are Item's, one per supplier, 351's ItemForSale's, 304's R03Addition's, 308's a central server order's, 320's a retail
        /// location order's, 261's an item list's, 322's TaxExempt's, 330's a customer fulfilment transfer's, 340's BaseItemForSale's).
        /// </summary>
        private static DataSourceKind ItemAddKind(DataSourceKind kind)
        {
            switch (kind)
            {
                case DataSourceKind.WorksheetUpdateItemTaxes: return DataSourceKind.Item;
                case DataSourceKind.ItemPricing351: return DataSourceKind.ItemForSale;
                case DataSourceKind.ItemPricingRegular: return DataSourceKind.R03Addition;
                case DataSourceKind.RestockDetail: return DataSourceKind.InventoryTransferInternalOrderCentralServer;
                case DataSourceKind.WorksheetItemSalesTax: return DataSourceKind.InventoryTransferInternalOrderRetailLocation;
                case DataSourceKind.Download: return DataSourceKind.ItemList;
                case DataSourceKind.ItemBlockSales: return DataSourceKind.BlockSales;
                case DataSourceKind.ItemDiscount: return DataSourceKind.TaxExempt;
                case DataSourceKind.InventoryTransfer: return DataSourceKind.InventoryTransferInternalOrderCustomerFulfilment;
                case DataSourceKind.Purchase: return DataSourceKind.BaseItemForSale;
                default: return kind;
            }
        }

        private static decimal Decimal(DataRow row, string column)
        {
            // A missing column or DBNull reads as 0m instead of throwing, so a table without a
            // Cost column saves Cost 0; a non-numeric string still throws FormatException.
            return row.Table.Columns.Contains(column) && row[column] != DBNull.Value ? Convert.ToDecimal(row[column]) : 0m;
        }

        private static DateTime? Date(DataRow row, string column)
        {
            // Returns null for a missing column or DBNull, which is what lets the SaleStartDate
            // fallback above try its second column name.
            return row.Table.Columns.Contains(column) && row[column] != DBNull.Value ? Convert.ToDateTime(row[column]) : (DateTime?)null;
        }
    }
}
