/*
 * Queries for inventory transfer worksheets, parallel to the purchase-order planner but keyed by a
 * source store instead of suppliers. The three selection methods take the items, a source store id
 * and destination store ids, with the transaction context optional, last and defaulting to null.
 */
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Item;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data.Worksheets
{
    public interface IWorksheetInventoryTransferQueries
    {
        Task<IEnumerable<WorksheetInventoryTransferOrderModel>> GetOnOrderQuantityBasedOnPurchaseOrderAsync(ItemModel[] items, int sourceStoreId, int[] storeIds, IMeldadexTransactionContext context = null);

        Task<IEnumerable<WorksheetInventoryTransferOrderModel>> GetItemsWithGivenFixedQtyAsync(ItemModel[] items, int sourceStoreId, int[] storeIds, int qtyToBeOrdered, IMeldadexTransactionContext context = null);

        Task<IEnumerable<WorksheetInventoryTransferOrderModel>> GetItemsRecentlySoldAsync(ItemModel[] items, int sourceStoreId, int[] storeIds, DateTime startDate, DateTime endDate, IMeldadexTransactionContext context = null);

        /// <summary>
        /// Unlike the methods above, takes one destination store and an existing worksheet id, and
        /// no transaction context.
        /// </summary>
        Task<IEnumerable<WorksheetInventoryTransferOrderModel>> GetInventoryTransferWorksheetContentsByWorksheetIdAsync(int worksheetId, int sourceStoreId, int destinationStoreId);
    }
}
