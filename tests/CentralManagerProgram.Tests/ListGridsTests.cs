using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Helper.table;
using MELDADEX.Central.Manager.WinUI.SubViewManagers;
using MELDADEX.Central.Manager.WinUI.UserControls;
using MELDADEX.RMS.AR.Forms;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The number series, payment terms and item messages lists, each opened in the grid
    /// window as the main window opens it, with its card opened by a double-click on a row.
    /// </summary>
    [Collection("Central database")]
    public sealed class ListGridsTests
    {
        private readonly CentralDatabase central;

        public ListGridsTests(CentralDatabase central)
        {
            this.central = central;
        }

        [Fact]
        public void NumberSeriesRenamedInTheCardOpenedFromItsGridIsSaved()
        {
            central.Scalar("INSERT INTO RR_NumberSeries (Code, Name) VALUES ('NSG', 'Receipts')");
            var saved = false;
            DoubleClickRow(DataSourceKind.NumberSeries, "Code", "NSG", card => card is NumberSeriesDetailForm && (saved = SaveName(card, "txtName", "Receipts", "Refunds")));

            Assert.True(saved);
            CentralDatabase.PumpUntil(() => "Refunds".Equals(central.Scalar("SELECT Name FROM RR_NumberSeries WHERE Code = 'NSG'")));
        }

        [Fact]
        public void ItemMessageChangedInTheCardOpenedFromItsGridIsSaved()
        {
            central.Scalar("INSERT INTO ItemMessage (Title, Message, AgeLimit) VALUES ('Age check', 'Ask for an ID', 18)");
            var saved = false;
            DoubleClickRow(DataSourceKind.ItemMessages, "Title", "Age check", card => card is ItemMessageDetailForm && StoreGroupsLoaded(card) && (saved = SaveName(card, "txtMessage", "Ask for an ID", "Ask for a photo ID")));

            Assert.True(saved);
            CentralDatabase.PumpUntil(() => "Ask for a photo ID".Equals(central.Scalar("SELECT Message FROM ItemMessage WHERE Title = 'Age check'")));
        }

        [Fact]
        public void PayTermRenamedInTheCardOpenedFromItsGridIsSaved()
        {
            central.Scalar("INSERT INTO POA_PayTerm (Code, Name) VALUES ('PT30', '30 days')");
            var saved = false;
            DoubleClickRow(DataSourceKind.PayTerm, "Code", "PT30", card => card is PayTermDetailForm && StoreGroupsLoaded(card) && (saved = SaveName(card, "txtName", "30 days", "Thirty days")));

            Assert.True(saved);
            CentralDatabase.PumpUntil(() => "Thirty days".Equals(central.Scalar("SELECT Name FROM POA_PayTerm WHERE Code = 'PT30'")));
        }

        [Fact]
        public void PaymentTermsGridOpensTheARPaymentTermCard()
        {
            central.Scalar("INSERT INTO AR_PaymentTerms (Code, Description, GracePeriod) VALUES ('N30', 'Net 30', 30)");
            var opened = false;
            DoubleClickRow(DataSourceKind.PaymentTerms, "Code", "N30", card =>
            {
                if (!(card is frmPaymentTermCard)) return false;
                card.Close();
                return opened = true;
            });

            Assert.True(opened);
        }

        [Fact]
        public void APosRolesRightTickedInItsCardIsSavedAndGivenToItsCashiers()
        {
            central.Scalar("INSERT INTO MELDADEX_ApplicationRole (Code, Name, PrivilegesType, Privileges) VALUES ('JPR', 'Till staff', 1, '0')");
            central.Scalar("SET IDENTITY_INSERT Cashier ON; INSERT INTO Cashier (AutoID, ID, Number, Name, Privileges) VALUES (967, 967, 'J967', 'Tilly', 0)");
            central.Scalar("INSERT INTO MELDADEX_LoginRole (CashierID, PosRoleID) VALUES (967, (SELECT ID FROM MELDADEX_ApplicationRole WHERE Code = 'JPR'))");
            var saved = false;
            try
            {
                DoubleClickRow(DataSourceKind.POSUserRoles, "Name", "Till staff", form =>
                {
                    // The changed rights of a role are saved once the user confirms it: the user answers yes.
                    if (form.Text == CentralResource.LBL_CENTRAL_OPR_MANAGER)
                        form.DialogResult = DialogResult.Yes;
                    var rights = form is POSUserRolesDetailForm ? (UltraGrid)form.Controls.Find("ultraGridSecurity", true)[0] : null;
                    if (saved || rights == null || rights.Rows.Count < 3)
                        return false;
                    // "Allowed to exit the POS", the third right: its bit is 4.
                    rights.ActiveRow = rights.Rows[2];
                    rights.ActiveCell = rights.Rows[2].Cells["Id"];
                    rights.ActiveCell.Value = 1;
                    form.BeginInvoke((Action)All(form).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripItem>()).First(i => i.Text == AppResource.TOOL_BTN_SAVE1 && i.Enabled).PerformClick);
                    saved = true;
                    return false;
                });

                Assert.True(saved);
                CentralDatabase.PumpUntil(() => "4".Equals(central.Scalar("SELECT Privileges FROM MELDADEX_ApplicationRole WHERE Code = 'JPR'")));
                Assert.Equal(4, central.Scalar("SELECT Privileges FROM Cashier WHERE ID = 967"));
            }
            finally
            {
                // The cashier card's role list test expects its own POS role alone.
                central.Scalar("DELETE FROM MELDADEX_ApplicationRole WHERE Code = 'JPR'");
            }
        }

        // The lists of other areas that the grid window still opens on the blank table named after the kind (see README).
        private static readonly string[] ListsOnBlankTable =
        {
            "AcknowledgeWorksheets", "ApproveWorksheets", "ItemCreationWizard", "PurchaseAndTransferOrders", "PurchaseOrderHistory", "Task190",
            "Accounts", "Worksheet", "SupplierItems",
            "ImportCustomers", "InvoicesAndCreditNotes",
        };

        /// <summary>
        /// The grid window builds its list view on the table schema it looks up under the kind's
        /// name (a kind it does not find gets a blank table without columns): every other grid
        /// sub view manager built must find it.
        /// </summary>
        [Fact]
        public void EveryGridFindsItsTableSchema()
        {
            var schemas = new TableSchemaCentral();
            var missing = typeof(GridForm).Assembly.GetTypes()
                .Where(t => typeof(IGridSubViewManger).IsAssignableFrom(t) && t.Name.EndsWith("GridSubViewManager"))
                .Select(t => t.Name.Substring(0, t.Name.Length - "GridSubViewManager".Length))
                .Where(kind => schemas[kind] == null && !ListsOnBlankTable.Contains(kind)).ToList();
            Assert.True(missing.Count == 0, string.Join(",", missing));
        }

        /// <summary>True once the card has listed its store groups, the last step of the cards that load them after their record.</summary>
        internal static bool StoreGroupsLoaded(Form card) => All(card).OfType<EntityStoreGroupsUserControl>().Any(c => c.StoreGroups.DataSource != null);

        /// <summary>Types the new text over the old one in the card, then saves it with "Save and Close" once that is offered.</summary>
        internal static bool SaveName(Form card, string box, string oldText, string newText)
        {
            var editor = card.Controls.Find(box, true)[0];
            if (editor.Text == oldText)
            {
                // The card counts a change only in a box the user has entered.
                typeof(Control).GetMethod("OnEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { EventArgs.Empty });
                editor.Text = newText;
            }
            var save = All(card).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripItem>()).FirstOrDefault(i => i.Text == AppResource.TOOL_BTN_SAVE1 && i.Enabled);
            if (editor.Text != newText || save == null)
                return false;
            save.PerformClick();
            return true;
        }

        /// <summary>
        /// Opens the kind's grid window, waits for the row whose column holds the value, and
        /// double-clicks it; the card opens modally, so a timer hands each open form to the step
        /// until it returns true.
        /// </summary>
        internal static void DoubleClickRow(DataSourceKind kind, string column, string value, Func<Form, bool> step)
        {
            var form = new GridForm(kind);
            form.Show();
            var grid = All(form).OfType<UltraGrid>().Single();
            UltraGridRow row = null;
            CentralDatabase.PumpUntil(() => (row = grid.Rows.Cast<UltraGridRow>().FirstOrDefault(r => value.Equals(r.Cells[column].Value))) != null);

            // A card or message that stays open past 30 s is closed, so that the test fails instead of waiting.
            var deadline = DateTime.Now.AddSeconds(30);
            var timer = new Timer { Interval = 50 };
            var done = false;
            timer.Tick += (s, e) =>
            {
                var open = Application.OpenForms.Cast<Form>().Where(f => f != form).ToList();
                if (!done && open.Any(step))
                    done = true;
                else if (DateTime.Now > deadline)
                    open.ForEach(f => f.Close());
            };
            timer.Start();
            grid.ActiveRow = row;
            var view = All(grid).OfType<DataGridView>().Single();
            typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(view, new object[] { new DataGridViewCellEventArgs(0, grid.Rows.IndexOf(row)) });
            timer.Dispose();
            form.Dispose();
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
