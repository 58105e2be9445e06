using System;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;
using Xunit;

namespace CentralManager.Tests
{
    [Collection("central manager")]
    public class SupplierJobTests
    {
        private readonly CentralManagerFixture fixture;

        public SupplierJobTests(CentralManagerFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public async Task ASupplierAndAPurchaseOrderAreSavedAndReadBack()
        {
            var item = Convert.ToInt32(fixture.Scalar("INSERT INTO Item (ItemLookupCode, Description, Price) VALUES ('PEAR-1', 'Pear', 2); SELECT CAST(SCOPE_IDENTITY() AS int)"));
            SupplierModel supplier;
            WorksheetModel worksheet;
            using (var context = await fixture.Resolve<IDataProvider>().StartTransactionContextAsync())
            {
                supplier = await fixture.Resolve<ISupplierCommands>().InsertSupplierAsync(context,
                    new SupplierModel { Code = "ORCH", SupplierName = "Orchard Ltd", SyncGuid = Guid.NewGuid(), POASupplier = new POA_SupplierModel { SyncGuid = Guid.NewGuid() } });
                var worksheets = fixture.Resolve<IWorksheetCommands>();
                worksheet = await worksheets.InsertWorksheetAsync(context, new WorksheetModel
                {
                    Title = "Pears", Style = (int)WorksheetStyle.Worksheet340_POPlanner, Status = (int)WorksheetStatus.NotYetApproved,
                    EffectiveDate = DateTime.Today, SyncGuid = Guid.NewGuid()
                });
                await worksheets.InsertWorksheetHeaderPurchaseOrderAsync(context,
                    new WorksheetHeaderPurchaseOrderModel { WorksheetID = worksheet.ID, PONumber = "PO-100", SupplierID = supplier.ID, DateCreated = DateTime.Today, RequiredDate = DateTime.Today });
                await worksheets.UpdateWorksheetPurchaseOrderAsync(context, new WorksheetPurchaseOrderModel
                {
                    WorksheetID = worksheet.ID, ItemID = item, ItemDescription = "Pear", Quantity = 12, Price = 1.5m, StoreID = 1
                });
                await context.EndTransactionAsync();
            }

            Assert.Equal("Orchard Ltd", (await fixture.Resolve<ISupplierQueries>().GetSupplierByIdAsync(supplier.ID)).SupplierName);
            var queries = fixture.Resolve<IWorksheetQueries>();
            Assert.Equal("ORCH", (await queries.LoadSupplierAsync(worksheet.ID)).Code);
            var line = Assert.Single(await queries.GetWorksheetPurchaseOrderByWorksheetIdAsync(worksheet.ID));
            Assert.Equal((item, 12d, 1.5m), (line.ItemID, line.Quantity, line.Price));
        }
    }
}
