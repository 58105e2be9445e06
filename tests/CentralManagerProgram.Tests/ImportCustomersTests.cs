/*
 * Drives the store customer import grid and the invoice and credit note grids end to end against
 * the shared central database. Each test seeds rows with raw SQL through central.Scalar, opens a
 * GridForm and waits for its grid to fill, then acts as a user would and checks the tables it
 * wrote. The import wizard, the post dialog and the invoice card are modal and block the call that
 * opens them, so Answer starts a WinForms timer that answers them from inside their modal loop;
 * disposing the returned timer stops it. Grid clicks reach the DataGridView nested inside the
 * UltraGrid by invoking its protected handlers through reflection, and All finds controls at any
 * depth.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.RMS.AR.BO;
using MELDADEX.RMS.AR.Forms;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The store customer import and the invoices grid, in the grid window as the menu opens them.
    /// </summary>
    [Collection("Central database")]
    public sealed class ImportCustomersTests
    {
        /// <summary>
        /// The fixture shared by the "Central database" collection; xUnit runs that collection's
        /// tests one after another, and they see each other's rows, which is why Commit leaves
        /// other customers out.
        /// </summary>
        private readonly CentralDatabase central;

        public ImportCustomersTests(CentralDatabase central)
        {
            this.central = central;
        }

        [Fact]
        public void StoreCustomerListedInTheImportGridIsPostedAsANewARAccount()
        {
            // SCOPE_IDENTITY returns the inserted row's identity, and that value, not the ID
            // column's 4, is what the AR link is later checked against as LinkID.
            var autoId = Convert.ToInt32(central.Scalar("INSERT INTO Customer (ID, StoreID, AccountNumber, FirstName, LastName) VALUES (4, 5, 'IMP-1', 'Ada', 'Byron'); SELECT SCOPE_IDENTITY()"));
            using (var form = OpenImportGrid(out var grid))
            {
                var row = Row(grid, "IMP-1");
                Commit(form, grid, row);
                // The posted customer leaves the import grid. Waiting (with wait false, so Row
                // does not block) for its row to disappear ensures the post has finished before
                // the form is disposed and the tables are read.
                CentralDatabase.PumpUntil(() => Row(grid, "IMP-1", false) == null);
            }

            // The new account takes the customer's account number, and its name is the first and
            // last names joined by a space.
            var account = central.Scalar("SELECT ID FROM AR_Account WHERE Number = 'IMP-1' AND Name = 'Ada Byron'");
            Assert.NotNull(account);
            // The link ties the new account to the customer's identity and to the customer's
            // store, 5.
            Assert.Equal(account, central.Scalar($"SELECT AccountID FROM AR_AccountLink WHERE LinkID = {autoId} AND StoreID = 5"));
        }

        [Fact]
        public void AccountCodeButtonLinksACustomerToAnExistingAccountButNotToAnUnknownOne()
        {
            var accountId = central.Scalar("INSERT INTO AR_Account (Number, Name) VALUES ('A-77', 'Seventy-seven'); SELECT SCOPE_IDENTITY()");
            var autoId = Convert.ToInt32(central.Scalar("INSERT INTO Customer (ID, StoreID, AccountNumber, LastName) VALUES (6, 5, 'IMP-2', 'Somerville'); SELECT SCOPE_IDENTITY()"));
            using (var form = OpenImportGrid(out var grid))
            {
                var row = Row(grid, "IMP-2");
                // An account code that matches no account leaves the row's Action at Create.
                ClickAccountButton(grid, row, "NOPE");
                Assert.Equal((int)RmsCustImportAction.Create, Convert.ToInt32(row.Cells["Action"].Value));
                // A code of an existing account switches the row to Edit, so the commit links
                // rather than creates.
                ClickAccountButton(grid, row, "A-77");
                Assert.Equal((int)RmsCustImportAction.Edit, Convert.ToInt32(row.Cells["Action"].Value));
                Commit(form, grid, row);
                CentralDatabase.PumpUntil(() => Row(grid, "IMP-2", false) == null);
            }

            // The customer is linked to the pre-existing A-77 account.
            Assert.Equal(Convert.ToInt32(accountId), Convert.ToInt32(central.Scalar($"SELECT AccountID FROM AR_AccountLink WHERE LinkID = {autoId}")));
            // No account is created under the customer's own number, which is what Create would
            // have done.
            Assert.Null(central.Scalar("SELECT ID FROM AR_Account WHERE Number = 'IMP-2'"));
        }

        [Fact]
        public void InvoicesGridListsInvoicesOnlyAndOpensTheInvoiceCard()
        {
            // DocType 0 is listed by the invoices grid and DocType 1 is not, as the assertions
            // below require.
            central.Scalar("INSERT INTO POD_Invoice (ID, StoreID, DocType, Status, Number, SupplierInvNo, DateCreated, DatePosted, SupplierInvDate) VALUES (8, 31, 0, 0, 'INV-8', 'S-88', GETDATE(), GETDATE(), GETDATE())");
            central.Scalar("INSERT INTO POD_Invoice (ID, StoreID, DocType, Status, Number, SupplierInvNo, DateCreated, DatePosted, SupplierInvDate) VALUES (9, 31, 1, 0, 'CN-9', 'S-99', GETDATE(), GETDATE(), GETDATE())");
            using (var form = new GridForm(DataSourceKind.InvoicesAndCreditNotes, "Invoices"))
            {
                form.Show();
                var grid = All(form).OfType<UltraGrid>().Single();
                UltraGridRow row = null;
                // The polling lambda also stores the found row, so it can be made active and
                // double-clicked below.
                CentralDatabase.PumpUntil(() => (row = grid.Rows.Cast<UltraGridRow>().FirstOrDefault(r => "INV-8".Equals(r.Cells["Number"].Value))) != null);
                Assert.DoesNotContain(grid.Rows.Cast<UltraGridRow>(), r => "CN-9".Equals(r.Cells["Number"].Value));

                // The card opens modally: read its title once it has loaded (or after 10 s) and close it.
                var cards = new List<string>();
                var deadline = DateTime.Now.AddSeconds(10);
                // After the deadline the filter also takes a card whose title never shows INV-8,
                // so the modal loop is still closed and the test reaches the assertion that fails
                // on that title.
                using (Answer(f => f is InvoicesDetailForm && (f.Text.Contains("INV-8") || DateTime.Now > deadline), f => { cards.Add(f.Text); f.Close(); }))
                {
                    grid.ActiveRow = row;
                    var view = All(grid).OfType<DataGridView>().Single();
                    // The row index given to the DataGridView is the UltraGrid row's position, and
                    // column 0 is used. The double-click does not return until the answered card
                    // has closed.
                    typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(view, new object[] { new DataGridViewCellEventArgs(0, grid.Rows.IndexOf(row)) });
                }
                // Exactly one card was answered, and its title carries the invoice number.
                Assert.Contains("INV-8", Assert.Single(cards));
            }
        }

        [Fact]
        public void CreditNotesGridListsCreditNotesOnlyAndOpensTheCreditNoteCard()
        {
            central.Scalar("INSERT INTO POD_Invoice (ID, StoreID, DocType, Status, Number, SupplierInvNo, DateCreated, DatePosted, SupplierInvDate) VALUES (18, 31, 0, 0, 'INV-18', 'S-18', GETDATE(), GETDATE(), GETDATE())");
            central.Scalar("INSERT INTO POD_Invoice (ID, StoreID, DocType, Status, Number, SupplierInvNo, DateCreated, DatePosted, SupplierInvDate) VALUES (19, 31, 1, 0, 'CN-19', 'S-19', GETDATE(), GETDATE(), GETDATE())");
            // Same data source as the invoices grid; the "CreditNotes" argument alone selects
            // credit notes instead.
            using (var form = new GridForm(DataSourceKind.InvoicesAndCreditNotes, "CreditNotes"))
            {
                form.Show();
                var grid = All(form).OfType<UltraGrid>().Single();
                UltraGridRow row = null;
                CentralDatabase.PumpUntil(() => (row = grid.Rows.Cast<UltraGridRow>().FirstOrDefault(r => "CN-19".Equals(r.Cells["Number"].Value))) != null);
                Assert.DoesNotContain(grid.Rows.Cast<UltraGridRow>(), r => "INV-18".Equals(r.Cells["Number"].Value));

                var cards = new List<string>();
                var deadline = DateTime.Now.AddSeconds(10);
                using (Answer(f => f is InvoicesDetailForm && (f.Text.Contains("CN-19") || DateTime.Now > deadline), f => { cards.Add(f.Text); f.Close(); }))
                {
                    grid.ActiveRow = row;
                    var view = All(grid).OfType<DataGridView>().Single();
                    typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(view, new object[] { new DataGridViewCellEventArgs(0, grid.Rows.IndexOf(row)) });
                }
                // The title is the credit note caption, then " : ", then the number, for example
                // INV_CR_NOTE + " : CN-19".
                Assert.Equal(AppResource.INV_CR_NOTE + " : CN-19", Assert.Single(cards));
            }
        }

        /// <summary>The import grid as the menu opens it: its first load opens the AR import wizard, finished with OK.</summary>
        private static GridForm OpenImportGrid(out UltraGrid grid)
        {
            var form = new GridForm(DataSourceKind.ImportCustomers);
            // The wizard is shown on the grid's first load, so the answering timer must be running
            // before Show.
            using (Answer(f => f is frmRmsCustImportWzrd, Ok))
            {
                form.Show();
                grid = All(form).OfType<UltraGrid>().Single();
                // An out parameter cannot be used inside a lambda, so the grid is copied into a
                // local for the wait below.
                var list = grid;
                CentralDatabase.PumpUntil(() => list.Rows.Count > 0);
            }
            // The caller owns the returned form and disposes it.
            return form;
        }

        private static UltraGridRow Row(UltraGrid grid, string accountNumber, bool wait = true)
        {
            // Calling Equals on the searched number means a null cell value compares false instead
            // of throwing.
            Func<UltraGridRow> row = () => grid.Rows.Cast<UltraGridRow>().FirstOrDefault(r => accountNumber.Equals(r.Cells["AccountNumber"].Value));
            // With wait false, the row is looked up once and null is returned if it is absent,
            // which lets tests wait for a row to be removed.
            if (wait)
                CentralDatabase.PumpUntil(() => row() != null);
            return row();
        }

        /// <summary>Types the code into the row's account cell and clicks the cell's button, as a user does.</summary>
        private static void ClickAccountButton(UltraGrid grid, UltraGridRow row, string code)
        {
            // The code is in the cell before the click, so the click's handler sees it.
            row.Cells["AccountCode"].Value = code;
            grid.ActiveRow = row;
            grid.ActiveCell = row.Cells["AccountCode"];
            var view = All(grid).OfType<DataGridView>().Single();
            // The column index comes from the DataGridView's own AccountCode column and the row
            // index from the UltraGrid row's position.
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(view, new object[] { new DataGridViewCellEventArgs(view.Columns["AccountCode"].Index, grid.Rows.IndexOf(row)) });
        }

        /// <summary>Leaves the other customers (other tests') out, then commits; the post dialog is answered with OK.</summary>
        private static void Commit(GridForm form, UltraGrid grid, UltraGridRow row)
        {
            // Rows of other tests' customers are set to None so that only this row is committed.
            foreach (var other in grid.Rows.Cast<UltraGridRow>().Where(r => r != row))
                other.Cells["Action"].Value = RmsCustImportAction.None;
            var posts = 0;
            // posts counts the post dialogs answered; exactly one must have been shown by the time
            // the commit click returns.
            using (Answer(f => f is frmRmsCustImportPost, f => { posts++; Ok(f); }))
                All(form).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripItem>()).First(i => i.Text == AppResource.CMD_COMMIT).PerformClick();
            Assert.Equal(1, posts);
        }

        private static void Ok(Form dialog)
        {
            // The button is found by its literal caption "OK".
            All(dialog).OfType<Button>().First(b => b.Text == "OK").PerformClick();
        }

        /// <summary>Answers each window that a modal call shows and that <paramref name="which"/> picks.</summary>
        private static Timer Answer(Func<Form, bool> which, Action<Form> answer)
        {
            var answered = new List<Form>();
            // A Windows Forms timer ticks on the UI thread's message loop, which a modal dialog's
            // own loop keeps pumping, so ticks run while ShowDialog blocks the test.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // answered keeps a form that is still closing from being answered twice. ToList
                // snapshots OpenForms, because answering can close forms and change that
                // collection during the loop.
                foreach (var dialog in Application.OpenForms.Cast<Form>().Where(f => f.Visible && which(f) && !answered.Contains(f)).ToList())
                {
                    answered.Add(dialog);
                    answer(dialog);
                }
            };
            timer.Start();
            // Answering goes on until the caller disposes the timer, usually at the end of a using
            // block.
            return timer;
        }

        private static IEnumerable<Control> All(Control control)
        {
            // Depth first, each child before its own children, so the whole tree below the control
            // is yielded.
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (var grandChild in All(child))
                    yield return grandChild;
            }
        }
    }
}
