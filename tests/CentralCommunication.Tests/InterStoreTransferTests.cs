/*
 * Covers a stock transfer between stores end to end. TransferOut seeds store 11's sent order to
 * store 12 with one entry and its order document. ReportToStoreHub builds a store-side hub context
 * around its own vault folder, runs the store extension's feedback handler on that order, and
 * returns what it queued for central. The tests then post the store's feedback to central's hub,
 * inspect the replace job the store side makes, or put that job into central's vault folder and
 * wait for central to apply it along with the matching order for store 12. Each instance has a
 * unique number, so its rows and jobs can be found by it.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using MELDADEX.Central.Communication.Components;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Communication.Flash.Components;
using MELDADEX.Communication.Flash.Components.Services.Configurations;
using MELDADEX.Communication.Flash.Managers;
using MELDADEX.Communication.Flash.Models.DTOPackages;
using MELDEZO.Communication.Extension.InterStoreTransfer.Central;
using Xunit;

namespace CentralCommunication.Tests
{
    /// <summary>
    /// The inter-store transfer: central's extension (003) in the service, and the store's (028)
    /// in a store hub made here of the same framework, as the store's communication hub runs it.
    /// </summary>
    [Collection("central service")]
    public class InterStoreTransferTests
    {
        private readonly CentralServiceFixture service;
        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own number for items,
        /// orders and job names.
        /// </summary>
        private readonly string number = "TO-" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public InterStoreTransferTests(CentralServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public async Task A_sent_transfer_reported_by_its_store_is_mirrored_as_a_job_for_the_other_store()
        {
            TransferOut();
            // Data is JSON inside a JSON string, hence the escaped quotes. The feedback path names
            // destination 0, an empty GUID, and the transfer extension by name.
            var feedback = $"{{ \"PackageId\": \"{Guid.NewGuid()}\", \"Data\": \"{{\\\"PONumber\\\":\\\"{number}\\\",\\\"StoreId\\\":11}}\", \"FeedbackPath\": \"0/{Guid.Empty}/MELDEZO Inter Store Transfer Extension\" }}";

            var response = await service.Client.PostAsync("api/hub/feedbackbogroupstatus", new StringContent(feedback, Encoding.UTF8, "application/json"));

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // The mirrored number carries the source store as five digits and an underscore
            // (00011_ for store 11), and its job waits in store 12's vault.
            var mirror = service.Jobs(12).First(o => o.Name.EndsWith($"(PO Number: 00011_{number})"));
            var order = mirror.Jobs.Single(o => o.Table == "PurchaseOrder");
            // The mirror belongs to store 12, names store 11 as the other side, and has POType 2
            // where the seeded order had 3.
            Assert.Equal("12", order.Fields.Single(o => o.Name == "StoreID").Value);
            Assert.Equal("11", order.Fields.Single(o => o.Name == "OtherStoreID").Value);
            Assert.Equal("2", order.Fields.Single(o => o.Name == "POType").Value);
            // The entry job links to its order through a foreign field holding the order's
            // SyncGuid, not a numeric ID.
            Assert.Equal(order.Fields.Single(o => o.Name == "SyncGuid").Value, mirror.Jobs.Single(o => o.Table == "PurchaseOrderEntry").ForeignFields.Single(o => o.Name == "PurchaseOrderID").Value);
        }

        [Fact]
        public void The_store_hub_sends_its_purchase_order_to_central_as_a_replace_job()
        {
            TransferOut();

            // Only the holder whose package name contains this test's number counts, since the
            // store vault folder is shared by every test.
            var job = Assert.Single(ReportToStoreHub(), o => o.PackageName.Contains(number));

            var order = Newtonsoft.Json.JsonConvert.DeserializeObject<BusinessObject>(MELDADEX.Communication.Core.Helpers.DataStringHelper.Decompress(job.Data));
            Assert.Equal(JobOperation.Replace, order.JobOperation);
            // Each header job carries its lines as linked jobs: the order entry under the order,
            // and the document entry under the document.
            Assert.Equal("PurchaseOrderEntry", Assert.Single(order.Jobs.Single(o => o.Table == "PurchaseOrder").LinkedJobs).Table);
            Assert.Equal("POD_OrderEntry", Assert.Single(order.Jobs.Single(o => o.Table == "POD_Order").LinkedJobs).Table);
        }

        [Fact]
        public async Task The_store_order_for_central_is_applied_and_its_report_makes_the_matching_transfer_that_central_applies_too()
        {
            TransferOut();
            // Opening central's vault folder here lets the store job arrive as if the store hub
            // had delivered it.
            var central = new MELDADEXFlashVault(Destination.Central, Path.Combine(service.VaultFolder, "0"));
            central.Insert(Assert.Single(ReportToStoreHub(), o => o.PackageName.Contains(number)));

            // Central's hub applies the order and hands its report to 003, which makes the matching transfer
            // in for store 12 and central's own copy of it; the hub applies that copy too.
            await CentralServiceFixture.WaitFor(() => !central.GetTopAvailableBO(int.MaxValue).Any(o => o.PackageName.Contains(number))
                && Convert.ToInt32(service.Scalar($"SELECT COUNT(*) FROM PurchaseOrder WHERE PONumber = '00011_{number}' AND StoreID = 12")) > 0);

            // Exactly one store 12 row with the prefixed number shows the matching transfer was
            // applied once.
            Assert.Equal(1, Convert.ToInt32(service.Scalar($"SELECT COUNT(*) FROM PurchaseOrder WHERE PONumber = '00011_{number}' AND StoreID = 12")));
            // Store 11's own order keeps the plain number, so this query can match only the
            // mirrored order.
            var order = Convert.ToInt32(service.Scalar($"SELECT ID FROM PurchaseOrder WHERE PONumber = '00011_{number}'"));
            Assert.Equal(1, Convert.ToInt32(service.Scalar($"SELECT COUNT(*) FROM PurchaseOrderEntry WHERE PurchaseOrderID = {order}")));
            // The mirrored document's RmsID points back at the mirrored order's ID.
            Assert.Equal(order, Convert.ToInt32(service.Scalar($"SELECT RmsID FROM POD_Order WHERE Number = '00011_{number}'")));
            // Alongside central's applied copy, exactly one job for store 12 must be queued.
            Assert.Single(service.Jobs(12), o => o.Name.EndsWith($"(PO Number: 00011_{number})"));
        }

        /// <summary>
        /// Store 11's report on its order, taken by 028 in a store hub made of the same framework: the jobs
        /// that hub's vault for central then holds.
        /// </summary>
        private System.Collections.Generic.List<MELDADEX.Communication.Flash.Models.VaultEntries.BusinessObjectHolder> ReportToStoreHub()
        {
            // The store vault sits beside central's vault inside the fixture's temporary folder,
            // so it is deleted with it.
            var folder = Path.Combine(service.VaultFolder, "..", "Store11Vault");
            // This hub stands for store 11, has a single vault for central, and gets a new
            // ServiceId on each call.
            var config = new MELDADEXFlashHubConfig { ServiceId = Guid.NewGuid(), Destination = new Destination(11) };
            config.Vaults.Add(new MELDADEXFlashVaultConfig { Destination = Destination.Central });
            var vaults = new MELDADEXFlashVaultManager();
            // Every call uses the same folder, so callers pick out their own holder by number.
            vaults.Initialize(folder);
            var context = new MELDADEXFlashContext();
            // One context ties the config to the vault manager, and both the extension and its hub
            // proxy are given it.
            context.Initialize(new MELDADEXFlashContextInitArgument { Config = config, Logger = MELDEZOLogger.Instance, VaultManager = vaults });
            var extension = new MELDEZOStoreInterStoreTransferExtension();
            extension.Initialize(new MELDADEXFlashExtensionInitArgument
            {
                ConnectionString = service.ConnectionString,
                Logger = MELDEZOLogger.Instance,
                FlashContext = context,
                HubProxy = new MELDADEXFlashHubProxy { Logger = MELDEZOLogger.Instance, FlashContext = context, Config = config },
            });

            // The feedback names the order by its plain number and its store, in the same shape
            // central's hub receives.
            extension.FeedbackBoGroupStatus(new RMHDTOFeedbackBoGroupStatusPackage { Data = $"{{\"PONumber\":\"{number}\",\"StoreId\":11}}" });

            // Up to 10 holders are read from the vault for central, the only vault in the config.
            return vaults.GetVault(config.Vaults[0]).GetTopAvailableBO(10).ToList();
        }

        /// <summary>
        /// Store 11's transfer out to store 12, sent, with one entry and its order document.
        /// </summary>
        private void TransferOut()
        {
            // SCOPE_IDENTITY in the same batch returns the new row's ID; it is cast because SQL
            // Server gives it back as numeric.
            var item = Convert.ToInt32(service.Scalar($"INSERT INTO Item (ItemLookupCode, Description, Price) VALUES ('{number}', 'Lamp', 20); SELECT CAST(SCOPE_IDENTITY() AS int)"));
            // Each ID feeds the next insert: the order goes into the entry, and the order and
            // entry go into the document rows, tying all four tables to one transfer.
            var order = Convert.ToInt32(service.Scalar($"INSERT INTO PurchaseOrder (PONumber, StoreID, POType, Status, OtherStoreID) VALUES ('{number}', 11, 3, 1, 12); SELECT CAST(SCOPE_IDENTITY() AS int)"));
            var entry = Convert.ToInt32(service.Scalar($"INSERT INTO PurchaseOrderEntry (PurchaseOrderID, StoreID, ItemID, QuantityOrdered, Price) VALUES ({order}, 11, {item}, 4, 20); SELECT CAST(SCOPE_IDENTITY() AS int)"));
            var document = Convert.ToInt32(service.Scalar($"INSERT INTO POD_Order (Number, StoreID, RmsID, DocType, Status) VALUES ('{number}', 11, {order}, 3, 1); SELECT CAST(SCOPE_IDENTITY() AS int)"));
            // The document entry points at the order entry through RmsID and at the item through
            // EntryID.
            service.Execute($"INSERT INTO POD_OrderEntry (OrderID, StoreID, RmsID, EntryID, EntryType, Quantity) VALUES ({document}, 11, {entry}, {item}, 2, 4)");
        }
    }
}
