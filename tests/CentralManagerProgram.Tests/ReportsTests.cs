/*
 * Exercises the purchase and transfer order report view manager and the memorized report machinery
 * against the shared central database. The order tests build an untyped DataTable of entry lines
 * and call the manager resolved from the service factory. They read either the text of the viewer
 * it shows or the DataSet it returns. The memorized report tests load the Item List.qrp definition
 * from the ActiveReports folder. Some build filter conditions in code and run them through the
 * reports manager. Others write a copy with extra sections and drive the report window, whose
 * modal dialogs a Windows Forms timer answers or closes while PumpUntil pumps messages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.DB;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.ViewManagers;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Reports.Core;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The report screens: the order report of a purchase or transfer order, printed through the
    /// report engine stand-in.
    /// </summary>
    [Collection("Central database")]
    public sealed class ReportsTests
    {
        /// <summary>
        /// The collection's shared database fixture, handed in by xUnit through the constructor.
        /// </summary>
        private readonly CentralDatabase central;

        public ReportsTests(CentralDatabase central)
        {
            this.central = central;
        }

        [Fact]
        public void PurchaseOrderReportShowsTheOrderItsLinesAndTotals()
        {
            // The store gets the fixed ID 71 because the store model passed to the manager below
            // names it by that value; its name and both address lines must appear on the order
            // line.
            central.Scalar("INSERT INTO Store (ID, Name, Address1, Address2) VALUES (71, 'Harbour Store', '1 Quay Road', 'Portside')");
            // MAX(ID) reads back the supplier just inserted, whose ID the header carries.
            var supplierId = Convert.ToInt32(central.Scalar("INSERT INTO Supplier (SupplierName, Code) VALUES ('Reef Supplies', 'RS1'); SELECT MAX(ID) FROM Supplier"));
            var itemId = Convert.ToInt32(central.Scalar("INSERT INTO Item (ItemLookupCode, Description, BinLocation) VALUES ('RPT-100', 'Rope 10m', 'B-07'); SELECT ID FROM Item WHERE ItemLookupCode = 'RPT-100'"));
            var entries = new DataTable();
            // Columns added by name alone are string columns, so the numbers in the row below are
            // held as text.
            foreach (var name in new[] { "ItemID", "ItemLookupCode", "ItemDescription", "OrderNumber", "Quantity", "Price", "TaxPercent" })
                entries.Columns.Add(name);
            // One line: quantity 4 at price 25 with tax 8, under supplier order number RS-100.
            entries.Rows.Add(itemId, "RPT-100", "Rope 10m", "RS-100", 4, 25, 8);
            var header = new WorksheetHeaderPurchaseOrderModel { PONumber = "PO-0071", SupplierID = supplierId, To = "Reef Supplies", DateCreated = DateTime.Today, RequiredDate = DateTime.Today };

            // The order's card hands its order to the view manager that the service factory gives it.
            var manager = ServiceFactory.Default.Resolve<PurchaseAndInvTransferReportViewManager>();
            // With a Windows Forms context installed, continuations posted to the captured context
            // run on this thread as PumpUntil pumps, where the viewer and the timer also live.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            string shown = null;
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                var viewer = Application.OpenForms.OfType<ReportViewerForm>().FirstOrDefault();
                if (viewer == null || !viewer.Visible)
                    return;
                timer.Stop();
                // The report is read as the viewer's title followed by the text of the single
                // TextBox inside reportViewer1; Single throws if there is not exactly one.
                shown = viewer.Text + Environment.NewLine + viewer.Controls.Find("reportViewer1", true)[0].Controls.OfType<TextBox>().Single().Text;
                viewer.Close();
            };
            timer.Start();
            // The viewer opens while this task runs; the timer captures its text and closes it so
            // the task can finish.
            var preview = manager.PrintPreviewOrder(WorksheetStyle.PurchaseOrderPurchaseOrderPlanner, new[] { new WorksheetStoreModel { StoreID = 71 } }, header, entries, null);
            // Pumping lets both the task and the timer make progress; GetResult afterwards
            // rethrows any exception the preview raised.
            CentralDatabase.PumpUntil(() => preview.IsCompleted);
            preview.GetAwaiter().GetResult();

            var lines = shown.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Equal("Purchase Order: PO-0071", lines[0]);
            // Single fails if the store's name appears on more than one line of the report.
            var order = lines.Single(l => l.Contains("Harbour Store"));
            Assert.Contains("| Harbour Store | 1 Quay Road | Portside | " + (int)ReceiveDocTypes.PURCHASE_ORDER + " | PO-0071 |", order);
            // Subtotal 4 x 25, tax 8 % of it, total.
            Assert.EndsWith("| 100 | 8 | 108", order);
            var line = lines.Single(l => l.Contains("RPT-100"));
            // Two leading 1s, then code, supplier order number, description, quantity 4, price 25,
            // amount 4 x 25 = 100, an empty field, tax rate 8, tax 8 % of 100 = 8, and bin B-07.
            Assert.Equal("1 | 1 | RPT-100 | RS-100 | Rope 10m | 4 | 25 | 100 |  | 8 | 8 | B-07", line);
        }
    
        [Fact]
        public void TransferOrderReportTaxesItsChargesOnly()
        {
            // Store 72 has no address, so only its name is set.
            central.Scalar("INSERT INTO Store (ID, Name) VALUES (72, 'Dock Store')");
            var entries = new DataTable();
            foreach (var name in new[] { "ItemID", "ItemLookupCode", "ItemDescription", "OrderNumber", "Quantity", "Price", "TaxPercent" })
                entries.Columns.Add(name);
            // Clone copies the columns but not the rows, so the charges share the entry layout.
            var charges = entries.Clone();
            // Item line: 2 at 10 with tax 8.
            entries.Rows.Add(0, "TRF-1", "Net", "N-1", 2, 10, 8);
            // Charge line: 1 at 5 with tax 20.
            charges.Rows.Add(0, "FRT", "Freight", "F-1", 1, 5, 20);

            // GetData returns the DataSet the report is built from, read here directly instead of
            // through a viewer; the task is waited on synchronously.
            var data = ServiceFactory.Default.Resolve<PurchaseAndInvTransferReportViewManager>().GetData(WorksheetStyle.InventoryTransferTransferOrder,
                new[] { new WorksheetStoreModel { StoreID = 72 } }, new WorksheetHeaderPurchaseOrderModel { PONumber = "TO-72" }, entries, charges).GetAwaiter().GetResult();

            // The Order table's first row holds the header; its document type follows from the
            // transfer style passed above.
            var order = data.Tables["Order"].Rows[0];
            Assert.Equal((int)ReceiveDocTypes.TRANSFER, order["DocType"]);
            // Subtotal 2 x 10 + 1 x 5 = 25; tax only on the charge, 20 % of 5 = 1, the item's 8 %
            // not applied; total 25 + 1 = 26.
            Assert.Equal(new[] { 25m, 1m, 26m }, new[] { order["SubTotal"], order["TaxAmount"], order["TotalAmount"] }.Select(Convert.ToDecimal));
            var lines = data.Tables["OrderEntry"].Rows;
            // A transfer's item line has no order number and no tax; its charge is taxed.
            Assert.Equal(new object[] { DBNull.Value, DBNull.Value, DBNull.Value }, new[] { lines[0]["OrderNumber"], lines[0]["TaxRate"], lines[0]["TaxAmount"] });
            // The boxed value must be a float 1 (20 % of 1 x 5); a decimal or double 1 would not
            // compare equal here.
            Assert.Equal(1f, lines[1]["TaxAmount"]);
        }

        [Fact]
        public void MemorizedReportRunsOnTheCentralDatabaseWithItsFilters()
        {
            // The department's name, Marine, is expected in each result row.
            var departmentId = Convert.ToInt32(central.Scalar("INSERT INTO Department (Code, Name) VALUES ('MR', 'Marine'); SELECT ID FROM Department WHERE Code = 'MR'"));
            // Each string fills code, description and Inactive; all four share the department and
            // price 12.5. RPQ-3 is inserted before RPQ-1 so that the expected order comes from the
            // report, not from insertion.
            foreach (var item in new[] { "'RPQ-3', 'Buoy', 0", "'RPQ-1', 'Anchor', 0", "'RPQ-2', 'Old chain', 1", "'XRPQ-4', 'Sail', 0" })
                central.Scalar($"INSERT INTO Item (ItemLookupCode, Description, Inactive, DepartmentID, Price) VALUES ({item}, @department, 12.5)", new SqlParameter("@department", departmentId));

            // The report window reads the memorized report listed in the reports folder, on the central database.
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ActiveReports", "Item List.qrp");
            // The definition is read with the central database's connection string from the
            // service factory.
            var report = ReportBuilder.GetReportDefinition(file, ServiceFactory.Default.Resolve<IConnectionStringFactory>().GetConnectionString());
            // Its filter fields as the window makes them: shown columns over the report's result,
            // a column never shown (Inactive) inside the report's query.
            var table = new rrTable("Table1", "Table1", "", "");
            // The code column refers to the report result's alias, A.
            var code = table.AddColumn(new rrTableColumn("[A].[Item Lookup Code]", "Item Lookup Code", rrTableColumnType.String));
            // The Inactive column is flagged not displayable and refers to the Item table, so its
            // condition belongs inside the report's query.
            var inactive = table.AddColumn(new rrTableColumn("[Item].[Inactive]", "Inactive", rrTableColumnType.Bool) { ColNotDisplayble = true });
            var conditions = new rrFilterConditions(table);
            conditions.Add(new rrFilterCondition(code, rrFilterComparisionOperator.Like, "RPQ-%"));
            conditions.Add(new rrFilterCondition(inactive, rrFilterComparisionOperator.EqualTo, 0));
            var view = new rrTableView(table);
            // The conditions are copied onto the view that LoadReportAsync reads.
            view.CopyFilters(conditions);

            var result = ServiceFactory.Default.Resolve<IActiveReportsManager>().LoadReportAsync(report, view).GetAwaiter().GetResult().Tables[0];

            // The result keeps the report's own four columns; the filter-only Inactive column is
            // not added.
            Assert.Equal(new[] { "Item Lookup Code", "Description", "Department", "Price" }, result.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // XRPQ-4 fails the Like pattern, RPQ-2 is inactive, and the two left come out with
            // RPQ-1 before RPQ-3.
            Assert.Equal(new[] { "RPQ-1 Anchor Marine", "RPQ-3 Buoy Marine" }, result.Rows.Cast<DataRow>().Select(r => $"{r[0]} {r[1]} {r[2]}"));
        }

        [Fact]
        public void MemorizedReportFilterWithTwoCodesOrTogetherAndAPriceRuns()
        {
            central.Scalar("INSERT INTO Item (ItemLookupCode, Description, Price) VALUES ('ROR-1', 'Oar', 30), ('ROR-2', 'Rope', 2), ('ROR-3', 'Mast', 90)");
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ActiveReports", "Item List.qrp");
            var report = ReportBuilder.GetReportDefinition(file, ServiceFactory.Default.Resolve<IConnectionStringFactory>().GetConnectionString());
            // Code is ROR-1 or ROR-2, and the price is over 5.
            var table = new rrTable("Table1", "Table1", "", "");
            var code = table.AddColumn(new rrTableColumn("[A].[Item Lookup Code]", "Item Lookup Code", rrTableColumnType.String));
            // Price is typed Double, so its limit is compared as a number.
            var price = table.AddColumn(new rrTableColumn("[A].[Price]", "Price", rrTableColumnType.Double));
            var conditions = new rrFilterConditions(table);
            conditions.Add(new rrFilterCondition(code, rrFilterComparisionOperator.EqualTo, "ROR-1"));
            // The extra arguments are passed as they stand; with them this second code condition
            // is joined to the first by OR.
            conditions.Add(new rrFilterCondition(code, rrFilterComparisionOperator.EqualTo, "ROR-2", null, true, false));
            conditions.Add(new rrFilterCondition(price, rrFilterComparisionOperator.GreaterThan, 5));
            var view = new rrTableView(table);
            view.CopyFilters(conditions);

            var result = ServiceFactory.Default.Resolve<IActiveReportsManager>().LoadReportAsync(report, view).GetAwaiter().GetResult().Tables[0];

            // ROR-1 (price 30) meets a code and the price; ROR-2 meets a code but 2 is not over 5;
            // ROR-3 (90) meets neither code.
            Assert.Equal(new[] { "ROR-1" }, result.Rows.Cast<DataRow>().Select(r => r[0]));
        }

        [Fact]
        public void MemorizedReportsPriceFilterChangedInItsDialogListsTheItemsAboveIt()
        {
            // DBL-1 at 9.5 and DBL-2 at 2: neither is over the saved 50, and only DBL-1 is over 5.
            central.Scalar("INSERT INTO Item (ItemLookupCode, Description, Price) VALUES ('DBL-1', 'Brass lamp', 9.5), ('DBL-2', 'Wick', 2)");
            // A memorized report saved with a filter on its price (a Double column): over 50.
            var file = Path.Combine(Path.GetTempPath(), "Lamps over.qrp");
            // The shipped definition with a [Filter] section appended: Item.Price greater than 50.
            File.WriteAllText(file, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ActiveReports", "Item List.qrp"))
                + "\n[Filter]\nFieldName=Item.Price\nFilterOperator=Greater\nFilterLoLimit=50\n");
            // Its filter dialog opens first, on the saved condition: the user makes it over 5 ("Change"), then OK.
            // A message box (an error of the dialog or of the report's query) is closed and fails the test.
            var boxes = new List<string>();
            var dialog = new System.Windows.Forms.Timer { Interval = 100 };
            dialog.Tick += (sender, e) =>
            {
                // Every modal form other than the filter dialog is recorded by title and closed;
                // the final Assert.Empty requires there were none.
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !(f is ItemFilter)).ToList())
                {
                    boxes.Add(box.Text);
                    box.Close();
                }
                var filter = Application.OpenForms.OfType<ItemFilter>().FirstOrDefault();
                // Tag marks the dialog as handled, so later ticks, which keep running, leave it
                // alone.
                if (filter == null || filter.Tag != null)
                    return;
                filter.Tag = "changed";
                // valFilterNumber1 holds the condition's number; setting it to 5 turns the filter
                // into price over 5.
                filter.Controls.Find("valFilterNumber1", true).OfType<Infragistics.Win.UltraWinEditors.UltraNumericEditor>().Single().Value = 5;
                // Clicked after the tick, so that the timer closes a box they show.
                filter.BeginInvoke((Action)(() =>
                {
                    // cmdEdit ("Change") applies the edited value before cmdOK confirms the
                    // dialog.
                    foreach (var button in new[] { "cmdEdit", "cmdOK" })
                        filter.Controls.Find(button, true).OfType<Infragistics.Win.Misc.UltraButton>().Single().PerformClick();
                }));
            };
            dialog.Start();
            using (var report = new ActiveReportForm(file))
            {
                report.Show();
                // The report window's result grid, found among its nested controls.
                var grid = report.Controls.Find("listGrid", true).OfType<UltraGrid>().Single();
                // Rows appear only after the dialog's OK and the query have run; pumping lets the
                // timer act in between.
                CentralDatabase.PumpUntil(() => grid.Rows.Count > 0);
                var codes = grid.Rows.Cast<UltraGridRow>().Select(r => r.Cells["Item Lookup Code"].Value).ToList();
                Assert.Contains("DBL-1", codes);
                // 9.5 is over 5 and 2 is not, so the changed limit and not the saved 50 was used.
                Assert.DoesNotContain("DBL-2", codes);
            }
            Assert.Empty(boxes);
            dialog.Dispose();
            File.Delete(file);
        }

        /// <summary>
        /// A memorized report whose saved filter has a date as its only value (items created after a
        /// day), opened and memorized again: the memorize asks where to save the report.
        /// </summary>
        [Fact]
        public void MemorizedReportWithAOneDateFilterIsMemorizedAgain()
        {
            // GETDATE makes the item created today, after the saved <Yesterday> limit.
            central.Scalar("INSERT INTO Item (ItemLookupCode, Description, DateCreated) VALUES ('MDT-1', 'Tide table', GETDATE())");
            var file = Path.Combine(Path.GetTempPath(), "Items created.qrp");
            // Appends a shown DateCreated column of type Datetime and a filter whose only limit is
            // the <Yesterday> value.
            File.WriteAllText(file, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ActiveReports", "Item List.qrp"))
                + "\n[Column]\nFieldName=Item.DateCreated\nTitle=Date Created\nDataType=Datetime\n"
                + "\n[Filter]\nFieldName=Item.DateCreated\nFilterOperator=Greater\nFilterLoLimit=<Yesterday>\n");
            // The report's filter dialog is taken as it stands; the dialogs after it are closed.
            var asked = new List<string>();
            var dialog = new System.Windows.Forms.Timer { Interval = 100 };
            dialog.Tick += (sender, e) =>
            {
                // OK is clicked on any filter dialog as it stands, unchanged; modal forms other
                // than the filter dialog are then recorded by title and closed.
                Application.OpenForms.OfType<ItemFilter>().SelectMany(f => f.Controls.Find("cmdOK", true)).OfType<Infragistics.Win.Misc.UltraButton>().ToList().ForEach(b => b.PerformClick());
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !(f is ItemFilter)).ToList())
                {
                    asked.Add(box.Text);
                    box.Close();
                }
            };
            dialog.Start();
            using (var report = new ActiveReportForm(file))
            {
                report.Show();
                var grid = report.Controls.Find("listGrid", true).OfType<UltraGrid>().Single();
                // Waits until the inserted item is listed, showing the one-date filter let today's
                // item through.
                CentralDatabase.PumpUntil(() => grid.Rows.Cast<UltraGridRow>().Any(r => "MDT-1".Equals(r.Cells["Item Lookup Code"].Value)));
                // All walks every nested control, so the tool strip is found wherever it sits; the
                // button is matched by its resource text.
                var memorize = All(report).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripItem>()).First(i => i.Text == AppResource.LBL_MEMORISE);
                // BeginInvoke runs the click once PumpUntil is pumping, so a modal dialog it opens
                // does not block this method before the timer can close it.
                report.BeginInvoke((Action)memorize.PerformClick);
                // The first modal form seen is enough; the timer has closed it by the time the
                // count rises.
                CentralDatabase.PumpUntil(() => asked.Count > 0);
            }
            dialog.Dispose();
            File.Delete(file);
            // The save dialog (Mono's title), closed: nothing else, such as an error, was shown.
            Assert.Equal("Save As", Assert.Single(asked));
        }

        /// <summary>
        /// Depth-first, lazily: each child is yielded before its own descendants, and a control
        /// with no children yields nothing.
        /// </summary>
        private static IEnumerable<Control> All(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (var grandChild in All(child))
                    yield return grandChild;
            }
        }
    }
}
