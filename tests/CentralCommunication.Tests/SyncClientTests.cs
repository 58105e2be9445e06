using System;
using System.IO;
using System.Linq;
using MELDADEX.SyncClientHelper;
using SelneRia.POS.Core.Shared.Helpers;
using Xunit;

namespace CentralCommunication.Tests
{
    /// <summary>
    /// The store's sync client (035) on the store database of these tests, in central mode, whose
    /// Configuration names store 11: an order it syncs is queued for central in the holder.
    /// </summary>
    [Collection("store database")]
    public class SyncClientTests
    {
        [Fact]
        public void A_purchase_order_synced_by_the_store_is_queued_as_a_job_for_central()
        {
            var connectionString = StoreDatabase.ConnectionString;
            StoreDatabase.Execute(@"INSERT INTO PurchaseOrder (PONumber, StoreID, POType, Status) VALUES ('PO-1', 11, 0, 1);
                INSERT INTO PurchaseOrderEntry (PurchaseOrderID, StoreID, QuantityOrdered, Price) VALUES (1, 11, 6, 3.5);
                INSERT INTO POD_Order (Number, StoreID, RmsID) VALUES ('PO-1', 11, 1);");

            // The store's settings file, as the store's programs load it at their start.
            RHSettingsBase.LoadConfig(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RMHPOS.config"));
            using (var client = new SyncClientHelper(connectionString))
            {
                client.SyncPurchaseOrder("PO-1").GetAwaiter().GetResult();
            }

            var job = StoreDatabase.Holder(0).Single(o => o.Name == "PurchaseOrder");
            var purchaseOrder = Assert.Single(job.Jobs);
            Assert.Equal("PO-1", purchaseOrder.Fields.Single(o => o.Name == "PONumber").Value);
            Assert.Equal(new[] { "PurchaseOrderEntry", "POD_Order" }, purchaseOrder.LinkedJobs.Select(o => o.Table));
        }
    }
}
