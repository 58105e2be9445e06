using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.ViewManagers;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The main window as Main opens it (behind the licence check and the sign-in, which the
    /// licence stand-ins refuse): its menu entries open their screens through OpenView, and a
    /// memorized report of its report tree opens in the report window (as a window of its own here:
    /// the main window is not shown, as showing it starts the sign-in).
    /// </summary>
    [Collection("Central database")]
    public sealed class MainWindowTests
    {
        private readonly CentralDatabase central;

        public MainWindowTests(CentralDatabase central)
        {
            this.central = central;
        }

        [Fact]
        public void AMenuEntryOpensItsGridInsideTheMainWindow()
        {
            using (var main = new MainForm())
            {
                // Menu entries (Config/UiConfig.json) hand their entity to OpenView: a kind opens its grid
                // in the main window.
                MainFormViewManager.OpenView("Departments");
                Assert.IsType<GridForm>(main.MdiChildren.Single());
            }
        }

        [Fact]
        public void AMemorizedReportOpensRunsItsFilterAndListsItsRows()
        {
            central.Scalar("INSERT INTO Item (ItemLookupCode, Description, Price) VALUES ('MWR-1', 'Report lamp', 9.5)");
            // The report asks for its filter first (a modal dialog); the timer takes it as it stands.
            var ok = new Timer { Interval = 100 };
            ok.Tick += (sender, e) => Application.OpenForms.OfType<ItemFilter>().SelectMany(f => f.Controls.Find("cmdOK", true)).OfType<Infragistics.Win.Misc.UltraButton>().ToList().ForEach(b => b.PerformClick());
            ok.Start();
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ActiveReports", "Item List.qrp");
            using (var report = new ActiveReportForm(file))
            {
                report.Show();
                var grid = All(report).OfType<UltraGrid>().Single();
                CentralDatabase.PumpUntil(() => grid.Rows.Cast<UltraGridRow>().Any(r => "MWR-1".Equals(r.Cells["Item Lookup Code"].Value)));
                Assert.Equal("Item List", report.Text);
            }
            ok.Dispose();
        }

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
