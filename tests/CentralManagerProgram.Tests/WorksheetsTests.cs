/*
 * The tests open the store card, the export dialog and the stores grid controller as real forms
 * against the shared central database, and then check the rows that reach the database or the file
 * that is written. Each test seeds rows through the fixture's Scalar and opens a form. It waits
 * with PumpUntil until the form has loaded, edits fields through Type, and clicks a toolbar or
 * dialog button. Message boxes raised along the way are closed by a timer from CloseMessageBoxes,
 * which counts them in closedBoxes so that a test can wait for a refusal or a success message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.ViewManagers;
using MELDADEX.Central.Models.Security;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The worksheet, order and store screens of the Central Manager, as the program opens them
    /// after its licence check.
    /// </summary>
    [Collection("Central database")]
    public sealed class WorksheetsTests
    {
        private readonly CentralDatabase central;

        /// <summary>
        /// xUnit passes in the one fixture instance shared by the "Central database" collection, so
        /// the store IDs seeded here must stay apart from those other tests in that collection use.
        /// </summary>
        public WorksheetsTests(CentralDatabase central)
        {
            this.central = central;
        }

        [Fact]
        public void StoreChangedOnItsCardIsSavedToTheDatabase()
        {
            central.Scalar("INSERT INTO Store (ID, Name, City) VALUES (41, 'Harbour', 'Leith')");
            // The card is opened by the grid's row key AutoID, which is a different column from
            // the store number ID that the test chose.
            var autoId = (int)central.Scalar("SELECT AutoID FROM Store WHERE ID = 41");

            var form = OpenStoreCard(autoId);
            // Waiting for the stored name makes the edit happen on the loaded record, not on a
            // card that is still filling in its fields.
            CentralDatabase.PumpUntil(() => Field(form, "txtName").Text == "Harbour");
            Type(Field(form, "txtCity"), "Edinburgh");
            Save(form);

            // The save completes while messages are pumped, so the test polls the database until
            // the new city shows up.
            CentralDatabase.PumpUntil(() => central.Scalar("SELECT City FROM Store WHERE ID = 41") as string == "Edinburgh");
            form.Dispose();
        }

        [Fact]
        public void StoreGivenNoStoreGroupOnItsCardLeavesItsGroup()
        {
            central.Scalar("INSERT INTO Store (ID, Name, City, Inactive) VALUES (46, 'Ferry', 'Leith', 0)");
            // SCOPE_IDENTITY in the same batch returns the new group's identity, which is then
            // pasted into the membership insert as text.
            var group = central.Scalar("INSERT INTO MELDADEX_StoreGroup (Code, Description) VALUES ('SG46', 'Ferry group'); SELECT SCOPE_IDENTITY()");
            central.Scalar("INSERT INTO MELDADEX_StoreGroupStoreList (StoreGroupID, StoreID) VALUES (" + group + ", 46)");
            var autoId = (int)central.Scalar("SELECT AutoID FROM Store WHERE ID = 46");

            var form = OpenStoreCard(autoId);
            var groups = (UltraComboEditor)Field(form, "cmbStoreGroup");
            // Both the name and the group combo must show the stored values, so that the "None"
            // choice is made after the card has shown SG46.
            CentralDatabase.PumpUntil(() => Field(form, "txtName").Text == "Ferry" && groups.Text == "SG46");
            // Single throws unless exactly one combo item is displayed as "None".
            groups.SelectedItem = groups.Items.Cast<Infragistics.Win.ValueListItem>().Single(i => i.DisplayText == "None");
            Type(Field(form, "txtCity"), "Granton");
            Save(form);

            CentralDatabase.PumpUntil(() => central.Scalar("SELECT City FROM Store WHERE ID = 46") as string == "Granton");
            // The save of the city alone is not enough: the membership row for store 46 must also
            // be gone.
            Assert.Equal(0, Convert.ToInt32(central.Scalar("SELECT COUNT(*) FROM MELDADEX_StoreGroupStoreList WHERE StoreID = 46")));
            form.Dispose();
        }

        [Fact]
        public void ANewStoreIsSavedUnderAFreeIdOnlyAndWithAUniqueKey()
        {
            // ID 42 is taken in advance so that the first save of the new card collides with it.
            central.Scalar("INSERT INTO Store (ID, Name) VALUES (42, 'Quay')");

            // The grid's "Add" opens the card on row 0: a new store.
            var form = OpenStoreCard(0);
            // The card for row 0 takes the store management caption once it is ready, and the test
            // waits for that before typing.
            CentralDatabase.PumpUntil(() => form.Text == CentralResource.LBL_STORE_MANAGEMENT);
            Type(Field(form, "txtID"), "42");
            Type(Field(form, "txtName"), "Pier");
            Save(form);
            // The taken ID is refused, and the card stays open on what was typed.
            CentralDatabase.PumpUntil(() => closedBoxes > 0);
            // closedBoxes only grows when the timer closes a box, so the wait above ends on the
            // refusal message. By then no store named Pier may exist.
            Assert.Equal(0, Convert.ToInt32(central.Scalar("SELECT COUNT(*) FROM Store WHERE Name = 'Pier'")));

            // The same card is reused; only the ID is retyped, and the name Pier stays as typed.
            Type(Field(form, "txtID"), "43");
            ((Button)Field(form, "btnGenerateStoreKey")).PerformClick();
            var key = Field(form, "txtStoreKey").Text;
            // The generated key is expected to be 12 characters long. The same key is reused below
            // to force a duplicate.
            Assert.Equal(12, key.Length);
            Save(form);
            CentralDatabase.PumpUntil(() => Convert.ToInt32(central.Scalar("SELECT COUNT(*) FROM Store WHERE ID = 43 AND Name = 'Pier'")) == 1);

            // A second store with the same key is refused.
            var second = OpenStoreCard(0);
            CentralDatabase.PumpUntil(() => second.Text == CentralResource.LBL_STORE_MANAGEMENT);
            Type(Field(second, "txtID"), "44");
            Type(Field(second, "txtName"), "Dock");
            Type(Field(second, "txtStoreKey"), key);
            // The count is taken before this save, so the wait below needs a new box and is not
            // satisfied by boxes closed during the first card's saves.
            var refusals = closedBoxes;
            Save(second);
            CentralDatabase.PumpUntil(() => closedBoxes > refusals);
            Assert.Equal(0, Convert.ToInt32(central.Scalar("SELECT COUNT(*) FROM Store WHERE ID = 44")));
            second.Dispose();
            form.Dispose();
        }

        [Fact]
        public void ANewStoreCardShowsItsKeyApartFromTheExistingStore()
        {
            var form = OpenStoreCard(0);
            CentralDatabase.PumpUntil(() => form.Text == CentralResource.LBL_STORE_MANAGEMENT);
            var store = Field(form, "cmbAssigneStore");
            // This is a layout check: the key field must not overlap the store combo, and the
            // combo must fit inside its parent's client area.
            Assert.False(Field(form, "txtStoreKey").Bounds.IntersectsWith(store.Bounds));
            Assert.True(store.Bottom <= store.Parent.ClientSize.Height);
            form.Dispose();
        }

        [Fact]
        public void AWorksheetsRowsAreExportedToACommaSeparatedFile()
        {
            // The contents grid of a 303 worksheet (change ordering info), as the worksheet card shows it.
            var table = new DataTable();
            // The columns are added as six strings, five ints and two doubles. The row below
            // follows that order, so 12 is the value for SL_MasterPackQuantity.
            foreach (var column in new[] { "ItemLookupCode", "Description", "SupplierName", "CurrentReorderNumber", "SL_ReorderNumber", "TaxDescription" })
                table.Columns.Add(column, typeof(string));
            foreach (var column in new[] { "CurrentMinimumOrder", "CurrentMasterPackQuantity", "CurrentTaxRate", "SL_MinimumOrder", "SL_MasterPackQuantity" })
                table.Columns.Add(column, typeof(int));
            foreach (var column in new[] { "CurrentCost", "SL_Cost" })
                table.Columns.Add(column, typeof(double));
            table.Rows.Add("A-100", "Steel rake", "Tools Ltd", "R1", "R2", "Standard", 2, 6, 1, 4, 12, 3.5, 3.25);
            var card = new Form();
            var contents = new UltraGrid { DataSource = table };
            card.Controls.Add(contents);
            card.Show();
            // A Guid in the file name keeps runs from overwriting each other's export.
            var file = Path.Combine(Path.GetTempPath(), "worksheet303-" + Guid.NewGuid().ToString("N") + ".csv");

            // Signed in as the program does after its sign-in window: an administrator.
            var signIn = ServiceFactory.Default.Resolve<MainFormUiController>().SetLoggedUserAsync(new HQUserModel { ID = 1, UserPrivileges = 1 << 6 });
            // Signing in is asynchronous, and the dialog is built only after it has completed.
            CentralDatabase.PumpUntil(() => signIn.IsCompleted);
            // The dialog exports the rows of the contents grid, tagged as a 303 worksheet, with
            // the worksheet detail controller.
            var dialog = new frmImportExportDialog(DialogType.ExportFile, contents, DataSourceKind.Worksheet303, ServiceFactory.Default.Resolve<WorksheetDetailController>());
            dialog.Show();
            ((UltraOptionSet)Field(dialog, "optfileType")).CheckedIndex = (int)ImportExportFileType.CSVComma;
            Field(dialog, "txtFileName").Text = file;
            // The closer starts before OK so that the message shown after the export is closed and
            // counted.
            CloseMessageBoxes(dialog);
            ((UltraButton)Field(dialog, "cmdOK")).PerformClick();

            // The test waits for both the file and a closed box, so the file is read only once the
            // export has reported back.
            CentralDatabase.PumpUntil(() => File.Exists(file) && closedBoxes > 0);
            var lines = File.ReadAllLines(file);
            // The expected two lines are one header line and one line for the single row.
            Assert.Equal(2, lines.Length);
            // Values are looked up by header name, so the column order the export writes does not
            // matter. A plain split on commas works because none of the seeded values contains a
            // comma.
            var header = lines[0].Split(',');
            var row = lines[1].Split(',');
            Assert.Equal("A-100", row[Array.IndexOf(header, "ItemLookupCode")]);
            Assert.Equal("Steel rake", row[Array.IndexOf(header, "Description")]);
            Assert.Equal("12", row[Array.IndexOf(header, "SL_MasterPackQuantity")]);
            File.Delete(file);
            card.Dispose();
        }

        /// <summary>
        /// xUnit creates a new instance for each test, so this counter starts at zero in every
        /// test. It is shared by all timers that test starts.
        /// </summary>
        private int closedBoxes;

        /// <summary>
        /// The stores grid's double-click (or "Add", on row 0): its controller's context for the row,
        /// handed to the store card.
        /// </summary>
        private static StoreDetailForm OpenStoreCard(int autoId)
        {
            // The controller is initialised with a minimal GridWindow and awaited by pumping. Only
            // then is it asked for the data context of AutoID; 0 gives a new store.
            var grid = ServiceFactory.Default.Resolve<StoresGridController>();
            var loading = grid.InitializeAsync(new GridWindow());
            CentralDatabase.PumpUntil(() => loading.IsCompleted);
            var form = new StoreDetailForm(grid.GenerateDataContextForRowWithId(autoId, false));
            form.Show();
            return form;
        }

        /// <summary>
        /// Clicks "Save and Close"; the message boxes the save shows are closed (and counted).
        /// </summary>
        private void Save(Form form)
        {
            // The timer must start before the click. A message box runs its own modal loop, and
            // the WinForms timer still ticks inside it, so the box gets closed and PerformClick
            // returns.
            CloseMessageBoxes(form);
            // First throws if no enabled item carries the save text.
            All(form).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripItem>()).First(i => i.Text == AppResource.TOOL_BTN_SAVE1 && i.Enabled).PerformClick();
        }

        private void CloseMessageBoxes(Form form)
        {
            var closer = new Timer { Interval = 100 };
            closer.Tick += (sender, e) =>
            {
                // Boxes are recognised by their caption. ToList copies the matches first because
                // closing a form changes OpenForms during the loop.
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Text == CentralResource.LBL_CENTRAL_OPR_MANAGER).ToList())
                {
                    box.Close();
                    closedBoxes++;
                }
            };
            closer.Start();
            // The timer lives as long as the watched form; it stops ticking only when that form is
            // disposed.
            form.Disposed += (sender, e) => closer.Dispose();
        }

        /// <summary>
        /// Types into the field as the user does: a click into it first, so that the card sees the
        /// change.
        /// </summary>
        private static void Type(Control field, string text)
        {
            // Xvfb has no window manager to give the window the focus, so the click is raised on
            // the field itself.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(field, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0) });
            // The text is set only after the mouse down, so the card has already seen the click
            // when the change arrives.
            field.Text = text;
        }

        /// <summary>
        /// Find searches nested controls. The [0] index throws if no control has that name.
        /// </summary>
        private static Control Field(Control form, string name) => form.Controls.Find(name, true)[0];

        /// <summary>
        /// The search is depth-first, with a parent before its children, so ToolStrips nested
        /// inside panels are found as well.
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

        /// <summary>
        /// The list window as a grid controller sees it, for the cards opened from it.
        /// </summary>
        private sealed class GridWindow : IGridFormViewModel
        {
            /// <summary>
            /// Each member returns a fixed value or does nothing; only what the stores controller
            /// reads needs to be answered. SearchText starts empty rather than null.
            /// </summary>
            public DataSourceKind DataSourceKind => DataSourceKind.Stores;
            public object GridDataSource { get; set; }
            public StatusInfo GridStatus => default(StatusInfo);
            public int StoreID => 0;
            public string SearchText { get; set; } = "";
            public string SearchLabel { get; set; }
            public void AddSortedKey(string selectedColumnKey, bool isSelectedColumnDesc) { }
            public Type GetColumnType(string columnKey) => typeof(string);
            public string GetColumnCaption(string columnKey) => columnKey;
            public void SelectRecordWithID(object recordId) { }
        }
    }
}
