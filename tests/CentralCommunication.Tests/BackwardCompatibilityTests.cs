/*
 * Checks how the backward compatibility extension moves jobs in the running service. A job in
 * store 14's vault is written to CentralHolderUpstream for that store, and a compressed classic
 * job for store 11 in that table is taken into store 11's jobs. A second test starts a store hub,
 * queues a department through FlashBridge and waits until it reaches the hub's database. Both
 * tests wait with CentralServiceFixture.WaitFor, since the service moves jobs in the background.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.FlashBridge.Arguments;
using MELDADEX.Central.FlashBridge.Components;
using MELDADEX.Communication.Core.Base;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Flash.Components;
using MELDADEX.Communication.Flash.Models.VaultEntries;
using Newtonsoft.Json;
using Xunit;

namespace CentralCommunication.Tests
{
    /// <summary>
    /// The backward compatibility extension (099) as the service runs it: a store not yet upgraded
    /// (14) takes its jobs from the classic holder, dbo.CentralHolderUpstream, and an upgraded one
    /// (11) from its vault, where the jobs that the Central Manager queues through FlashBridge go on
    /// their way to the store's hub.
    /// </summary>
    [Collection("central service")]
    public class BackwardCompatibilityTests
    {
        private readonly CentralServiceFixture service;

        public BackwardCompatibilityTests(CentralServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public async Task Jobs_go_to_the_classic_holder_for_a_classic_store_and_back_to_the_vault_for_an_upgraded_one()
        {
            var toClassic = Guid.NewGuid();
            // A vault opened directly on store 14's folder under the service's vault folder.
            var vault = new MELDADEXFlashVault(new Destination(14), Path.Combine(service.VaultFolder, "14"));
            // The holder carries the business object through Assign; the same SyncGuid finds the
            // job in the classic table later.
            vault.Insert(new BusinessObjectHolder { SyncGuid = toClassic, Destination = new Destination(14) }.Assign(new BusinessObject { SyncGuid = toClassic, Name = "To the classic store" }));
            var toFlash = Guid.NewGuid();
            // A classic job is the object serialized as JSON, wrapped in a DataRootObject with
            // Version 2 and serialized again, then compressed before insert.
            var classic = JsonConvert.SerializeObject(new DataRootObject { Data = JsonConvert.SerializeObject(new BusinessObject { SyncGuid = toFlash, Name = "From the classic central" }), Version = 2 });
            service.Execute($"INSERT INTO CentralHolderUpstream (StoreID, Date, Job, SyncGuid) VALUES (11, GETDATE(), '{DataStringHelper.Compress(classic)}', '{toFlash}')");

            // The classic row for store 14 holds the job as JSON that deserializes directly, as
            // the assertion below relies on.
            var job = (string)await CentralServiceFixture.WaitFor(() => service.Scalar($"SELECT Job FROM CentralHolderUpstream WHERE SyncGuid = '{toClassic}' AND StoreID = 14") as string);
            await CentralServiceFixture.WaitFor(() => service.Jobs(11).FirstOrDefault(o => o.SyncGuid == toFlash));

            Assert.Equal("To the classic store", JsonConvert.DeserializeObject<BusinessObject>(job).Name);
            // Each job leaves its first place right after it reaches the other.
            await CentralServiceFixture.WaitFor(() => !vault.GetTopAvailableBO(10).Any());
            // And the classic row for store 11 must be deleted.
            await CentralServiceFixture.WaitFor(() => Convert.ToInt32(service.Scalar($"SELECT COUNT(*) FROM CentralHolderUpstream WHERE SyncGuid = '{toFlash}'")) == 0);
        }

        [Fact]
        public async Task A_job_the_Central_Manager_queues_through_FlashBridge_reaches_its_store_hub_database()
        {
            // Starts a store hub for the service, with access to its database through Scalar.
            var store = StoreHub.Start(service);
            // FlashBridge is initialized as store 0 on the central database before anything is
            // queued.
            MELDADEXFlashBridge.Instance.Initialize(new MELDADEXFlashBridgeInitArgument { ConnectionString = service.ConnectionString, StoreID = 0 });
            var department = CentralHubTests.Department("Department");

            // The department is queued for the hub's store; delivery happens later, so the hub's
            // database is polled.
            MELDADEXFlashBridge.Instance.AddJobToHolderSync(department, new Destination(StoreHub.StoreId));

            // On the hub side the department's SyncGuid is found in its Code column.
            await CentralServiceFixture.WaitFor(() => Convert.ToInt32(store.Scalar($"SELECT COUNT(*) FROM Department WHERE Code = '{department.SyncGuid}'")) == 1);
        }
    }
}
