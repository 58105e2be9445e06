using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models.Cryptographer;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The cashiers (store users): the cashiers grid window as the main window opens it, the
    /// cashier card its double-click opens, and the card's rules.
    /// </summary>
    [Collection("Central database")]
    public sealed class CashiersTests
    {
        private readonly CentralDatabase central;

        public CashiersTests(CentralDatabase central)
        {
            this.central = central;
        }

        [Fact]
        public void CashierDoubleClickedInItsGridOpensInTheCard()
        {
            AddCashier(911, "C911", "Ann");
            string name = null;
            DoubleClickCashier("C911", form =>
            {
                if (!(form is CashierDetailForm) || !form.Text.EndsWith("Ann - C911"))
                    return false;
                name = form.Controls.Find("txtName", true)[0].Text;
                form.Close();
                return true;
            });

            Assert.Equal("Ann", name);
        }

        /// <summary>
        /// The card's POS role button opens the role list (the legacy list window on the roles of
        /// one kind): it lists the POS roles only, and the role picked with OK gives the cashier its
        /// name and privileges; saved, the cashier's login role names it.
        /// </summary>
        [Fact]
        public void PosRolePickedInTheRoleListIsGivenToTheCashier()
        {
            central.Scalar("INSERT INTO MELDADEX_ApplicationRole (Code, Name, PrivilegesType, Privileges) VALUES ('SM9', 'Back office', 0, '0')");
            central.Scalar("INSERT INTO MELDADEX_ApplicationRole (Code, Name, PrivilegesType, Privileges, OverShortLimitType, MaxOverShortAmount) VALUES ('PR9', 'Till', 1, '12', 1, 5)");
            AddCashier(931, "C931", "Dee");
            List<string> listed = null;
            string role = null;
            var clicked = false;
            DoubleClickCashier("C931", form =>
            {
                var picker = form as frmUserRoleList;
                if (picker != null)
                {
                    var grid = All(picker).OfType<UltraGrid>().First();
                    listed = grid.Rows.Cast<UltraGridRow>().Select(r => Convert.ToString(r.Cells["Code"].Value)).ToList();
                    All(picker).OfType<Button>().First(b => b.Text == AppResource.CMD_OK).PerformClick();
                    return false;
                }
                if (!(form is CashierDetailForm) || !form.Text.EndsWith("Dee - C931"))
                    return false;
                var editor = (UltraTextEditor)form.Controls.Find("txtRMHPOSRole", true)[0];
                if (!clicked)
                {
                    clicked = true;
                    // Clicked outside the timer's tick: the role list is modal, and the timer does not tick again within its own tick.
                    form.BeginInvoke((Action)(() => editor.PerformEditorButtonClick(editor.ButtonsRight.Cast<EditorButtonBase>().First(b => b.Key == "POSRole"))));
                    return false;
                }
                if (listed == null)
                    return false;
                role = editor.Text;
                // Saved with the role: the card closes itself once saved.
                var save = All(form).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripItem>()).FirstOrDefault(i => i.Text == AppResource.TOOL_BTN_SAVE1 && i.Enabled);
                if (save == null)
                    return false;
                form.BeginInvoke((Action)save.PerformClick);
                return true;
            });

            Assert.Equal(new[] { "PR9" }, listed);
            Assert.Equal("Till", role);
            CentralDatabase.PumpUntil(() => Application.OpenForms.OfType<CashierDetailForm>().All(f => !f.Visible));
            Assert.Equal(central.Scalar("SELECT ID FROM MELDADEX_ApplicationRole WHERE Code = 'PR9'"), central.Scalar("SELECT PosRoleID FROM MELDADEX_LoginRole WHERE CashierID = (SELECT ID FROM Cashier WHERE AutoID = 931)"));
        }

        [Fact]
        public void CashierNumberTakenByAnotherCashierIsRefused()
        {
            AddCashier(921, "C921", "Bob");
            AddCashier(922, "C922", "Cid");
            string refusal = null;
            var clicked = false;
            DoubleClickCashier("C922", form =>
            {
                if (!clicked)
                    return (clicked = Save(form, "txtLoginID", "C922", "C921")) && false;
                // The card shows the controller's refusal in a message box and stays open.
                if (form is CashierDetailForm || !form.Modal)
                    return false;
                refusal = form.Text;
                form.Close();
                Application.OpenForms.OfType<CashierDetailForm>().ToList().ForEach(card => card.Close());
                return true;
            });

            Assert.Equal(CentralResource.LBL_CENTRAL_OPR_MANAGER, refusal);
            Assert.Equal("C922", central.Scalar("SELECT Number FROM Cashier WHERE AutoID = 922"));
        }

        /// <summary>
        /// The store password policy on the card: a password among the cashier's last ones that the
        /// policy keeps (the store users' password history) is refused, and nothing is written.
        /// </summary>
        [Fact]
        public void PasswordKeptInTheCashiersHistoryIsRefused()
        {
            var added = Convert.ToInt32(central.Scalar("SELECT COUNT(*) FROM Configuration WHERE StoreID = 0")) == 0;
            if (added)
                central.Scalar("INSERT INTO Configuration (StoreID) VALUES (0)");
            central.Scalar("UPDATE Configuration SET KeepPasswordHistory = 1 WHERE StoreID = 0");
            AddCashier(951, "C951", "Fay");
            central.Scalar("INSERT INTO MELDADEX_StoreUserPasswordHistory (CashierAutoID, Password, LastUpdated) VALUES (951, @password, GETDATE())",
                new SqlParameter("@password", Cryptographer.Encrypt("Harbour24")));
            string refusal = null;
            var clicked = false;
            try
            {
                DoubleClickCashier("C951", form =>
                {
                    if (!clicked && form.Text.EndsWith("Fay - C951"))
                    {
                        // The refusal comes before the save's first wait, so its message box is shown
                        // within the click: clicked outside the timer's tick, which does not tick again within itself.
                        clicked = true;
                        form.BeginInvoke((Action)(() => Save(form, "txtPassword", "", "Harbour24")));
                    }
                    if (form is CashierDetailForm || !form.Modal)
                        return false;
                    refusal = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as string;
                    form.Close();
                    Application.OpenForms.OfType<CashierDetailForm>().ToList().ForEach(card => card.Close());
                    return true;
                });
            }
            finally
            {
                central.Scalar(added ? "DELETE FROM Configuration WHERE StoreID = 0" : "UPDATE Configuration SET KeepPasswordHistory = 0 WHERE StoreID = 0");
            }

            Assert.Equal("The password must differ from the last 1 passwords.", refusal);
            Assert.Equal("", central.Scalar("SELECT Password FROM Cashier WHERE AutoID = 951"));
        }

        /// <summary>
        /// A cashier renamed in its card and saved: the row is changed, and its password is kept in
        /// the store users' password history (written on a connection of its own while the save's
        /// transaction is open).
        /// </summary>
        [Fact]
        public void CashierChangedInItsCardIsSavedWithItsPasswordHistory()
        {
            AddCashier(961, "C961", "Gus");
            var clicked = false;
            DoubleClickCashier("C961", form =>
            {
                clicked = clicked || Save(form, "txtName", "Gus", "Gustav");
                return false; // the card closes itself once saved
            });

            Assert.Equal("Gustav", central.Scalar("SELECT Name FROM Cashier WHERE AutoID = 961"));
            Assert.Equal(1, Convert.ToInt32(central.Scalar("SELECT COUNT(*) FROM MELDADEX_StoreUserPasswordHistory WHERE CashierAutoID = 961")));
        }

        /// <summary>
        /// A new password typed into the card (the box left, so its binding has handed the text to the
        /// cashier) and saved: the password's change date is set.
        /// </summary>
        [Fact]
        public void PasswordChangedInTheCardIsSavedWithItsChangeDate()
        {
            var added = Convert.ToInt32(central.Scalar("SELECT COUNT(*) FROM Configuration WHERE StoreID = 0")) == 0;
            if (added)
                central.Scalar("INSERT INTO Configuration (StoreID) VALUES (0)");
            AddCashier(981, "C981", "Ida");
            var clicked = false;
            try
            {
                DoubleClickCashier("C981", form =>
                {
                    if (!form.Text.EndsWith("Ida - C981"))
                        return false;
                    if (!clicked && form.Controls.Find("txtPassword", true)[0].Text == "")
                    {
                        var box = form.Controls.Find("txtPassword", true)[0];
                        typeof(Control).GetMethod("OnEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
                        box.Text = "Pier42";
                        box.DataBindings["Text"].WriteValue();
                    }
                    clicked = clicked || Save(form, "txtPassword", "", "Pier42");
                    return false; // the card closes itself once saved
                });
            }
            finally
            {
                if (added)
                    central.Scalar("DELETE FROM Configuration WHERE StoreID = 0");
            }

            Assert.Equal("Pier42", Cryptographer.Decrypt((string)central.Scalar("SELECT Password FROM Cashier WHERE AutoID = 981")));
            Assert.NotEqual(DBNull.Value, central.Scalar("SELECT PasswordChangedDate FROM Cashier WHERE AutoID = 981"));
        }

        /// <summary>
        /// A cashier typed into the card that the grid's "New" opens and saved: the row gets its own
        /// number (AutoID, an identity), and its password is kept in the store users' password history.
        /// </summary>
        [Fact]
        public void NewCashierTypedIntoTheCardFromItsGridIsSaved()
        {
            AddCashier(970, "C970", "Hal");
            using (var grid = new GridForm(DataSourceKind.Cashiers))
            {
                grid.Show();
                var list = All(grid).OfType<UltraGrid>().Single();
                CentralDatabase.PumpUntil(() => list.Rows.Cast<UltraGridRow>().Any(r => "C970".Equals(r.Cells["Number"].Value)));
                var deadline = DateTime.Now.AddSeconds(30);
                var saved = false;
                using (var timer = new Timer { Interval = 50 })
                {
                    timer.Tick += (s, e) =>
                    {
                        var card = Application.OpenForms.OfType<CashierDetailForm>().FirstOrDefault(f => f.Visible);
                        if (card == null)
                            return;
                        if (DateTime.Now > deadline)
                            card.Close();
                        else if (((UltraGrid)card.Controls.Find("ultraGridSecurity", true)[0]).Rows.Count == 0)
                            return; // the card's load ends with its privileges listed
                        else if (!saved && card.Controls.Find("txtName", true)[0].Text == "")
                        {
                            var name = card.Controls.Find("txtName", true)[0];
                            typeof(Control).GetMethod("OnEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(name, new object[] { EventArgs.Empty });
                            name.Text = "Ivy";
                        }
                        else if (!saved)
                            card.BeginInvoke((Action)(() => saved = saved || Save(card, "txtLoginID", "", "C971")));
                    };
                    timer.Start();
                    All(grid).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripItem>()).First(i => i.Text == AppResource.LBL_NEW && i.Enabled).PerformClick();
                }
                Assert.True(saved);
            }
            var autoId = central.Scalar("SELECT AutoID FROM Cashier WHERE Number = 'C971'");
            Assert.Equal("Ivy", central.Scalar("SELECT Name FROM Cashier WHERE Number = 'C971'"));
            Assert.Equal(1, Convert.ToInt32(central.Scalar("SELECT COUNT(*) FROM MELDADEX_StoreUserPasswordHistory WHERE CashierAutoID = @id", new SqlParameter("@id", autoId))));
        }

        private void AddCashier(int autoId, string number, string name)
        {
            central.Scalar("SET IDENTITY_INSERT Cashier ON; INSERT INTO Cashier (AutoID, ID, Number, Name, Password, EmailAddress, Telephone) VALUES (@id, @id, @number, @name, '', '', '')",
                new SqlParameter("@id", autoId), new SqlParameter("@number", number), new SqlParameter("@name", name));
        }

        /// <summary>Types the new text over the old one, then clicks "Save and Close" once it is offered.</summary>
        private static bool Save(Form card, string box, string oldText, string newText)
        {
            if (!(card is CashierDetailForm))
                return false;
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
        /// Opens the cashiers grid window, double-clicks the cashier's row, and hands each open form
        /// to the step (a timer, as the card is modal) until it returns true; past 30 s the forms are closed.
        /// </summary>
        private static void DoubleClickCashier(string number, Func<Form, bool> step)
        {
            var form = new GridForm(DataSourceKind.Cashiers);
            form.Show();
            var grid = All(form).OfType<UltraGrid>().Single();
            UltraGridRow row = null;
            CentralDatabase.PumpUntil(() => (row = grid.Rows.Cast<UltraGridRow>().FirstOrDefault(r => number.Equals(r.Cells["Number"].Value))) != null);

            var deadline = DateTime.Now.AddSeconds(30);
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var open = Application.OpenForms.Cast<Form>().Where(f => f != form).ToList();
                if (open.Any(step))
                    timer.Stop();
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
