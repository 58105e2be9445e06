/*
 * Builds T-SQL batches that recompute item-level values from the per-store ItemDynamic rows of a
 * set of item IDs: a weighted average cost, a deletion-log entry per dynamic row, and summed
 * on-hand and committed quantities. Each method returns an empty string for a null or empty list;
 * otherwise it removes duplicate IDs and inlines them as an IN list. The methods only build text,
 * and each batch drops any leftover temp table of the same name before creating it, so it can be
 * rerun in one session.
 */
namespace MELDADEX.Central.Communication.Central.Extension.Worksheet.Helpers
{
    using System.Collections.Generic;
    using System.Linq;
    public static class ItemDynamicWorksheetHelper
    {
        public static string GetUpdateItemAvgCostHQDatabaseQuery(IEnumerable<int> ItemIDList)
        {
            // Returning an empty string avoids producing an empty IN () list, which SQL Server
            // rejects as invalid syntax.
            if (ItemIDList == null || !ItemIDList.Any()) return string.Empty;

            // Example: IDs 3, 7, 3 give "3,7", which is formatted straight into the query text.
            var itemIdListString = string.Join(",", ItemIDList.Distinct());

            // Cost is a quantity-weighted average over rows with positive quantity: rows with cost
            // 2 and quantity 10 and with cost 5 and quantity 30 give (20 + 150) / 40 = 4.25. The
            // ELSE branch runs only when no listed item has any positive-quantity row. It then
            // takes the plain mean of SnapShotCost over rows with quantity zero or below, so costs
            // 3 and 5 give 8 / 2 = 4. Whenever any listed item has a positive row, items that lack
            // one keep their current cost.
            var query = $@"
                            IF OBJECT_ID('tempdb..#tr_Temp') IS NOT NULL
                                DROP TABLE #tr_Temp
                            IF OBJECT_ID('tempdb..#tr_Temp2') IS NOT NULL
                                DROP TABLE #tr_Temp2
                            BEGIN
                                SELECT
                                    ItemDynamic.ItemID,
                                    SUM(ItemDynamic.SnapShotCost * ItemDynamic.Quantity) AS TotalCost,
                                    SUM(ItemDynamic.Quantity)
                                    AS Quantity INTO #tr_Temp
                                FROM ItemDynamic
                                WHERE ItemDynamic.ItemID IN ({ itemIdListString })
                                AND ItemDynamic.Quantity > 0
                                GROUP BY ItemDynamic.ItemID
                                IF EXISTS (SELECT 1 FROM #tr_temp)
                                    BEGIN
                                        UPDATE Item
                                        SET Cost = #tr_Temp.TotalCost / #tr_Temp.Quantity
                                        FROM Item, #tr_Temp
                                        WHERE Item.ID = #tr_Temp.ItemID
                                    END
                                ELSE
                                    BEGIN
                                        SELECT
                                            ItemDynamic.ItemID,
                                            SUM(ItemDynamic.SnapshotCOst) AS TotalCost,
                                            SUM(1) AS Quantity INTO #tr_Temp2
                                        FROM ItemDynamic
                                        WHERE ItemDynamic.ItemID IN ({ itemIdListString })
                                        AND ItemDynamic.Quantity <= 0
                                        GROUP BY ItemDynamic.ItemID
                                        UPDATE Item
                                        SET Cost = #tr_Temp2.TotalCost / #tr_Temp2.Quantity
                                        FROM Item, #tr_Temp2
                                        WHERE Item.ID = #tr_Temp2.ItemID

                                        DROP TABLE #tr_Temp2
                                    END
                            END
                            DROP TABLE #tr_Temp";

            return query;
        }

        public static string GetUpdateItemDynamicDeletedHQDatabaseQuery(IEnumerable<int> ItemIDList)
        {
            if (ItemIDList == null || !ItemIDList.Any()) return string.Empty;

            var itemIdListString = string.Join(",", ItemIDList.Distinct());

            // Writes one HQRecordDeletedLog row, stamped with the server time, for every
            // ItemDynamic row of the listed items. The ItemDynamic rows themselves are left in
            // place by this query.
            var query = $@"
                            INSERT INTO HQRecordDeletedLog (TableName, IDFieldName, RecordID, StoreID, WhenDeleted)
                            SELECT 'ItemDynamic', 'ID', ID, StoreID, GetDate() 
                            FROM ItemDynamic
                            WHERE ItemDynamic.ItemID IN ({ itemIdListString })";
            return query;
        }

        public static string GetUpdateItemStoreQtyHQDatabaseQuery(IEnumerable<int> ItemIDList)
        {
            if (ItemIDList == null || !ItemIDList.Any()) return string.Empty;

            var itemIdListString = string.Join(",", ItemIDList.Distinct());

            // Totals Quantity and QuantityCommitted over all ItemDynamic rows of each item and
            // writes them onto Item. For example, store rows with quantities 4 and 6 give
            // Item.Quantity 10. The inner join leaves items that have no dynamic rows untouched.
            // The intermediate SELECT also returns the totals to the caller as a result set.
            var query = $@"
                            IF OBJECT_ID('tempdb..#tr_Temp3') IS NOT NULL
                                DROP TABLE #tr_Temp3
                            BEGIN
                                SELECT
                                    ItemDynamic.ItemID,
                                    SUM(ItemDynamic.Quantity) AS Quantity,
                                    SUM(ItemDynamic.QuantityCommitted) AS QuantityCommitted INTO #tr_Temp3
                                FROM ItemDynamic
                                WHERE ItemDynamic.ItemID IN ({ itemIdListString })
                                GROUP BY ItemDynamic.ItemID

                                select * from #tr_Temp3

                                UPDATE Item
                                SET Quantity = #tr_Temp3.Quantity,
                                    QuantityCommitted = #tr_Temp3.QuantityCommitted
                                FROM Item, #tr_Temp3
                                WHERE Item.ID = #tr_Temp3.ItemID

                                DROP TABLE #tr_Temp3
                            END";
            return query;
        }
    }
}
