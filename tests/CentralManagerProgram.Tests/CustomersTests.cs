/*
 * UI tests of the customer, AR, invoice and GL account screens against the shared Central
 * database. Some tests resolve a grid controller and load it into GridWindow, a small
 * implementation of the grid view-model interface that keeps the rows it is given and counts each
 * load. Others open real forms and press their toolbar items through ClickTool. Windows shown
 * during a blocking call are handled by timers from CloseWhenShown and AnswerWhenShown, which tick
 * inside the modal loop. Disposing such a timer in a using block stops it once the call returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.SubViewManagers;
using MELDADEX.Central.Manager.WinUI.ViewManagers;
using MELDADEX.Central.Models;
using MELDADEX.RMS.AR.Forms;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The customer, AR, invoice and GL account screens as the grid window opens them.
    /// </summary>
    [Collection("Central database")]
    public sealed class CustomersTests
    {
        private readonly CentralDatabase central;

        public CustomersTests(CentralDatabase central)
        {
            this.central = central;
            // Main sets the culture the screens' masks are made for.
            MELDADEX.APP.Forms.FormHelper.MachinCultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
        }

        [Fact]
        public void FinanceChargeEditedFromItsGridOpensTheARCardAndReloadsTheGrid()
        {
            central.Scalar("INSERT INTO AR_FinanceCharge (Code, Name, MinimumCharge, AnnualInterestRate) VALUES ('FC1', 'Late payment', 5, 18)");
            // The controller comes from the application's service container.
            var controller = ServiceFactory.Default.Resolve<FinanceChargesGridController>();
            var grid = new GridWindow();
            // Wait blocks until the first load has set GridDataSource, which fills Rows.
            controller.InitializeAsync(grid).Wait();
            // The load count is kept so that a later reload can be detected.
            var loads = grid.Loads;
            var row = grid.Rows.Single(r => (string)r["Code"] == "FC1");

            // The sub-view manager needs an owner form and the controller that loaded the grid.
            var subView = new FinanceChargesGridSubViewManager();
            subView.Initialize(new Form(), controller);
            var cards = new List<Form>();
            // The row is passed as a map from column name to value. The card it opens is closed by
            // the timer, which the using block then disposes.
            using (CloseWhenShown(f => f is frmFinanceChargeCard, cards))
                subView.EditRecord(row.Table.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => row[c]));

            Assert.Single(cards);
            // After the card, the grid reads its rows again.
            CentralDatabase.PumpUntil(() => grid.Loads > loads);
            // The card was closed without any change, so the reloaded row keeps its name.
            Assert.Equal("Late payment", grid.Rows.Single(r => (string)r["Code"] == "FC1")["Name"]);
        }

        [Fact]
        public void NewARAccountFromTheGridWindowOpensTheAccountCard()
        {
            central.Scalar("INSERT INTO AR_Account (Number, Name) VALUES ('A-1', 'Babbage')");
            // The grid window is opened for the Accounts data source.
            var grid = new GridForm(DataSourceKind.Accounts);
            grid.Show();
            // New works once the list has loaded.
            CentralDatabase.PumpUntil(() => All(grid).OfType<UltraGrid>().Single().Rows.Cast<UltraGridRow>().Any(r => r.Cells.Cast<UltraGridCell>().Any(c => "A-1".Equals(c.Value))));
            var cards = new List<Form>();
            using (CloseWhenShown(f => f is frmAccountCard, cards))
            {
                // LBL_NEW is the caption of the toolbar item being pressed.
                ClickTool(grid, AppResource.LBL_NEW);
                // The wait stays inside the using block, so the timer keeps running until the card
                // has been closed and listed.
                CentralDatabase.PumpUntil(() => cards.Count > 0);
            }
            grid.Dispose();

            Assert.Single(cards);
        }

        [Fact]
        public void GLAccountsOfAStoreChangedAndCopiedToAnotherAreSavedForBoth()
        {
            // Stores 31 and 32 are added here, and the copy works between them.
            central.Scalar("INSERT INTO Store (ID, Name, StoreCode) VALUES (31, 'Harbour', 'H31'); INSERT INTO Store (ID, Name, StoreCode) VALUES (32, 'Hill', 'H32')");
            var form = new GLAccountDetailForm();
            form.Show();
            // The card fills each store's accounting rows when it loads and shows the first store's (other tests' stores may come first).
            var batch = (UltraGrid)form.Controls.Find("grdBatchGL", true)[0];
            CentralDatabase.PumpUntil(() => batch.Rows.Count > 0);
            // The rows on show belong to one store, so exactly one of them is PaidToAccount.
            var paidTo = batch.Rows.Single(r => (string)r.Cells["FieldName"].Value == "PaidToAccount");
            var shown = (int)paidTo.Cells["StoreID"].Value;
            // The copy target is the store not shown; for example, if 31 is shown, the target is
            // 32.
            var other = shown == 31 ? 32 : 31;
            // The cell is made active before its value is set, as a user's edit would do.
            batch.ActiveCell = paidTo.Cells["DebitAccount"];
            paidTo.Cells["DebitAccount"].Value = "4000-31";

            // Copy: the other store is chosen in the store dialog, and the overwrite is confirmed.
            var dialogs = new List<Form>();
            // In the store dialog the other store is selected and OK is pressed. Any other modal
            // window gets its OK button pressed.
            using (AnswerWhenShown(dialogs, dialog =>
            {
                if (dialog is CopyStoreAccountDetailFormViewManager)
                {
                    var stores = All(dialog).OfType<Infragistics.Win.UltraWinListView.UltraListView>().Single();
                    stores.SelectedItems.Add(stores.Items[other.ToString()]);
                    ((Button)dialog.Controls.Find("btnOK", true)[0]).PerformClick();
                }
                else
                    All(dialog).OfType<Button>().First(b => b.Text == "OK").PerformClick();
            }))
                ClickTool(form, AppResource.BTN_COPY);
            // Two windows are expected: the store picker and the overwrite confirmation.
            Assert.Equal(2, dialogs.Count);

            ClickTool(form, AppResource.TOOL_BTN_SAVE1);

            // COUNT comes back as an int, so "as int?" matches 2 once both stores' rows are saved.
            // Until then the check returns false and the wait continues.
            CentralDatabase.PumpUntil(() => central.Scalar($"SELECT COUNT(*) FROM Accounting WHERE StoreID IN ({shown}, {other}) AND FieldName = 'PaidToAccount' AND DebitAccount = '4000-31'") as int? == 2);
            form.Dispose();
        }

        [Fact]
        public void InvoiceOpenedFromItsGridShowsItsLines()
        {
            // The invoice has a given ID of 7 and a separate identity (AutoID). Its entry points
            // at ID 7, while the detail form is opened by AutoID.
            var autoId = Convert.ToInt32(central.Scalar("INSERT INTO POD_Invoice (ID, StoreID, DocType, Status, Number, SupplierInvNo, DateCreated, DatePosted, SupplierInvDate) VALUES (7, 31, 0, 0, 'INV-7', 'S-77', GETDATE(), GETDATE(), GETDATE()); SELECT SCOPE_IDENTITY()"));
            central.Scalar("INSERT INTO POD_InvoiceEntry (InvoiceID, EntryType, Description, Quantity, UnitCost) VALUES (7, 2, 'Garden hose', 3, 4.5)");
            var controller = ServiceFactory.Default.Resolve<InvoicesAndCreditNotesGridController>();
            // The basic filter "Invoices" selects the invoices in the invoices and credit notes
            // grid.
            var grid = new GridWindow { BasicFilter = "Invoices" };
            controller.InitializeAsync(grid).Wait();
            Assert.Contains(grid.Rows, r => (string)r["Number"] == "INV-7");

            // The form's data context is built from the row's AutoID.
            var form = new InvoicesDetailForm(controller.GenerateDataContextForRowWithId(autoId, false));
            form.Show();
            var lines = (UltraGrid)form.Controls.Find("ugItem", true)[0];
            // The lines are loaded after the form is shown, so the test waits for the single line.
            CentralDatabase.PumpUntil(() => lines.Rows.Count == 1);
            Assert.Equal("Garden hose", lines.Rows[0].Cells["Description"].Value);
            Assert.Contains("INV-7", form.Text);
            form.Dispose();
        }

        [Fact]
        public void InvoiceGLAccountWithoutANumberIsRefusedAndTheDialogStaysOpen()
        {
            var account = new Invoice_GLAccountModel { ID = 12, AccountType = 4, AccountNo = "5100", Description = "Freight in" };
            var dialog = new InvoiceGLAccountDetailForm { Result = account };
            dialog.Show();
            // DoEvents lets the dialog's load fill the fields from Result.
            Application.DoEvents();
            var number = dialog.Controls.Find("txtAccNumber", true)[0];
            Assert.Equal("5100", number.Text);

            // As a user does: into the field, then the new text.
            dialog.Activate();
            number.Focus();
            // A single space is used as the text, so the field is not literally empty.
            number.Text = " ";
            var messages = new List<Form>();
            // Only windows from the System.Windows.Forms namespace are closed, which are the
            // message boxes. The dialog itself is in another namespace and stays open.
            using (CloseWhenShown(f => f.GetType().Namespace == typeof(Form).Namespace, messages))
                ClickTool(dialog, AppResource.TOOL_BTN_SAVE1);
            Assert.Single(messages);
            // The refused save leaves the dialog visible and Result still the original object.
            Assert.True(dialog.Visible);
            Assert.Same(account, dialog.Result);

            number.Text = "5200";
            ClickTool(dialog, AppResource.TOOL_BTN_SAVE1);
            // The accepted save sets DialogResult to OK and keeps the account's ID and type while
            // taking the new number.
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            Assert.Equal(12, dialog.Result.ID);
            Assert.Equal(4, dialog.Result.AccountType);
            Assert.Equal("5200", dialog.Result.AccountNo);
            dialog.Dispose();
        }

        /// <summary>Clicks the tool once it can be clicked (a window is enabled again after its modal dialogs close).</summary>
        private static void ClickTool(Control form, string caption)
        {
            // Items are searched in every ToolStrip nested in the form, matching the caption and
            // requiring the item to be enabled.
            Func<ToolStripItem> tool = () => All(form).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripItem>()).FirstOrDefault(i => i.Text == caption && i.Enabled);
            // The wait covers a window that is still disabled while its modal dialogs are open.
            CentralDatabase.PumpUntil(() => tool() != null);
            tool().PerformClick();
        }

        private static IEnumerable<Control> All(Control control)
        {
            // The walk is depth-first: each child is returned before its own descendants.
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (var grandChild in All(child))
                    yield return grandChild;
            }
        }

        /// <summary>
        /// The main window's receivables report "Accounts list", selected in its report tree (filled, as once the
        /// user has signed in), opens a window that lists the accounts.
        /// </summary>
        [Fact]
        public void TheMainWindowsAccountsListReportListsTheAccounts()
        {
            central.Scalar("INSERT INTO AR_Account (Number, Name) VALUES ('ARL-1', 'Lister')");
            using (var main = new MainForm())
            {
                // The main window's view manager is read from a private static field, and its
                // private LoadARReports is called to fill the report tree.
                var manager = typeof(MainFormViewManager).GetField("_current", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                typeof(MainFormViewManager).GetMethod("LoadARReports", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager, null);
                var tree = (UltraTree)main.Controls.Find("trArReports", true).Single();
                // A tree selects a node once it has its window (the main window's is made when shown).
                Assert.NotEqual(IntPtr.Zero, tree.Handle);
                // Selecting the node opens the report as a window owned by the main form.
                tree.GetNodeByKey("ACC_LIST").Selected = true;

                // Exactly one owned window is expected, and it is the report.
                using (var report = main.OwnedForms.Single())
                {
                    // The report's grid is bound to a DataTable, and its rows are searched for the
                    // seeded account.
                    var rows = ((DataTable)((DataGridView)report.Controls.Find("grdReport", true).Single()).DataSource).Rows.Cast<DataRow>();
                    Assert.Equal("Lister", rows.Single(r => "ARL-1".Equals(r["Number"]))["Name"]);
                }
            }
        }

        /// <summary>
        /// The main window's AR module reports (balance, aging, statement), selected in its report tree, go to the AR
        /// module's context.
        /// </summary>
        [Fact]
        public void TheMainWindowsARModuleReportsReachTheARModule()
        {
            // No assertion follows: selecting the three nodes must simply complete without
            // throwing.
            using (var main = new MainForm())
            {
                var manager = typeof(MainFormViewManager).GetField("_current", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                typeof(MainFormViewManager).GetMethod("LoadARReports", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager, null);
                var tree = (UltraTree)main.Controls.Find("trArReports", true).Single();
                Assert.NotEqual(IntPtr.Zero, tree.Handle);
                foreach (var key in new[] { "ACC_BAL", "ACC_AGNG", "ACC_STMT" })
                    tree.GetNodeByKey(key).Selected = true;
            }
        }

        /// <summary>Answers each window that a modal call shows (none of this class's own), and lists them.</summary>
        private static Timer AnswerWhenShown(List<Form> dialogs, Action<Form> answer)
        {
            // A 50 ms interval; the returned timer is already running, and the caller stops it by
            // disposing it.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Only visible modal windows not yet listed are taken. Listing before answering
                // keeps a window from being answered twice.
                foreach (var dialog in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && !dialogs.Contains(f)).ToList())
                {
                    dialogs.Add(dialog);
                    answer(dialog);
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>Closes each window that a modal call shows and that <paramref name="which"/> picks, and lists them.</summary>
        private static Timer CloseWhenShown(Func<Form, bool> which, List<Form> cards)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Every visible window that the predicate picks is listed and then closed.
                foreach (var card in Application.OpenForms.Cast<Form>().Where(c => c.Visible && which(c)).ToList())
                {
                    cards.Add(card);
                    card.Close();
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>The grid window's part of a grid: it holds what the controller loads.</summary>
        private sealed class GridWindow : IGridFormWithBasicFilterViewModel
        {
            public string BasicFilter { get; set; }
            public object Toolbar => null;
            public object Grid => null;
            /// <summary>
            /// Rows starts empty, so queries against it work before the first load.
            /// </summary>
            public DataRow[] Rows = new DataRow[0];
            public int Loads;

            /// <summary>
            /// The getter always returns null; only the setter is used to receive loads.
            /// </summary>
            public object GridDataSource
            {
                get { return null; }
                // The first table's default view is copied to a new table and its rows are kept. A
                // null data set keeps the previous rows, and Loads grows on every assignment
                // either way.
                set { Rows = ((DataSet)value)?.Tables[0].DefaultView.ToTable().Rows.Cast<DataRow>().ToArray() ?? Rows; Loads++; }
            }

            /// <summary>
            /// Fixed values: the default kind and status, store 0, and column captions equal to
            /// their keys.
            /// </summary>
            public DataSourceKind DataSourceKind => default(DataSourceKind);
            public StatusInfo GridStatus => default(StatusInfo);
            public int StoreID => 0;
            public string SearchText { get; set; }
            public string SearchLabel { get; set; }
            public void AddSortedKey(string selectedColumnKey, bool isSelectedColumnDesc) { }
            public Type GetColumnType(string columnKey) => typeof(object);
            public string GetColumnCaption(string columnKey) => columnKey;
            public void SelectRecordWithID(object recordId) { }
        }
    }
}
