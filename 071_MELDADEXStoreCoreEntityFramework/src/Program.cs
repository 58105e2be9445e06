/*
 * Times one item query against the store and prints the elapsed time and result count. Main reads
 * the "MELDADEXSampleTest" connection string from the app config and passes it to LoadTestItem.
 */
using MELDADEX.Store.Core.EntityFramework.Enums;
using System;
using System.Diagnostics;
using System.Linq;

namespace MELDADEX.Store.Core.EntityFramework.DemoApp
{
    class Program
    {
        static void Main() => LoadTestItem(System.Configuration.ConfigurationManager.ConnectionStrings["MELDADEXSampleTest"].ConnectionString);

        private static void LoadTestItem(string connectionString)
        {
            Stopwatch sw = new Stopwatch();
            // The timed span includes building the store object as well as the GetMulti call.
            sw.Start();
            MELDADEXStoreEntityFramework storeCore = new MELDADEXStoreEntityFramework(connectionString);
            var res = storeCore.ItemService.GetMulti("%", new RelatedItem[] { });
            sw.Stop();
            Console.WriteLine(string.Format("Elapsed={0}, cnt: {1}", sw.Elapsed, res.Count));
        }
    }
}
