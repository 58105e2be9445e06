/*
 * Drives the worksheet approve and acknowledge lists, the store group assign wizard and the
 * inventory wizard's view model against the shared central test database, seeding rows with SQL
 * through central.Scalar and asserting on rows read back. The form tests show a real window, find
 * its controls by walking the control tree with All, and pump the message loop with
 * CentralDatabase.PumpUntil until an asynchronous load or save shows in the grid or the database.
 * The collection shares one database, so each test seeds its own rows and tracks them by the IDs
 * its inserts return. Run waits on the view model's tasks the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using MELDADEX.APP.DB;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models.Security;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.UserControls;
using MELDADEX.Central.Manager.WinUI.ViewManagers;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.InventoryWizard;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The worksheet lists of the main window's menu (approve, acknowledge), opened as OpenView opens
    /// a grid: GridForm(kind) with its sub view manager and 068's controller.
    /// </summary>
    [Collection("Central database")]
    public sealed class WorksheetGridsTests
    {
        /// <summary>
        /// Used both to seed rows and to read single values back; inserts ending in SELECT
        /// SCOPE_IDENTITY() hand back the new row's ID.
        /// </summary>
        private readonly CentralDatabase central;

        public WorksheetGridsTests(CentralDatabase central)
        {
            this.central = central;
        }

        [Fact]
        public void ATickedWorksheetIsApprovedWithItsStoresAndAnUntickedOneIsNot()
        {
            // NewWorksheet writes the same status to the header and its store row, so both
            // worksheets start alike and only the tick decides which one changes.
            var ticked = NewWorksheet("Approve me", 1);
            var left = NewWorksheet("Leave me", 1);

            // Returns once the ticked row has left the grid, which shows the action ran but not
            // that its write is visible yet.
            TickAndClick(DataSourceKind.ApproveWorksheets, ticked, left, "Approve");

            // Polled again because the grid can lose the row before the status is readable here.
            CentralDatabase.PumpUntil(() => Status(ticked) == 2);
            // The approval must also reach the worksheet's store row, not only the Worksheet
            // header.
            Assert.Equal(2L, Convert.ToInt64(central.Scalar("SELECT Status FROM WorksheetStore WHERE WorksheetID = " + ticked)));
            // Unticked rows are left alone, so this one keeps its starting status of 1.
            Assert.Equal(1, Status(left));
        }

        [Fact]
        public void ATickedWorksheetIsAcknowledgedAsProcessed()
        {
            // 11: waiting for acknowledgement (WorksheetStatus.toacknowledge); 9: Processed.
            var ticked = NewWorksheet("Acknowledge me", 11);
            // A second worksheet at the same status shows that only the ticked row is
            // acknowledged.
            var left = NewWorksheet("Not yet", 11);
            // Signed in as the program does after its sign-in window: the history names the user.
            var signIn = ServiceFactory.Default.Resolve<MainFormUiController>().SetLoggedUserAsync(new HQUserModel { ID = 1, UserPrivileges = 1 << 6 });
            // Pumped rather than blocked on, since the tests run on the window thread; the user
            // must be set before the click, as the history row depends on it.
            CentralDatabase.PumpUntil(() => signIn.IsCompleted);

            TickAndClick(DataSourceKind.AcknowledgeWorksheets, ticked, left, "Acknowledge");

            CentralDatabase.PumpUntil(() => Status(ticked) == 9);
            Assert.Equal(11, Status(left));
            // Exactly one history row with status 7 is written for the ticked worksheet, so a
            // missing or repeated write fails the count.
            Assert.Equal(1L, Convert.ToInt64(central.Scalar("SELECT COUNT(*) FROM WorksheetHistory WHERE Status = 7 AND WorksheetID = " + ticked)));
        }

        [Fact]
        public void StoreGroupAssignWizardMovesOnOnlyWithAStoreGroupTicked()
        {
            // A store with its own ID, so it does not clash with the other tests' stores in the
            // shared database.
            central.Scalar("INSERT INTO Store (ID, Name, StoreCode, Inactive) VALUES (51, 'Wharf', 'W51', 0)");
            // The group's new ID is how its row is found in the wizard's grid below.
            var group = Convert.ToInt32(central.Scalar("INSERT INTO MELDADEX_StoreGroup (Code, Description) VALUES ('SG51', 'Wharf group'); SELECT SCOPE_IDENTITY()"));
            central.Scalar("INSERT INTO MELDADEX_StoreGroupStoreList (StoreGroupID, StoreID) VALUES (" + group + ", 51)");

            // The main window's menu opens it as OpenView opens a form: "<entity>Form".
            var wizard = new StoreGroupAssignWizardForm();
            // Shown so the form builds its controls and starts filling the groups grid.
            wizard.Show();
            var tabs = All(wizard).OfType<UltraTabControl>().First(t => t.Name == "tabSGWizard");
            var groups = All(wizard).OfType<EntityStoreGroupsUserControl>().Single().StoreGroups;
            // The grid may also list groups from other tests, so the wait is for the row whose
            // bound model has this group's ID.
            CentralDatabase.PumpUntil(() => groups.Rows.Cast<UltraGridRow>().Any(r => (r.ListObject as EntityStoreGroupModel)?.ID == group));
            var next = All(wizard).OfType<UltraButton>().First(b => b.Name == "btnNext");

            // Nothing ticked: refused with a message, the first page stays.
            var refusals = 0;
            // A modal message box runs its own message loop, which still delivers this timer's
            // ticks, so the refusal box is closed from here and the click can return.
            var closer = new Timer { Interval = 100 };
            closer.Tick += (s, e) =>
            {
                // Refusal boxes are recognised by the wizard's caption; the wizard is excluded so
                // that only other windows are counted and closed.
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Text == CentralResource.LBL_STOREGROUP_ASSIGNWIZARD && f != wizard).ToList())
                {
                    refusals++;
                    box.Close();
                }
            };
            closer.Start();
            next.PerformClick();
            CentralDatabase.PumpUntil(() => refusals == 1);
            // Index 0 is the first page, where groups are chosen.
            Assert.Equal(0, tabs.SelectedTab.Index);

            ((EntityStoreGroupModel)groups.Rows.Cast<UltraGridRow>().First(r => ((EntityStoreGroupModel)r.ListObject).ID == group).ListObject).Status = 1;
            // Setting Status to 1 on the row's bound model marks the group as chosen, so this
            // click is accepted and shows no box.
            next.PerformClick();
            CentralDatabase.PumpUntil(() => tabs.SelectedTab.Index == 1);
            // The timer is stopped before the wizard goes, so no tick runs against a disposed
            // form.
            closer.Dispose();
            wizard.Dispose();
            // The accepted click showed no box, so the count stays at one.
            Assert.Equal(1, refusals);
        }

        /// <summary>
        /// The inventory wizard's task 1010 as its form drives the view model: task, department filter,
        /// the result page's entries, a new "do not order" value, commit.
        /// </summary>
        [Fact]
        public void InventoryWizardSetsDoNotOrderOnTheItemsOfTheDepartmentsChosen()
        {
            // The department's new ID is both the filter handed to IsValidPage and what the item
            // below is placed in.
            var department = Convert.ToInt32(central.Scalar("INSERT INTO Department (Code, Name) VALUES ('IW', 'Wizard aisle'); SELECT SCOPE_IDENTITY()"));
            var item = Convert.ToInt32(central.Scalar("INSERT INTO Item (ItemLookupCode, Description, DepartmentID, DoNotOrder) VALUES ('IW-1', 'Wizard hose', " + department + ", 0); SELECT SCOPE_IDENTITY()"));
            // Department 0 keeps this item outside the filter, to show that commit leaves it
            // untouched.
            var other = Convert.ToInt32(central.Scalar("INSERT INTO Item (ItemLookupCode, Description, DepartmentID, DoNotOrder) VALUES ('IW-2', 'Other hose', 0, 0); SELECT SCOPE_IDENTITY()"));
            var wizard = ServiceFactory.Default.Resolve<InventoryWizardViewModel>();
            // The task is chosen first because the page checks, the entries and the commit below
            // all act on the selected task.
            wizard.SelectedTask = wizard.Tasks.Single(t => t.Code == "1010");

            // The result page opens only with a department ticked.
            Assert.False(wizard.IsValidPage(4, WizardFilterType.ByDepartment, new int[0]));
            // The entry list below is given no filter of its own, so the test relies on this call
            // having recorded the department.
            Assert.True(wizard.IsValidPage(4, WizardFilterType.ByDepartment, new[] { department }));
            var entries = Run(wizard.GetEntriesAsync()).Cast<ItemOrderableModel>().ToList();
            // Only the item in the chosen department is listed.
            Assert.Equal(new[] { item }, entries.Select(e => e.ID));
            // The edited list is assigned back to Entries, which is what Commit works from.
            entries[0].NewDoNotOrder = 1;
            wizard.Entries = entries;

            // After this commit the chosen item's DoNotOrder is true and the other item's stays
            // false.
            Assert.Equal("1", Run(wizard.Commit()));
            Assert.True(Convert.ToBoolean(central.Scalar("SELECT DoNotOrder FROM Item WHERE ID = " + item)));
            Assert.False(Convert.ToBoolean(central.Scalar("SELECT DoNotOrder FROM Item WHERE ID = " + other)));
        }

        [Fact]
        public void InventoryWizardItemFilterChoosesTheItemsItsConditionsName()
        {
            central.Scalar("INSERT INTO Item (ItemLookupCode, Description, DoNotOrder) VALUES ('IWF-1', 'Filtered rake', 0)");
            central.Scalar("INSERT INTO Item (ItemLookupCode, Description, DoNotOrder) VALUES ('IWF-2', 'Other rake', 0)");
            var wizard = ServiceFactory.Default.Resolve<InventoryWizardViewModel>();
            wizard.SelectedTask = wizard.Tasks.Single(t => t.Code == "1010");
            // The conditions the item filter dialog hands back (its "By Item Filter" option).
            Assert.False(wizard.IsValidPage(4, WizardFilterType.ByItem, new int[0]));
            // The schema is keyed by column name; its ItemLookupCode entry is the column the
            // condition is built on.
            var code = wizard.GetItemTableFilterSchema()["ItemLookupCode"];
            // An Equals condition on the code, wrapped as the item filter dialog's edit object, so
            // only IWF-1 should match.
            wizard.ItemFilterConditions.Add(new rrFilterConditionEdit(new rrFilterCondition(code, rrFilterComparisionOperator.Equals, "IWF-1")));

            // With a condition in place the item filter page is valid even though no IDs are
            // passed.
            Assert.True(wizard.IsValidPage(4, WizardFilterType.ByItem, new int[0]));
            var entries = Run(wizard.GetEntriesAsync()).Cast<ItemOrderableModel>();
            Assert.Equal(new[] { "IWF-1" }, entries.Select(e => e.ItemLookupCode));
        }

        /// <summary>The tests stay on the window thread (as the wizard's form does) while the task runs.</summary>
        private static T Run<T>(Task<T> task)
        {
            // Blocking on Result alone would stop the window thread, so continuations posted to it
            // could never run; once the task is complete, Result returns at once, or rethrows the
            // task's failure wrapped in an AggregateException.
            CentralDatabase.PumpUntil(() => task.IsCompleted);
            return task.Result;
        }

        private int NewWorksheet(string title, int status)
        {
            var id = Convert.ToInt32(central.Scalar("INSERT INTO Worksheet (Style, Status, Title, EffectiveDate) VALUES (303, " + status + ", '" + title + "', GETDATE()); SELECT SCOPE_IDENTITY()"));
            // One store row for store 1 at the same status, which the approve test checks
            // alongside the header.
            central.Scalar("INSERT INTO WorksheetStore (WorksheetID, StoreID, Status) VALUES (" + id + ", 1, " + status + ")");
            return id;
        }

        private int Status(int worksheet) => Convert.ToInt32(central.Scalar("SELECT Status FROM Worksheet WHERE ID = " + worksheet));

        private static void TickAndClick(DataSourceKind kind, int ticked, int left, string caption)
        {
            // Opened as the menu opens a list; shown so the grid is created and filled.
            var form = new GridForm(kind);
            form.Show();
            var grid = All(form).OfType<UltraGrid>().Single();
            // Rows are matched by their ID cell; FirstOrDefault gives null while the row is not
            // yet loaded and again once it has gone.
            Func<int, UltraGridRow> row = id => grid.Rows.Cast<UltraGridRow>().FirstOrDefault(r => Convert.ToInt32(r.Cells["ID"].Value) == id);
            // The grid also holds other tests' worksheets, so the wait is for these two rows in
            // particular.
            CentralDatabase.PumpUntil(() => row(ticked) != null && row(left) != null);
            row(ticked).Cells["Select"].Value = 1;
            // The button is found by its visible text across every tool strip on the form.
            All(form).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripItem>()).First(i => i.Text == caption).PerformClick();
            // The ticked row leaving the list marks the action as done; the callers check the
            // database for themselves.
            CentralDatabase.PumpUntil(() => row(ticked) == null);
            form.Dispose();
        }

        /// <summary>
        /// Yields every descendant depth-first, each parent before its children, leaving out the
        /// control passed in.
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
