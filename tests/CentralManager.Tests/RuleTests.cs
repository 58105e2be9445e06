/*
 * Three tests of rules the store sync relies on, all against the shared "central manager" fixture
 * database. The first inserts a tax by SQL, saves a tax group that points at it through the item
 * taxes command, and inspects the job queued for the group. The second takes the next worksheet
 * identity as a purchase order number and then inserts a worksheet. The third stores a licence key
 * row and asks the licence manager for that application's licence.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Services;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Interface;
using MELDADEX.Central.Models.Item;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.ProdLicense.Rules;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CentralManager.Tests
{
    /// <summary>
    /// Rules the jobs rest on.
    /// </summary>
    [Collection("central manager")]
    public class RuleTests
    {
        private readonly CentralManagerFixture fixture;

        public RuleTests(CentralManagerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// A job names another row by that row's SyncGuid, not by its head-office ID (which the
        /// store does not share): the tax group's first tax.
        /// </summary>
        [Fact]
        public async Task AJobNamesTheRowsItPointsAtByTheirSyncGuid()
        {
            var taxSyncGuid = Guid.NewGuid();
            // The tax's identity is read back with SCOPE_IDENTITY in the same batch. The group
            // refers to it by this ID, while the job is expected to carry the tax's SyncGuid.
            var taxId = Convert.ToInt32(fixture.Scalar($"INSERT INTO Tax (Description, Percentage, Code, SyncGuid) VALUES ('Sales tax', 8, 'ST', '{taxSyncGuid}'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
            var group = new ItemTaxModel { Code = "ST8", Description = "Sales tax 8%", TaxID01 = taxId, SyncGuid = Guid.NewGuid() };
            ((IEntityStoreGroupAssociatedStores)group).Stores = () => new[] { 1 };
            using (var context = await fixture.Resolve<IDataProvider>().StartTransactionContextAsync())
            {
                await fixture.Resolve<IItemTaxesCommand>().InsertItemTaxAsync(context, group);
                // The transaction is ended before the test waits for the job, so the insert is
                // committed first.
                await context.EndTransactionAsync();
            }

            // The job comes back as JSON, and its ForeignFields and Fields arrays are read by
            // name.
            var job = await fixture.WaitForJobAsync(group.SyncGuid, JobOperation.Insert);
            // The group's one foreign key appears exactly once, as a (name, table, value) triple
            // whose value is the tax's SyncGuid.
            var tax = Assert.Single(job["ForeignFields"]);
            Assert.Equal(("TaxID01", "Tax", taxSyncGuid.ToString()), ((string)tax["Name"], (string)tax["ForeignTable"], (string)tax["Value"]));
            // TaxID01 must not also travel as a plain field, because that would send the
            // head-office ID.
            Assert.DoesNotContain(job["Fields"], f => (string)f["Name"] == "TaxID01");
        }

        /// <summary>
        /// A new worksheet's number is never one a purchase order already carries.
        /// </summary>
        [Fact]
        public async Task AWorksheetNumberSkipsPurchaseOrderNumbersInUse()
        {
            // IDENT_CURRENT gives the last identity handed out for Worksheet, so the next insert
            // would normally get last + 1.
            var last = Convert.ToInt32(fixture.Scalar("SELECT IDENT_CURRENT('Worksheet')"));
            // For example, with last = 40, PO number "41" is taken, and the worksheet is expected
            // to get ID 42 instead of 41.
            fixture.Execute($"INSERT INTO PurchaseOrder (PONumber) VALUES ('{last + 1}')");
            WorksheetModel worksheet;
            using (var context = await fixture.Resolve<IDataProvider>().StartTransactionContextAsync())
            {
                worksheet = await fixture.Resolve<IWorksheetCommands>().InsertWorksheetAsync(context, new WorksheetModel
                {
                    Title = "Autumn prices", Style = (int)WorksheetStyle.Worksheet251_UpdateInvItemPrices, Status = (int)WorksheetStatus.NotYetApproved,
                    EffectiveDate = DateTime.Today, SyncGuid = Guid.NewGuid()
                });
                await context.EndTransactionAsync();
            }
            Assert.Equal(last + 2, worksheet.ID);
        }

        /// <summary>
        /// A stores licence key in the database that the licence server did not make leaves the
        /// stores licence unregistered.
        /// </summary>
        [Fact]
        public void ALicenceKeyNotMadeByTheLicenceServerIsRefused()
        {
            // The RR_AppKey table is created by the shared SQL helper before the key row is
            // written into it.
            fixture.Execute(new SQL().CreateTableRR_AppKey());
            fixture.Execute("INSERT INTO RR_AppKey (ID, Code, Name) VALUES (30429, '0F01FF0000-0123456789ABCDEF0123456789', 'MELDADEX Central Stores')");

            // The licence is read for application ID 30429 straight from the database connection.
            // The key stored for that ID is expected to leave it unregistered with a non-zero fail
            // reason.
            var licence = LicenseManager.GetLicense(fixture.ConnectionString, 30429);
            Assert.Equal(EnumLicenseMode.LicenseModeUnregistered, licence.LicenseMode);
            Assert.NotEqual(0, licence.FailReason);
        }
    }
}
