/*
 * Tests that saving head-office entities queues store sync jobs, read back with
 * fixture.WaitForJobAsync by SyncGuid and operation. A department is inserted, then updated in a
 * second transaction; ToStore1 gives both versions the same store list. A tare is inserted and
 * deleted in a single transaction. Job fields are read with CentralManagerFixture.Field, and the
 * job's "Table" entry is cast straight to string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Tares;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Interface;
using MELDADEX.Central.Models.Item;
using MELDADEX.Communication.Core.Models.Enums;
using Xunit;

namespace CentralManager.Tests
{
    [Collection("central manager")]
    public class SyncJobTests
    {
        private readonly CentralManagerFixture fixture;

        public SyncJobTests(CentralManagerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// The stores picked on the department's store-group tab: store 1.
        /// </summary>
        private static DepartmentModel ToStore1(DepartmentModel department)
        {
            ((IEntityStoreGroupAssociatedStores)department).Stores = () => new[] { 1 };
            // The same instance is returned, so the call can wrap a model inline as the command's
            // argument.
            return department;
        }

        /// <summary>
        /// A department renamed at head office: its update job waits in CentralHolderUpstream for
        /// the store, built from RuleFiles/V2/Department.xml.
        /// </summary>
        [Fact]
        public async Task ASavedChangeQueuesItsStoreSyncJob()
        {
            var commands = fixture.Resolve<IDepartmentCommands>();
            DepartmentModel department;
            using (var context = await fixture.Resolve<IDataProvider>().StartTransactionContextAsync())
            {
                department = await commands.InsertDepartmentAsync(context, ToStore1(new DepartmentModel { Code = "VEG", Name = "Vegetables", SyncGuid = Guid.NewGuid() }));
                await context.EndTransactionAsync();
            }
            // A fresh model rather than the inserted one, carrying the same ID and SyncGuid so the
            // update targets that row and its job shares the insert's SyncGuid.
            var renamed = new DepartmentModel { ID = department.ID, Code = "VEG", Name = "Greens", SyncGuid = department.SyncGuid };
            using (var context = await fixture.Resolve<IDataProvider>().StartTransactionContextAsync())
            {
                await commands.UpdateDepartmentAsync(context, ToStore1(renamed));
                await context.EndTransactionAsync();
            }

            // Both jobs are found by the same SyncGuid and told apart by operation; the insert job
            // still holds the old name.
            var inserted = await fixture.WaitForJobAsync(department.SyncGuid, JobOperation.Insert);
            Assert.Equal("Vegetables", CentralManagerFixture.Field(inserted, "Name"));
            var updated = await fixture.WaitForJobAsync(department.SyncGuid, JobOperation.Update);
            Assert.Equal("Department", (string)updated["Table"]);
            Assert.Equal("Greens", CentralManagerFixture.Field(updated, "Name"));
            // The job stores the SyncGuid as text, so it is compared with Guid.ToString().
            Assert.Equal(department.SyncGuid.ToString(), CentralManagerFixture.Field(updated, "SyncGuid"));
        }

        /// <summary>
        /// A tare deleted at head office queues its delete job for the stores, as its insert did.
        /// </summary>
        [Fact]
        public async Task ADeletedTareQueuesItsStoreSyncJob()
        {
            var commands = fixture.Resolve<ITaresCommands>();
            WaM_TareConfigModel tare;
            using (var context = await fixture.Resolve<IDataProvider>().StartTransactionContextAsync())
            {
                // The insert and the delete share one transaction, and the delete job is looked up
                // by the SyncGuid the inserted tare carries.
                tare = await commands.InsertTaresAsync(context, new WaM_TareConfigModel { Label = "Crate", Weight = 0.4m, SyncGuid = Guid.NewGuid() });
                await commands.DeleteTaresAsync(context, tare.ID);
                await context.EndTransactionAsync();
            }

            // The job names the table MELDADEX_WAM_TareConfig, not the model's name.
            Assert.Equal("MELDADEX_WAM_TareConfig", (string)(await fixture.WaitForJobAsync(tare.SyncGuid, JobOperation.Delete))["Table"]);
        }
    }
}
