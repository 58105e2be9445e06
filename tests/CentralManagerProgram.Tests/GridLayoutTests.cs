/*
 * Checks that a grid column made visible through the layout dialog and then memorized is restored
 * when a list window of the same kind opens again. Each dialog is modal, so a timer is started
 * before its tool is clicked and hands the dialog to a step that runs inside the dialog's loop.
 * The stored layout is confirmed as one row in the login-data table before the window is reopened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The grid window's layout: a column shown in its layout dialog ("Layout") and memorized
    /// ("Memorize") is kept in MELDADEX_LoginData under the kind's name and applied when the
    /// window opens again, over the list's own default (the carriers' code is hidden at first).
    /// </summary>
    [Collection("Central database")]
    public sealed class GridLayoutTests
    {
        private readonly CentralDatabase central;

        public GridLayoutTests(CentralDatabase central)
        {
            this.central = central;
        }

        [Fact]
        public void ColumnShownAndMemorizedIsShownWhenTheGridOpensAgain()
        {
            // Seeds one carrier so Open has a row to wait for.
            central.Scalar("INSERT INTO ShippingCarrier (Code, Name) VALUES ('GLC', 'Courier')");
            using (var form = Open())
            {
                // Starting state: the code column is hidden, so showing it later can only come
                // from the dialog and the stored layout.
                Assert.True(Column(form, "Code").Hidden);
                // The user ticks the code column in the layout dialog, then memorizes the layout.
                OnDialog<frmListLayout>(form, "Layout", dialog =>
                {
                    // The dialog lists columns in a single plain grid; the row whose Caption
                    // matches the code column's header gets its Visible cell ticked.
                    var rows = All(dialog).OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>();
                    rows.Single(r => Caption(form, "Code").Equals(r.Cells["Caption"].Value)).Cells["Visible"].Value = true;
                    All(dialog).OfType<Button>().First(b => b.Text == AppResource.CMD_OK).PerformClick();
                });
                // OK has already applied the change to the open window before it is memorized.
                Assert.False(Column(form, "Code").Hidden);
                OnDialog<frmListMemorize>(form, AppResource.LBL_MEMORIZE,
                    dialog => All(dialog).OfType<Button>().First(b => b.Text == AppResource.CMD_SAVE).PerformClick());
            }
            // Exactly one type 3 row under the kind name 'ShippingCarriers', so memorizing wrote a
            // single layout entry.
            Assert.Equal(1, Convert.ToInt32(central.Scalar("SELECT COUNT(*) FROM MELDADEX_LoginData WHERE FormName = 'ShippingCarriers' AND Type = 3")));

            using (var form = Open())
                CentralDatabase.PumpUntil(() => !Column(form, "Code").Hidden && Column(form, "URL").Hidden);
        }

        private static GridForm Open()
        {
            var form = new GridForm(DataSourceKind.ShippingCarriers);
            form.Show();
            // Waits until the seeded 'Courier' row is in the grid, so its columns exist before
            // tests read them.
            CentralDatabase.PumpUntil(() => Grid(form).Rows.Cast<UltraGridRow>().Any(r => "Courier".Equals(r.Cells["Name"].Value)));
            return form;
        }

        /// <summary>Clicks the window's tool; the modal dialog it opens is handed to the step by a timer.</summary>
        private static void OnDialog<T>(Form form, string tool, Action<T> step) where T : Form
        {
            // If no visible dialog appears within 30 s, the timer stops itself.
            var deadline = DateTime.Now.AddSeconds(30);
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
                    if (dialog != null && dialog.Visible)
                    {
                        // Stopped before the step runs, so a step that leaves the dialog open is
                        // not run twice.
                        timer.Stop();
                        step(dialog);
                    }
                    else if (DateTime.Now > deadline)
                        timer.Stop();
                };
                timer.Start();
                // Clicked after the timer starts: the click blocks inside the modal dialog until
                // the step closes it, and the using then disposes the timer.
                All(form).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripItem>()).First(i => i.Text == tool).PerformClick();
            }
        }

        /// <summary>
        /// Single throws if the window holds zero or several UltraGrids.
        /// </summary>
        private static UltraGrid Grid(Form form) => All(form).OfType<UltraGrid>().Single();

        /// <summary>
        /// Band 0 is the top-level rows, indexed by column key.
        /// </summary>
        private static UltraGridColumn Column(Form form, string key) => Grid(form).DisplayLayout.Bands[0].Columns[key];

        private static string Caption(Form form, string key) => Column(form, key).Header.Caption;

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
