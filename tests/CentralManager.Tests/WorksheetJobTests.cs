/*
 * Creates a price-update worksheet and one worksheet-store row for each of stores 1 and 7, all in
 * one transaction. Then it reads the worksheet and its store rows back through the worksheet
 * queries.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using Xunit;

namespace CentralManager.Tests
{
    [Collection("central manager")]
    public class WorksheetJobTests
    {
        private readonly CentralManagerFixture fixture;

        public WorksheetJobTests(CentralManagerFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public async Task AWorksheetIsCreatedAndItsStoreRowsListed()
        {
            WorksheetModel worksheet;
            using (var context = await fixture.Resolve<IDataProvider>().StartTransactionContextAsync())
            {
                var commands = fixture.Resolve<IWorksheetCommands>();
                worksheet = await commands.InsertWorksheetAsync(context, new WorksheetModel
                {
                    Title = "Spring prices", Style = (int)WorksheetStyle.Worksheet251_UpdateInvItemPrices, Status = (int)WorksheetStatus.NotYetApproved,
                    EffectiveDate = DateTime.Today, SyncGuid = Guid.NewGuid()
                });
                // Each store row gets its own SyncGuid and points at the new worksheet's ID.
                foreach (var store in new[] { 1, 7 })
                    await commands.InsertWorksheetStoreAsync(context, new WorksheetStoreModel { WorksheetID = worksheet.ID, StoreID = store, SyncGuid = Guid.NewGuid() });
                await context.EndTransactionAsync();
            }

            var queries = fixture.Resolve<IWorksheetQueries>();
            Assert.Equal("Spring prices", (await queries.GetWorksheetByIdAsync(worksheet.ID)).Title);
            var stores = await queries.GetWorksheetStoresByWorksheetIdAsync(worksheet.ID);
            // Store IDs are sorted before they are compared, so the order the query returns them
            // in does not matter.
            Assert.Equal(new[] { 1, 7 }, stores.Select(s => s.StoreID).OrderBy(s => s));
        }
    }
}
