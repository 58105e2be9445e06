using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.ViewManagers;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The store quantity snapshot (task 190): its menu entry opens the store picker, whose OK
    /// remembers the store and opens the task's grid in the main window; the grid's Commit sets the
    /// store's central quantities to its snapshot.
    /// </summary>
    [Collection("Central database")]
    public sealed class Task190Tests
    {
        private readonly CentralDatabase central;

        public Task190Tests(CentralDatabase central)
        {
            this.central = central;
        }

        [Fact]
        public void ThePickedStoresQuantitiesAreCommittedFromItsSnapshot()
        {
            central.Scalar("INSERT INTO Store (ID, Name) VALUES (190, 'Snapshot store')");
            var itemId = System.Convert.ToInt32(central.Scalar("INSERT INTO Item (ItemLookupCode, Description) VALUES ('T190-1', 'Counted tin'); SELECT ID FROM Item WHERE ItemLookupCode = 'T190-1'"));
            central.Scalar($"SET IDENTITY_INSERT ItemDynamic ON; INSERT INTO ItemDynamic (ID, ItemID, StoreID, Quantity, SnapShotQuantity) VALUES (19001, {itemId}, 190, 12, 10)");
            central.Scalar($"SET IDENTITY_INSERT ItemDynamic ON; INSERT INTO ItemDynamic (ID, ItemID, StoreID, Quantity, SnapShotQuantity) VALUES (19002, {itemId}, 191, 12, 4)");

            using (var main = new MainForm())
            {
                // The picker is modal: the timer picks the store once it is listed and presses OK.
                var pick = new Timer { Interval = 100 };
                pick.Tick += (sender, e) =>
                {
                    var picker = Application.OpenForms.OfType<Task190StoreSelectorForm>().FirstOrDefault();
                    var stores = (ComboBox)picker?.Controls.Find("cmbStores", true)[0];
                    var store = stores?.Items.Cast<MELDADEX.Central.Models.StoreModel>().FirstOrDefault(s => s.ID == 190);
                    if (store == null)
                        return;
                    stores.SelectedItem = store;
                    ((Button)picker.Controls.Find("btnOk", true)[0]).PerformClick();
                };
                pick.Start();
                MainFormViewManager.OpenView("Task190StoreSelector");
                pick.Dispose();
                Assert.IsType<GridForm>(main.MdiChildren.Single());
            }

            // The task's grid as OpenView makes it, here as a window of its own; its success message is closed by the timer.
            var closer = new Timer { Interval = 100 };
            closer.Tick += (sender, e) => Application.OpenForms.Cast<Form>().Where(f => !(f is GridForm)).ToList().ForEach(f => f.Close());
            var grid = new GridForm(DataSourceKind.Task190);
            grid.Show();
            try
            {
                var commit = new System.Func<ToolStripItem>(() => All(grid).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripItem>()).FirstOrDefault(i => i.Text == CentralResource.BTN_COMMIT && i.Enabled));
                CentralDatabase.PumpUntil(() => commit() != null && All(grid).OfType<Infragistics.Win.UltraWinGrid.UltraGrid>().Single().Rows.Count > 0);
                closer.Start();
                // Only the picked store's rows are committed (the grid may list every store's).
                commit().PerformClick();
                CentralDatabase.PumpUntil(() => System.Convert.ToDouble(central.Scalar("SELECT Quantity FROM ItemDynamic WHERE ID = 19001")) == 10);
                Assert.Equal(12d, System.Convert.ToDouble(central.Scalar("SELECT Quantity FROM ItemDynamic WHERE ID = 19002")));
            }
            finally
            {
                closer.Dispose();
                grid.Dispose();
            }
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
