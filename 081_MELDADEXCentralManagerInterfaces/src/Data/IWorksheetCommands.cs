/*
 * Writes worksheets and their content of each kind within a caller-supplied transaction context.
 * InsertWorksheetAsync returns the WorksheetModel, and most other calls identify the worksheet by
 * its worksheetId. Many content inserts take the name of a result or temp table instead of models,
 * so that table must already exist and be readable on the context's connection. Content usually
 * comes in pairs: a bulk insert from such a table and an update taking one model.
 * AddWorksheetContentByItemLookupCodeAsync is the only method with no transaction context.
 */
using System.Threading.Tasks;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Item;
using MELDADEX.Central.Manager.ViewModels;
using System.Collections.Generic;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IWorksheetCommands
    {
        Task<WorksheetModel> InsertWorksheetAsync(IMeldadexTransactionContext context, WorksheetModel worksheet);
        Task<WorksheetStoreModel> InsertWorksheetStoreAsync(IMeldadexTransactionContext context, WorksheetStoreModel store);
        Task<WorksheetHistoryModel> InsertWorksheetHistoryAsync(IMeldadexTransactionContext context, WorksheetHistoryModel history);
        /// <summary>
        /// Fills price-update content for one worksheet and one store from the named result table.
        /// </summary>
        Task InsertWorksheetUpdateItemPricesAsync(IMeldadexTransactionContext context, int worksheetId, string resultTable, int storeId);
        /// <summary>
        /// Same table-driven pattern for item tax content, scoped to one store.
        /// </summary>
        Task InsertWorksheetItemTaxAsync(IMeldadexTransactionContext context, int worksheetId, string resultTable, int storeId);
        Task UpdateWorksheetAsync(IMeldadexTransactionContext context, WorksheetModel worksheet);
        /// <summary>
        /// Approve, failed approval with a reason, unapprove and acknowledge each act on one
        /// worksheet id; only UnApproveWorksheetAsync returns a value, an int.
        /// </summary>
        Task ApproveWorksheetAsync(IMeldadexTransactionContext context, int worksheetID);
        Task ApproveWorksheetFailedAsync(IMeldadexTransactionContext context, int worksheetID, string reason);
        Task<int> UnApproveWorksheetAsync(IMeldadexTransactionContext context, int worksheetID);
        Task AcknowledgeWorksheetAsync(IMeldadexTransactionContext context, int worksheetID);
        Task UpdateWorksheetUpdateItemPricesAsync(IMeldadexTransactionContext context, WorksheetUpdateItemPricesModel worksheetUpdateItemPrices);
        Task UpdateWorksheetItemTaxAsync(IMeldadexTransactionContext context, Worksheet_ItemTaxModel worksheetItemTax);
        /// <summary>
        /// Both content deletes take the content ids as a params array, which is empty when no ids
        /// are given; DeleteWorksheetContentAsync also takes a DataSourceKind ahead of the ids.
        /// </summary>
        Task DeleteWorksheetPOChargesAsync(IMeldadexTransactionContext context, params int[] contents);
        Task DeleteWorksheetContentAsync(IMeldadexTransactionContext context, DataSourceKind dsk, params int[] contents);
        Task UpdateWorksheetHeaderPurchaseOrderAsync(IMeldadexTransactionContext context, WorksheetHeaderPurchaseOrderModel worksheetHeaderPurchase);
        Task UpdateWorksheetPurchaseOrderAsync(IMeldadexTransactionContext context, WorksheetPurchaseOrderModel worksheetPurchase);
        /// <summary>
        /// Reads purchase order content from the named temp table rather than from models.
        /// </summary>
        Task InsertWorksheetPurchaseOrderAsync(IMeldadexTransactionContext context, string contentsTempTableName);
        /// <summary>
        /// Returns the header model, unlike the table-driven purchase order insert above.
        /// </summary>
        Task<WorksheetHeaderPurchaseOrderModel> InsertWorksheetHeaderPurchaseOrderAsync(IMeldadexTransactionContext context, WorksheetHeaderPurchaseOrderModel worksheetHeaderPurchase);
        /// <summary>
        /// Takes the worksheet id, an array of store ids and a char planner type.
        /// </summary>
        Task InsertWorksheetPurchaseOrder_ForLaterDisburse(IMeldadexTransactionContext context, int worksheetId, int[] stores, char plannerType);
        /// <summary>
        /// Creates a worksheet header for a master PO number and sync Guid, and returns an int.
        /// </summary>
        Task<int> InsertWorksheetHeader_MasterPO(IMeldadexTransactionContext context, int masterPONumber, System.Guid syncGuid);
        Task<WorkSheet_SupplierList> InsertWorksheet_SupplierListAsync(IMeldadexTransactionContext context, WorkSheet_SupplierList wssl);
        Task UpdateWorksheet_SupplierListAsync(IMeldadexTransactionContext context, WorkSheet_SupplierList wssl);

        /// <summary>
        /// Two overloads: one inserts from a single transfer order model, the other from a named
        /// result temp table for a worksheet.
        /// </summary>
        Task Insert_Worksheet_InventoryTransfer(IMeldadexTransactionContext context, WorksheetInventoryTransferOrderModel inventoryTransferOrderModel);
        Task Insert_Worksheet_InventoryTransfer(IMeldadexTransactionContext context, int worksheetId, string resultTempTable);
        Task Update_Worksheet_InventoryTransfer(IMeldadexTransactionContext context, WorksheetInventoryTransferOrderModel inventoryTransferOrderModel);
        Task InsertWorksheet_SupplierUpdateListAsync(IMeldadexTransactionContext context, WorkSheet_SupplierUpdate wssl);
        Task UpdateWorksheet_SupplierUpateAsync(IMeldadexTransactionContext context, WorkSheet_SupplierUpdate wsSupplierUpdate);
        /// <summary>
        /// The same model-or-table overload pair for download items; the table form is scoped to
        /// one store.
        /// </summary>
        Task InsertWorksheetDownloadItemsAsync(IMeldadexTransactionContext context, WorksheetDownloadItemModel downloadItemModel);
        Task InsertWorksheetDownloadItemsAsync(IMeldadexTransactionContext context, int worksheetId, int storeId, string resultTable);
        /// <summary>
        /// Acts on one item and one store id, and takes no worksheet id.
        /// </summary>
        Task PrepareDownloadItemWithItemDynamic(IMeldadexTransactionContext context, int itemId, int storeId);
        /// <summary>
        /// Each UnModified delete works on the content of one kind for one worksheet and returns an
        /// int.
        /// </summary>
        Task<int> DeleteWorksheetContentsUnModified_UpdatePrices(IMeldadexTransactionContext context, int worksheetId);
        Task<int> DeleteWorksheetContentsUnModified_ChangeOrderingInfo(IMeldadexTransactionContext context, int worksheetId);
        Task<int> DeleteWorksheetContentsUnModified_ChangeTax(IMeldadexTransactionContext context, int worksheetId);
        /// <summary>
        /// Turns an array of item models into a string result; it is the only method here that
        /// returns a string.
        /// </summary>
        Task<string> PrepareItemsForWorksheet(IMeldadexTransactionContext context, ItemModel[] items);
        Task<int> DeleteWorksheetContentsNotExistingAtSourceStore(IMeldadexTransactionContext context, int iD);
        /// <summary>
        /// Reads the recipient stores for one worksheet from the named table holder.
        /// </summary>
        Task UpdateWorksheetRecipientStoresAsync(IMeldadexTransactionContext context, int worksheetId, string tempStoreTablesHolder);
        /// <summary>
        /// Deletes a whole worksheet by id and returns a bool, while the content deletes return
        /// ints.
        /// </summary>
        Task<bool> DeleteWorksheetByID(IMeldadexTransactionContext context, int worksheetId);
        /// <summary>
        /// Multi-store counterpart of InsertWorksheetUpdateItemPricesAsync, taking a
        /// List&lt;int&gt; of store ids instead of one store id.
        /// </summary>
        Task InsertWorksheetItemPricesAsync(IMeldadexTransactionContext context, int worksheetId, string resultTable, List<int> storeIds);
        Task UpdateWorksheetItemPricesAsync(IMeldadexTransactionContext context, WorksheetUpdateItemPricesModel worksheetUpdateItemPrices);
        Task<int> DeleteWorksheetContentsUnModified_ItemPrices(IMeldadexTransactionContext context, int worksheetId);
        /// <summary>
        /// Unlike the per-store price inserts, this takes no store id.
        /// </summary>
        Task InsertWorksheetUpdateItemStaticPricesAsync(IMeldadexTransactionContext context, int worksheetId, string resultTable);
        Task<int> DeleteWorksheet351UpdatePricesContentsUnModified(IMeldadexTransactionContext context, int worksheetId);
        /// <summary>
        /// Sets a double tax rate on one worksheet's purchase order.
        /// </summary>
        Task UpdatePOTaxRateAsync(IMeldadexTransactionContext context, int worksheetID, double taxRate);
        /// <summary>
        /// Block sales, and discounts below it, follow the same pair: insert from a table, update
        /// by model.
        /// </summary>
        Task InsertWorksheetItemBlockSalesAsync(IMeldadexTransactionContext context, int worksheetId, string resultTable);
        Task UpdateWorksheetItemBlockSalesAsync(IMeldadexTransactionContext context, Worksheet_ItemBlockSalesModel worksheet_ItemBlockSales);
        Task InsertWorksheetItemDiscountsAsync(IMeldadexTransactionContext context, int worksheetId, string resultTable);
        Task UpdateWorksheetItemDiscountsAsync(IMeldadexTransactionContext context, Worksheet_ItemDiscountModel worksheet_ItemDiscount);
        /// <summary>
        /// Restock content has both forms: a List&lt;int&gt; of stores here, or a single store id
        /// in the next method.
        /// </summary>
        Task InsertWorksheetItemRestockAsync(IMeldadexTransactionContext context, int worksheetId, string resultTable, List<int> storeIds);
        Task InsertWorksheetItemRestockPerStoreAsync(IMeldadexTransactionContext context, int worksheetId, string resultTable, int storeId);
        Task UpdateWorksheetItemRestockAsync(IMeldadexTransactionContext context, WorksheetUpdateItemRestockModel worksheetUpdateItemRestock);
        Task<int> DeleteWorksheetContentsUnModified_ItemRestock(IMeldadexTransactionContext context, int worksheetId);

        /// <summary>
        /// Adds the item with the given lookup code to a supplier worksheet, one row for each of
        /// its suppliers (or only the given supplier when supplierId is not 0).
        /// </summary>
        Task<WorksheetContentAddResult> AddWorksheetContentByItemLookupCodeAsync(WorksheetModel worksheet, int supplierId, string itemLookupCode, int quantity);
    }
}
