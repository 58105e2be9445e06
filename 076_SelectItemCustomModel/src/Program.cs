/*
 * Finds the ten items with the most transaction entries on the current day and returns each one as
 * a DailySalesModel row. MainAsync must set the shared static store object before
 * GetTop10BestSalesAsync runs, because the query method reads that field.
 */
using MELDADEX.Store.Core.EntityFramework;
using System;
using System.Threading.Tasks;

namespace SelectItemCustomModel
{
    class Program
    {
        static string connectionString = "Server=.\\SQL2016;Initial Catalog=MELDADEXSampleTest;Persist Security Info=False;User ID=sa;Password=nonsense;";
        static MELDADEXStoreEntityFramework _storeEntityFramework = null;

        static void Main(string[] args)
        {
            // Main blocks on the async work with GetResult.
            MainAsync(args).GetAwaiter().GetResult();
        }

        static async Task MainAsync(string[] args)
        {
            _storeEntityFramework = new MELDADEXStoreEntityFramework(connectionString: connectionString);
            var items = await GetTop10BestSalesAsync(DateTime.Now.Date);
        }

        private static async Task<System.Collections.Generic.IList<DailySalesModel>> GetTop10BestSalesAsync(DateTime transDate)
        {
            string sql = @"
                        select top 10 i.ItemLookupCode, i.ItemType, i.Description, count(t.ItemID) TransactionCount, sum(t.Price * t.Quantity) Total
                        from dbo.Item i
                            inner join dbo.TransactionEntry t on i.ID = t.ItemID
                            inner join dbo.[Transaction] tt on t.TransactionNumber = tt.TransactionNumber
                        where t.TransactionTime >= @__fromDate and t.TransactionTime < @__toDate
                        group by i.ItemLookupCode, i.ItemType, i.Description
                        order by TransactionCount desc";

            // The date range is half-open. For example, a transDate of 15:30 on a given day runs
            // from midnight that day up to, but not including, the next midnight. The anonymous
            // member names match the @__fromDate and @__toDate parameters in the SQL.
            var result = await _storeEntityFramework.ItemService.QueryByAsync<DailySalesModel>(sql, new { __fromDate = transDate.Date, __toDate = transDate.Date.AddDays(1) });
            return result;
        }
    }

    /// <summary>
    /// Each property name matches a column name or alias in the query.
    /// </summary>
    public class DailySalesModel
    {
        public string ItemLookupCode { get; set; }
        public string Description { get; set; }
        public MELDADEX.Store.Core.EntityFramework.Enums.ItemType ItemType { get; set; }
        /// <summary>
        /// This counts the joined entry rows for the item, not the quantities sold.
        /// </summary>
        public int TransactionCount { get; set; }
        public decimal Total { get; set; }
    }
}
