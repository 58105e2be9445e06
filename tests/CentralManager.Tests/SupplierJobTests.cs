/*
 * Two tests of supplier and PO planner data. The first saves a supplier, a PO planner worksheet,
 * its purchase order header and one order line in one transaction, then reads back the supplier,
 * the worksheet's supplier and the single line. The second seeds two suppliers and two items by
 * SQL. Each item has a different primary supplier, but both suppliers carry both items. The
 * planner query in primary-supplier mode must then pair each item with its own primary supplier.
 */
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
            // The item is inserted directly, and its identity is used as the order line's ItemID.
            var item = Convert.ToInt32(fixture.Scalar("INSERT INTO Item (ItemLookupCode, Description, Price) VALUES ('PEAR-1', 'Pear', 2); SELECT CAST(SCOPE_IDENTITY() AS int)"));
            SupplierModel supplier;
            WorksheetModel worksheet;
            using (var context = await fixture.Resolve<IDataProvider>().StartTransactionContextAsync())
            {
                // The supplier is saved with a POA supplier sub-model that has its own SyncGuid.
                supplier = await fixture.Resolve<ISupplierCommands>().InsertSupplierAsync(context,
                    new SupplierModel { Code = "ORCH", SupplierName = "Orchard Ltd", SyncGuid = Guid.NewGuid(), POASupplier = new POA_SupplierModel { SyncGuid = Guid.NewGuid() } });
                var worksheets = fixture.Resolve<IWorksheetCommands>();
                worksheet = await worksheets.InsertWorksheetAsync(context, new WorksheetModel
                {
                    Title = "Pears", Style = (int)WorksheetStyle.Worksheet340_POPlanner, Status = (int)WorksheetStatus.NotYetApproved,
                    EffectiveDate = DateTime.Today, SyncGuid = Guid.NewGuid()
                });
                // The header links the worksheet to the supplier through the ID returned by the
                // supplier insert; LoadSupplierAsync reads this link below.
                await worksheets.InsertWorksheetHeaderPurchaseOrderAsync(context,
                    new WorksheetHeaderPurchaseOrderModel { WorksheetID = worksheet.ID, PONumber = "PO-100", SupplierID = supplier.ID, DateCreated = DateTime.Today, RequiredDate = DateTime.Today });
                // The line is written through the update method on a worksheet that has no lines
                // yet, and the test expects exactly one line afterwards.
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
            // Quantity is compared as a double (12d) and price as a decimal (1.5m), to match the
            // line's property types.
            Assert.Equal((item, 12d, 1.5m), (line.ItemID, line.Quantity, line.Price));
        }

        /// <summary>The PO planner orders each item from its primary supplier only, not from every supplier that carries it.</summary>
        [Fact]
        public async Task ThePOPlannerOrdersEachItemFromItsPrimarySupplierOnly()
        {
            // The supplier IDs are kept in array order: suppliers[0] is DAMS-A and suppliers[1] is
            // DAMS-B.
            var suppliers = new[] { "DAMS-A", "DAMS-B" }.Select(code => Convert.ToInt32(fixture.Scalar(
                "INSERT INTO Supplier (Code, SupplierName) VALUES ('" + code + "', 'Damsons'); SELECT CAST(SCOPE_IDENTITY() AS int)"))).ToArray();
            // Item i gets suppliers[i] as its primary supplier, so DAMSON-0 belongs to DAMS-A and
            // DAMSON-1 to DAMS-B.
            var items = suppliers.Select((primary, i) =>
            {
                var id = Convert.ToInt32(fixture.Scalar("INSERT INTO Item (ItemLookupCode, Description, SupplierID) VALUES ('DAMSON-" + i + "', 'Damson', " + primary + "); SELECT CAST(SCOPE_IDENTITY() AS int)"));
                // Both suppliers list every item, at cost 2 from suppliers[0] and 3 from
                // suppliers[1]. Item 1's primary supplier is therefore the dearer one, so the
                // cheaper supplier is not the expected answer.
                fixture.Execute("INSERT INTO SupplierList (ItemID, SupplierID, Cost) VALUES (" + id + ", " + suppliers[0] + ", 2), (" + id + ", " + suppliers[1] + ", 3)");
                return new ItemModel { ID = id, ItemLookupCode = "DAMSON-" + i, Description = "Damson" };
            }).ToArray();

            using (var context = await fixture.Resolve<IDataProvider>().StartTransactionContextAsync())
            {
                // The query covers store 1 only, and it runs inside a transaction context.
                var lines = await fixture.Resolve<IWorksheetPOPlannerQueries>().GetItemsWithGivenFixedQty(context, items, new[] { 1 }, 4,
                    SupplierItemSelectionMode.PrimarySupplier, null);
                // Exactly one line per item, each with its primary supplier. Item IDs grow in
                // insert order, so sorting by ItemID lines the results up with the expected array.
                Assert.Equal(new[] { (items[0].ID, suppliers[0]), (items[1].ID, suppliers[1]) }, lines.Select(l => (l.ItemID, l.SupplierID)).OrderBy(l => l.ItemID));
            }
        }
    }
}
