/*
 * Holds SQL text for worksheet calculations: on-order quantities from open purchase orders,
 * ItemDynamic stock levels, and quantities sold between two dates. Placeholders such as {0} and
 * {1} stand for a store ID list and a table of item IDs, and callers fill them in before running
 * the text. PrepareItemDynamic builds and runs a script that adds the missing ItemDynamic rows for
 * each store.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Services.Extensions;
using System;
using System.Threading.Tasks;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace MELDADEX.Central.Manager.Services.Data.Worksheets
{
    public class WorksheetPO_InvTransfer_QueriesHolder
    {
        /// <summary>
        /// {0} is the store ID list and {1} is the table holding item IDs. PoType 3 and 5 are
        /// negated, so ordered 10 and received 4 adds +6 for type 0 and -6 for type 3. Any other
        /// PoType makes the CASE NULL, which SUM ignores. Only orders with Status &lt; 2 and not
        /// fully received, where the order store equals the entry store and InventoryLocation
        /// &lt;&gt; 1, are counted.
        /// </summary>
        public const string sqlGetOnOrderQtyBasedOnPurchaseOrders = @"SELECT ItemID,PurchaseOrderEntry.StoreID,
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
        /// {0} is the store ID list and {1} is the table whose ID column holds item IDs.
        /// </summary>
        public const string sqlGetItemDynamicQuantity = @"select storeId,ItemId,Cost, 
        ItemDynamic.RestockLevel,ItemDynamic.ReorderPoint,
        ItemDynamic.Quantity,ItemDynamic.QuantityCommitted
        FROM ItemDynamic
        INNER JOIN {1} tempTable ON ItemDynamic.ItemID = tempTable.ID
        where Storeid in ({0})  ";

        //FILTERING CONDITION: StartDate <= Trans.Time <= EndDate
        public const string sqlGetRecentlySoldItems = @"SELECT TransactionEntry.StoreID, TransactionEntry.ItemID,
         SUM(TransactionEntry.Quantity) As Quantity
         FROM TransactionEntry
         INNER JOIN {0} tempTable ON tempTable.ID = TransactionEntry.ItemID
         INNER JOIN[Transaction] ON[Transaction].TransactionNumber = TransactionEntry.TransactionNumber 
         AND[Transaction].StoreID = TransactionEntry.StoreID WHERE Convert(date, [Transaction].Time) >= Convert(date, @StartDate) AND Convert(date, [Transaction].Time) <= Convert(date, @EndDate)
          GROUP BY TransactionEntry.StoreID, TransactionEntry.ItemID";

        //FILTERING CONDITION: StartDate <= Trans.Time <= EndDate AND Stores ({1})
        public const string sqlGetRecentlySoldItemsWithStoresFilter = @"SELECT TransactionEntry.StoreID, TransactionEntry.ItemID,
         SUM(TransactionEntry.Quantity) As Quantity
         FROM TransactionEntry
         INNER JOIN {0} tempTable ON tempTable.ID = TransactionEntry.ItemID
         INNER JOIN[Transaction] ON[Transaction].TransactionNumber = TransactionEntry.TransactionNumber 
         AND[Transaction].StoreID = TransactionEntry.StoreID WHERE Convert(date, [Transaction].Time) >= Convert(date, @StartDate) AND Convert(date, [Transaction].Time) <= Convert(date, @EndDate)
         AND TransactionEntry.StoreID in ({1})  GROUP BY TransactionEntry.StoreID, TransactionEntry.ItemID";
        
        /// <summary>
        /// {0} is the item table. Transaction rows are matched on both TransactionNumber and
        /// StoreID.
        /// </summary>
        private const string qryRecentlySold = @"SELECT TransactionEntry.StoreID, TransactionEntry.ItemID,
         SUM(TransactionEntry.Quantity) As Quantity
         FROM TransactionEntry
         INNER JOIN {0} tempTable ON tempTable.ID = TransactionEntry.ItemID
         INNER JOIN[Transaction] ON[Transaction].TransactionNumber = TransactionEntry.TransactionNumber 
         AND[Transaction].StoreID = TransactionEntry.StoreID";
        /// <summary>
        /// Convert(date, ...) drops the time part, so both ends count whole days. A StartDate of
        /// the 1st at 15:00 still includes a sale on the 1st at 08:00.
        /// </summary>
        private const string filterConditionQryRecentlySold = @"Convert(date, [Transaction].Time) >= Convert(date, @StartDate) AND Convert(date, [Transaction].Time) <= Convert(date, @EndDate)
        ";
        /// <summary>
        /// The leading space keeps the GROUP BY from running into the preceding text when the
        /// pieces are concatenated.
        /// </summary>
        private const string groupByQryRecentlySold = @" GROUP BY TransactionEntry.StoreID, TransactionEntry.ItemID";

        /// <summary>
        /// Builds one script and runs it once per store. The script disables three ItemDynamic
        /// triggers, inserts the missing rows, and then re-enables the triggers. With no context,
        /// transaction is null and each run is executed outside a transaction.
        /// </summary>
        public async static Task PrepareItemDynamic(
            string tableName, int[] stores, SqlConnection con,
            IMeldadexTransactionContext context = null)
        {
            var tableName2 = "ItemDynamic";
            // Each trigger is checked in sys.objects before it is disabled or enabled, so a
            // missing trigger is skipped without an error.
            var triggerName = new List<string>() { "tr_ItemAvgCost", "tr_ItemDynamicDeleted", "tr_ItemStoreQty" };
            var qry = string.Empty;
            foreach (var t in triggerName)
            {
                qry = qry +
                            $@"
                               IF EXISTS(SELECT [sys].[objects].Name FROM [sys].[objects] WHERE OBJECT_NAME([sys].[objects].parent_object_id) = '{tableName2}' and [sys].[objects].type = 'TR' and [sys].[objects].Name = '{t}')
                            BEGIN
                                 DISABLE TRIGGER [dbo].[{t}] ON [dbo].[{tableName2}]
                            END; ";

            }
            // The doubled braces leave a literal {0}, which Args(store) fills with the store ID.
            // The LEFT JOIN with "ItemDynamic.ItemID is null" keeps only items that have no row
            // for that store. New rows start at quantity 0 and copy tax, price, cost and reorder
            // fields from Item.
            qry = qry + $@"
                    INSERT INTO ItemDynamic([ItemID],[StoreID],[Quantity],[QuantityCommitted],
                    TaxID,ReorderPoint,RestockLevel, Price,Cost,PriceLevelA,
                    PriceLevelB, PriceLevelC, MSRP, SalePrice,SaleStartDate,SaleEndDate,LowerBound,
                    UpperBound,BuydownPrice,BuydownQuantity)
                    SELECT[tmpTable].[ID] as ItemID,{{0}},0,0,
                    [item].TaxID,[item].ReorderPoint,[item].RestockLevel, [item].Price,[item].Cost,[item].PriceA,
                    [item].PriceB,[item].PriceC, [item].MSRP, [item].SalePrice,[item].SaleStartDate,[item].SaleEndDate,
                    [item].PriceLowerBound,[item].PriceUpperBound,[item].BuydownPrice,[item].BuydownQuantity
                    FROM {tableName} AS [tmpTable]
                    INNER JOIN[item] ON[tmpTable].[ID]= [item].ID
                    LEFT OUTER JOIN[ItemDynamic] on[tmpTable].[ID]=[ItemDynamic].ItemID AND[item].[ID]=[itemDynamic].[ItemID]
                    AND[ItemDynamic].[StoreID]={{0}}
                    where ItemDynamic.ItemID is null;
                    ";
            // Enabling comes after the INSERT, so the triggers are disabled only while the new
            // rows are added.
            foreach (var t in triggerName)
            {
                qry = qry +
                            $@"
                               IF EXISTS(SELECT [sys].[objects].Name FROM [sys].[objects] WHERE OBJECT_NAME([sys].[objects].parent_object_id) = '{tableName2}' and [sys].[objects].type = 'TR' and [sys].[objects].Name = '{t}')
                            BEGIN
                                 ENABLE TRIGGER [dbo].[{t}] ON [dbo].[{tableName2}]
                            END; ";

            }
            // An empty stores array runs nothing. Otherwise the whole script runs once per store,
            // so the triggers are toggled each time.
            foreach (var store in stores)
            {
                await con.ExecuteAsync(qry.Args(store), transaction: context?.Transaction);
            }
        }

    }
}
