/*
 * Opens the worksheet card the way the worksheets grid does, drives it through its buttons, grids,
 * tabs and the modal dialogs it raises, and checks what its save wrote to the central database. A
 * typical test signs in with SignIn, inserts items and a pending worksheet with NewItem and
 * NewWorksheet, and opens the card with Open. It waits for the contents grid, adds a code through
 * Scan, edits a cell of the held row and clicks OK, whose closing of the card marks the save as
 * done. Modal windows are handled by WinForms timers, whose Tick runs on the UI thread inside the
 * modal loop, so a tick can fill, click and close dialogs while the click that opened them is
 * still blocked. Ticks that walk a chain of dialogs keep a step counter so each stage runs once,
 * and a deadline cancels every other form so a stuck dialog ends the test instead of hanging it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Services.Legacy;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models.Security;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The worksheet card (WorksheetDetailForm with its view manager, 068's controller, 038's commands), opened as the
    /// worksheets grid's double-click opens it: a context on the worksheet's ID and the kind of its style.
    /// </summary>
    [Collection("Central database")]
    public sealed class WorksheetCardTests
    {
        /// <summary>
        /// The collection's shared database. Test data is told apart by the item codes WSC-n and by
        /// the worksheet titles each test gives.
        /// </summary>
        private readonly CentralDatabase central;

        public WorksheetCardTests(CentralDatabase central)
        {
            this.central = central;
        }

        [Fact]
        public void APriceWorksheetTakesAScannedItemAndAChangedPriceAndIsSaved()
        {
            // Privileges with bit 6 set. The approve test signs in with other privileges and
            // restores this value at its end.
            SignIn(1 << 6);
            var kept = NewItem("WSC-1", 5);
            var scanned = NewItem("WSC-2", 7);
            // The worksheet holds only the first item, with price 5 and cost 2; the second item
            // exists only to be scanned.
            var worksheet = NewPriceWorksheet(kept);

            var form = Open(worksheet);
            var grid = Grid(form, "_grdContents");
            // The held row appears only after Open has chosen the Contents tab and the contents
            // have loaded.
            CentralDatabase.PumpUntil(() => grid.Rows.Count == 1);

            // The card's own "Add" opens the quick scan, which adds the code typed.
            Assert.Equal(0, Scan(form, "WSC-2"));
            CentralDatabase.PumpUntil(() => grid.Rows.Count == 2);

            // Only the held row's price changes, from 5 to 6. The scanned row keeps 7, its item
            // price, which is checked after the save.
            Row(grid, kept).Cells["Price"].Value = 6m;
            Button(form, "_btnOk").PerformClick();
            // OK saves and hides the card, so waiting for it to hide is waiting for the save.
            CentralDatabase.PumpUntil(() => !form.Visible);

            // Rows are read per worksheet and item, so each of the two rows is checked on its own.
            Assert.Equal(6m, Convert.ToDecimal(central.Scalar("SELECT Price FROM WorksheetUpdateItemPrices WHERE WorksheetID = " + worksheet + " AND ItemID = " + kept)));
            Assert.Equal(7m, Convert.ToDecimal(central.Scalar("SELECT Price FROM WorksheetUpdateItemPrices WHERE WorksheetID = " + worksheet + " AND ItemID = " + scanned)));
            form.Dispose();
        }

        /// <summary>An item the worksheet holds already is refused by the quick scan, with a message, and not added twice.</summary>
        [Fact]
        public void ScanningAnItemTheWorksheetHoldsIsRefused()
        {
            SignIn(1 << 6);
            var item = NewItem("WSC-4", 3);
            var form = Open(NewPriceWorksheet(item));
            var grid = Grid(form, "_grdContents");
            CentralDatabase.PumpUntil(() => grid.Rows.Count == 1);

            // The item is already the worksheet's one row, so the scan raises exactly one message
            // and adds nothing.
            Assert.Equal(1, Scan(form, "WSC-4"));
            Assert.Equal(1, grid.Rows.Count);
            // Closed without OK, so nothing is saved; the card is disposed right after.
            form.Close();
            form.Dispose();
        }

        /// <summary>
        /// "Approve" on the card: refused (a message, the worksheet stays pending) for a user without the right; with it
        /// the worksheet is saved and approved with its stores, one history row each, and the card closes.
        /// </summary>
        [Fact]
        public void ApproveIsRefusedWithoutTheRightAndApprovesTheWorksheetWithIt()
        {
            // The worksheet is created before any sign-in, so the same pending worksheet is seen
            // by both sign-ins below.
            var worksheet = NewPriceWorksheet(NewItem("WSC-3", 4));
            try
            {
                // Privileges 0 carry no approve right.
                SignIn(0);
                var form = Open(worksheet);
                // Offered once the card has read the worksheet as pending.
                CentralDatabase.PumpUntil(() => Button(form, "_btnApprove").Enabled);
                // Answered closes the refusal and returns how many boxes appeared, which must be
                // exactly one.
                Assert.Equal(1, Answered(form, () => Button(form, "_btnApprove").PerformClick()));
                Assert.True(form.Visible);
                // Status stays at 1, the value NewWorksheet inserted, so the refused approve wrote
                // nothing.
                Assert.Equal(1, Status(worksheet));

                // With privileges 1 the same click on the same open card is accepted; the card
                // re-reads the sign-in and does not need reopening.
                SignIn(1);
                Button(form, "_btnApprove").PerformClick();
                CentralDatabase.PumpUntil(() => !form.Visible);
                form.Dispose();
                Assert.Equal(2, Status(worksheet));
                // The one store row NewWorksheet attached moves to the same status 2.
                Assert.Equal(2L, Convert.ToInt64(central.Scalar("SELECT Status FROM WorksheetStore WHERE WorksheetID = " + worksheet)));
                // Exactly one history row at status 2, since the worksheet has one store.
                Assert.Equal(1L, Convert.ToInt64(central.Scalar("SELECT COUNT(*) FROM WorksheetHistory WHERE Status = 2 AND WorksheetID = " + worksheet)));
            }
            finally
            {
                // SignIn sets the user on the shared service container, so the administrator's
                // privileges are put back even when an assertion fails.
                SignIn(1 << 6);
            }
        }

        /// <summary>
        /// A block sales worksheet (321): the item the card's "Add" takes comes with its block, and "OK" saves it in the
        /// style's own table.
        /// </summary>
        [Fact]
        public void ABlockSalesWorksheetTakesAScannedItemWithItsBlockAndIsSaved()
        {
            SignIn(1 << 6);
            var scanned = NewItem("WSC-5", 3);
            // The scanned item carries block type 1 and a reason. The check after the save expects
            // both copied into the worksheet's row.
            central.Scalar("UPDATE Item SET BlockSalesType = 1, BlockSalesReason = 'Recall' WHERE ID = " + scanned);
            var worksheet = NewWorksheet(321, "Card blocks");
            // One held row, so the grid's first wait has a count of 1 to reach before the scan.
            central.Scalar("INSERT INTO Worksheet_ItemBlockSales (WorksheetID, ItemID) VALUES (" + worksheet + ", " + NewItem("WSC-6", 3) + ")");

            // A non-price style needs its own data source kind and the title it was created with,
            // since Open waits on that title.
            var form = Open(worksheet, DataSourceKind.InventoryWorksheetDetail_BlockSales, "Card blocks");
            try
            {
                var grid = Grid(form, "_grdContents");
                CentralDatabase.PumpUntil(() => grid.Rows.Count == 1);
                Assert.Equal(0, Scan(form, "WSC-5"));
                CentralDatabase.PumpUntil(() => grid.Rows.Count == 2);
                Button(form, "_btnOk").PerformClick();
                CentralDatabase.PumpUntil(() => !form.Visible);

                // Matched by BlockSalesType = 1 as well, so both the type and the reason must have
                // come across from the item.
                Assert.Equal("Recall", central.Scalar("SELECT BlockSalesReason FROM Worksheet_ItemBlockSales WHERE BlockSalesType = 1 AND WorksheetID = " + worksheet + " AND ItemID = " + scanned));
            }
            finally
            {
                form.Dispose();
            }
        }

        /// <summary>
        /// A restocking worksheet (308), whose contents the card loads under the names its item add and layout use: the
        /// item added takes the store's reorder point and restock level, a changed level of a row it held is saved too.
        /// </summary>
        [Fact]
        public void ARestockingWorksheetTakesAScannedItemWithItsStoreLevelsAndIsSaved()
        {
            SignIn(1 << 6);
            var kept = NewItem("WSC-7", 3);
            var scanned = NewItem("WSC-8", 3);
            // NewItem created the scanned item's row for store 61, the worksheet's store. Its
            // reorder point 4 and restock level 12 are what the add should copy.
            central.Scalar("UPDATE ItemDynamic SET ReorderPoint = 4, RestockLevel = 12 WHERE ItemID = " + scanned);
            var worksheet = NewWorksheet(308, "Card restock");
            // The held row starts with reorder point 1 and restock level 2.
            central.Scalar("INSERT INTO Worksheet_ItemRestock (WorksheetID, ItemID, ReorderPoint, RestockLevel) VALUES (" + worksheet + ", " + kept + ", 1, 2)");

            var form = Open(worksheet, DataSourceKind.InventoryWorksheetDetail_Restocking, "Card restock");
            try
            {
                var grid = Grid(form, "_grdContents");
                CentralDatabase.PumpUntil(() => grid.Rows.Count == 1);
                Assert.Equal(0, Scan(form, "WSC-8"));
                CentralDatabase.PumpUntil(() => grid.Rows.Count == 2);
                // The held row's restock level goes from 2 to 5.
                Row(grid, kept).Cells["RestockLevel"].Value = 5d;
                Button(form, "_btnOk").PerformClick();
                CentralDatabase.PumpUntil(() => !form.Visible);

                // Matched by ReorderPoint = 4 as well, so the check fails unless both store values
                // came across.
                Assert.Equal(12d, Convert.ToDouble(central.Scalar("SELECT RestockLevel FROM Worksheet_ItemRestock WHERE ReorderPoint = 4 AND WorksheetID = " + worksheet + " AND ItemID = " + scanned)));
                Assert.Equal(5d, Convert.ToDouble(central.Scalar("SELECT RestockLevel FROM Worksheet_ItemRestock WHERE WorksheetID = " + worksheet + " AND ItemID = " + kept)));
            }
            finally
            {
                form.Dispose();
            }
        }

        /// <summary>
        /// An ordering info worksheet (303): the item the card's "Add" takes stands once for each of its suppliers, with
        /// the supplier's values, and "OK" saves each entry with its changed cost.
        /// </summary>
        [Fact]
        public void AnOrderingInfoWorksheetTakesAScannedItemOncePerSupplierAndIsSaved()
        {
            SignIn(1 << 6);
            var scanned = NewItem("WSC-9", 3);
            // SCOPE_IDENTITY() in the same batch returns the ID just inserted.
            var supplier = Convert.ToInt32(central.Scalar("INSERT INTO Supplier (SupplierName) VALUES ('Card supplies'); SELECT SCOPE_IDENTITY()"));
            // Two supplier list entries for the same item and supplier, with costs 4 and 6,
            // minimum order 2, and reorder numbers R4 and R6.
            var entries = new[] { 4, 6 }.Select(cost => Convert.ToInt32(central.Scalar("INSERT INTO SupplierList (ItemID, SupplierID, Cost, MinimumOrder, ReorderNumber) VALUES (" + scanned + ", " + supplier + ", " + cost + ", 2, 'R" + cost + "'); SELECT SCOPE_IDENTITY()"))).ToArray();
            var worksheet = NewWorksheet(303, "Card ordering");

            var form = Open(worksheet, DataSourceKind.InventoryWorksheetDetail_Ordering, "Card ordering");
            try
            {
                var grid = Grid(form, "_grdContents");
                // The worksheet starts empty, so there is no row count to wait for before
                // scanning.
                Assert.Equal(0, Scan(form, "WSC-9"));
                // One scan yields two rows, one per supplier list entry.
                CentralDatabase.PumpUntil(() => grid.Rows.Count == 2);
                // The row is picked by its supplier list ID, since both rows share the same
                // ItemID. The second entry's cost goes from 6 to 7.
                grid.Rows.Cast<UltraGridRow>().Single(r => Convert.ToInt32(r.Cells["SupplierListID"].Value) == entries[1]).Cells["SL_Cost"].Value = 7d;
                Button(form, "_btnOk").PerformClick();
                CentralDatabase.PumpUntil(() => !form.Visible);

                // The untouched entry keeps its cost 4 and reorder number R4, so the values came
                // from the supplier entry itself.
                Assert.Equal(4m, Convert.ToDecimal(central.Scalar("SELECT Cost FROM Worksheet_SupplierList WHERE ReorderNumber = 'R4' AND WorksheetID = " + worksheet + " AND SupplierListID = " + entries[0])));
                Assert.Equal(7m, Convert.ToDecimal(central.Scalar("SELECT Cost FROM Worksheet_SupplierList WHERE WorksheetID = " + worksheet + " AND SupplierListID = " + entries[1])));
            }
            finally
            {
                form.Dispose();
            }
        }

        /// <summary>
        /// An inventory transfer worksheet (330) from a source store to the worksheet's store, whose contents the card
        /// loads under the names its layout and item add use: a row it held shows the source's quantity, and "OK" saves
        /// its changed quantity to transfer.
        /// </summary>
        [Fact]
        public void AnInventoryTransferWorksheetShowsTheSourceQuantityAndSavesAChangedQuantity()
        {
            SignIn(1 << 6);
            var kept = NewItem("WSC-10", 3);
            var worksheet = NewWorksheet(330, "Card transfer");
            // Store 62 is added only if missing, because other tests in this shared database add
            // it too.
            if (Convert.ToInt32(central.Scalar("SELECT COUNT(*) FROM Store WHERE ID = 62")) == 0)
                central.Scalar("INSERT INTO Store (ID, Name, StoreCode, Inactive) VALUES (62, 'Quay', 'Q62', 0)");
            // Store 62 is joined to the worksheet with Originator 1, beside store 61 from
            // NewWorksheet. Its quantity of 8 is what the grid shows as the source quantity.
            central.Scalar("INSERT INTO WorksheetStore (WorksheetID, StoreID, Status, Originator) VALUES (" + worksheet + ", 62, 1, 1)");
            central.Scalar("INSERT INTO ItemDynamic (ItemID, StoreID, Quantity) VALUES (" + kept + ", 62, 8)");
            // The held row asks to transfer 2.
            central.Scalar("INSERT INTO Worksheet_InventoryTransfer (WorksheetID, ItemID, QuantityToTransfer) VALUES (" + worksheet + ", " + kept + ", 2)");

            var form = Open(worksheet, DataSourceKind.InventoryWorksheetDetail_InventoryTransfer, "Card transfer");
            try
            {
                var grid = Grid(form, "_grdContents");
                CentralDatabase.PumpUntil(() => grid.Rows.Count == 1);
                // Shows 8, store 62's quantity, not the store 61 row NewItem created, which has
                // none set.
                Assert.Equal(8d, Convert.ToDouble(Row(grid, kept).Cells["QuantityAtSource"].Value));
                // The quantity to transfer goes from 2 to 5.
                Row(grid, kept).Cells["Quantity"].Value = 5d;
                Button(form, "_btnOk").PerformClick();
                CentralDatabase.PumpUntil(() => !form.Visible);

                Assert.Equal(5d, Convert.ToDouble(central.Scalar("SELECT QuantityToTransfer FROM Worksheet_InventoryTransfer WHERE WorksheetID = " + worksheet + " AND ItemID = " + kept)));
            }
            finally
            {
                form.Dispose();
            }
        }

        /// <summary>
        /// An inventory transfer worksheet (330): the item the card's "Add" takes comes with the source store's quantity
        /// and one to transfer, and "OK" saves it.
        /// </summary>
        [Fact]
        public void AnInventoryTransferWorksheetTakesAScannedItemWithTheSourceQuantityAndIsSaved()
        {
            SignIn(1 << 6);
            var scanned = NewItem("WSC-11", 3);
            var worksheet = NewWorksheet(330, "Card transfer add");
            if (Convert.ToInt32(central.Scalar("SELECT COUNT(*) FROM Store WHERE ID = 62")) == 0)
                central.Scalar("INSERT INTO Store (ID, Name, StoreCode, Inactive) VALUES (62, 'Quay', 'Q62', 0)");
            central.Scalar("INSERT INTO WorksheetStore (WorksheetID, StoreID, Status, Originator) VALUES (" + worksheet + ", 62, 1, 1)");
            // The source store holds 9 of the scanned item.
            central.Scalar("INSERT INTO ItemDynamic (ItemID, StoreID, Quantity) VALUES (" + scanned + ", 62, 9)");

            var form = Open(worksheet, DataSourceKind.InventoryWorksheetDetail_InventoryTransfer, "Card transfer add");
            try
            {
                var grid = Grid(form, "_grdContents");
                Assert.Equal(0, Scan(form, "WSC-11"));
                // The worksheet starts empty, so the scanned row is the only one.
                CentralDatabase.PumpUntil(() => grid.Rows.Count == 1);
                Assert.Equal(9d, Convert.ToDouble(Row(grid, scanned).Cells["QuantityAtSource"].Value));
                Button(form, "_btnOk").PerformClick();
                CentralDatabase.PumpUntil(() => !form.Visible);

                // No quantity was typed, so the 1 saved is the quantity the add gives by itself.
                Assert.Equal(1d, Convert.ToDouble(central.Scalar("SELECT QuantityToTransfer FROM Worksheet_InventoryTransfer WHERE WorksheetID = " + worksheet + " AND ItemID = " + scanned)));
            }
            finally
            {
                form.Dispose();
            }
        }

        /// <summary>
        /// A purchase order card (340, with its order dialog and charges): the requisitioner changed in "Details..." and
        /// the price of a charge it held are saved with "OK".
        /// </summary>
        [Fact]
        public void APurchaseOrderCardSavesItsHeaderAndAChangedCharge()
        {
            SignIn(1 << 6);
            var worksheet = NewWorksheet(340, "Card order");
            // The header's PO number, PO-88, is what the timer uses to recognise the order dialog
            // once it has loaded.
            central.Scalar("INSERT INTO WorksheetHeader_PurchaseOrder (WorksheetID, PONumber, Requisitioner, DateCreated, RequiredDate) VALUES (" + worksheet + ", 'PO-88', 'Ann', GETDATE(), GETDATE())");
            var charge = Convert.ToInt32(central.Scalar("INSERT INTO POA_Charge (Code, Description) VALUES ('WFR', 'Card freight'); SELECT SCOPE_IDENTITY()"));
            // A charge is stored as an order line whose ItemID is the negative of the charge's ID,
            // and it is read back below by -charge.
            central.Scalar("INSERT INTO Worksheet_PurchaseOrder (WorksheetID, ItemID, ItemDescription, QuantityOrdered, Price) VALUES (" + worksheet + ", " + -charge + ", 'Card freight', 1, 4)");

            // Opened here without Open, so the Charges tab can be chosen instead of Contents.
            var form = new WorksheetDetailForm(new PopUpDetailContext { ID = worksheet, DataSource = DataSourceKind.Worksheet1851 });
            try
            {
                form.Show();
                CentralDatabase.PumpUntil(() => form.Text == "Card order");
                var tabs = All(form).OfType<UltraTabControl>().Single();
                tabs.SelectedTab = tabs.Tabs["Charges"];
                var charges = Grid(form, "grdCharges");
                CentralDatabase.PumpUntil(() => charges.Rows.Count == 1);
                // The held charge's price goes from 4 to 12.5.
                charges.Rows[0].Cells["Price"].Value = 12.5m;

                // The Details dialog is modal. This timer, started before the click, fills the
                // dialog and presses OK from inside its modal loop.
                using (var timer = new Timer { Interval = 100 })
                {
                    timer.Tick += (s, e) =>
                    {
                        var dialog = Application.OpenForms.OfType<WorksheetPODetailForm>().FirstOrDefault(f => f.Visible);
                        // Does nothing until a visible order dialog shows the loaded PO number.
                        if (dialog?.Controls.Find("txtPONo", true).FirstOrDefault()?.Text != "PO-88") return;
                        // The requisitioner changes from the stored value to the one checked after
                        // the save.
                        dialog.Controls.Find("txtRequisitioner", true)[0].Text = "Bob";
                        ((UltraButton)dialog.Controls.Find("btnOK", true)[0]).PerformClick();
                    };
                    timer.Start();
                    // Returns once OK has closed the dialog; the using block then disposes the
                    // timer.
                    All(form).OfType<UltraButton>().Single(b => b.Text == "Details...").PerformClick();
                }
                // The card's OK saves the header changed in the dialog together with the charges
                // grid.
                Button(form, "_btnOk").PerformClick();
                CentralDatabase.PumpUntil(() => !form.Visible);

                Assert.Equal("Bob", central.Scalar("SELECT Requisitioner FROM WorksheetHeader_PurchaseOrder WHERE WorksheetID = " + worksheet));
                Assert.Equal(12.5m, Convert.ToDecimal(central.Scalar("SELECT Price FROM Worksheet_PurchaseOrder WHERE WorksheetID = " + worksheet + " AND ItemID = " + -charge)));
            }
            finally
            {
                form.Dispose();
            }
        }

        /// <summary>
        /// A purchase order card's "Add" on its charges tab opens the charges grid as a lookup: the charge double-clicked
        /// there is a row of the order, saved with "OK".
        /// </summary>
        [Fact]
        public void AChargePickedInTheLookupIsSavedWithThePurchaseOrder()
        {
            SignIn(1 << 6);
            var worksheet = NewWorksheet(340, "Card lookup");
            central.Scalar("INSERT INTO WorksheetHeader_PurchaseOrder (WorksheetID, PONumber, Requisitioner, DateCreated, RequiredDate) VALUES (" + worksheet + ", 'PO-89', 'Ann', GETDATE(), GETDATE())");
            // Inserted with Inactive 0 and code WLK, the code the lookup row is matched by.
            var charge = Convert.ToInt32(central.Scalar("INSERT INTO POA_Charge (Code, Description, Inactive) VALUES ('WLK', 'Lookup handling', 0); SELECT SCOPE_IDENTITY()"));

            var form = new WorksheetDetailForm(new PopUpDetailContext { ID = worksheet, DataSource = DataSourceKind.Worksheet1851 });
            var timer = new Timer { Interval = 100 };
            try
            {
                form.Show();
                CentralDatabase.PumpUntil(() => form.Text == "Card lookup");
                var tabs = All(form).OfType<UltraTabControl>().Single();
                tabs.SelectedTab = tabs.Tabs["Charges"];
                var charges = Grid(form, "grdCharges");

                // The lookup is modal: once it lists the charge, its row is double-clicked, which picks it (all closed after 30 s).
                var deadline = DateTime.Now.AddSeconds(30);
                timer.Tick += (s, e) =>
                {
                    var lookup = Application.OpenForms.OfType<GridForm>().FirstOrDefault(f => f.Visible);
                    // Past the deadline, every form but the card gets DialogResult Cancel. That
                    // ends their modal loops, so the test fails instead of hanging.
                    if (DateTime.Now > deadline)
                        Application.OpenForms.Cast<Form>().Where(f => f != form).ToList().ForEach(f => f.DialogResult = DialogResult.Cancel);
                    // Single requires the lookup to hold exactly one UltraGrid.
                    var grid = lookup == null ? null : All(lookup).OfType<UltraGrid>().Single();
                    // Waits on later ticks until the lookup's rows include the charge.
                    var row = grid?.Rows.Cast<UltraGridRow>().FirstOrDefault(r => "WLK".Equals(r.Cells["Code"].Value));
                    if (row == null) return;
                    // Stopped before the double-click, so the pick runs only once.
                    timer.Stop();
                    grid.ActiveRow = row;
                    // The pick goes through the protected OnCellDoubleClick of the lookup's
                    // DataGridView, found by reflection, taking the UltraGrid row's Index as the
                    // DataGridView row.
                    typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(All(lookup).OfType<DataGridView>().Single(), new object[] { new DataGridViewCellEventArgs(0, row.Index) });
                };
                timer.Start();
                // Blocks while the lookup is open. The picked charge then becomes the charges
                // grid's only row.
                Button(form, "_btnAddChargeRow").PerformClick();
                CentralDatabase.PumpUntil(() => charges.Rows.Count == 1);
                Button(form, "_btnOk").PerformClick();
                CentralDatabase.PumpUntil(() => !form.Visible);

                // The line takes the charge's description and is stored under the negative charge
                // ID.
                Assert.Equal("Lookup handling", central.Scalar("SELECT ItemDescription FROM Worksheet_PurchaseOrder WHERE WorksheetID = " + worksheet + " AND ItemID = " + -charge));
            }
            finally
            {
                timer.Dispose();
                form.Dispose();
            }
        }

        /// <summary>
        /// The purchaser's lookup button in a purchase order card's "Details..." opens the purchasers grid: the purchaser
        /// double-clicked there is the order's, saved with "OK".
        /// </summary>
        [Fact]
        public void APurchaserPickedInTheOrderDialogsLookupIsSaved()
        {
            SignIn(1 << 6);
            var worksheet = NewWorksheet(340, "Card purchaser");
            central.Scalar("INSERT INTO WorksheetHeader_PurchaseOrder (WorksheetID, PONumber, Requisitioner, DateCreated, RequiredDate) VALUES (" + worksheet + ", 'PO-90', 'Ann', GETDATE(), GETDATE())");
            // The purchaser's code WPB is what the lookup row and the code box are matched by.
            central.Scalar("INSERT INTO POA_Purchaser (Code, Name) VALUES ('WPB', 'Card buyer')");

            var form = new WorksheetDetailForm(new PopUpDetailContext { ID = worksheet, DataSource = DataSourceKind.Worksheet1851 });
            // 0 before the lookup is opened, 1 while waiting for it to list the purchaser, 2 after
            // the pick until the code box shows it, and 3 once OK is clicked.
            var step = 0;
            var timer = new Timer { Interval = 100 };
            try
            {
                form.Show();
                CentralDatabase.PumpUntil(() => form.Text == "Card purchaser");

                // The order dialog and the lookup over it are modal: each tick acts in the newest one; the lookup opens
                // after the tick; all are closed after 30 s.
                var deadline = DateTime.Now.AddSeconds(30);
                timer.Tick += (s, e) =>
                {
                    // Both are looked up on every tick: the lookup opens over the dialog, and the
                    // step decides which one to act on.
                    var dialog = Application.OpenForms.OfType<WorksheetPODetailForm>().FirstOrDefault(f => f.Visible);
                    var lookup = Application.OpenForms.OfType<GridForm>().FirstOrDefault(f => f.Visible);
                    if (DateTime.Now > deadline)
                        Application.OpenForms.Cast<Form>().Where(f => f != form).ToList().ForEach(f => f.DialogResult = DialogResult.Cancel);
                    if (dialog?.Controls.Find("txtPONo", true).FirstOrDefault()?.Text != "PO-90") return;
                    var code = dialog.Controls.Find("txtPurchaserCode", true).OfType<UltraTextEditor>().Single();
                    if (step == 0)
                    {
                        step = 1;
                        // BeginInvoke lets this tick return first, so the lookup's modal loop
                        // starts from the message loop afterwards.
                        dialog.BeginInvoke((Action)(() => code.PerformEditorButtonClick(code.ButtonsRight["Purchaser"])));
                    }
                    else if (step == 1 && lookup != null)
                    {
                        var grid = All(lookup).OfType<UltraGrid>().Single();
                        var row = grid.Rows.Cast<UltraGridRow>().FirstOrDefault(r => "WPB".Equals(r.Cells["Code"].Value));
                        // The lookup may still be loading, in which case the next tick tries again
                        // at step 1.
                        if (row == null) return;
                        step = 2;
                        grid.ActiveRow = row;
                        typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(All(lookup).OfType<DataGridView>().Single(), new object[] { new DataGridViewCellEventArgs(0, row.Index) });
                    }
                    else if (step == 2 && lookup == null && code.Text == "WPB")
                    {
                        step = 3;
                        ((UltraButton)dialog.Controls.Find("btnOK", true)[0]).PerformClick();
                    }
                };
                timer.Start();
                // Blocks until the dialog closes on its OK at step 3.
                All(form).OfType<UltraButton>().Single(b => b.Text == "Details...").PerformClick();
                // Stopped once the dialog has closed, so later ticks cannot act on the card's own
                // forms.
                timer.Stop();
                Button(form, "_btnOk").PerformClick();
                CentralDatabase.PumpUntil(() => !form.Visible);

                // The purchaser picked is stored in the header's ConfirmingTo column.
                Assert.Equal("WPB", central.Scalar("SELECT ConfirmingTo FROM WorksheetHeader_PurchaseOrder WHERE WorksheetID = " + worksheet));
            }
            finally
            {
                timer.Dispose();
                form.Dispose();
            }
        }

        /// <summary>
        /// A purchase order worksheet (340) opened as the worksheets grid opens it shows "Details...": its order dialog's
        /// "E-mail" sends the order with the worksheet's item line through the settings' mail server (a listener here).
        /// </summary>
        [Fact]
        public void APurchaseOrderWorksheetFromTheGridIsEmailedFromItsOrderDialog()
        {
            SignIn(1 << 6);
            var item = NewItem("WSC-12", 4);
            var worksheet = NewWorksheet(340, "Card e-mail");
            central.Scalar("INSERT INTO WorksheetHeader_PurchaseOrder (WorksheetID, PONumber, Requisitioner, DateCreated, RequiredDate) VALUES (" + worksheet + ", 'PO-91', 'Ann', GETDATE(), GETDATE())");
            // One item line, 2 at price 4, whose item code the mailed attachment must contain.
            central.Scalar("INSERT INTO Worksheet_PurchaseOrder (WorksheetID, ItemID, ItemDescription, QuantityOrdered, Price) VALUES (" + worksheet + ", " + item + ", 'Card WSC-12', 2, 4)");
            // The mail settings on the shared service container. The finally block puts them back
            // to localhost, port 25 and no sender, so later tests are not affected.
            var settings = ServiceFactory.Default.Resolve<IRHSettings>();
            // Port 0 lets the system choose a free loopback port, which is read back from
            // LocalEndpoint below.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string mail = null;
            // Runs on a pool thread; mail is set to what ReceiveMail returns, and the UI thread
            // polls that variable.
            Task.Run(() => mail = PurchaseOrdersTests.ReceiveMail(listener));
            settings.SmtpHost = "127.0.0.1";
            settings.SmtpPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            settings.EmailFrom = "hq@example.com";
            var form = Open(worksheet, DataSourceKind.InventoryWorksheetDetail_POPlanner, "Card e-mail");
            var grid = Grid(form, "_grdContents");
            // The card's contents are loaded before Details is clicked.
            CentralDatabase.PumpUntil(() => grid.Rows.Count == 1);
            var step = 0;
            var timer = new Timer { Interval = 100 };
            try
            {
                // "E-mail" clicked outside the tick; the mail dialog filled; the message that it was sent closed, then the
                // order dialog (all closed after 30 s).
                var deadline = DateTime.Now.AddSeconds(30);
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<WorksheetPODetailForm>().FirstOrDefault(f => f.Visible);
                    // The send dialog the E-mail button opens over the order dialog.
                    var send = Application.OpenForms.OfType<frmSendEmail>().FirstOrDefault(f => f.Visible);
                    // The confirmation is matched by its caption, the central manager label.
                    var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == CentralResource.LBL_CENTRAL_OPR_MANAGER);
                    if (DateTime.Now > deadline)
                        Application.OpenForms.Cast<Form>().Where(f => f != form).ToList().ForEach(f => f.DialogResult = DialogResult.Cancel);
                    // Does nothing until the order dialog has loaded PO-91.
                    if (dialog?.Controls.Find("txtPONo", true).FirstOrDefault()?.Text != "PO-91") return;
                    if (step == 0)
                    {
                        step = 1;
                        // Clicked through BeginInvoke, so the send dialog's modal loop runs after
                        // this tick returns.
                        dialog.BeginInvoke((Action)((UltraButton)dialog.Controls.Find("btnEmail", true)[0]).PerformClick);
                    }
                    else if (send != null)
                    {
                        // Filled and confirmed on each tick while the send dialog is still
                        // visible.
                        send.Controls.Find("txtTo", true)[0].Text = "buyer@example.com";
                        ((Button)send.Controls.Find("cmdOK", true)[0]).PerformClick();
                    }
                    else if (box != null)
                    {
                        // Step 2 marks that the sent message appeared. Closing it leaves the next
                        // tick to close the order dialog.
                        step = 2;
                        box.Close();
                    }
                    else if (step == 2)
                        dialog.Close();
                };
                timer.Start();
                // Blocks until the order dialog closes.
                All(form).OfType<UltraButton>().Single(b => b.Text == "Details...").PerformClick();
                // The message may arrive after the dialogs have closed, so the wait is on the mail
                // itself.
                CentralDatabase.PumpUntil(() => mail != null);
            }
            finally
            {
                timer.Dispose();
                listener.Stop();
                settings.EmailFrom = null;
                settings.SmtpHost = "localhost";
                settings.SmtpPort = 25;
                form.Dispose();
            }

            // Step 2 proves the confirmation box was seen and closed, not merely that mail was
            // sent.
            Assert.Equal(2, step);
            Assert.Contains("Subject: Purchase Order: PO-91", mail);
            // The mail from the attachment name onward is split into lines. The part's headers run
            // to the first empty line, and its body runs from there to the next boundary line
            // starting with "--".
            var parts = mail.Substring(mail.IndexOf("PurchaseOrder.pdf")).Split(new[] { "\r\n" }, StringSplitOptions.None);
            // The body lines are joined, decoded from base64 and read as ASCII, and the item code
            // must appear in the result.
            Assert.Contains("WSC-12", Encoding.ASCII.GetString(Convert.FromBase64String(string.Concat(parts.SkipWhile(l => l.Length > 0).Skip(1).TakeWhile(l => !l.StartsWith("--"))))));
        }

        /// <summary>
        /// A transfer worksheet (330) opened as the worksheets grid opens it: its order dialog's "Print" shows the transfer
        /// out report of the worksheet's rows in the report window.
        /// </summary>
        [Fact]
        public void ATransferWorksheetFromTheGridIsPrintedFromItsOrderDialog()
        {
            SignIn(1 << 6);
            var item = NewItem("WSC-13", 3);
            var worksheet = NewWorksheet(330, "Card print");
            if (Convert.ToInt32(central.Scalar("SELECT COUNT(*) FROM Store WHERE ID = 62")) == 0)
                central.Scalar("INSERT INTO Store (ID, Name, StoreCode, Inactive) VALUES (62, 'Quay', 'Q62', 0)");
            central.Scalar("INSERT INTO WorksheetStore (WorksheetID, StoreID, Status, Originator) VALUES (" + worksheet + ", 62, 1, 1)");
            // The transfer keeps its number in the purchase order header table. TO-92 identifies
            // the dialog and appears in the report title.
            central.Scalar("INSERT INTO WorksheetHeader_PurchaseOrder (WorksheetID, PONumber, Requisitioner, DateCreated, RequiredDate) VALUES (" + worksheet + ", 'TO-92', 'Ann', GETDATE(), GETDATE())");
            central.Scalar("INSERT INTO Worksheet_InventoryTransfer (WorksheetID, ItemID, QuantityToTransfer) VALUES (" + worksheet + ", " + item + ", 2)");
            var form = Open(worksheet, DataSourceKind.InventoryWorksheetDetail_InventoryTransfer, "Card print");
            var grid = Grid(form, "_grdContents");
            CentralDatabase.PumpUntil(() => grid.Rows.Count == 1);
            string title = null, page = null;
            var step = 0;
            var timer = new Timer { Interval = 100 };
            try
            {
                // "Print" clicked outside the tick; the report window read and closed, then the order dialog (all closed
                // after 30 s).
                var deadline = DateTime.Now.AddSeconds(30);
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<WorksheetPODetailForm>().FirstOrDefault(f => f.Visible);
                    // The report window the Print button opens.
                    var viewer = Application.OpenForms.OfType<ReportViewerForm>().FirstOrDefault(f => f.Visible);
                    if (DateTime.Now > deadline)
                        Application.OpenForms.Cast<Form>().Where(f => f != form).ToList().ForEach(f => f.DialogResult = DialogResult.Cancel);
                    if (dialog?.Controls.Find("txtPONo", true).FirstOrDefault()?.Text != "TO-92") return;
                    if (step == 0)
                    {
                        step = 1;
                        // Clicked through BeginInvoke, so the report window opens after this tick
                        // returns.
                        dialog.BeginInvoke((Action)((UltraButton)dialog.Controls.Find("btnPrint", true)[0]).PerformClick);
                    }
                    else if (viewer != null)
                    {
                        step = 2;
                        title = viewer.Text;
                        // The report window's text is read from its one TextBox; Single throws if
                        // there is not exactly one.
                        page = All(viewer).OfType<TextBox>().Single().Text;
                        // Closed after reading, which leaves the next tick at step 2 to close the
                        // order dialog.
                        viewer.Close();
                    }
                    else if (step == 2)
                        dialog.Close();
                };
                timer.Start();
                // Blocks until the order dialog closes, after which the captured title and page
                // are checked.
                All(form).OfType<UltraButton>().Single(b => b.Text == "Details...").PerformClick();
            }
            finally
            {
                timer.Dispose();
                form.Dispose();
            }

            // The title joins the report name and the transfer's number.
            Assert.Equal("Transfer Out: TO-92", title);
            Assert.Contains("WSC-13", page);
        }

        /// <summary>A price worksheet's (251) changed price gives its row the margin the controller recalculates.</summary>
        [Fact]
        public void APriceChangedOnAPriceWorksheetRecalculatesItsMargin()
        {
            SignIn(1 << 6);
            var kept = NewItem("WSC-14", 5);
            var form = Open(NewPriceWorksheet(kept));
            try
            {
                var grid = Grid(form, "_grdContents");
                CentralDatabase.PumpUntil(() => grid.Rows.Count == 1);
                // Price 8 against the row's cost 2 gives (8 − 2) / 8 = 0.75, shown as 75.
                Row(grid, kept).Cells["Price"].Value = 8m;
                // The recalculation happens after the edit, so the test waits for it rather than
                // reading at once.
                CentralDatabase.PumpUntil(() => Convert.ToDouble(Row(grid, kept).Cells["ProfitMargin"].Value) == 75d);
            }
            finally
            {
                form.Dispose();
            }
        }

        /// <summary>A regular price worksheet (304): the scanned item comes with its price, a held row's new price is saved.</summary>
        [Fact]
        public void ARegularPriceWorksheetTakesAScannedItemAndIsSavedWithAChangedPrice()
        {
            var worksheet = NewWorksheet(304, "Card regular");
            var kept = NewItem("WSC-15", 3);
            // The held row starts at price 3.
            central.Scalar("INSERT INTO Worksheet_ItemPrice (WorksheetID, ItemID, Price) VALUES (" + worksheet + ", " + kept + ", 3)");
            var scanned = NewItem("WSC-16", 4);
            // The held row's price goes from 3 to 9; the scanned item should come in with its item
            // price of 4.
            ScanChangeAndSave(worksheet, DataSourceKind.InventoryWorksheetDetail_RegularPrice, "Card regular", kept, "WSC-16", "Price", 9m);

            Assert.Equal(9m, Convert.ToDecimal(central.Scalar("SELECT Price FROM Worksheet_ItemPrice WHERE WorksheetID = " + worksheet + " AND ItemID = " + kept)));
            Assert.Equal(4m, Convert.ToDecimal(central.Scalar("SELECT Price FROM Worksheet_ItemPrice WHERE WorksheetID = " + worksheet + " AND ItemID = " + scanned)));
        }

        /// <summary>A sales tax worksheet (320): the scanned item comes with its store's tax, a held row's new tax is saved.</summary>
        [Fact]
        public void ASalesTaxWorksheetTakesAScannedItemAndIsSavedWithAChangedTax()
        {
            // Two tax codes, A and B, whose new IDs are read back in order.
            var taxes = new[] { "Card tax A", "Card tax B" }.Select(name => Convert.ToInt32(central.Scalar("INSERT INTO ItemTax (Description) VALUES ('" + name + "'); SELECT SCOPE_IDENTITY()"))).ToArray();
            var worksheet = NewWorksheet(320, "Card taxes");
            var kept = NewItem("WSC-17", 3);
            central.Scalar("INSERT INTO Worksheet_ItemTax (WorksheetID, ItemID, TaxID) VALUES (" + worksheet + ", " + kept + ", " + taxes[0] + ")");
            var scanned = NewItem("WSC-18", 3);
            // The scanned item's store row carries tax A, so it should come in with tax A, while
            // the held row is moved from A to B.
            central.Scalar("UPDATE ItemDynamic SET TaxID = " + taxes[0] + " WHERE ItemID = " + scanned);
            ScanChangeAndSave(worksheet, DataSourceKind.InventoryWorksheetDetail_SalesTax, "Card taxes", kept, "WSC-18", "TaxID", taxes[1]);

            Assert.Equal(taxes[1], Convert.ToInt32(central.Scalar("SELECT TaxID FROM Worksheet_ItemTax WHERE WorksheetID = " + worksheet + " AND ItemID = " + kept)));
            Assert.Equal(taxes[0], Convert.ToInt32(central.Scalar("SELECT TaxID FROM Worksheet_ItemTax WHERE WorksheetID = " + worksheet + " AND ItemID = " + scanned)));
        }

        /// <summary>A discount worksheet (322): the scanned item comes with no new discount, a held row's new discount is saved.</summary>
        [Fact]
        public void ADiscountWorksheetTakesAScannedItemAndIsSavedWithAChangedDiscount()
        {
            var discount = Convert.ToInt32(central.Scalar("INSERT INTO QuantityDiscount (Description, Type) VALUES ('Card QD', 1); SELECT SCOPE_IDENTITY()"));
            var worksheet = NewWorksheet(322, "Card discounts");
            var kept = NewItem("WSC-19", 3);
            central.Scalar("INSERT INTO Worksheet_ItemDiscount (WorksheetID, ItemID) VALUES (" + worksheet + ", " + kept + ")");
            var scanned = NewItem("WSC-20", 3);
            // The grid column is NewQuantityDiscountID, while the table stores QuantityDiscountID.
            ScanChangeAndSave(worksheet, DataSourceKind.InventoryWorksheetDetail_Discounts, "Card discounts", kept, "WSC-20", "NewQuantityDiscountID", discount);

            Assert.Equal(discount, Convert.ToInt32(central.Scalar("SELECT QuantityDiscountID FROM Worksheet_ItemDiscount WHERE WorksheetID = " + worksheet + " AND ItemID = " + kept)));
            // The scanned row is saved with 0, no discount.
            Assert.Equal(0, Convert.ToInt32(central.Scalar("SELECT QuantityDiscountID FROM Worksheet_ItemDiscount WHERE WorksheetID = " + worksheet + " AND ItemID = " + scanned)));
        }

        /// <summary>An item list worksheet (261): the scanned item is saved beside the one it held.</summary>
        [Fact]
        public void AnItemListWorksheetTakesAScannedItemAndIsSaved()
        {
            var worksheet = NewWorksheet(261, "Card list");
            var kept = NewItem("WSC-21", 3);
            central.Scalar("INSERT INTO Worksheet_ItemUpdate (WorksheetID, ItemID) VALUES (" + worksheet + ", " + kept + ")");
            var scanned = NewItem("WSC-22", 3);
            // No column is given, so nothing is edited; only the scan and the save run.
            ScanChangeAndSave(worksheet, DataSourceKind.WorksheetDetailDataSource_DownloadItem, "Card list", kept, "WSC-22", null, null);

            // Both items, held and scanned, must each have a row.
            Assert.Equal(2L, Convert.ToInt64(central.Scalar("SELECT COUNT(*) FROM Worksheet_ItemUpdate WHERE WorksheetID = " + worksheet + " AND ItemID IN (" + kept + ", " + scanned + ")")));
        }

        /// <summary>A price and cost worksheet (351): the scanned item comes with its price and cost, a held row's new price is saved.</summary>
        [Fact]
        public void APriceAndCostWorksheetTakesAScannedItemAndIsSavedWithAChangedPrice()
        {
            var worksheet = NewWorksheet(351, "Card costs");
            var kept = NewItem("WSC-23", 3);
            central.Scalar("INSERT INTO WorksheetUpdateItemPrices (WorksheetID, ItemID, Price, Cost) VALUES (" + worksheet + ", " + kept + ", 3, 2)");
            var scanned = NewItem("WSC-24", 4);
            // The held row's price goes from 3 to 6.
            ScanChangeAndSave(worksheet, DataSourceKind.InventoryWorksheetDetail_RegularPriceCostChange, "Card costs", kept, "WSC-24", "Price", 6m);

            Assert.Equal(6m, Convert.ToDecimal(central.Scalar("SELECT Price FROM WorksheetUpdateItemPrices WHERE WorksheetID = " + worksheet + " AND ItemID = " + kept)));
            // Matched by Price = 4, the scanned item's own price, with its cost 2 from NewItem.
            Assert.Equal(2m, Convert.ToDecimal(central.Scalar("SELECT Cost FROM WorksheetUpdateItemPrices WHERE Price = 4 AND WorksheetID = " + worksheet + " AND ItemID = " + scanned)));
        }

        /// <summary>
        /// Opens the worksheet as the grid does, waits for the row it held, has the card's "Add" take the code scanned,
        /// sets a cell of the held row (when a column is given) and saves with "OK".
        /// </summary>
        private static void ScanChangeAndSave(int worksheet, DataSourceKind kind, string title, int held, string code, string column, object value)
        {
            // Every caller needs the administrator's privileges to save.
            SignIn(1 << 6);
            var form = Open(worksheet, kind, title);
            try
            {
                var grid = Grid(form, "_grdContents");
                // Every caller's worksheet holds exactly one row, so the grid starts at 1 and
                // reaches 2 after the scan.
                CentralDatabase.PumpUntil(() => grid.Rows.Count == 1);
                Assert.Equal(0, Scan(form, code));
                CentralDatabase.PumpUntil(() => grid.Rows.Count == 2);
                // A null column skips the edit, so only the scanned row is new.
                if (column != null)
                    Row(grid, held).Cells[column].Value = value;
                Button(form, "_btnOk").PerformClick();
                CentralDatabase.PumpUntil(() => !form.Visible);
            }
            finally
            {
                form.Dispose();
            }
        }

        /// <summary>
        /// The card's "Add" with a code typed into the quick scan it opens; the scan is closed once the code is taken (the
        /// box cleared) or a message it opened has been closed. Returns how many messages there were.
        /// </summary>
        private static int Scan(Form card, string code)
        {
            // Counts ticks that found the quick scan open, so the code is typed once only.
            var ticks = 0;
            var messages = 0;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var scan = Application.OpenForms.OfType<QuickScanForm>().FirstOrDefault(f => f.Visible);
                if (scan == null) return;
                var box = scan.Controls.Find("txtCode", true)[0];
                // The first tick with the scan open types the code and accepts it, then returns,
                // leaving the outcome to be judged on later ticks.
                if (ticks++ == 0)
                {
                    box.Text = code;
                    ((UltraButton)scan.Controls.Find("cmdAccept", true)[0]).PerformClick();
                    return;
                }
                // Any other visible form, besides the card and the scan, is taken as a message,
                // counted and closed.
                foreach (var message in Application.OpenForms.Cast<Form>().Where(f => f != card && f != scan && f.Visible).ToList())
                {
                    messages++;
                    message.Close();
                }
                // Closes the scan once the box is cleared (the code was taken), a message was
                // seen, or after over 100 ticks, about ten seconds at 100 ms.
                if (box.Text == string.Empty || messages > 0 || ticks > 100)
                    scan.Close();
            };
            timer.Start();
            // Returns only after the timer has closed the quick scan it opens.
            Button(card, "_btnAddRow").PerformClick();
            // Disposed before returning, so no tick acts on later forms.
            timer.Dispose();
            return messages;
        }

        /// <summary>Does what a click does while closing (and counting) the message boxes it opens over the card.</summary>
        private static int Answered(Form card, Action click)
        {
            var boxes = 0;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Every visible form other than the card counts as a box.
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f != card && f.Visible).ToList())
                {
                    boxes++;
                    box.Close();
                }
            };
            timer.Start();
            click();
            // Waits until at least one box has been closed; the timer may close more before it is
            // disposed.
            CentralDatabase.PumpUntil(() => boxes > 0);
            timer.Dispose();
            return boxes;
        }

        /// <summary>
        /// Reads the worksheet's own status; 1 is the pending status NewWorksheet inserts.
        /// </summary>
        private int Status(int worksheet) => Convert.ToInt32(central.Scalar("SELECT Status FROM Worksheet WHERE ID = " + worksheet));

        /// <summary>Signed in as the program does after its sign-in window, with the privileges given (bit 6 the administrator's).</summary>
        private static void SignIn(int privileges)
        {
            // User 1 is set through the main form's controller, as after the sign-in window.
            var signIn = ServiceFactory.Default.Resolve<MainFormUiController>().SetLoggedUserAsync(new HQUserModel { ID = 1, UserPrivileges = privileges });
            // The task is waited on by pumping the message loop rather than by blocking, so
            // continuations posted to the UI thread can still run.
            CentralDatabase.PumpUntil(() => signIn.IsCompleted);
        }

        /// <summary>
        /// Inserts an item with the given price and cost 2, described as "Card " plus its code, and
        /// returns its new ID.
        /// </summary>
        private int NewItem(string code, decimal price)
        {
            var item = Convert.ToInt32(central.Scalar("INSERT INTO Item (ItemLookupCode, Description, Price, Cost) VALUES ('" + code + "', 'Card " + code + "', " + price + ", 2); SELECT SCOPE_IDENTITY()"));
            // Store 61 is the store NewWorksheet attaches, so the scanned items' store-level
            // values come from this row.
            central.Scalar("INSERT INTO ItemDynamic (ItemID, StoreID, Price, Cost) VALUES (" + item + ", 61, " + price + ", 2)");
            return item;
        }

        private int NewPriceWorksheet(int item)
        {
            var worksheet = NewWorksheet(251, "Card prices");
            // The held row starts at price 5 and cost 2, which the price tests start from.
            central.Scalar("INSERT INTO WorksheetUpdateItemPrices (WorksheetID, ItemID, Price, Cost) VALUES (" + worksheet + ", " + item + ", 5, 2)");
            return worksheet;
        }

        /// <summary>A pending worksheet of the style given for the store 61, with no contents yet.</summary>
        private int NewWorksheet(int style, string title)
        {
            // The head office's configuration, which the price contents' margins read.
            central.Scalar("UPDATE HQConfiguration SET NextNumber = '1;1' WHERE NextNumber IS NULL");
            // Created only when the table is empty. The update above fills a missing NextNumber on
            // a row that already exists.
            central.Scalar("IF NOT EXISTS (SELECT * FROM HQConfiguration) INSERT INTO HQConfiguration (AccountLockedCheck, LockOutAttempts, NextNumber) VALUES (1, 3, '1;1')");
            // Store 61 is added only if missing, since every worksheet here uses it.
            if (Convert.ToInt32(central.Scalar("SELECT COUNT(*) FROM Store WHERE ID = 61")) == 0)
                central.Scalar("INSERT INTO Store (ID, Name, StoreCode, Inactive) VALUES (61, 'Harbour', 'H61', 0)");
            // Status 1 makes the worksheet pending, and the title is what Open waits for in the
            // card's caption.
            var worksheet = Convert.ToInt32(central.Scalar("INSERT INTO Worksheet (Style, Status, Title, EffectiveDate) VALUES (" + style + ", 1, '" + title + "', GETDATE()); SELECT SCOPE_IDENTITY()"));
            // One store row at the same pending status, which the approve test expects to change
            // with the worksheet.
            central.Scalar("INSERT INTO WorksheetStore (WorksheetID, StoreID, Status) VALUES (" + worksheet + ", 61, 1)");
            return worksheet;
        }

        /// <summary>
        /// The defaults open the price change card with the title NewPriceWorksheet gives.
        /// </summary>
        private static WorksheetDetailForm Open(int worksheet, DataSourceKind kind = DataSourceKind.InventoryWorksheetDetail_PriceChange, string title = "Card prices")
        {
            var form = new WorksheetDetailForm(new PopUpDetailContext { ID = worksheet, DataSource = kind });
            form.Show();
            // Loaded (the title is the window's), then the contents tab chosen, which loads the contents.
            CentralDatabase.PumpUntil(() => form.Text == title);
            var tabs = All(form).OfType<UltraTabControl>().Single();
            tabs.SelectedTab = tabs.Tabs["Contents"];
            return form;
        }

        /// <summary>
        /// Single requires exactly one row per item and throws otherwise.
        /// </summary>
        private static UltraGridRow Row(UltraGrid grid, int item) =>
            grid.Rows.Cast<UltraGridRow>().Single(r => Convert.ToInt32(r.Cells["ItemID"].Value) == item);

        /// <summary>
        /// Matched by name among all nested grids; Single throws if the name is missing or
        /// repeated.
        /// </summary>
        private static UltraGrid Grid(Control form, string name) => All(form).OfType<UltraGrid>().Single(g => g.Name == name);

        /// <summary>
        /// Same lookup for buttons, so a button missing from a card's layout fails the test at
        /// once.
        /// </summary>
        private static UltraButton Button(Control form, string name) => All(form).OfType<UltraButton>().Single(b => b.Name == name);

        /// <summary>
        /// A depth-first, pre-order walk over every nested control, excluding the control passed
        /// in.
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
