/*
 * Connects to a store database and reports the ten items with the most transaction entries on one
 * day, returning each row as a DailySalesModel. Main builds the shared store wrapper first, and
 * GetTop10BestSales depends on it.
 */
using System;
using System.Collections.Generic;
using MELDADEX.Store.Core.EntityFramework;
using MELDADEX.Store.Core.EntityFramework.Enums;

namespace SelectItemCustomModel
{
    internal class Program
    {
        static string connectionString = @"Server=.\SQL2016;Initial Catalog=MELDADEXSampleTest;Persist Security Info=False;User ID=sa;Password=<password>;";
        /// <summary>
        /// Null until Main assigns it, so GetTop10BestSales must run after that.
        /// </summary>
        static MELDADEXStoreEntityFramework _storeEntityFramework = null;

        static void Main(string[] args)
        {
            _storeEntityFramework = new MELDADEXStoreEntityFramework(connectionString);

            var bestSales = GetTop10BestSales(DateTime.Now.Date);
        }

        /// <summary>
        /// Outputs the top 10 selling items of the given day into a custom class model.
        /// </summary>
        static IList<DailySalesModel> GetTop10BestSales(DateTime transDate)
        {
            // The day is a half-open range, so entries at exactly the next midnight count toward
            // the next day. Ranking counts entries, not quantity sold.
            string sql = @"
                        select top 10 i.ItemLookupCode, i.ItemType, i.Description, count(t.ItemID) TransactionCount, sum(t.Price * t.Quantity) Total
                        from dbo.Item i
                            inner join dbo.TransactionEntry t on i.ID = t.ItemID
                            inner join dbo.[Transaction] tt on t.TransactionNumber = tt.TransactionNumber
                        where t.TransactionTime >= @__fromDate and t.TransactionTime < @__toDate
                        group by i.ItemLookupCode, i.ItemType, i.Description
                        order by TransactionCount desc";

            // The anonymous object's property names supply the @__fromDate and @__toDate
            // parameters. Any time on a day, such as 15:30, becomes a range from that day's
            // midnight to the next midnight.
            return _storeEntityFramework.ItemService.QueryBy<DailySalesModel>(sql, new {
                                        __fromDate = transDate.Date,
                                        __toDate = transDate.Date.AddDays(1),
            });
        }
    }

    /// <summary>
    /// Property names match the query's column aliases.
    /// </summary>
    public class DailySalesModel
    {
        public string ItemLookupCode { get; set; }
        public string Description { get; set; }
        public ItemType ItemType { get; set; }
        public int TransactionCount { get; set; }
        public decimal Total { get; set; }
    }
}
