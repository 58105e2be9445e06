/*
 * Drives the worksheet dialogs end to end against a test database: each test seeds rows with raw
 * SQL, opens a real form, pumps the message loop until the form has loaded, then works its
 * controls as a user would and checks the database or the grid cells. Message boxes and dialogs
 * would stop the test, so timers tick on the same UI thread while a click waits, and they read,
 * fill or close those windows. A recursive walk of the control tree finds controls nested inside
 * containers, which a form's own Controls collection would miss.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Security;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The worksheet wizard, the list of worksheets and the purchase order dialog, opened as the worksheets grid and
    /// the worksheet card open them.
    /// </summary>
    [Collection("Central database")]
    public sealed class WorksheetDialogsTests
    {
        /// <summary>
        /// Supplied by xUnit from the "Central database" collection fixture and shared with the
        /// collection's other test classes, which xUnit runs one at a time.
        /// </summary>
        private readonly CentralDatabase central;

        public WorksheetDialogsTests(CentralDatabase central)
        {
            this.central = central;
        }

        /// <summary>
        /// The grid's "Add", 251: the store page refuses to move on without a store; with one ticked, a title and a
        /// department, Finish makes the worksheet with its store and the department's item, and hands back to the grid.
        /// </summary>
        [Fact]
        public void WizardMakesAPriceWorksheetForTheStoreAndDepartmentTicked()
        {
            central.Scalar("INSERT INTO Store (ID, Name, StoreCode, Inactive) VALUES (63, 'Dock', 'D63', 0)");
            // SCOPE_IDENTITY returns the key made in the same batch as a numeric value, so
            // Convert.ToInt32 turns it into the ID used below.
            var department = Convert.ToInt32(central.Scalar("INSERT INTO Department (Code, Name) VALUES ('WZ', 'Wizard shelf'); SELECT SCOPE_IDENTITY()"));
            var item = Convert.ToInt32(central.Scalar("INSERT INTO Item (ItemLookupCode, Description, DepartmentID, Price) VALUES ('WZ-1', 'Wizard lamp', " + department + ", 9.5); SELECT SCOPE_IDENTITY()"));
            // The store's price of 9.75 differs from the item's base price of 9.5, so the final
            // assertion shows which of the two the worksheet took.
            central.Scalar("INSERT INTO ItemDynamic (ItemID, StoreID, Price) VALUES (" + item + ", 63, 9.75)");
            var handedBack = false;
            // Signed in, as the program is behind its sign-in window: the worksheet's history names the user.
            var signIn = ServiceFactory.Default.Resolve<MainFormUiController>().SetLoggedUserAsync(new HQUserModel { ID = 1, UserPrivileges = 1 << 6 });
            // Waits by pumping messages rather than blocking, because the forms' code runs on this
            // same thread.
            CentralDatabase.PumpUntil(() => signIn.IsCompleted);
            // The callback is the wizard's way of handing back to the grid, and the test treats
            // handedBack as the sign that Finish has completed.
            var wizard = new WorksheetWizardForm(new PopUpDetailContext
            {
                DataSource = DataSourceKind.InventoryWorksheetDetail_PriceChange,
                OnPopupDialogClosed = () => handedBack = true
            });
            var messages = new List<string>();
            // Disposing the returned timer at the end of the block stops it from closing any more
            // windows once the wizard is done.
            using (CloseMessages(wizard, messages))
            {
            wizard.Show();
            // The wizard's Next button, whose text becomes Finish on the last page; the test waits
            // for that text before its final click.
            var next = All(wizard).OfType<UltraButton>().Single(b => b.Name == "ultraButton1");
            var lists = All(wizard).OfType<UltraListView>().ToList();
            // The store list fills after the form is shown, so the test waits for a visible item
            // keyed "63" before it clicks Next.
            CentralDatabase.PumpUntil(() => lists.Any(l => l.Visible && l.Items.Any(i => i.Key == "63")));
            var stores = lists.Single(l => l.Items.Any(i => i.Key == "63"));

            // With no store ticked, Next must raise exactly one message box and leave the store
            // page showing.
            next.PerformClick();
            CentralDatabase.PumpUntil(() => messages.Count == 1);
            Assert.True(stores.Visible);

            stores.Items.Single(i => i.Key == "63").CheckState = CheckState.Checked;
            next.PerformClick();
            var title = All(wizard).OfType<UltraTextEditor>().Single(t => t.Name == "ultraTextEditor1");
            CentralDatabase.PumpUntil(() => title.Visible);
            title.Text = "Wizard prices";
            next.PerformClick();
            // The department list is matched by the new department's ID as its item key, and only
            // among visible lists.
            CentralDatabase.PumpUntil(() => lists.Any(l => l.Visible && l.Items.Any(i => i.Key == department.ToString())));
            lists.Single(l => l.Visible && l.Items.Any(i => i.Key == department.ToString())).Items.Single(i => i.Key == department.ToString()).CheckState = CheckState.Checked;
            next.PerformClick();
            CentralDatabase.PumpUntil(() => next.Text == AppResource.CMD_FINISH);
            next.PerformClick();

            // Leaving the block disposes the closer only after the wizard has handed back, so any
            // box raised during Finish is still caught and counted.
            CentralDatabase.PumpUntil(() => handedBack);
            }
            // Style 251 and the title identify the worksheet the wizard made, because the test has
            // no ID for it.
            var worksheet = Convert.ToInt32(central.Scalar("SELECT ID FROM Worksheet WHERE Style = 251 AND Title = 'Wizard prices'"));
            Assert.Equal(63L, Convert.ToInt64(central.Scalar("SELECT StoreID FROM WorksheetStore WHERE WorksheetID = " + worksheet)));
            // The store's own price of the item is the worksheet's starting price.
            Assert.Equal(9.75m, Convert.ToDecimal(central.Scalar("SELECT Price FROM WorksheetUpdateItemPrices WHERE ItemID = " + item + " AND WorksheetID = " + worksheet)));
            // Two boxes in all: the refusal on the empty store page and one more raised by the
            // later steps.
            Assert.Equal(2, messages.Count);
        }

        /// <summary>
        /// The menu's worksheets grid (opened without a style) lists a worksheet with its store.
        /// </summary>
        [Fact]
        public void WorksheetsGridListsAWorksheetWithItsStore()
        {
            central.Scalar("INSERT INTO Store (ID, Name, StoreCode, Inactive) VALUES (62, 'Quay', 'Q62', 0)");
            // Inserted straight into the tables, so this test covers only the grid's reading of an
            // existing worksheet.
            var listed = Convert.ToInt32(central.Scalar("INSERT INTO Worksheet (Style, Status, Title, EffectiveDate) VALUES (304, 1, 'Grid me', GETDATE()); SELECT SCOPE_IDENTITY()"));
            central.Scalar("INSERT INTO WorksheetStore (WorksheetID, StoreID, Status) VALUES (" + listed + ", 62, 1)");

            using (var form = new GridForm(DataSourceKind.Worksheet))
            {
                form.Show();
                // The row is found by ID rather than by position, since other tests may have left
                // worksheets in the same database.
                CentralDatabase.PumpUntil(() => form.Grid.Rows.Cast<UltraGridRow>().Any(r => Convert.ToInt32(r.Cells["ID"].Value) == listed));
                var row = form.Grid.Rows.Cast<UltraGridRow>().First(r => Convert.ToInt32(r.Cells["ID"].Value) == listed);
                Assert.Equal("Grid me", row.Cells["Title"].Value);
                // Trim allows the store name to come back with padding.
                Assert.Equal("Quay", row.Cells["storeName"].Value.ToString().Trim());
            }
        }

        /// <summary>
        /// A purchase order card's "Details..." opens the order header dialog on the card's own controller: the header
        /// read from the database, OK on while the worksheet is open; the requisitioner changed and confirmed is what
        /// the dialog shows when opened again.
        /// </summary>
        [Fact]
        public void PurchaseOrderDialogShowsTheHeaderAndKeepsTheEditForTheCard()
        {
            var signIn = ServiceFactory.Default.Resolve<MainFormUiController>().SetLoggedUserAsync(new HQUserModel { ID = 1, UserPrivileges = 1 << 6 });
            CentralDatabase.PumpUntil(() => signIn.IsCompleted);
            var worksheet = Convert.ToInt32(central.Scalar("INSERT INTO Worksheet (Style, Status, Title, EffectiveDate) VALUES (340, 1, 'Order me', GETDATE()); SELECT SCOPE_IDENTITY()"));
            central.Scalar("INSERT INTO WorksheetStore (WorksheetID, StoreID, Status) VALUES (" + worksheet + ", 62, 1)");
            central.Scalar("INSERT INTO WorksheetHeader_PurchaseOrder (WorksheetID, PONumber, Requisitioner, DateCreated, RequiredDate) VALUES (" + worksheet + ", 'PO-77', 'Ann', GETDATE(), GETDATE())");
            // The caption changing to the worksheet's title is the sign that the card has loaded.
            var card = new WorksheetDetailForm(new PopUpDetailContext { ID = worksheet, DataSource = DataSourceKind.Worksheet1851 });
            card.Show();
            CentralDatabase.PumpUntil(() => card.Text == "Order me");
            var details = All(card).OfType<UltraButton>().Single(b => b.Text == "Details...");

            var shown = new List<string>();
            var okEnabled = false;
            // The timer ticks on the UI thread while the click is still running the dialog, which
            // is how the test reaches the dialog from inside PerformClick.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<WorksheetPODetailForm>().FirstOrDefault(f => f.Visible);
                    var number = dialog?.Controls.Find("txtPONo", true).FirstOrDefault();
                    // Skips ticks that come before the dialog has loaded the header; the PO number
                    // is the sign that the data is in.
                    if (number == null || number.Text != "PO-77") return;
                    var requisitioner = dialog.Controls.Find("txtRequisitioner", true)[0];
                    shown.Add(requisitioner.Text);
                    // On the first opening the tick records whether OK was enabled, sets the
                    // requisitioner to Bob and confirms. On the second it only records and closes,
                    // so shown ends as Ann, then Bob.
                    if (shown.Count == 1)
                    {
                        okEnabled = dialog.Controls.Find("btnOK", true)[0].Enabled;
                        requisitioner.Text = "Bob";
                        ((UltraButton)dialog.Controls.Find("btnOK", true)[0]).PerformClick();
                    }
                    else
                        dialog.Close();
                };
                timer.Start();
                // Two clicks open the dialog twice on the same card; the second shows whether the
                // confirmed edit was kept.
                details.PerformClick();
                details.PerformClick();
            }
            // The card is created outside a using block, so it is disposed explicitly.
            card.Dispose();

            Assert.Equal(new[] { "Ann", "Bob" }, shown);
            Assert.True(okEnabled);
        }

        /// <summary>The list of worksheets, opened as the wizard opens it on the worksheets it made, lists each with its store.</summary>
        [Fact]
        public void ListOfWorksheetsShowsTheWizardsWorksheetsWithTheirStores()
        {
            // Guarded insert, so the store exists whichever test added it first, without a
            // duplicate key.
            central.Scalar("IF NOT EXISTS (SELECT * FROM Store WHERE ID = 64) INSERT INTO Store (ID, Name, StoreCode, Inactive) VALUES (64, 'Pier', 'P64', 0)");
            var state = new WorksheetWizardState();
            // The form lists the worksheets held in the wizard state; the store name it shows
            // comes from store 64.
            state.WorksheetsAndStores.Add(Tuple.Create(new WorksheetModel { ID = 901, Status = 1 }, new WorksheetStoreModel { StoreID = 64, Status = 1 }));
            var context = new WizardDetailContext { WizardState = state, DataSource = DataSourceKind.UpdatePrices };

            // Builds the form through reflection, with the wizard context as the only constructor
            // argument.
            using (var list = (Form)Activator.CreateInstance(typeof(ListOfWorksheetsForm), context))
            {
                list.Show();
                var grid = All(list).OfType<UltraGrid>().Single(g => g.Name == "gridWorksheets");
                CentralDatabase.PumpUntil(() => grid.Rows.Count == 1);
                Assert.Equal(901, Convert.ToInt32(grid.Rows[0].Cells["ID"].Value));
                Assert.Equal("Pier", grid.Rows[0].Cells["Store"].Value);
            }
        }

        /// <summary>Closes the message boxes the form's steps show, as a user would, and keeps their texts.</summary>
        private static Timer CloseMessages(Form owner, List<string> texts)
        {
            var closer = new Timer { Interval = 100 };
            closer.Tick += (s, e) =>
            {
                // Boxes are picked by the program's caption, and the owner is left out because it
                // may share that caption. ToList takes a copy first, because closing a form
                // changes OpenForms during the loop.
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Text == CentralResource.LBL_CENTRAL_OPR_MANAGER && f != owner).ToList())
                {
                    // Joins the texts of the box's controls, leaving out blanks and the OK button,
                    // so each box adds one entry.
                    texts.Add(string.Join(" ", All(box).Select(c => c.Text).Where(t => !string.IsNullOrEmpty(t) && t != "OK")));
                    box.Close();
                }
            };
            closer.Start();
            // Returned already running; the caller must dispose it to stop it.
            return closer;
        }

        /// <summary>
        /// Depth-first and lazy: each child is yielded before its own children.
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
