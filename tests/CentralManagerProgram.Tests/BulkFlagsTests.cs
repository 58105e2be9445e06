/*
 * Drives the inventory wizard form page by page against the shared Central database. ShowTask210
 * shows the wizard, chooses task 210 and returns the Next button. Each test then sets a filter on
 * page 3, moves to the result grid on page 4 and checks the rows. A click that opens a modal
 * dialog does not return until the dialog closes. So a WinForms timer is started just before that
 * click, ticks inside the modal loop on the same thread and answers the dialog.
 * CentralDatabase.PumpUntil keeps the UI running until the expected state is reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using MELDADEX.APP.DB;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// Bulk item flags: the inventory wizard, the form the menu's "Inventory Wizard" opens, driven page by page.
    /// </summary>
    [Collection("Central database")]
    public sealed class BulkFlagsTests
    {
        private readonly CentralDatabase central;

        public BulkFlagsTests(CentralDatabase central)
        {
            this.central = central;
        }

        [Fact]
        public void TheInventoryWizardMakesTheItemsOfADepartmentInactive()
        {
            // SCOPE_IDENTITY comes back as a decimal, so it is converted to int. The department's
            // ID also keys its entry in the filter list.
            var department = Convert.ToInt32(central.Scalar("INSERT INTO Department (Code, Name) VALUES ('BF', 'Bulk aisle'); SELECT SCOPE_IDENTITY()"));
            central.Scalar("INSERT INTO Item (ItemLookupCode, Description, DepartmentID, Inactive) VALUES ('BF-1', 'Bulk rope', " + department + ", 0)");
            central.Scalar("INSERT INTO Item (ItemLookupCode, Description, DepartmentID, Inactive) VALUES ('BF-2', 'Bulk chain', " + department + ", 0)");
            // BF-3 is in department 0, so it lies outside the filter and must stay active.
            central.Scalar("INSERT INTO Item (ItemLookupCode, Description, DepartmentID, Inactive) VALUES ('BF-3', 'Other rope', 0, 0)");
            var messages = new List<string>();
            // Each modal form goes into this set, so a box still open on a later tick is not
            // answered twice; Add returns false for a form already seen.
            var closed = new HashSet<Form>();
            // The commit asks first (answered Yes), then tells the count (OK closes the wizard).
            var answer = new Timer { Interval = 100 };
            answer.Tick += (s, e) =>
            {
                // Every modal form other than the wizard is treated as a message box.
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => !(f is InventoryWizardForm) && f.Modal && closed.Add(f)).ToList())
                {
                    // The box's text comes from its private msgbox_text field when that type has
                    // one, and from the window caption otherwise.
                    messages.Add(box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box) as string ?? box.Text);
                    // The first box is the confirmation, answered Yes. Every later box gets OK.
                    box.DialogResult = messages.Count == 1 ? DialogResult.Yes : DialogResult.OK;
                }
            };
            var wizard = new InventoryWizardForm();
            try
            {
                var next = ShowTask210(wizard);

                // Page 3, items of the departments ticked (the wizard's first filter option).
                var filters = (UltraListView)wizard.Controls.Find("_listOfFiltersBoxPage3", true)[0];
                // The filter list fills after the page is shown, so the test waits until an item
                // keyed by the department ID exists.
                CentralDatabase.PumpUntil(() => filters.Items.Exists(department.ToString()));
                filters.Items[department.ToString()].CheckState = CheckState.Checked;
                next.PerformClick();

                // Page 4 lists the department's active items, each preset to inactive.
                var grid = (UltraGrid)wizard.Controls.Find("gridResult", true)[0];
                // Two rows are expected: BF-1 and BF-2, the department's active items.
                CentralDatabase.PumpUntil(() => grid.Rows.Count == 2);
                // The timer starts only now, so it cannot answer any window opened earlier.
                answer.Start();
                ((Button)wizard.Controls.Find("btnCommit", true)[0]).PerformClick();
                // Clicking OK on the count box closes and disposes the wizard, which ends the
                // commit.
                CentralDatabase.PumpUntil(() => wizard.IsDisposed);

                // messages[1] is the second box, which reports the count; messages[0] is the
                // confirmation.
                Assert.Equal("2 record(s) affected in the database.", messages[1]);
                Assert.Equal(2, Convert.ToInt32(central.Scalar("SELECT COUNT(*) FROM Item WHERE DepartmentID = " + department + " AND Inactive = 1")));
                Assert.False(Convert.ToBoolean(central.Scalar("SELECT Inactive FROM Item WHERE ItemLookupCode = 'BF-3'")));
            }
            finally
            {
                answer.Dispose();
                wizard.Dispose();
            }
        }

        [Fact]
        public void TheInventoryWizardsItemFilterListsTheItemsNeverSoldNorReceived()
        {
            central.Scalar("INSERT INTO Item (ItemLookupCode, Description, Inactive) VALUES ('NS-1', 'Unsold rake', 0)");
            // NS-2 has a LastSold date, so the "is blank" filter must leave it out.
            central.Scalar("INSERT INTO Item (ItemLookupCode, Description, Inactive, LastSold) VALUES ('NS-2', 'Sold rake', 0, GETDATE())");
            // The item filter dialog is modal: "LastSold is blank" and "LastReceived is blank" are added and confirmed.
            var dialog = new Timer { Interval = 100 };
            dialog.Tick += (s, e) =>
            {
                // The timer does nothing until a visible item filter dialog exists.
                var filter = Application.OpenForms.OfType<ItemFilter>().FirstOrDefault(f => f.Visible);
                if (filter == null)
                    return;
                // The timer is stopped before it acts, so the two conditions are added only once.
                dialog.Stop();
                // One IsNull condition is added per field, for LastSold and then LastReceived.
                foreach (var field in new[] { "LastSold", "LastReceived" })
                {
                    ((UltraComboEditor)filter.Controls.Find("cmbField", true).Single()).Value = field;
                    ((UltraComboEditor)filter.Controls.Find("cmbOper", true).Single()).Value = rrFilterComparisionOperator.IsNull;
                    ((Button)filter.Controls.Find("cmdAdd", true).Single()).PerformClick();
                }
                ((Button)filter.Controls.Find("cmdOK", true).Single()).PerformClick();
            };
            var wizard = new InventoryWizardForm();
            try
            {
                var next = ShowTask210(wizard);

                ((UltraOptionSet)wizard.Controls.Find("_setFilterOptionsPage3", true)[0]).Value = WizardFilterType.ByItem;
                dialog.Start();
                ((Button)wizard.Controls.Find("_buttonFilterPage3", true)[0]).PerformClick();
                // Next is clicked only after the modal filter dialog has closed, because the
                // button click above blocks until then.
                next.PerformClick();

                var grid = (UltraGrid)wizard.Controls.Find("gridResult", true)[0];
                // The test waits for NS-1 to appear; NS-2 must then be absent from the same grid.
                CentralDatabase.PumpUntil(() => grid.Rows.Cast<UltraGridRow>().Any(r => (string)r.Cells["ItemLookupCode"].Value == "NS-1"));
                Assert.DoesNotContain(grid.Rows.Cast<UltraGridRow>(), r => (string)r.Cells["ItemLookupCode"].Value == "NS-2");
            }
            finally
            {
                dialog.Dispose();
                wizard.Dispose();
            }
        }

        /// <summary>The wizard shown and task 210 chosen on its second page; its Next button.</summary>
        private static Button ShowTask210(InventoryWizardForm wizard)
        {
            // Next is clicked first to leave the opening page, so the task combo on page 2 can be
            // set.
            wizard.Show();
            var next = (Button)wizard.Controls.Find("btnNext", true)[0];
            next.PerformClick();
            var tasks = (UltraComboEditor)wizard.Controls.Find("cmbTasks", true)[0];
            // The index is the number of entries before the one coded "210". For example, if it is
            // the third entry, two entries come before it and the index is 2.
            tasks.SelectedIndex = tasks.Items.TakeWhile(i => ((IdCodeName)i.ListObject).Code != "210").Count();
            next.PerformClick();
            // The same Next button moves through every later page, so the callers keep it.
            return next;
        }
    }
}
