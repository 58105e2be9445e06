/*
 * Builds purchase-order worksheet lines and answers related lookups against the store database
 * through Dapper. Each line generator first loads the chosen items into a worksheet table. It then
 * reads per-store stock from ItemDynamic, open purchase orders, or sales in a date range, and
 * turns those rows into lines with a quantity. Every generator hands its lines to
 * GetItemsWithSupplierLinked, which loads supplier rows for the same items and expands each line
 * per supplier. Methods that take an IMeldadexTransactionContext run all their queries on the
 * caller's connection and transaction, so tables created in one step stay visible to the next; the
 * other methods open their own connection per call.
 */
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Dapper;

namespace MELDADEX.Central.Manager.Services.Data.Worksheets
{
    /// <summary>
    /// Interface members are implemented explicitly, so they can only be called through
    /// IWorksheetPOPlannerQueries. The query strings below are templates whose numbered
    /// placeholders are filled by Args with table names and comma-joined ID lists.
    /// </summary>
    public class WorksheetPOPlannerQueries : IWorksheetPOPlannerQueries
    {
        #region Queries
        #region Main
        /// <summary>
        /// Sums the open quantity per item and store, with {0} as the store list and {1} as the
        /// item table. Types 3 and 5 add the quantity negated. For example, a type 0 entry ordered
        /// 10 and received 4 gives +6, a type 3 entry ordered 5 and received 2 gives -3, and
        /// together they sum to 3. Only orders with Status below 2, entries not yet fully received,
        /// and entries whose store matches the order's store are counted.
        /// </summary>
        private const string sqlGetOnOrderQtyBasedOnPurchaseOrders = @"SELECT ItemID,PurchaseOrderEntry.StoreID,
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


        /// <summary>
        /// Returns one row per item and store from ItemDynamic, with {0} as the store list and {1}
        /// as the item table. Items with no ItemDynamic row in a store produce nothing for that
        /// store.
        /// </summary>
        private const string sqlGetItemDynamicQuantity = @"select storeId,ItemId,Cost, 
        ItemDynamic.RestockLevel,ItemDynamic.ReorderPoint,
        ItemDynamic.Quantity,ItemDynamic.QuantityCommitted
        FROM ItemDynamic
        INNER JOIN {1} tempTable ON ItemDynamic.ItemID = tempTable.ID
        where Storeid in ({0})  ";

        /// <summary>
        /// Same rows as the query above, kept only when available stock (Quantity minus
        /// QuantityCommitted) is zero or less, or at or below ReorderPoint. For example, Quantity
        /// 10, committed 4 and reorder point 6 gives 6, so the row is kept.
        /// </summary>
        private const string sqlGetItemDynamicWithQtyFilter = @"select storeId,ItemId,Cost, 
        ItemDynamic.RestockLevel,ItemDynamic.ReorderPoint,
        ItemDynamic.Quantity,ItemDynamic.QuantityCommitted
        FROM ItemDynamic
        INNER JOIN {1} tempTable ON ItemDynamic.ItemID = tempTable.ID
        where Storeid in ({0})   and ([ItemDynamic].[Quantity]-[ItemDynamic].[QuantityCommitted]<=0 OR ItemDynamic.Quantity-ItemDynamic.QuantityCommitted <= ItemDynamic.ReorderPoint)";

        /// <summary>
        /// The ten TaxIDnn columns are unpivoted with UNION, which also removes duplicate (ID,
        /// TaxID) pairs, so a tax repeated in two slots is counted once. Slots with no matching TAX
        /// row drop out in the inner join, and the remaining percentages are summed per ItemTax ID.
        /// </summary>
        private const string sqlGetItemTaxesWithPercentage = @"SELECT A.ID, SUM([Tax].[Percentage]) AS[Percentage] FROM(
                 SELECT[ID], [TaxID01] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID02] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID03] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID04] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID05] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID06] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID07] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID08] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID09] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID10] AS[TaxID] FROM [ItemTax] )A
                 INNER JOIN[TAX] ON A.[TaxID]=[TAX].[ID] GROUP BY A.ID";

        private const string sqlGetSupplierItemsList =
