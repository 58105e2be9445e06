/*
 * Drives the supplier screens end to end against the shared test database. Each test seeds rows
 * through the fixture's SQL, opens a grid or dialog, and steers the modal windows it spawns from a
 * WinForms timer, whose Tick handler runs inside whichever modal loop is active. Tests that walk
 * nested windows keep a step counter and an else-if chain, so each tick advances at most one
 * stage, and a 30-second deadline closes the open windows so a stuck test ends in a failed
 * assertion rather than a hang. Results are read back from the database, or from the dialog's
 * model, after the windows close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models.Interface;
using MELDADEX.Central.Models.Item;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The supplier screens as the suppliers grid opens them: the supplier card, its discounts and
    /// its items.
    /// </summary>
    [Collection("Central database")]
    public sealed class SuppliersTests
    {
        /// <summary>
        /// Collection fixture shared by every test in the "Central database" collection; used here
        /// to seed rows and to read back what the screens saved.
        /// </summary>
        private readonly CentralDatabase central;

        /// <summary>
        /// xUnit hands the collection fixture to each test class instance through this constructor.
        /// </summary>
        public SuppliersTests(CentralDatabase central)
        {
            this.central = central;
        }

        [Fact]
        public void SupplierChangedInTheCardOpenedFromItsGridIsSaved()
        {
            central.Scalar("INSERT INTO Supplier (Code, SupplierName, ContactName) VALUES ('SUPA', 'Alder Farms', 'Ann')");
            var saved = false;
            // The predicate is tried on each card opened from the row. The && chain only reaches
            // SaveName once the card is a supplier card whose store groups have loaded, and
            // SaveName's outcome is kept in saved through the assignment inside the expression.
            ListGridsTests.DoubleClickRow(DataSourceKind.Suppliers, "Code", "SUPA", card => card is SupplierDetailForm && ListGridsTests.StoreGroupsLoaded(card) && (saved = ListGridsTests.SaveName(card, "txtContact", "Ann", "Bea")));

            Assert.True(saved);
            // Polled rather than read once, so the check waits for the new contact name to reach
            // the Supplier table.
            CentralDatabase.PumpUntil(() => "Bea".Equals(central.Scalar("SELECT ContactName FROM Supplier WHERE Code = 'SUPA'")));
        }
    
        [Fact]
        public void NewSupplierWithoutANameIsRefusedAndSavedWithOne()
        {
            central.Scalar("INSERT INTO Supplier (Code, SupplierName) VALUES ('SUPO', 'Oak Mill')");
            // The grid is shown and the existing supplier's row made active before "New" is
            // clicked; SelectRow blocks until that row is listed.
            var grid = new GridForm(DataSourceKind.Suppliers);
            grid.Show();
            SelectRow(grid, "Code", "SUPO");
            // The card opens modally from the grid's "New": typed into and saved from its own
            // message loop; the refusal is a message box, closed as the user would.
            var step = 0;
            // Counts every message box the timer closes; the test expects exactly one, the refusal
            // of the save made without a name.
            var messages = 0;
            var deadline = DateTime.Now.AddSeconds(30);
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var card = Application.OpenForms.OfType<SupplierDetailForm>().FirstOrDefault(f => f.Visible);
                // Visible forms whose type sits in the same namespace as Form are treated as the
                // message boxes, which leaves out the application's own screens such as the card.
                var boxes = Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Namespace == typeof(Form).Namespace).ToList();
                messages += boxes.Count;
                boxes.ForEach(f => f.Close());
                // While the card is not showing, or a box was open on this tick, no step runs, so
                // each step acts only when no message is pending.
                if (card == null || boxes.Count > 0)
                    return;
                // Closing the card past the deadline ends its modal loop, which lets the grid's
                // "New" click return and the assertions report the failure.
                if (DateTime.Now > deadline)
                    card.Close();
                else if (step == 0 && card.Text.EndsWith(AppResource.TXT_NEW) && ListGridsTests.StoreGroupsLoaded(card))
                {
                    step = 1;
                    // Only the code is typed and the name is left empty, so this first save is the
                    // one expected to be refused.
                    Find<UltraTextEditor>(card, "txtCode").Text = "SUPN";
                    // Posted with BeginInvoke so the click runs after this Tick returns; the
                    // refusal's message box then runs its loop outside the handler, and the timer
                    // can tick again to close it.
                    card.BeginInvoke((Action)Tool(card, AppResource.TOOL_BTN_SAVE1).PerformClick);
                }
                else if (step == 1 && messages == 1)
                {
                    // A refused save turns the save buttons off until the user changes a field.
                    step = 2;
                    var name = Find<UltraTextEditor>(card, "txtName");
                    // OnEnter is protected, so it is raised through reflection. This makes the
                    // field look entered before its text changes, as when the user clicks into it.
                    typeof(Control).GetMethod("OnEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(name, new object[] { EventArgs.Empty });
                    name.Text = "Nettle Farm";
                }
                else if (step == 2 && Tool(card, AppResource.TOOL_BTN_SAVE1) is ToolStripItem save)
                {
                    // Tool only returns enabled items, so this branch waits on each tick until the
                    // name change has turned the save button back on.
                    step = 3;
                    card.BeginInvoke((Action)save.PerformClick);
                }
            };
            timer.Start();
            // The card opens modally, so this call returns only after the card closes; every step
            // above runs from timer ticks during this call.
            Tool(grid, AppResource.LBL_NEW).PerformClick();
            timer.Dispose();
            grid.Dispose();

            Assert.Equal(1, messages);
            // The name typed after the refusal is the one stored under the new code.
            Assert.Equal("Nettle Farm", central.Scalar("SELECT SupplierName FROM Supplier WHERE Code = 'SUPN'"));
            // A POA_Supplier row sharing the new supplier's ID must exist as well, exactly one.
            Assert.Equal(1, central.Scalar("SELECT COUNT(*) FROM POA_Supplier P JOIN Supplier S ON S.ID = P.ID WHERE S.Code = 'SUPN'"));
        }

        [Fact]
        public void DiscountOnADepartmentAddedFromTheSuppliersGridIsSaved()
        {
            // SELECT MAX(ID) returns the supplier just inserted, as long as no other insert ran in
            // between. The value stays an object and is later passed straight into a SQL
            // parameter.
            var supplierId = central.Scalar("INSERT INTO Supplier (Code, SupplierName) VALUES ('SUPD', 'Dune Tools'); SELECT MAX(ID) FROM Supplier");
            var departmentId = central.Scalar("INSERT INTO Department (Code, Name) VALUES ('GARDEN', 'Garden'); SELECT MAX(ID) FROM Department");
            var grid = new GridForm(DataSourceKind.Suppliers);
            grid.Show();
            SelectRow(grid, "Code", "SUPD");

            // The discount screen, its add dialog and the department lookup open modally, one over
            // the other: each step acts in the newest one once it has loaded (its title names the
            // supplier), clicking after its tick (a timer does not tick again inside its own tick,
            // so a message box opened there would spin); all are closed after 30 s.
            var step = 0;
            var deadline = DateTime.Now.AddSeconds(30);
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Each tick takes a fresh snapshot of the visible windows other than the suppliers
                // grid. The three nested windows are told apart by type; the department lookup is
                // the only other GridForm.
                var open = Application.OpenForms.Cast<Form>().Where(f => f != grid && f.Visible).ToList();
                var discounts = open.OfType<frmSupplierDiscount>().FirstOrDefault();
                var add = open.OfType<frmSupplierDiscountAdd>().FirstOrDefault();
                var lookup = open.OfType<GridForm>().FirstOrDefault();
                // Past the deadline every open window is closed, so each modal loop unwinds and
                // the step assertion fails.
                if (DateTime.Now > deadline)
                    open.ForEach(f => f.Close());
                else if (step == 0 && discounts != null && discounts.Text.Contains("SUPD") && Find<UltraButton>(discounts, "cmdAdd") is UltraButton cmdAdd)
                {
                    step = 1;
                    discounts.BeginInvoke((Action)cmdAdd.PerformClick);
                }
                else if (step == 1 && add != null && add.Text.Contains("SUPD"))
                {
                    step = 2;
                    var type = Find<UltraComboEditor>(add, "cmbEntryType");
                    type.Value = 1; // Department
                    // OnValidating is protected; raising it makes the dialog handle the new type
                    // as if the user had left the combo. ChooseEntryType does the same.
                    typeof(Control).GetMethod("OnValidating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(type, new object[] { new CancelEventArgs() });
                    var code = Find<UltraTextEditor>(add, "txtCode");
                    // Clicks the code box's "FL" editor button, which opens the department lookup.
                    // Posted, so the lookup's modal loop starts after this tick ends.
                    add.BeginInvoke((Action)(() => code.PerformEditorButtonClick(code.ButtonsRight["FL"])));
                }
                else if (step == 2 && lookup != null && SelectRow(lookup, "Code", "GARDEN", false) is UltraGridRow row)
                {
                    step = 3;
                    var view = All(lookup).OfType<DataGridView>().Single();
                    // The double-click is raised on the lookup's DataGridView at the row index
                    // taken from the matching UltraGrid row; the double-click is what picks the
                    // department.
                    typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(view, new object[] { new DataGridViewCellEventArgs(0, row.Index) });
                }
                else if (step == 3 && add != null && lookup == null && Find<UltraTextEditor>(add, "txtName").Text == "Garden")
                {
                    step = 4;
                    Find<UltraNumericEditor>(add, "numDiscount").Value = 5.0;
                    add.BeginInvoke((Action)Tool(add, AppResource.TOOL_BTN_SAVE1).PerformClick);
                }
                else if (step == 4 && add == null && discounts != null && Tool(discounts, AppResource.TOOL_BTN_SAVE1) is ToolStripItem save)
                {
                    step = 5;
                    discounts.BeginInvoke((Action)save.PerformClick);
                }
            };
            timer.Start();
            // The grid's button opens the screen once it has read the supplier's stores.
            Tool(grid, AppResource.MERCH_DISCOUNTS).PerformClick();
            // Waits until either the fifth step ran or the deadline passed, and no window besides
            // the grid is still visible, so the grid is disposed only after every modal loop has
            // ended.
            CentralDatabase.PumpUntil(() => (step == 5 || DateTime.Now > deadline) && !Application.OpenForms.Cast<Form>().Any(f => f != grid && f.Visible));
            timer.Dispose();
            grid.Dispose();

            // Reaching step 5 shows every stage ran; the row keyed by supplier, entry type 1 and
            // the department's ID then holds the 5 percent discount.
            Assert.Equal(5, step);
            Assert.Equal(5.0, Convert.ToDouble(central.Scalar("SELECT Discount FROM POC_SupplierDiscount WHERE SupplierID = @s AND EntryType = 1 AND EntryID = @d",
                new System.Data.SqlClient.SqlParameter("@s", supplierId), new System.Data.SqlClient.SqlParameter("@d", departmentId))));
        }

        [Fact]
        public void SupplierItemListOpenedFromTheSuppliersGridListsTheSuppliersItems()
        {
            var supplierId = central.Scalar("INSERT INTO Supplier (Code, SupplierName) VALUES ('SUPI', 'Iris Seeds'); SELECT MAX(ID) FROM Supplier");
            var itemId = central.Scalar("INSERT INTO Item (ItemLookupCode, Description) VALUES ('SEED-01', 'Sunflower seeds'); SELECT MAX(ID) FROM Item");
            // Links the item to the supplier; this SupplierList row is what the supplier's item
            // list is expected to show.
            central.Scalar("INSERT INTO SupplierList (SupplierID, ItemID, ReorderNumber) VALUES (@s, @i, 'R-1')",
                new System.Data.SqlClient.SqlParameter("@s", supplierId), new System.Data.SqlClient.SqlParameter("@i", itemId));
            var grid = new GridForm(DataSourceKind.Suppliers);
            grid.Show();
            SelectRow(grid, "Code", "SUPI");

            // The list opens modally: read once it lists the item, then closed (after 30 s at the latest).
            var listed = false;
            var deadline = DateTime.Now.AddSeconds(30);
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var list = Application.OpenForms.OfType<GridForm>().FirstOrDefault(f => f != grid && f.Visible);
                // Short-circuit order matters here: past the deadline the list is closed without
                // setting listed. Otherwise listed becomes true, and the list closes, only once
                // SEED-01 is found.
                if (list != null && (DateTime.Now > deadline || (listed = SelectRow(list, "ItemLookupCode", "SEED-01", false) != null)))
                    list.Close();
            };
            timer.Start();
            Tool(grid, AppResource.MERCH_ITEM).PerformClick();
            // The first wait ends when the item was found or time ran out; the second wait lets
            // the modal list finish closing before the grid is disposed.
            CentralDatabase.PumpUntil(() => listed || DateTime.Now > deadline);
            CentralDatabase.PumpUntil(() => !Application.OpenForms.Cast<Form>().Any(f => f != grid && f.Visible));
            timer.Dispose();
            grid.Dispose();
            Assert.True(listed);
        }

        [Fact]
        public void SupplierItemChangedInItsDialogOpenedFromTheSupplierItemListIsSaved()
        {
            // The item's sync job reads the head office's configuration.
            central.Scalar("UPDATE HQConfiguration SET NextNumber = '1;1' WHERE NextNumber IS NULL");
            // The UPDATE fills a missing NextNumber and this statement adds a row when the table
            // is empty, so at least one configuration row carries NextNumber '1;1' either way.
            central.Scalar("IF NOT EXISTS (SELECT * FROM HQConfiguration) INSERT INTO HQConfiguration (AccountLockedCheck, LockOutAttempts, NextNumber) VALUES (1, 3, '1;1')");
            var supplierId = central.Scalar("INSERT INTO Supplier (Code, SupplierName) VALUES ('SUPR', 'Rowan Bulbs'); SELECT MAX(ID) FROM Supplier");
            var itemId = central.Scalar("INSERT INTO Item (ItemLookupCode, Description, SupplierID) VALUES ('BULB-01', 'Tulip bulbs', @s); SELECT MAX(ID) FROM Item",
                new System.Data.SqlClient.SqlParameter("@s", supplierId));
            central.Scalar("INSERT INTO SupplierList (SupplierID, ItemID, ReorderNumber) VALUES (@s, @i, 'R-2')",
                new System.Data.SqlClient.SqlParameter("@s", supplierId), new System.Data.SqlClient.SqlParameter("@i", itemId));
            var grid = new GridForm(DataSourceKind.Suppliers);
            grid.Show();
            SelectRow(grid, "Code", "SUPR");

            // The list and the item's dialog open modally, one over the other: the row is edited
            // from the list's "Edit" (a double-click in a modal list picks the row and closes it),
            // its reorder number changed in the dialog and saved; all are closed after 30 s.
            var step = 0;
            var deadline = DateTime.Now.AddSeconds(30);
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var open = Application.OpenForms.Cast<Form>().Where(f => f != grid && f.Visible).ToList();
                var list = open.OfType<GridForm>().FirstOrDefault();
                var edit = open.OfType<frmSupplierItemEdit>().FirstOrDefault();
                // The supplier rows are only read while the item's dialog is open; the
                // null-conditional gives null when its "ugSupl" grid has not been found.
                var rows = edit == null ? null : Find<UltraGrid>(edit, "ugSupl")?.Rows.Cast<UltraGridRow>().ToList();
                if (DateTime.Now > deadline)
                    open.ForEach(f => f.Close());
                else if (step == 0 && list != null && SelectRow(list, "ItemLookupCode", "BULB-01", false) != null && Tool(list, AppResource.ATN_Edit) is ToolStripItem edit1)
                {
                    step = 1;
                    list.BeginInvoke((Action)edit1.PerformClick);
                }
                else if (step == 1 && edit != null && edit.Text.Contains("BULB-01") && rows?.Count == 1)
                {
                    // Typed into as a user does: the cell made active first (the card tracks changes from there).
                    step = 2;
                    var supplierGrid = Find<UltraGrid>(edit, "ugSupl");
                    supplierGrid.ActiveRow = rows[0];
                    supplierGrid.ActiveCell = rows[0].Cells["ReorderNumber"];
                    rows[0].Cells["ReorderNumber"].Value = "R-3";
                }
                else if (step == 2 && edit != null && Tool(edit, AppResource.TOOL_BTN_SAVE1) is ToolStripItem save)
                {
                    step = 3;
                    edit.BeginInvoke((Action)save.PerformClick);
                }
                else if (step == 3 && edit == null && list != null)
                {
                    step = 4;
                    list.Close();
                }
            };
            timer.Start();
            Tool(grid, AppResource.MERCH_ITEM).PerformClick();
            // Same ending as the discount test: step 4 or the deadline, and no modal window left
            // over the grid.
            CentralDatabase.PumpUntil(() => (step == 4 || DateTime.Now > deadline) && !Application.OpenForms.Cast<Form>().Any(f => f != grid && f.Visible));
            timer.Dispose();
            grid.Dispose();

            Assert.Equal(4, step);
            // The reorder number changed in the dialog is the one now stored for the item.
            Assert.Equal("R-3", central.Scalar("SELECT ReorderNumber FROM SupplierList WHERE ItemID = @i", new System.Data.SqlClient.SqlParameter("@i", itemId)));
        }

        [Fact]
        public void ItemAddedThroughTheSupplierItemListsNewIsSavedAsTheSuppliersItem()
        {
            central.Scalar("UPDATE HQConfiguration SET NextNumber = '1;1' WHERE NextNumber IS NULL");
            central.Scalar("IF NOT EXISTS (SELECT * FROM HQConfiguration) INSERT INTO HQConfiguration (AccountLockedCheck, LockOutAttempts, NextNumber) VALUES (1, 3, '1;1')");
            var supplierId = central.Scalar("INSERT INTO Supplier (Code, SupplierName) VALUES ('SUPW', 'Willow Pots'); SELECT MAX(ID) FROM Supplier");
            var itemId = central.Scalar("INSERT INTO Item (ItemLookupCode, Description) VALUES ('POT-01', 'Clay pot'); SELECT MAX(ID) FROM Item");
            var grid = new GridForm(DataSourceKind.Suppliers);
            grid.Show();
            SelectRow(grid, "Code", "SUPW");

            // The list's "New" opens the items lookup (a double-click picks the item), then the
            // item's dialog with the supplier listed, which is saved; all are closed after 30 s.
            var step = 0;
            // Set at step 0 to the supplier's item list, so later ticks can tell the items lookup,
            // another GridForm, apart from it.
            GridForm list = null;
            var deadline = DateTime.Now.AddSeconds(30);
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var open = Application.OpenForms.Cast<Form>().Where(f => f != grid && f.Visible).ToList();
                // Before step 0 the list is still null, so this finds the supplier item list
                // itself; after that it finds only the items lookup opened by "New".
                var lookup = open.OfType<GridForm>().FirstOrDefault(f => f != list);
                var edit = open.OfType<frmSupplierItemEdit>().FirstOrDefault();
                if (DateTime.Now > deadline)
                    open.ForEach(f => f.Close());
                else if (step == 0 && lookup != null && Tool(lookup, AppResource.LBL_NEW) is ToolStripItem add)
                {
                    step = 1;
                    list = lookup;
                    list.BeginInvoke((Action)add.PerformClick);
                }
                else if (step == 1 && lookup != null && SelectRow(lookup, "ItemLookupCode", "POT-01", false) is UltraGridRow row)
                {
                    step = 2;
                    var view = All(lookup).OfType<DataGridView>().Single();
                    typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(view, new object[] { new DataGridViewCellEventArgs(0, row.Index) });
                }
                else if (step == 2 && edit != null && edit.Text.Contains("POT-01") && Find<UltraGrid>(edit, "ugSupl")?.Rows.Count == 1 && Tool(edit, AppResource.TOOL_BTN_SAVE1) is ToolStripItem save)
                {
                    step = 3;
                    edit.BeginInvoke((Action)save.PerformClick);
                }
                else if (step == 3 && edit == null && list != null)
                {
                    step = 4;
                    list.Close();
                }
            };
            timer.Start();
            Tool(grid, AppResource.MERCH_ITEM).PerformClick();
            CentralDatabase.PumpUntil(() => (step == 4 || DateTime.Now > deadline) && !Application.OpenForms.Cast<Form>().Any(f => f != grid && f.Visible));
            timer.Dispose();
            grid.Dispose();

            Assert.Equal(4, step);
            // The item was created without a supplier, so this SupplierList row can only come from
            // the dialog's save; both sides are the boxed IDs the database returned.
            Assert.Equal(supplierId, central.Scalar("SELECT SupplierID FROM SupplierList WHERE ItemID = @i", new System.Data.SqlClient.SqlParameter("@i", itemId)));
        }

        /// <summary>
        /// Of two cost rows of one supplier in the supplier item's dialog, opened as the supplier's
        /// item list opens it, only the row selected and deleted is flagged (hidden from the grid).
        /// </summary>
        [Fact]
        public void CostRowDeletedInTheSupplierItemDialogIsTheOnlyOneFlagged()
        {
            var supplierId = Convert.ToInt32(central.Scalar("INSERT INTO Supplier (Code, SupplierName) VALUES ('SUPK', 'Kale Seeds'); SELECT MAX(ID) FROM Supplier"));
            var itemId = Convert.ToInt32(central.Scalar("INSERT INTO Item (ItemLookupCode, Description, SupplierID) VALUES ('KALE-01', 'Kale seeds', @s); SELECT MAX(ID) FROM Item", new SqlParameter("@s", supplierId)));
            // Two cost rows for the same item and supplier, told apart by MinQuantity 1 and 10.
            central.Scalar("INSERT INTO SupplierList (SupplierID, ItemID) VALUES (@s, @i); INSERT INTO POC_ItemPrice (ItemID, SupplierID, MinQuantity, UnitCost) VALUES (@i, @s, 1, 2); INSERT INTO POC_ItemPrice (ItemID, SupplierID, MinQuantity, UnitCost) VALUES (@i, @s, 10, 1.5)",
                new SqlParameter("@s", supplierId), new SqlParameter("@i", itemId));
            // The controller's task is waited on with Result, so the supplier model is ready
            // before the dialog is built.
            var supplier = ServiceFactory.Default.Resolve<SupplierItemsGridController>().CurrnetSupplier(supplierId).Result;
            // The item model is filled in by hand, with the SyncGuid read from the inserted row,
            // and is then given the supplier's stores.
            var item = new ItemModel { ID = itemId, ItemLookupCode = "KALE-01", Description = "Kale seeds", SupplierID = supplierId, SyncGuid = (Guid)central.Scalar("SELECT SyncGuid FROM Item WHERE ID = @i", new SqlParameter("@i", itemId)) };
            ((IEntityStoreGroupAssociatedStores)item).Stores = ((IEntityStoreGroupAssociatedStores)supplier).Stores;
            // The dialog is built from the context directly, so no grid or list window is involved
            // in this test.
            var edit = new frmSupplierItemEdit(new SupplierDiscountDetailContext { ID = itemId, _suppModel = supplier, _ItemModel = item });
            edit.Show();
            var tabs = Find<UltraTabControl>(edit, "ultraTC");
            // Selecting the "SC" tab brings up the cost grid, and the test waits until it shows
            // both cost rows.
            tabs.SelectedTab = tabs.Tabs["SC"];
            var costs = Find<UltraGrid>(edit, "ugCost");
            CentralDatabase.PumpUntil(() => costs.Rows.Count == 2);
            // Only the MinQuantity 10 row is selected, so the delete must leave the MinQuantity 1
            // row untouched.
            costs.Rows.Cast<UltraGridRow>().Single(r => Convert.ToDouble(r.Cells["MinQuantity"].Value) == 10).Selected = true;

            // The delete asks first: answered Yes from within the message box's own loop.
            var timer = new Timer { Interval = 50 };
            // Setting DialogResult on a modal form closes it, so the confirmation titled
            // TITLE_DELETE_ENTRY is answered Yes from inside its own loop.
            timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Text == CentralResource.TITLE_DELETE_ENTRY).ToList().ForEach(f => f.DialogResult = DialogResult.Yes);
            timer.Start();
            // Returns once the confirmation has been answered and the delete has run.
            Find<UltraButton>(edit, "cmdCostDel").PerformClick();
            timer.Dispose();
            // Deleted rows stay in the grid but are hidden, so only rows still visible are
            // collected, before the dialog is disposed.
            var shown = costs.Rows.Cast<UltraGridRow>().Where(r => !r.Hidden).Select(r => Convert.ToDouble(r.Cells["MinQuantity"].Value)).ToList();
            edit.Dispose();

            Assert.Equal(new[] { 1.0 }, shown);
        }

        [Fact]
        public void DiscountSavedWithFreeTextAsItsTypeIsAddedWithNoType()
        {
            var add = OpenDiscountAdd("SUPF");
            // "Dept" is typed as free text rather than picked from the combo's list, so the dialog
            // has no chosen type value.
            Find<UltraComboEditor>(add, "cmbEntryType").Text = "Dept";
            Tool(add, AppResource.TOOL_BTN_SAVE1).PerformClick();
            // The result and the model are read before Dispose, while the dialog still holds them.
            var result = add.DialogResult;
            var model = add.getSuppDiscountModel;
            add.Dispose();

            Assert.Equal(DialogResult.OK, result);
            // The save is accepted, but with no chosen type EntryType stays 0.
            Assert.Equal(0, model.EntryType);
        }

        [Fact]
        public void DiscountWhoseTypeChangedAfterItsDepartmentWasPickedKeepsNoDepartment()
        {
            central.Scalar("INSERT INTO Department (Code, Name) VALUES ('PATIO', 'Patio')");
            var add = OpenDiscountAdd("SUPG");
            var type = Find<UltraComboEditor>(add, "cmbEntryType");
            var code = Find<UltraTextEditor>(add, "txtCode");
            ChooseEntryType(type, 1); // Department
            // The department lookup opens modally: its row is double-clicked once listed (closed after 30 s).
            var deadline = DateTime.Now.AddSeconds(30);
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The add dialog is not a GridForm, so the first visible GridForm is the
                // department lookup.
                var lookup = Application.OpenForms.OfType<GridForm>().FirstOrDefault(f => f.Visible);
                if (lookup != null && DateTime.Now > deadline)
                    lookup.Close();
                else if (lookup != null && SelectRow(lookup, "Code", "PATIO", false) is UltraGridRow row)
                    typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(All(lookup).OfType<DataGridView>().Single(), new object[] { new DataGridViewCellEventArgs(0, row.Index) });
            };
            timer.Start();
            // The lookup is modal, so this returns only after the double-click on PATIO has closed
            // it.
            code.PerformEditorButtonClick(code.ButtonsRight["FL"]);
            timer.Dispose();
            var picked = code.Text;
            // Switching to Category after the pick is expected to drop the department: the saved
            // model ends with type 2, EntryID 0 and an empty code.
            ChooseEntryType(type, 2); // Category
            Tool(add, AppResource.TOOL_BTN_SAVE1).PerformClick();
            var model = add.getSuppDiscountModel;
            add.Dispose();

            Assert.Equal("PATIO", picked);
            Assert.Equal(new object[] { 2, 0, "" }, new object[] { model.EntryType, model.EntryID, model.EntryCode });
        }

        [Fact]
        public void DiscountWithAStartingDateAndNoEndingDateIsSaved()
        {
            var add = OpenDiscountAdd("SUPH");
            ChooseEntryType(Find<UltraComboEditor>(add, "cmbEntryType"), 1);
            // Only the starting date is set; the ending date is left empty.
            Find<UltraDateTimeEditor>(add, "datStartingDate").Value = DateTime.Today;
            // A refused save shows a message box: closed from within its own loop.
            var messages = 0;
            var timer = new Timer { Interval = 50 };
            // Any message box would mean the save was refused; each one is counted and closed so
            // the test cannot hang.
            timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Namespace == typeof(Form).Namespace).ToList().ForEach(f => { messages++; f.Close(); });
            timer.Start();
            Tool(add, AppResource.TOOL_BTN_SAVE1).PerformClick();
            timer.Dispose();
            var result = add.DialogResult;
            var model = add.getSuppDiscountModel;
            add.Dispose();

            Assert.Equal(0, messages);
            Assert.Equal(DialogResult.OK, result);
            // The starting date is kept as today, and the ending date stays null rather than being
            // filled in.
            Assert.Equal(new DateTime?[] { DateTime.Today, null }, new[] { model.StartingDate, model.EndingDate });
        }

        /// <summary>A new supplier's add-discount dialog, as its discount screen opens it, once loaded.</summary>
        private frmSupplierDiscountAdd OpenDiscountAdd(string code)
        {
            // Each caller passes its own code, so every test gets a fresh supplier.
            var supplierId = Convert.ToInt32(central.Scalar("INSERT INTO Supplier (Code, SupplierName) VALUES (@c, 'Discount Test'); SELECT MAX(ID) FROM Supplier", new SqlParameter("@c", code)));
            var supplier = ServiceFactory.Default.Resolve<SupplierItemsGridController>().CurrnetSupplier(supplierId).Result;
            var add = new frmSupplierDiscountAdd(new SupplierDiscountDetailContext { ID = supplierId, _suppModel = supplier });
            add.Show();
            // The title containing the supplier's code is taken as the sign that the dialog has
            // loaded.
            CentralDatabase.PumpUntil(() => add.Text.Contains(code));
            return add;
        }

        /// <summary>Chooses the type in the dialog's combo and leaves it, as the user does.</summary>
        private static void ChooseEntryType(UltraComboEditor type, int value)
        {
            type.Value = value;
            typeof(Control).GetMethod("OnValidating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(type, new object[] { new CancelEventArgs() });
        }

        /// <summary>Makes the row whose column holds the value the grid window's active row, once it is listed.</summary>
        private static UltraGridRow SelectRow(Form form, string column, string value, bool wait = true)
        {
            // Single requires exactly one UltraGrid anywhere in the window's control tree;
            // otherwise it throws.
            var grid = All(form).OfType<UltraGrid>().Single();
            UltraGridRow row = null;
            // The lambda stores the match in row as a side effect. value.Equals is called on the
            // searched value, so a null cell never throws.
            Func<bool> listed = () => (row = grid.Rows.Cast<UltraGridRow>().FirstOrDefault(r => value.Equals(r.Cells[column].Value))) != null;
            // With wait, this blocks until the row appears. Without it, a single check is made and
            // null returned, which the timer steps use to retry on later ticks.
            if (wait)
                CentralDatabase.PumpUntil(listed);
            else if (!listed())
                return null;
            grid.ActiveRow = row;
            return row;
        }

        /// <summary>
        /// Searches the whole control tree by name and returns null when nothing of that type
        /// matches.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control => form.Controls.Find(name, true).OfType<T>().FirstOrDefault();

        /// <summary>
        /// Only enabled items match, so a disabled button yields null; the steps rely on this to
        /// wait until a save or edit button turns on.
        /// </summary>
        private static ToolStripItem Tool(Control form, string caption) =>
            All(form).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripItem>()).FirstOrDefault(i => i.Text == caption && i.Enabled);

        /// <summary>
        /// Depth-first, each control is yielded before its children, covering every level beneath
        /// the one passed in.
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
