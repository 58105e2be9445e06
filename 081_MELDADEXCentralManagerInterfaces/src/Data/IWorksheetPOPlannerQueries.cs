/*
 * Data queries behind a purchase-order planning worksheet. The three item-selection methods share
 * one shape: a transaction context, items, store ids, a supplier selection mode and supplier ids,
 * and each yields WorksheetPurchaseOrderModel rows. They differ in what drives the quantity: open
 * purchase orders, a fixed quantity, or sales between two dates. The remaining members fetch PO
 * numbers, supplier costs, later-disburse availability and taxes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IWorksheetPOPlannerQueries
    {
        /// <summary>
        /// suppliers defaults to null and is the only optional parameter among the selection
        /// methods.
        /// </summary>
        Task<IEnumerable<WorksheetPurchaseOrderModel>> GetOnOrderQuantityBasedOnPurchaseOrderAsync(
            IMeldadexTransactionContext context, ItemModel[] items, int[] storeIds, SupplierItemSelectionMode supplieritemSelectionMode,
            int[] suppliers = null);
        Task<IEnumerable<WorksheetPurchaseOrderModel>> GetItemsWithGivenFixedQty(
            IMeldadexTransactionContext context, ItemModel[] items, int[] storeIds, int qtyToBeOrdered,
            SupplierItemSelectionMode supplierItemSelection, int[] supplierIds);

        Task<IEnumerable<WorksheetPurchaseOrderModel>> GetItemsRecentlySold(
             IMeldadexTransactionContext context, ItemModel[] items, int[] storeIds,
             SupplierItemSelectionMode supplierItemSelectionMode,
             int[] supplierIds, DateTime startDate, DateTime endDate);

        Task<int> GetNextMasterPONumberAsync(IMeldadexTransactionContext context);
        /// <summary>
        /// Takes no transaction context, unlike GetNextMasterPONumberAsync.
        /// </summary>
        Task<bool> CheckExistingPONotCreatedByWorksheet(string poNumber);

        Task<WorksheetHeaderPurchaseOrderModel> GetWorksheetHeaderPurchaseOrderAsync(int worksheetId);
        /// <summary>
        /// Passes the item data as a DataTable so many items go in one call, whereas
        /// GetSupplierCost handles a single supplier and item pair.
        /// </summary>
        Task<IEnumerable<SupplierListWithItemCostModel>> GetSupplierCosts(int SupplierId, DataTable contents);
        Task<SupplierListWithItemCostModel> GetSupplierCost(int supplierId, int itemId);


        /// <summary>
        /// The result table is named by a string, and delivery is fixed to one store id.
        /// </summary>
        Task<IEnumerable<WorksheetPurchaseOrderModel>> GetItemsAvailabilityForLaterDisburse(IMeldadexTransactionContext context, string resultTable, int DeliverToStoreId);
        Task<IEnumerable<SalesTaxModel>> GetTaxesAsync();
    }
}
