/*
 * Builds rows for an inventory transfer worksheet: one per item and destination store, holding the
 * stock figures at the source and destination stores and a quantity to transfer. Three entry
 * points seed that quantity differently (sales in a date range, a fixed quantity, or open
 * purchase-order quantities), and a fourth reloads the rows of an existing worksheet. Each writes
 * the item IDs into a table through WorksheetContentsHelper and passes its name to
 * GetInvTransferItems, which runs qryItemDynamic against that table once for the source store and
 * once per destination store. With a transaction context the caller's connection is used;
 * otherwise a connection is opened and closed here.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Worksheets;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.Services.Data.Worksheets
{
    public class WorksheetInventoryTransferQueries : IWorksheetInventoryTransferQueries
    {
        // query for recently sold item
        const string qryrecentlySold = @"SELECT TransactionEntry.StoreID, TransactionEntry.ItemID,
         SUM(TransactionEntry.Quantity) As Quantity
         FROM TransactionEntry
         INNER JOIN {0} tempTable ON tempTable.ID = TransactionEntry.ItemID
         INNER JOIN[Transaction] ON[Transaction].TransactionNumber = TransactionEntry.TransactionNumber 
         AND[Transaction].StoreID = TransactionEntry.StoreID WHERE Convert(date, [Transaction].Time) >= Convert(date, @StartDate) AND Convert(date, [Transaction].Time) <= Convert(date, @EndDate)
         AND TransactionEntry.StoreID in ({1})  GROUP BY TransactionEntry.StoreID, TransactionEntry.ItemID";

        /// <summary>
        /// {0} is a store ID and {1} the item-ID table. The LEFT joins keep every listed item even
        /// when it has no ItemDynamic row at that store; Cost then falls back to Item.Cost.
        /// StoreAvailability is 1 only when GlobalCatalog holds an 'Item' row for the item's
        /// SyncGuid at that store.
        /// </summary>
        const string qryItemDynamic = @"
        SELECT DISTINCT {0} AS [StoreID],
                        I.[ID] AS [ItemID],
                        Isnull([ItemDynamic].[Cost], I.[Cost]) as Cost, 
                        [ItemDynamic].[Quantity] as [Quantity],
                        [ItemDynamic].[QuantityCommitted],
                        [ItemDynamic].[ReorderPoint],
                        [ItemDynamic].[RestockLevel],
                        I.[ItemLookupCode],
                        I.[Description] AS [ItemDescription],
                        CASE WHEN GC.[SyncGuid] IS null THEN 0 ELSE 1 END AS [StoreAvailability]
        FROM [Item] I
            INNER JOIN {1} tempTable            ON I.[ID] = tempTable.[ID]
            LEFT OUTER JOIN [ItemDynamic]       ON [ItemDynamic].[ItemID] = I.[ID] AND [ItemDynamic].[Storeid] = {0}
            LEFT OUTER JOIN [GlobalCatalog] GC  ON [GC].[SyncGuid] = [I].[SyncGuid] AND [GC].[StoreID]= {0} AND [GC].[TableName]='Item'
        ";
        
        /// <summary>
        /// Here {0} is the comma-separated store list and {1} the item-ID table, the reverse of
        /// qryrecentlySold. Outstanding quantity is ordered minus received for PoType 0, 1, 2 and 4
        /// and is negated for 3 and 5. Ordered 10 and received 4 gives 6 for type 0 and -6 for type
        /// 3. Only orders with Status below 2, not fully received, with matching header and entry
        /// store, and with InventoryLocation other than 1 are counted.
        /// </summary>
        const string qrySqlGetOnOrderQty = @"SELECT ItemID,PurchaseOrderEntry.StoreID,
        SUM(CASE PoType
        WHEN 0 THEN QuantityOrdered - QuantityReceivedToDate
        WHEN 1 THEN QuantityOrdered - QuantityReceivedToDate
        WHEN 2 THEN QuantityOrdered - QuantityReceivedToDate
        WHEN 3 THEN -QuantityOrdered + QuantityReceivedToDate
        WHEN 4 THEN QuantityOrdered - QuantityReceivedToDate
        WHEN 5 THEN -QuantityOrdered + QuantityReceivedToDate
        END) As Quantity FROM PurchaseOrderEntry
        INNER JOIN PurchaseOrder ON PurchaseOrder.ID = PurchaseOrderEntry.PurchaseOrderID 
        INNER JOIN {1} tmpTable ON [PurchaseOrderEntry].ItemID =tmpTable.ID
        WHERE (PurchaseOrder.Status < 2) AND 
        (QuantityReceivedToDate < QuantityOrdered) AND Purchaseorder.StoreID = PurchaseOrderEntry.StoreID 
        AND (InventoryLocation <> 1) AND 
        PurchaseOrderEntry.STOREID IN ({0})    
        GROUP BY ItemID, PurchaseOrderEntry.StoreID";

        private IConnectionStringFactory _csf;

        public WorksheetInventoryTransferQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }              
        
        /// <summary>
        ///  Retrieve recent sold quantity at stores
        /// </summary>
        /// <param name="items"></param>
        /// <param name="sourceStoreId"></param>
        /// <param name="storeIds"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        async Task<IEnumerable<WorksheetInventoryTransferOrderModel>> IWorksheetInventoryTransferQueries.GetItemsRecentlySoldAsync(ItemModel[] items, int sourceStoreId, int[] storeIds, DateTime startDate, DateTime endDate, IMeldadexTransactionContext context)
        {
            // Null or empty items return an empty array before any connection is opened.
            if (items == null || items.Length == 0)
                return new WorksheetInventoryTransferOrderModel[0];

            // To avoid [Select * from item where id in ({0})] with large number of ids,
            // the ids are inserted into a temporary table first and the items are fetched by joining it with the item table
            SqlConnection sql; if (context == null) { sql = new SqlConnection(_csf.GetConnectionString()); await sql.OpenAsync(); } else { sql = context.Connection; }

            // The returned name is placed into the SQL text below, so those queries have to run on
            // this same connection.
            var tempTable = await WorksheetContentsHelper.PrepareItemsForWorksheet(items, sql, context);

            // Sums sold quantity per store and item over transactions whose calendar date, with
            // the time dropped, lies between startDate and endDate inclusive, for the listed
            // stores only.
            var recentlySold = await sql.QueryAsync<WorksheetPurchaseOrderModel>(qryrecentlySold.Args(tempTable, string.Join(",", storeIds))
                                                            , new { StartDate = startDate, EndDate = endDate }
                                                            , context?.Transaction);

            // With useSourceQty each row's Quantity is the sold total for that store and item, or
            // 0 when nothing was sold there.
            var invTransferItems = await GetInvTransferItems(sourceItems: items,
                                                             tempTable: tempTable,
                                                             sourceStoreId: sourceStoreId,
                                                             storeIds: storeIds,
                                                             itemFromPOorInvTrWksh: recentlySold,
                                                             sqlcon: sql,
                                                             useSourceQty: true,
                                                             context: context);

            // Only a connection opened by this method is closed; a caller's connection stays open
            // for its transaction.
            if (context == null)
            {
                sql.Close();
                sql.Dispose();
            }

            // Rows whose summed sales are zero or negative are dropped.
            return invTransferItems?.Where(i => i.Quantity > 0).ToArray();
        }

        /// <summary>
        ///  Retrive items with supplied service feed qty
        /// </summary>
        /// <param name="items"></param>
        /// <param name="sourceStoreId"></param>
        /// <param name="storeIds"></param>
        /// <param name="qtyToBeOrdered"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        async Task<IEnumerable<WorksheetInventoryTransferOrderModel>> IWorksheetInventoryTransferQueries.GetItemsWithGivenFixedQtyAsync(ItemModel[] items, int sourceStoreId, int[] storeIds, int qtyToBeOrdered, IMeldadexTransactionContext context)
        {
            // Null or empty items return an empty array before any connection is opened.
            if (items == null || items.Length == 0)
                return new WorksheetInventoryTransferOrderModel[0];

            // To avoid [Select * from item where id in ({0})] with large number of ids,
            // the ids are inserted into a temporary table first and the items are fetched by joining it with the item table
            SqlConnection sqlcon; if (context == null) { sqlcon = new SqlConnection(_csf.GetConnectionString()); await sqlcon.OpenAsync(); } else { sqlcon = context.Connection; }

            var tempTable = await WorksheetContentsHelper.PrepareItemsForWorksheet(items, sqlcon, context);
            await WorksheetPO_InvTransfer_QueriesHolder.PrepareItemDynamic(tempTable, storeIds, sqlcon, context);

            // Joining on 1 equals 1 pairs every item with every store; three items and two stores
            // give six seed rows, each with Quantity set to qtyToBeOrdered.
            var itemFromPOorInvTrWksh = from i in items
                                        join s in storeIds on 1 equals 1
                                        select new WorksheetPurchaseOrderModel
                                        {
                                            ItemID = i.ID,
                                            StoreID = s,
                                            Price = i.Cost,
                                            ItemDescription = i.Description,
                                            ItemLookupCode = i.ItemLookupCode,
                                            Quantity = qtyToBeOrdered
                                        };

            // With useSourceQty every item and store pair returned by qryItemDynamic gets
            // qtyToBeOrdered as its Quantity.
            var invTransferItems = await GetInvTransferItems(sourceItems: items,
                                                             tempTable: tempTable,
                                                             sourceStoreId: sourceStoreId,
                                                             storeIds: storeIds,
                                                             itemFromPOorInvTrWksh: itemFromPOorInvTrWksh,
                                                             sqlcon: sqlcon,
                                                             useSourceQty: true, context: context);

            if (context == null)
            {
                sqlcon.Close();
                sqlcon.Dispose();
            }

            // Unlike the other entry points, rows are not filtered by quantity, so a
            // qtyToBeOrdered of 0 still returns every row.
            return invTransferItems.ToArray();
        }

        /// <summary>
        /// Retrieving on order quantity from purchase order. so the quantity will be in togo
        /// </summary>
        /// <param name="items"></param>
        /// <param name="sourceStoreId"></param>
        /// <param name="storeIds"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        async Task<IEnumerable<WorksheetInventoryTransferOrderModel>> IWorksheetInventoryTransferQueries.GetOnOrderQuantityBasedOnPurchaseOrderAsync(ItemModel[] items, int sourceStoreId, int[] storeIds, IMeldadexTransactionContext context)
        {
            // Null or empty items return an empty array before any connection is opened.
            if (items == null || items.Length == 0)
                return new WorksheetInventoryTransferOrderModel[0];

            SqlConnection sqlcon; if (context == null) { sqlcon = new SqlConnection(_csf.GetConnectionString()); await sqlcon.OpenAsync(); } else { sqlcon = context.Connection; }

            var tempTable = await WorksheetContentsHelper.PrepareItemsForWorksheet(items, sqlcon, context);

            // The argument order matches qrySqlGetOnOrderQty: the store list first, then the table
            // name.
            var itemFromPO = await sqlcon.QueryAsync<WorksheetPurchaseOrderModel>(
                qrySqlGetOnOrderQty.Args(string.Join(",", storeIds), tempTable), transaction: context?.Transaction);

            // useSourceQty stays false, so Quantity is derived from reorder point and restock
            // level, with the on-order quantity subtracted.
            var invTransferItems = await GetInvTransferItems(sourceItems: items,
                                                             tempTable: tempTable,
                                                             sourceStoreId: sourceStoreId,
                                                             storeIds: storeIds,
                                                             itemFromPOorInvTrWksh: itemFromPO,
                                                             sqlcon: sqlcon,
                                                             context: context);
            // Only pairs that still need stock, with Quantity above 0, are kept.
            var output = invTransferItems?.ToArray().Where(i => i.Quantity > 0);

            if (context == null)
            {
                sqlcon.Close();
                sqlcon.Dispose();
            }

            return output;
        }

        /// <summary>
        /// GetInvTransferItems = Retrieve item dynamic info for all items in source and destination store. 
        /// if item is found in itemFromPOorInvTrWksh then get the quantity from item or source store,
        /// else calculate the quantity based on reorder point
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sourceItems"></param>
        /// <param name="tempTable"></param>
        /// <param name="sourceStoreId"></param>
        /// <param name="storeIds"></param>
        /// <param name="itemFromPOorInvTrWksh"></param>
        /// <param name="sqlcon"></param>
        /// <param name="useSourceQty"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        private async Task<IEnumerable<WorksheetInventoryTransferOrderModel>> GetInvTransferItems<T>(ItemModel[] sourceItems, string tempTable,
            int sourceStoreId, int[] storeIds, IEnumerable<T> itemFromPOorInvTrWksh,
            SqlConnection sqlcon, bool useSourceQty = false, IMeldadexTransactionContext context = null) where T : IInventoryPOModel, new()
        {
            // Returns null rather than an empty sequence; the callers guard with ?. or have
            // already rejected empty items.
            if (sourceItems == null || sourceItems.Length == 0) return null;

            if (itemFromPOorInvTrWksh == null) itemFromPOorInvTrWksh = new T[0];
            // Distinct uses the default equality of T, so only duplicates equal under that
            // comparison are removed.
            itemFromPOorInvTrWksh = itemFromPOorInvTrWksh.Distinct();

            List<WorksheetInventoryTransferOrderModel> invTransferItems = new List<WorksheetInventoryTransferOrderModel>();

            var queryStrSource = qryItemDynamic.Args(sourceStoreId, tempTable);

            // A commandTimeout of 0 makes ADO.NET wait indefinitely for the query.
            IEnumerable<WkshInvTranferItemDynamicModel> sourceItemDynamicData = await sqlcon.QueryAsync<WkshInvTranferItemDynamicModel>(queryStrSource, transaction: context?.Transaction, commandTimeout: 0);

            // ToDictionary throws if the source-store query returns two rows with the same ItemID,
            // so that query must yield one row per item.
            var sourceItemDynamicDataDict = sourceItemDynamicData.ToDictionary(o => o.ItemID);


            // Issues one qryItemDynamic query per destination store, so the number of round trips
            // grows with storeIds.
            foreach (var storeId in storeIds)
            {
                var queryStrDest = qryItemDynamic.Args(storeId, tempTable);

                var destItemDynamicData = (await sqlcon.QueryAsync<WkshInvTranferItemDynamicModel>(queryStrDest, transaction: context?.Transaction, commandTimeout: 0)).ToList();

                // The inner join keeps only destination rows for items in sourceItems; an ID
                // listed twice yields duplicate rows, which the final GroupBy removes.
                var itemWithDestDynamic = destItemDynamicData.Join(sourceItems,
                                     itemDB => itemDB.ItemID,
                                     itemS => itemS.ID,
                                     (itemDB, itemS) => itemDB).ToList();


                foreach (WkshInvTranferItemDynamicModel destItem in itemWithDestDynamic)
                {
                    // The seed row must match both item and store; without one, ID and WorksheetID
                    // are 0 and any seed quantity counts as 0.
                    T storeInvTranfer = itemFromPOorInvTrWksh.Where(x => x.ItemID == destItem.ItemID && x.StoreID == destItem.StoreID).FirstOrDefault();

                    WkshInvTranferItemDynamicModel sourceItemDynamic = null;
                    // Source stock and source availability come from the source store's row for the
                    // item. Without one, QuantityAtSource is 0 and SourceStoreAvailability is false.
                    sourceItemDynamicDataDict.TryGetValue(destItem.ItemID, out sourceItemDynamic);

                    // Without useSourceQty, available is Quantity minus QuantityCommitted, and at
                    // or below ReorderPoint the result is RestockLevel minus (available plus seed
                    // quantity). Quantity 5, committed 1, reorder point 6, restock 20 and 3 on
                    // order: available 4 is at most 6, so 20 - (4 + 3) = 13. Available 7 would
                    // give 0.
                    invTransferItems.Add(new WorksheetInventoryTransferOrderModel()
                    {
                        SourceStoreAvailability = sourceItemDynamic?.StoreAvailability ?? false,
                        StoreAvailability = destItem.StoreAvailability,
                        WorksheetID = storeInvTranfer != null ? storeInvTranfer.WorksheetID : 0,
                        ID = storeInvTranfer != null ? storeInvTranfer.ID : 0,
                        ItemDescription = destItem.ItemDescription,
                        ItemLookupCode = destItem.ItemLookupCode,
                        Price = destItem.Cost,
                        ItemID = destItem.ItemID,
                        StoreID = destItem.StoreID,
                        QuantityAtSource = sourceItemDynamic?.Quantity ?? 0,
                        QuantityAtDestination = destItem.Quantity,
                        Quantity = useSourceQty ? (storeInvTranfer != null ? storeInvTranfer.Quantity : 0) :
                        (destItem.Quantity - destItem.QuantityCommitted <= destItem.ReorderPoint ?
                                   destItem.RestockLevel - ((destItem.Quantity - destItem.QuantityCommitted) + (storeInvTranfer != null ? storeInvTranfer.Quantity : 0))
                                   : 0)
                    });
                }
            }

            // Keeps the first row for each store and item pair, which removes the duplicates
            // produced by the join above.
            var result = invTransferItems.GroupBy(o => new { o.StoreID, o.ItemID })
                                                             .Select(o => o.First());

            return result;
        }

        /// <summary>
        /// Get transfer items for inventory transfer worksheet
        /// </summary>
        /// <param name="worksheetId"></param>
        /// <param name="sourceStoreId"></param>
        /// <param name="destinationStoreId"></param>
        /// <returns></returns>
        async Task<IEnumerable<WorksheetInventoryTransferOrderModel>> IWorksheetInventoryTransferQueries.GetInventoryTransferWorksheetContentsByWorksheetIdAsync(int worksheetId, int sourceStoreId, int destinationStoreId)
        {
            // The connection is owned here and disposed by the using block; no transaction is
            // involved.
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                // destinationStoreId is written into the SQL as a constant StoreID, so each stored
                // row matches the destination store's row in the lookup inside
                // GetInvTransferItems.
                var invTrItems = await sql.QueryAsync<WorksheetInventoryTransferOrderModel>(string.Format(@"SELECT invTR.ID,invTR.WorksheetID,
                    invTR.ItemID,invTR.DetailID,invTR.QuantityToTransfer as Quantity,
                    Item.ItemLookupCode,Item.Description as ItemDescription,Item.Cost as Price,{0} as StoreID 
                    FROM Worksheet_InventoryTransfer invTR inner join Item ON invTR.ItemID=Item.ID 
                    WHERE invTR.WorksheetID = @worksheetId",destinationStoreId),
                    new { WorksheetId = worksheetId });


                // A worksheet with no rows returns that empty result without building the item
                // table.
                if (invTrItems.Count() == 0) //return empty, since no record found in the DB 
                    return invTrItems;

                var items = invTrItems.Select(ti => new ItemModel()
                {
                    ItemLookupCode = ti.ItemLookupCode,
                    Description = ti.ItemDescription,
                    ID = ti.ItemID
                });

                // We may get huge number of items that has contributed in creation of this worksheet
                // To avoid passing ids in the sql query (1. query size limitation, however its like 2GB, 2. huge size of the query- too much ATs)
                // We have decided to construct a datatable of item ids and pass this as a table valued param. This will make the query small because of table valued param
                // and also allow us to pass large amount of ids without hitting any limitations

                var dt = items.Select(x => new { ID = x.ID }).ToDataSet();
                // This overload takes the DataTable of IDs built above instead of the items and
                // transaction context.
                var tempTable = await WorksheetContentsHelper.PrepareItemsForWorksheet(sql, dt.Tables[0]);


                // Passing the stored rows as the seed with useSourceQty keeps each row's
                // QuantityToTransfer as Quantity and preserves its ID and WorksheetID, while the
                // source-store query supplies QuantityAtSource.
                var dp = await GetInvTransferItems(sourceItems: items.ToArray(), tempTable: tempTable, sourceStoreId: sourceStoreId, storeIds: new int[] { destinationStoreId },
                                                      itemFromPOorInvTrWksh: invTrItems, sqlcon: sql, useSourceQty: true);

                return dp?.ToArray();
            }
        }
    }
}