@"Select [SupplierList].[ID],[SupplierList].[MinimumOrder],[SupplierList].[ItemID],[SupplierList].[SupplierID],
        [SupplierList].[Cost],[SupplierList].[ReorderNumber],[SupplierList].[MasterPackQuantity],S.SupplierName,
        ISNULL([POA_Item].[TaxGroupID],0) AS [TaxRate],A.[Percentage] AS [TaxPercent] from SupplierList Inner Join
        Supplier S on Supplierlist.SupplierId = S.ID 
        INNER JOIN {0} tempTable ON Supplierlist.ItemID = tempTable.ID 
        LEFT OUTER JOIN [POA_Item] ON [POA_Item].[ID]=[tempTable].[ID]
        LEFT OUTER JOIN (SELECT A.ID, SUM([Tax].[Percentage]) AS[Percentage] FROM(
                 SELECT[ID], [TaxID01] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID02] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID03] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID04] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID05] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID06] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID07] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID08] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID09] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID10] AS[TaxID] FROM [ItemTax] )A
                 INNER JOIN[TAX] ON A.[TaxID]=[TAX].[ID] GROUP BY A.ID)A ON A.[ID]=ISNULL([POA_Item].[TaxGroupID],0) ";

        /// <summary>
        /// Same shape as the primary-supplier query, but restricted to the supplier IDs placed in
        /// {1}. TaxPercent comes back null when the item's tax group, or 0 if it has none, has no
        /// summed taxes.
        /// </summary>
        private const string sqlGetSupplierItemsFromSelectedSupplierList =
@"Select [SupplierList].[ID],[SupplierList].[MinimumOrder],[SupplierList].[ItemID],[SupplierList].[SupplierID],
        [SupplierList].[Cost],[SupplierList].[ReorderNumber],[SupplierList].[MasterPackQuantity],S.SupplierName,
        ISNULL([POA_Item].[TaxGroupID],0) AS [TaxRate],A.[Percentage] AS [TaxPercent] from SupplierList Inner Join
        Supplier S on Supplierlist.SupplierId = S.ID 
        INNER JOIN {0} tempTable ON Supplierlist.ItemID = tempTable.ID 
        LEFT OUTER JOIN [POA_Item] ON [POA_Item].[ID]=[tempTable].[ID]
        LEFT OUTER JOIN (SELECT A.ID, SUM([Tax].[Percentage]) AS[Percentage] FROM(
                 SELECT[ID], [TaxID01] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID02] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID03] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID04] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID05] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID06] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID07] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID08] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID09] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID10] AS[TaxID] FROM [ItemTax] )A
                 INNER JOIN[TAX] ON A.[TaxID]=[TAX].[ID] GROUP BY A.ID)A ON A.[ID]=ISNULL([POA_Item].[TaxGroupID],0)  WHERE [SupplierList].[SupplierId] In ({1})";
        
        /// <summary>
        /// Keeps only the SupplierList rows whose supplier equals the SupplierId stored on the item
        /// itself, so an item yields at most its primary supplier's rows.
        /// </summary>
        private const string sqlGetPrimarySupplierItemList =
