/*
 * Opens each grid screen the way the program does: a mocked view model is handed to the controller
 * the locator returns, and the test checks the rows it loads from the shared database. One test
 * seeds one row per kind and checks every grid, collecting failures so a single run reports all of
 * them. The other test checks that the worksheet grid's basic filter limits it to one style.
 */
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using Moq;
using Xunit;

namespace CentralManager.Tests
{
    [Collection("central manager")]
    public class GridJobTests
    {
        private readonly CentralManagerFixture fixture;

        public GridJobTests(CentralManagerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// The grid screen asks the locator for its kind's controller, which loads the rows.
        /// </summary>
        public static async Task<IGridController> OpenGridAsync(CentralManagerFixture fixture, DataSourceKind kind, string basicFilter = null)
        {
            var view = new Mock<IGridFormWithBasicFilterViewModel>();
            // SetupAllProperties lets the controller set properties on the view and read them
            // back. The explicit setups below then fix the values the controller only reads.
            view.SetupAllProperties();
            // Makes the mock also implement IGridFormExtended. This must happen before Object is
            // first read.
            view.As<IGridFormExtended>();
            view.Setup(v => v.DataSourceKind).Returns(kind);
            view.Setup(v => v.GridStatus).Returns(StatusInfo.Active);
            // That kind defaults to "PurchaseOrders" and every other kind to an empty filter,
            // unless the caller passes one.
            view.Setup(v => v.BasicFilter).Returns(basicFilter ?? (kind == DataSourceKind.PurchaseAndTransferOrders ? "PurchaseOrders" : ""));
            var grid = fixture.Resolve<GridControllerLocator>().GetController(kind);
            await grid.InitializeAsync(view.Object);
            return grid;
        }

        [Fact]
        public async Task EachGridListsItsRows()
        {
            fixture.Execute("INSERT INTO Department (Code, Name) VALUES ('GRD', 'Grid department')");
            // The category takes its department's ID by Code, so it depends on the department row
            // inserted just before.
            fixture.Execute("INSERT INTO Category (DepartmentID, Code, Name) SELECT ID, 'GRC', 'Grid category' FROM Department WHERE Code = 'GRD'");
            fixture.Execute("INSERT INTO Customer (AccountNumber, FirstName, LastName) VALUES ('GRC-1', 'Ann', 'Grid customer')");
            fixture.Execute("INSERT INTO Item (ItemLookupCode, Description, Price) VALUES ('GRID-1', 'Grid item', 3)");
            fixture.Execute("INSERT INTO Supplier (Code, SupplierName) VALUES ('GRS', 'Grid supplier')");
            fixture.Execute("INSERT INTO HQUser (ACCOUNT, USERNAME) VALUES ('grid', 'Grid user')");
            fixture.Execute("INSERT INTO Worksheet (Style, Status, Title) VALUES (251, 1, 'Grid worksheet')");
            fixture.Execute("INSERT INTO WorksheetStore (WorksheetID, StoreID) SELECT ID, 1 FROM Worksheet WHERE Title = 'Grid worksheet'");
            var kinds = new[]
            {
                (DataSourceKind.Items, "Grid item"), (DataSourceKind.Departments, "Grid department"), (DataSourceKind.Categories, "Grid category"),
                (DataSourceKind.Suppliers, "Grid supplier"), (DataSourceKind.PurchaseAndTransferOrders, null), (DataSourceKind.Worksheet, "Grid worksheet"),
                (DataSourceKind.Customers, "Grid customer"), (DataSourceKind.Stores, "Main street"),
                (DataSourceKind.MELDADEXCentralUsers, "Grid user"),
            };
            var failures = new System.Collections.Generic.List<string>();
            // Each kind is tried on its own, so one failing grid does not hide the rest.
            foreach (var (kind, name) in kinds)
            {
                try
                {
                    var rows = (await (await OpenGridAsync(fixture, kind)).GetDataAsync()).Tables[0].Rows.Cast<DataRow>();
                    // Contains compares whole cell values, so the name must fill a cell exactly,
                    // not just appear inside one.
                    if (name != null && !rows.Any(r => r.ItemArray.Contains(name)))
                        failures.Add(kind + ": no row " + name);
                }
                catch (System.Exception ex)
                {
                    failures.Add(kind + ": " + ex);
                }
            }
            // The message lists every failing kind with its reason or exception.
            Assert.True(failures.Count == 0, string.Join("\n", failures));
        }

        /// <summary>
        /// A worksheet list opened for one style shows that style's worksheets only.
        /// </summary>
        [Fact]
        public async Task AWorksheetListShowsItsStyleOnly()
        {
            fixture.Execute("INSERT INTO Worksheet (Style, Status, Title) VALUES (251, 1, 'Style rule prices')");
            fixture.Execute("INSERT INTO Worksheet (Style, Status, Title) VALUES (303, 1, 'Style rule ordering')");
            fixture.Execute("INSERT INTO WorksheetStore (WorksheetID, StoreID) SELECT ID, 1 FROM Worksheet WHERE Title LIKE 'Style rule%'");

            // "303" is passed as the basic filter, which the worksheet grid applies as the style.
            var titles = (await (await OpenGridAsync(fixture, DataSourceKind.Worksheet, "303")).GetDataAsync()).Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["Title"]).ToList();
            Assert.Contains("Style rule ordering", titles);
            Assert.DoesNotContain("Style rule prices", titles);
        }
    }
}
