using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using MELDADEX.SyncClientHelper;
using Newtonsoft.Json;
using SelneRia.POS.Core.Shared.Helpers;
using Xunit;

namespace CentralCommunication.Tests
{
    /// <summary>
    /// The store's sync client (035) on a store database of its own in central mode, whose
    /// Configuration names store 11: an order it syncs is queued for central in the holder.
    /// </summary>
    public class SyncClientTests
    {
        [Fact]
        public void A_purchase_order_synced_by_the_store_is_queued_as_a_job_for_central()
        {
            var database = "RMHStoreSync_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var connectionString = $"Data Source=127.0.0.1;Initial Catalog={database};User ID=sa;Password=MELDADEX;";
            using (var conn = new SqlConnection("Data Source=127.0.0.1;Initial Catalog=master;User ID=sa;Password=MELDADEX;"))
            {
                conn.Open();
                new SqlCommand($"CREATE DATABASE [{database}]", conn).ExecuteNonQuery();
                conn.ChangeDatabase(database);
                var script = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MELDADEXCentral.sql"));
                foreach (var batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline).Where(o => !string.IsNullOrWhiteSpace(o)))
                {
                    new SqlCommand(batch, conn).ExecuteNonQuery();
                }
                new SqlCommand(@"INSERT INTO Configuration (StoreID) VALUES (11);
                    INSERT INTO ConfigurationExt (XmlData) VALUES ('<Configuration><CentralMode>1</CentralMode></Configuration>');
                    INSERT INTO PurchaseOrder (PONumber, StoreID, POType, Status) VALUES ('PO-1', 11, 0, 1);
                    INSERT INTO PurchaseOrderEntry (PurchaseOrderID, StoreID, QuantityOrdered, Price) VALUES (1, 11, 6, 3.5);
                    INSERT INTO POD_Order (Number, StoreID, RmsID) VALUES ('PO-1', 11, 1);", conn).ExecuteNonQuery();
            }

            // The store's settings file, as the store's programs load it at their start.
            RHSettingsBase.LoadConfig(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RMHPOS.config"));
            using (var client = new SyncClientHelper(connectionString))
            {
                client.SyncPurchaseOrder("PO-1").GetAwaiter().GetResult();
            }

            var job = Holder(connectionString);
            Assert.Equal("PurchaseOrder", job.Name);
            var purchaseOrder = Assert.Single(job.Jobs);
            Assert.Equal("PO-1", purchaseOrder.Fields.Single(o => o.Name == "PONumber").Value);
            Assert.Equal(new[] { "PurchaseOrderEntry", "POD_Order" }, purchaseOrder.LinkedJobs.Select(o => o.Table));
        }

        /// <summary>
        /// The job queued for central (store 0), once the holder has written it.
        /// </summary>
        private static BusinessObject Holder(string connectionString)
        {
            for (var i = 0; i < 100; i++)
            {
                using (var conn = new SqlConnection(connectionString))
                {
                    conn.Open();
                    if (new SqlCommand("SELECT Job FROM CentralHolderUpstream WHERE StoreID = 0", conn).ExecuteScalar() is string job)
                    {
                        return JsonConvert.DeserializeObject<BusinessObject>(DataStringHelper.Decompress(job));
                    }
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException("No job in the holder.");
        }
    }
}