@"Select [SupplierList].[ID],[SupplierList].[MinimumOrder],[SupplierList].[ItemID],[SupplierList].[SupplierID],
        [SupplierList].[Cost],[SupplierList].[ReorderNumber],[SupplierList].[MasterPackQuantity],S.SupplierName,
        ISNULL([POA_Item].[TaxGroupID],0) AS [TaxRate],A.[Percentage] AS [TaxPercent] from SupplierList Inner Join
        Supplier S on Supplierlist.SupplierId = S.ID 
        INNER JOIN {0} tempTable ON Supplierlist.ItemID = tempTable.ID 
        LEFT OUTER JOIN [POA_Item] ON [POA_Item].[ID]=[tempTable].[ID]
        LEFT OUTER JOIN (SELECT A.ID, SUM([Tax].[Percentage]) AS[Percentage] FROM(
                 SELECT[ID], [TaxID01] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID02] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID03] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID04] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID05] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID06] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID07] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID08] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID09] AS[TaxID] FROM [ItemTax] UNION
                 SELECT [ID], [TaxID10] AS[TaxID] FROM [ItemTax] )A
                 INNER JOIN[TAX] ON A.[TaxID]=[TAX].[ID] GROUP BY A.ID)A ON A.[ID]=ISNULL([POA_Item].[TaxGroupID],0)  WHERE [SupplierList].[SupplierID]  in (select SupplierId From Item INNER JOIN {0} tempTable ON Item.ID = tempTable.ID WHERE Item.ID = [SupplierList].[ItemID] )";

        /// <summary>
        /// Runs two statements in one batch. The first drops #tempSuppList if it already exists, so
        /// a repeated call on the same connection does not fail on creation. It then ranks each
        /// item's SupplierList rows by Cost ascending, then ID descending, and keeps rank 1, the
        /// cheapest row with ties going to the highest ID. Unlike the other supplier queries, it
        /// selects no TaxPercent column.
        /// </summary>
        private const string sqlGetMinCostSupplierItemsList = @"IF OBJECT_ID('tempdb..#tempSuppList') IS NOT NULL
                        DROP TABLE #tempSuppList;
		SELECT [Cost],[ID] INTO #tempSuppList FROM (SELECT [SupplierList].[COST] AS [Cost],[SupplierList].[ID],ROW_NUMBER() OVER (PARTITION BY [SupplierList].[ItemID] ORDER BY [SupplierList].[COST],[SupplierList].[ID] DESC) AS [RowNo] FROM [SupplierList] 
        INNER JOIN {0} tempItems ON [SupplierList].[ItemID]=tempItems.[ID]) [Ranked] WHERE [Ranked].[RowNo]=1;
        Select [SupplierList].[ID],[SupplierList].[MinimumOrder],[SupplierList].[ItemID],[SupplierList].[SupplierID],
        [SupplierList].[Cost],[SupplierList].[ReorderNumber],[SupplierList].[MasterPackQuantity],S.SupplierName,ISNULL([POA_Item].[TaxGroupID],0) AS [TaxRate] from SupplierList Inner Join
        Supplier S on Supplierlist.SupplierId = S.ID 
        INNER JOIN #tempSuppList ON Supplierlist.ID = #tempSuppList.ID 
        LEFT OUTER JOIN [POA_Item] ON [POA_Item].[ID]=[SupplierList].[ItemID]";

        /// <summary>
        /// Sums sold quantity per store and item, with {0} as the item table and {1} as the store
        /// list. Both ends are compared as dates, so the range includes whole days: a start and end
        /// on the same day cover every transaction of that day.
        /// </summary>
        private const string sqlGetRecentlySoldItems = @"SELECT TransactionEntry.StoreID, TransactionEntry.ItemID,
         SUM(TransactionEntry.Quantity) As Quantity
         FROM TransactionEntry
         INNER JOIN {0} tempTable ON tempTable.ID = TransactionEntry.ItemID
         INNER JOIN[Transaction] ON[Transaction].TransactionNumber = TransactionEntry.TransactionNumber 
         AND[Transaction].StoreID = TransactionEntry.StoreID WHERE Convert(date, [Transaction].Time) >= Convert(date, @StartDate) AND Convert(date, [Transaction].Time) <= Convert(date, @EndDate)
         AND TransactionEntry.StoreID in ({1})  GROUP BY TransactionEntry.StoreID, TransactionEntry.ItemID";
        #endregion
        #region Master PO
        /// <summary>
        /// Takes the last seven characters of every numeric MasterPO, casts them to INT and returns
        /// the highest, or 0 when there are none. For example, "0000123" yields 123.
        /// </summary>
        private const string sqlGetNextMasterPONumber = @"SELECT ISNULL(MAX(CAST(RIGHT(MasterPO, 7) AS INT)), 0)  AS NextPONumber
        FROM Worksheetheader_MasterPO WHERE ISNUMERIC(MasterPO) <> 0 ";
        #endregion

        #region PurchaseOrder
        /// <summary>
        /// The left join keeps headers that have no master PO, returning MasterPO as null for them.
        /// </summary>
        private const string sqlGetWorksheetHeader_PurchaseOrder =
            @"Select poh.*,MasterPO from WorksheetHeader_PurchaseOrder
            poh left outer join WORKSHEETheader_masterpo mPO on poh.MasterPOId= mpo.ID where worksheetID=@WorksheetId";

        /// <summary>
        /// Counts purchase orders with the given number whose WorksheetID is 0.
        /// </summary>
        private const string sqlGetExistingPONotCreatedByWorksheet =
            "SELECT COUNT(ID) FROM PurchaseOrder WHERE PONumber = @PONumber AND WorksheetID = 0";
        #endregion

        #endregion

        /// <summary>
        /// Used only by the methods that open their own connection; the context-based methods use
        /// the caller's connection instead.
        /// </summary>
        private IConnectionStringFactory _csf;
        private string sqlExcludeItemsCondition = string.Format(@"(Item.itemtype <> {0}) or (Item.Itemtype = {1} and Item.IsGlobalVoucher =0)
                                        Item.DoNotOrder=0", ItemType.ServiceItem, ItemType.Voucher);

        public WorksheetPOPlannerQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        /// <summary>
        /// Runs inside the caller's transaction, so rows that transaction has written but not yet
        /// committed are included in the maximum.
        /// </summary>
        async Task<int> IWorksheetPOPlannerQueries.GetNextMasterPONumberAsync(IMeldadexTransactionContext context)
        {
            return await context.Connection.ExecuteScalarAsync<int>(sqlGetNextMasterPONumber, null, context.Transaction);
        }

        /// <summary>
        /// Returns true when at least one purchase order with this number has WorksheetID 0.
        /// </summary>
        async Task<bool> IWorksheetPOPlannerQueries.CheckExistingPONotCreatedByWorksheet(string poNumber)
        {
            using (var connection = new SqlConnection(_csf.GetConnectionString()))
            {
                await connection.OpenAsync();
                return await connection.ExecuteScalarAsync<int>(sqlGetExistingPONotCreatedByWorksheet, new
                {
                    PONumber = poNumber
                }) != 0;
            }
        }

        /// <summary>
        /// Gives every item-store pair found in ItemDynamic the same fixed quantity. Because the
        /// supplier step runs with useSourceQty set, that quantity is kept, and a qtyToBeOrdered of
        /// zero or less drops every line.
        /// </summary>
        async Task<IEnumerable<WorksheetPurchaseOrderModel>> IWorksheetPOPlannerQueries.GetItemsWithGivenFixedQty(IMeldadexTransactionContext context,
            ItemModel[] items, int[] storeIds, int qtyToBeOrdered, SupplierItemSelectionMode supplierItemSelection, int[] suppliers)
        {
            if (items == null || items.Length == 0)
            {
                return new WorksheetPurchaseOrderModel[] { };
            }
            // The worksheet table must exist on the context connection before
            // GetItemDynamicQuantitiesAsync joins against it, so these calls have to run in this
            // order.
            var tempTable = await WorksheetContentsHelper.PrepareItemsForWorksheet(items, context.Connection, context);
            await WorksheetPO_InvTransfer_QueriesHolder.PrepareItemDynamic(tempTable, storeIds, context.Connection, context);
            var itemDynamic = await GetItemDynamicQuantitiesAsync(context, tempTable, storeIds);
            // The inner join drops items with no ItemDynamic row, and lists an item as many times
            // as it appears in items. Price starts as the store cost and is replaced later by a
            // non-zero supplier cost.
            var itemsWithDynamic = itemDynamic.Join(items, i => i.ItemID, im => im.ID, (i, im) => new WorksheetPurchaseOrderModel
            {
                ItemDescription = im.Description,
                ItemLookupCode = im.ItemLookupCode,
                ItemID = im.ID,
                Price = i.Cost,
                Quantity = qtyToBeOrdered,
                StoreID = i.StoreID
            });
            return await GetItemsWithSupplierLinked(context, itemsWithDynamic, supplierItemSelection, suppliers, true);
        }

        /// <summary>
        /// Lines are built from stock at or below the reorder point, with an ordered quantity that
        /// aims back at the restock level. On empty input this returns an empty array, but the
        /// supplier step can still return null.
        /// </summary>
        async Task<IEnumerable<WorksheetPurchaseOrderModel>> IWorksheetPOPlannerQueries.GetOnOrderQuantityBasedOnPurchaseOrderAsync(
            IMeldadexTransactionContext context, ItemModel[] items, int[] stores, SupplierItemSelectionMode supplierItemSelectionMode, int[] suppliers = null)
        {
            if (items == null || items.Length == 0)
            {
                return new WorksheetPurchaseOrderModel[] { };
            }
            var itemDynamicWithOnOrder = await GetItemsFromOnOrderAndItemDynamic(context, items, stores);
            return await GetItemsWithSupplierLinked(context, itemDynamicWithOnOrder, supplierItemSelectionMode, suppliers);
        }

        /// <summary>
        /// Combines filtered ItemDynamic rows with the open on-order totals for the same store and
        /// item, keeping one line per stock row.
        /// </summary>
        private async Task<IEnumerable<WorksheetPurchaseOrderModel>> GetItemsFromOnOrderAndItemDynamic(IMeldadexTransactionContext context,
          ItemModel[] items, int[] stores)
        {
            var tempTable = await WorksheetContentsHelper.PrepareItemsForWorksheet(items, context.Connection, context);
            await WorksheetPO_InvTransfer_QueriesHolder.PrepareItemDynamic(tempTable, stores, context.Connection, context);
            // Runs with {0} as the store list and {1} as the temp table, matching the placeholder
            // order of the on-order query.
            var itemsFromPOWithOnOrderQty = await context.Connection.QueryAsync<WorksheetPurchaseOrderModel>(
                    sqlGetOnOrderQtyBasedOnPurchaseOrders.Args(string.Join(",", stores), tempTable), null,
                    context.Transaction);
            // The GroupJoin with DefaultIfEmpty works as a left join, so stock rows with no open
            // purchase order still produce a line, paired with a fresh model. A line is kept when
            // the on-order total is zero or less, or not above ReorderPoint. Worked example:
            // Quantity 10, committed 2, on order 3, reorder point 6 and restock level 20 give
            // available 8. Since 8 - 3 = 5 is at most 6, Quantity = 20 - (8 + 3) = 9; otherwise it
            // would be 0.
            return
                (await GetItemDynamicQuantitiesAsync(context, tempTable, stores, true))
                .Join(items, id => id.ItemID, im => im.ID,
                                (id, im) => new { id, im }).
                     GroupJoin(itemsFromPOWithOnOrderQty, a => new { storeId = a.id.StoreID, itemId = a.id.ItemID },
                     poItem => new { storeId = poItem.StoreID, itemId = poItem.ItemID }, (a, itemDynamicWithOnOrder) => new
                     {
                         a,
                         itemDynamicWithOnOrder
                     }).SelectMany(a => a.itemDynamicWithOnOrder.DefaultIfEmpty(
                                new WorksheetPurchaseOrderModel()), (a, ip) => new { a, ip })
                                .Where(a => (a.ip.Quantity <= 0 || (a.ip.Quantity <= a.a.a.id.ReorderPoint)))
                                .Select(a => new WorksheetPurchaseOrderModel
                                {
                                    ItemDescription = a.a.a.im.Description,
                                    ItemLookupCode = a.a.a.im.ItemLookupCode,
                                    Price = a.a.a.id.Cost,
                                    ItemID = a.a.a.id.ItemID,
                                    StoreID = a.a.a.id.StoreID,
                                    ReorderPoint = a.a.a.id.ReorderPoint,
                                    RestockLevel = a.a.a.id.RestockLevel,
                                    QuantityOnHand = a.a.a.id.Quantity - a.a.a.id.QuantityCommitted,
                                    Quantity =
                                   a.a.a.id.Quantity - a.a.a.id.QuantityCommitted - a.ip.Quantity <= a.a.a.id.ReorderPoint
                                   ? a.a.a.id.RestockLevel - (a.a.a.id.Quantity - a.a.a.id.QuantityCommitted + a.ip.Quantity) : 0,
                                });
        }
        /// <summary>
        /// The filtered variant is used only by the on-order path; the fixed-quantity path reads
        /// every item-store row.
        /// </summary>
        private async Task<IEnumerable<ItemDynamicModel>> GetItemDynamicQuantitiesAsync(IMeldadexTransactionContext context, string tempTable, int[] stores, bool includeQtyFilter = false)
        {
            var query = includeQtyFilter ? sqlGetItemDynamicWithQtyFilter : sqlGetItemDynamicQuantity;
            return await context.Connection.QueryAsync<ItemDynamicModel>(
                query.Args(string.Join(",", stores), tempTable),
                null,
                context.Transaction);
        }

        /// <summary>
        /// Selects the supplier query by mode: Minimum picks the cheapest row per item, Selected
        /// restricts to the given suppliers, and any other mode uses the item's primary supplier.
        /// The temp table always fills {0}.
        /// </summary>
        private async Task<IEnumerable<POSupplierItemModel>> GetSupplierItems(IMeldadexTransactionContext context,
            int[] items, string tempTable, SupplierItemSelectionMode supplierItemSelectionMode, int[] suppliers = null)
        {
            // Returns null rather than an empty sequence, and GetItemsWithSupplierLinked passes
            // that null on.
            if (items == null || items.Length == 0) { return null; }
            string query = sqlGetPrimarySupplierItemList;
            List<string> arguments = new List<string>();
            arguments.Add(tempTable);
            if (supplierItemSelectionMode == SupplierItemSelectionMode.Minimum)
            {
                query = sqlGetMinCostSupplierItemsList;
            }
            else if (supplierItemSelectionMode == SupplierItemSelectionMode.Selected)
            {
                // Selected mode needs a non-null suppliers array, because string.Join throws on
                // null.
                query = sqlGetSupplierItemsFromSelectedSupplierList;
                arguments.Add(string.Join(",", suppliers));
            }
            return await context.Connection.QueryAsync<POSupplierItemModel>(
                query.Args(arguments.ToArray()), null, context.Transaction);
        }

        /// <summary>
        /// Builds one line per store and item from the units sold between the two dates. The sold
        /// total becomes the order quantity, since the supplier step is called with useSourceQty
        /// set.
        /// </summary>
        async Task<IEnumerable<WorksheetPurchaseOrderModel>> IWorksheetPOPlannerQueries.GetItemsRecentlySold(
          IMeldadexTransactionContext context, ItemModel[] items, int[] storeIds, SupplierItemSelectionMode supplierItemSelectionMode,
          int[] supplierIds, DateTime startDate, DateTime endDate)
        {
            if (items == null || items.Length == 0)
            {
                return new WorksheetPurchaseOrderModel[] { };
            }
            var tempTable = await WorksheetContentsHelper.PrepareItemsForWorksheet(items, context.Connection, context);
            // Items sold in a store outside storeIds, or not sold in the range, produce no line.
            // Lines with a net sold quantity of zero or less are later removed by the supplier
            // step's positive-quantity filter.
            var itemsWithPO =
                (await context.Connection.QueryAsync<WorksheetPurchaseOrderModel>(
                    sqlGetRecentlySoldItems.Args(tempTable, string.Join(",", storeIds)), new
                    {
                        StartDate = startDate,
                        EndDate = endDate
                    },
                    context.Transaction))
                 .Join(items, e => e.ItemID, i => i.ID, (e, i) => new WorksheetPurchaseOrderModel
                 {
                     ItemID = e.ItemID,
                     ItemLookupCode = i.ItemLookupCode,
                     ItemDescription = i.Description,
                     StoreID = e.StoreID,
                     Quantity = e.Quantity
                 });
            return await GetItemsWithSupplierLinked(context, itemsWithPO, supplierItemSelectionMode, supplierIds, true);
        }

        /// <summary>
        /// Emits one line per store line and supplier pair, so an item carried by two selected
        /// suppliers yields two lines per store. Returns null, not an empty sequence, when there
        /// are no items or no supplier rows. Lines whose final Quantity is zero or less are dropped.
        /// </summary>
        private async Task<IEnumerable<WorksheetPurchaseOrderModel>> GetItemsWithSupplierLinked(IMeldadexTransactionContext context,
            IEnumerable<WorksheetPurchaseOrderModel> items, SupplierItemSelectionMode supplierItemSelectionMode, int[] suppliers = null, bool useSourceQty = false)
        {
            // Supplier rows are loaded once per distinct item, even when the same item appears on
            // lines for several stores.
            int[] itemIds = items.Select(i => i.ItemID).Distinct().ToArray();
            if (itemIds == null || itemIds.Length == 0)
            {
                return null;
            }
            // Builds a one-column table of the distinct IDs and loads it into a new worksheet
            // table on the same connection and transaction, so the supplier queries can join
            // against it.
            DataSet itemsDataSet = itemIds.Select(x => new { ItemID = x }).ToDataSet();
            var tempTable = await WorksheetContentsHelper.PrepareItemsForWorksheet(context.Connection, itemsDataSet.Tables[0], context.Transaction);
            IEnumerable<POSupplierItemModel> supplierItems = await GetSupplierItems(context, itemIds, tempTable, supplierItemSelectionMode, suppliers);
            if (supplierItems == null) { return null; }
            // When useSourceQty is false, the quantity is derived from stock. If RestockLevel and
            // ReorderPoint are both 0, the quantity is 0 and the line is dropped. Otherwise the
            // need is RestockLevel minus QuantityOnHand; if it exceeds MasterPackQuantity, the
            // line's own positive Quantity caps it, and if not, the master pack size is used.
            // Example: restock 20, on hand 8, pack 6, Quantity 9 gives need 12, which is capped to
            // 9. With pack 12, the result is 12.
            return supplierItems.Join(items, sItemKeySelector => sItemKeySelector.ItemId,
                                  itemsKeySelector => itemsKeySelector.ItemID, (supplier, ie) =>
                                      new WorksheetPurchaseOrderModel
                                      {
                                          ItemLookupCode = ie.ItemLookupCode,
                                          ItemDescription = ie.ItemDescription,
                                          ItemID = ie.ItemID,
                                          StoreID = ie.StoreID,
                                          SupplierID = supplier.SupplierId,
                                          SupplierName = supplier.SupplierName,
                                          OrderNumber = supplier.ReorderNumber ?? string.Empty,
                                          Price = supplier.Cost != 0 ? supplier.Cost : ie.Price,
                                          Quantity = useSourceQty ? ie.Quantity : (ie.RestockLevel == 0 && ie.ReorderPoint == 0
                                             ? 0 : ((ie.RestockLevel - ie.QuantityOnHand) > supplier.MasterPackQuantity ? (((ie.RestockLevel - ie.QuantityOnHand) > ie.Quantity && ie.Quantity>0) ? ie.Quantity : ie.RestockLevel - ie.QuantityOnHand) : supplier.MasterPackQuantity)),
                                          TaxRate = (double)Convert.ToInt32(supplier.TaxRate),
                                          TaxPercent = supplier.TaxPercent
                                      }).Where(p => p.Quantity > 0);
        }

        /// <summary>
        /// Returns null when no header exists for the worksheet; if several rows match, only the
        /// first is used.
        /// </summary>
        async Task<WorksheetHeaderPurchaseOrderModel> IWorksheetPOPlannerQueries.GetWorksheetHeaderPurchaseOrderAsync(int worksheetId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return (await sql.QueryAsync<WorksheetHeaderPurchaseOrderModel>(sqlGetWorksheetHeader_PurchaseOrder, new
                {
                    WorksheetId = worksheetId
                })).FirstOrDefault();
            }
        }

        /// <summary>
        /// Returns one row per item in contents. Items without a SupplierList row for this supplier
        /// still appear, with Cost 0 from ISNULL next to the item's own cost.
        /// </summary>
        async Task<IEnumerable<SupplierListWithItemCostModel>> IWorksheetPOPlannerQueries.GetSupplierCosts(int SupplierId, DataTable contents)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Maps the contents column ItemID onto the ID column of the worksheet table, which
                // is the column the query joins on.
                var mapping = new List<SqlBulkCopyColumnMapping>();
                mapping.Add(new SqlBulkCopyColumnMapping("ItemID", "ID"));
                var worksheetTable = await WorksheetContentsHelper.PrepareItemsForWorksheet(sql, contents, null, mapping);
                // The table name and supplier ID are placed into the text by string.Format, while
                // the other queries in this method take values as parameters.
                var query = string.Format(@"SELECT [Item].[ID] as [ItemId],
                [SupplierList].[ReorderNumber],
                ISNULL([SupplierList].[Cost],0) as Cost,[Item].[Cost] as ItemCost  FROM [Item]
                INNER JOIN [{0}] ON [{1}].ID = [Item].ID
                LEFT OUTER JOIN [SupplierList] ON [Item].ID=[SupplierList].ItemID
                AND [SupplierList].[SupplierID] = {2}", worksheetTable, worksheetTable, SupplierId);
                return await sql.QueryAsync<SupplierListWithItemCostModel>(query);
            }
        }

        /// <summary>
        /// Returns null when no Item row has this ID. When the item exists but has no row for this
        /// supplier, Cost is 0 and ReorderNumber is null; TaxRate is 0 when the item has no
        /// POA_Item row.
        /// </summary>
        async Task<SupplierListWithItemCostModel> IWorksheetPOPlannerQueries.GetSupplierCost(int supplierId, int itemId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                string query = @"SELECT [Item].[ID] as [ItemId],
                [SupplierList].[ReorderNumber],
                ISNULL([SupplierList].[Cost],0) as Cost,[Item].[Cost] as ItemCost,ISNULL([POA_Item].[TaxGroupID],0)AS [TaxRate]  FROM [Item]
                LEFT OUTER JOIN [SupplierList] ON [Item].ID=[SupplierList].ItemID
                AND [SupplierList].[SupplierID] = @SupplierID 
                LEFT OUTER JOIN [POA_Item] ON [POA_Item].[ID]=[Item].[ID]
                WHERE [Item].ID=@ItemID";
                // If the item has more than one SupplierList row for this supplier, only the first
                // one returned is used.
                return await sql.QueryFirstOrDefaultAsync<SupplierListWithItemCostModel>(query,
                    new { ItemID = itemId, SupplierID = supplierId });
            }
        }

        #region Performance Optimization
        /// <summary>
        /// For each ID in resultTable, StoreAvailability is 1 when GlobalCatalog has an 'Item' row
        /// with the item's SyncGuid for the delivery store, and 0 otherwise. resultTable must
        /// already exist on the context connection.
        /// </summary>
        async Task<IEnumerable<WorksheetPurchaseOrderModel>> IWorksheetPOPlannerQueries.GetItemsAvailabilityForLaterDisburse(IMeldadexTransactionContext context, string resultTable, int DeliverToStoreId)
        {
            // The table name is concatenated into the text, while the store ID is passed as the
            // @StoreId parameter.
            string Query = @"SELECT " + resultTable + @".ID as ItemID, CASE WHEN GC.SyncGuid is null Then 0 Else 1 End as StoreAvailability FROM " + resultTable + @" 
            INNER JOIN [Item] ON [Item].ID=" + resultTable + @".ID
            LEFT OUTER JOIN [GlobalCatalog] GC ON GC.SyncGuid=[Item].SyncGuid AND
            GC.TableName='Item' AND GC.StoreId=@StoreId";
            

            return await context.Connection.QueryAsync<WorksheetPurchaseOrderModel>(Query, new { StoreId = DeliverToStoreId }, context.Transaction);
        }
        #endregion
        /// <summary>
        /// Returns the summed tax percentage per ItemTax ID, using the same unpivot and sum as the
        /// supplier queries' tax subquery.
        /// </summary>
        async Task<IEnumerable<SalesTaxModel>> IWorksheetPOPlannerQueries.GetTaxesAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<SalesTaxModel>(
                    sqlGetItemTaxesWithPercentage);
            }
        }
    }
}
