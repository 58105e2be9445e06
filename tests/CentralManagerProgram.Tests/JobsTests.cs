using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The jobs that had no test yet: each list opened in the grid window as the main
    /// window opens it, a row double-clicked, the card that opens changed and saved with "Save
    /// and Close", and the change seen in the database.
    /// </summary>
    [Collection("Central database")]
    public sealed class JobsTests
    {
        private readonly CentralDatabase central;

        public JobsTests(CentralDatabase central)
        {
            this.central = central;
        }

        [Fact]
        public void PurchaserRenamedInItsCardIsSaved()
        {
            central.Scalar("INSERT INTO POA_Purchaser (Code, Name) VALUES ('JP1', 'Ann')");
            // Typed once the card is ready: its title names the record after its store groups are listed.
            Rename(DataSourceKind.Purchasers, "Ann", typeof(PurchaserDetailForm), "txtName", "Anna", f => f.Text.EndsWith(" - JP1"));
            CentralDatabase.PumpUntil(() => "Anna".Equals(central.Scalar("SELECT Name FROM POA_Purchaser WHERE Code = 'JP1'")));
        }

        [Fact]
        public void ChargeRenamedInItsCardIsSaved()
        {
            central.Scalar("INSERT INTO POA_Charge (Code, Description) VALUES ('JFR', 'Freight')");
            // Typed once the card is ready: it lists its store groups after the record.
            Rename(DataSourceKind.Charges, "Freight", typeof(ChargesDetailForm), "txtDescription", "Sea freight", ListGridsTests.StoreGroupsLoaded);
            CentralDatabase.PumpUntil(() => "Sea freight".Equals(central.Scalar("SELECT Description FROM POA_Charge WHERE Code = 'JFR'")));
        }

        [Fact]
        public void StoreGroupRenamedInItsCardIsSaved()
        {
            central.Scalar("INSERT INTO MELDADEX_StoreGroup (Code, Description) VALUES ('JSG', 'North')");
            Rename(DataSourceKind.StoreGroups, "North", typeof(StoreGroupsDetailForm), "txtDescription", "North east");
            CentralDatabase.PumpUntil(() => "North east".Equals(central.Scalar("SELECT Description FROM MELDADEX_StoreGroup WHERE Code = 'JSG'")));
        }

        [Fact]
        public void CategoryRenamedInItsCardIsSaved()
        {
            central.Scalar("INSERT INTO Department (Code, Name) VALUES ('JD', 'Food')");
            central.Scalar("INSERT INTO Category (Code, Name, DepartmentID) VALUES ('JC', 'Fruit', (SELECT ID FROM Department WHERE Code = 'JD'))");
            // Typed once the card is ready: its title names the category after its departments are listed.
            Rename(DataSourceKind.Categories, "Fruit", typeof(DepartmentCategoryDetailForm), "txtName", "Fresh fruit", f => f.Text.EndsWith(" - JC"));
            CentralDatabase.PumpUntil(() => "Fresh fruit".Equals(central.Scalar("SELECT Name FROM Category WHERE Code = 'JC'")));
        }

        [Fact]
        public void ShippingMethodRenamedInItsCardIsSaved()
        {
            central.Scalar("INSERT INTO POA_ShipVia (Code, Name) VALUES ('JSM', 'Road')");
            // Typed once the card is ready: its title names the record after its store groups are listed.
            Rename(DataSourceKind.ShippingMethods, "Road", typeof(ShippingMethodsDetailForm), "txtName", "Rail", f => f.Text.EndsWith(" - JSM"));
            CentralDatabase.PumpUntil(() => "Rail".Equals(central.Scalar("SELECT Name FROM POA_ShipVia WHERE Code = 'JSM'")));
        }

        [Fact]
        public void CurrencyRenamedInItsCardIsSaved()
        {
            // A currency carries the locale its card formats with (1033 = English, United States).
            central.Scalar("INSERT INTO Currency (Code, Description, LocaleID) VALUES ('JCU', 'Crown', 1033)");
            Rename(DataSourceKind.Currencies, "Crown", typeof(CurrencyDetailForm), "txtCurDescription", "Krone");
            CentralDatabase.PumpUntil(() => "Krone".Equals(central.Scalar("SELECT Description FROM Currency WHERE Code = 'JCU'")));
        }

        [Fact]
        public void SalesRepRenamedInItsCardIsSaved()
        {
            central.Scalar("SET IDENTITY_INSERT SalesRep ON; INSERT INTO SalesRep (AutoID, ID, StoreID, Number, Name) VALUES (71, 71, 0, 'JSR', 'Bob')");
            // Typed once the card is ready: its title names the record after its store groups are listed.
            Rename(DataSourceKind.SalesReps, "Bob", typeof(SalesRepDetailForm), "txtName", "Robert", f => f.Text.EndsWith(" - JSR"));
            CentralDatabase.PumpUntil(() => "Robert".Equals(central.Scalar("SELECT Name FROM SalesRep WHERE Number = 'JSR'")));
        }

        [Fact]
        public void NewSalesRepTypedIntoTheCardFromItsGridIsSaved()
        {
            central.Scalar("SET IDENTITY_INSERT SalesRep ON; INSERT INTO SalesRep (AutoID, ID, StoreID, Number, Name) VALUES (81, 81, 0, 'JSN', 'Carl')");
            using (var grid = new GridForm(DataSourceKind.SalesReps))
            {
                grid.Show();
                var list = All(grid).OfType<UltraGrid>().Single();
                CentralDatabase.PumpUntil(() => list.Rows.Cast<UltraGridRow>().Any(r => r.Cells.Any(c => "Carl".Equals(c.Value))));
                // The card opens modally from the grid's "New"; a timer types into it and saves it.
                var deadline = DateTime.Now.AddSeconds(30);
                var saved = false;
                using (var timer = new Timer { Interval = 50 })
                {
                    timer.Tick += (s, e) =>
                    {
                        var card = Application.OpenForms.OfType<SalesRepDetailForm>().FirstOrDefault(f => f.Visible);
                        if (card == null)
                            return;
                        var save = All(card).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripItem>()).FirstOrDefault(i => i.Text == AppResource.TOOL_BTN_SAVE1 && i.Enabled);
                        if (DateTime.Now > deadline)
                            card.Close();
                        else if (!saved && card.Text.EndsWith(AppResource.TXT_NEW) && save != null)
                        {
                            saved = true;
                            foreach (var (box, text) in new[] { ("txtID", "JSM"), ("txtName", "Dora") })
                            {
                                var editor = card.Controls.Find(box, true)[0];
                                typeof(Control).GetMethod("OnEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { EventArgs.Empty });
                                editor.Text = text;
                            }
                            card.BeginInvoke((Action)save.PerformClick);
                        }
                    };
                    timer.Start();
                    All(grid).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripItem>()).First(i => i.Text == AppResource.LBL_NEW && i.Enabled).PerformClick();
                }
                Assert.True(saved);
            }
            Assert.Equal("Dora", central.Scalar("SELECT Name FROM SalesRep WHERE Number = 'JSM'"));
        }

        [Fact]
        public void CentralUserGivenAnotherUsersAccountInItsCardIsRefused()
        {
            central.Scalar("INSERT INTO HQUser (ACCOUNT, USERNAME, UserPrivileges) VALUES ('jann', 'Jann', 64), ('jbob', 'Jbob', 0)");
            // Opened from the central users grid; the accounts are compared without regard to case.
            var step = 0;
            var messages = new List<string>();
            DoubleClickRow(DataSourceKind.MELDADEXCentralUsers, "Jbob", form =>
            {
                if (form.GetType().Namespace == typeof(Form).Namespace && form.Visible)
                {
                    messages.Add(form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as string);
                    form.Close();
                    step = step == 1 ? 2 : step;
                    return false;
                }
                if (!(form is HQUserDetailForm))
                    return false;
                var account = form.Controls.Find("txtUserID", true)[0];
                var save = All(form).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripItem>()).FirstOrDefault(i => i.Text == AppResource.TOOL_BTN_SAVE1 && i.Enabled);
                if (step == 0 && account.Text == "jbob")
                {
                    typeof(Control).GetMethod("OnEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(account, new object[] { EventArgs.Empty });
                    account.Text = "JANN";
                }
                if (step == 0 && account.Text == "JANN" && save != null)
                {
                    step = 1;
                    form.BeginInvoke((Action)save.PerformClick);
                }
                if (step != 2)
                    return false;
                form.Close();
                return true;
            });
            Assert.Equal(new[] { string.Format(AppResource.MSG_NOT_UNIQUE, AppResource.LBL_USER_ID) }, messages);
            Assert.Equal(1, central.Scalar("SELECT COUNT(*) FROM HQUser WHERE ACCOUNT = 'jbob'"));
        }

        /// <summary>
        /// A central user renamed in its card and saved: the row is changed, and its password is kept
        /// in the central users' password history (written on a connection of its own while the
        /// save's transaction is open).
        /// </summary>
        [Fact]
        public void CentralUserRenamedInItsCardIsSavedWithItsPasswordHistory()
        {
            central.Scalar("INSERT INTO HQUser (ACCOUNT, USERNAME, UserPrivileges, Password) VALUES ('jdee', 'Jdee', 0, '')");
            Rename(DataSourceKind.MELDADEXCentralUsers, "Jdee", typeof(HQUserDetailForm), "txtName", "Deirdre");
            CentralDatabase.PumpUntil(() => "Deirdre".Equals(central.Scalar("SELECT USERNAME FROM HQUser WHERE ACCOUNT = 'jdee'")));
            Assert.Equal(1, Convert.ToInt32(central.Scalar("SELECT COUNT(*) FROM MELDADEX_CentralUserPasswordHistory WHERE HQUserID = (SELECT ID FROM HQUser WHERE ACCOUNT = 'jdee')")));
        }

        /// <summary>
        /// A central user typed into the card that the grid's "New" opens and saved: the row is
        /// written, and its password is kept in the central users' password history.
        /// </summary>
        [Fact]
        public void NewCentralUserTypedIntoTheCardFromItsGridIsSaved()
        {
            central.Scalar("INSERT INTO HQUser (ACCOUNT, USERNAME, UserPrivileges, Password) VALUES ('jfay', 'Jfay', 0, '')");
            using (var grid = new GridForm(DataSourceKind.MELDADEXCentralUsers))
            {
                grid.Show();
                var list = All(grid).OfType<UltraGrid>().Single();
                CentralDatabase.PumpUntil(() => list.Rows.Cast<UltraGridRow>().Any(r => r.Cells.Any(c => "Jfay".Equals(c.Value))));
                var deadline = DateTime.Now.AddSeconds(30);
                var saved = false;
                using (var timer = new Timer { Interval = 50 })
                {
                    timer.Tick += (s, e) =>
                    {
                        var card = Application.OpenForms.OfType<HQUserDetailForm>().FirstOrDefault(f => f.Visible);
                        if (card == null)
                            return;
                        var save = All(card).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripItem>()).FirstOrDefault(i => i.Text == AppResource.TOOL_BTN_SAVE1 && i.Enabled);
                        if (DateTime.Now > deadline)
                            card.Close();
                        else if (!saved && card.Text == AppResource.REC_USER_TITLE1)
                        {
                            foreach (var (box, text) in new[] { ("txtUserID", "jgil"), ("txtName", "Gil") })
                            {
                                var editor = card.Controls.Find(box, true)[0];
                                typeof(Control).GetMethod("OnEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { EventArgs.Empty });
                                editor.Text = text;
                            }
                            if (save == null)
                                return;
                            saved = true;
                            card.BeginInvoke((Action)save.PerformClick);
                        }
                    };
                    timer.Start();
                    All(grid).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripItem>()).First(i => i.Text == AppResource.LBL_NEW && i.Enabled).PerformClick();
                }
                Assert.True(saved);
            }
            Assert.Equal("Gil", central.Scalar("SELECT USERNAME FROM HQUser WHERE ACCOUNT = 'jgil'"));
            Assert.Equal(1, Convert.ToInt32(central.Scalar("SELECT COUNT(*) FROM MELDADEX_CentralUserPasswordHistory WHERE HQUserID = (SELECT ID FROM HQUser WHERE ACCOUNT = 'jgil')")));
        }

        /// <summary>
        /// A central user given the administrator role in its card (which locks the other privileges)
        /// and saved with "Save and New": the new user's privileges can be ticked again.
        /// </summary>
        [Fact]
        public void CentralUserSavedWithTheAdministratorRoleLeavesTheNextUsersPrivilegesOpen()
        {
            central.Scalar("INSERT INTO HQUser (ACCOUNT, USERNAME, UserPrivileges, Password) VALUES ('jhal', 'Jhal', 0, '')");
            var step = 0;
            var open = false;
            DoubleClickRow(DataSourceKind.MELDADEXCentralUsers, "Jhal", form =>
            {
                if (!(form is HQUserDetailForm))
                    return false;
                var roles = All(form).OfType<UltraComboEditor>().Single();
                var privileges = All(form).OfType<UltraCheckEditor>().Where(c => c.Name != "CheckBox6").ToList();
                var saveAndNew = All(form).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripItem>()).FirstOrDefault(i => i.Text == AppResource.TOOL_BTN_SAVE2 && i.Enabled);
                if (step == 0 && form.Controls.Find("txtUserID", true)[0].Text == "jhal")
                {
                    step = 1;
                    typeof(Control).GetMethod("OnEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(roles, new object[] { EventArgs.Empty });
                    roles.Value = -91933321;
                }
                else if (step == 1 && privileges.All(c => !c.Enabled) && saveAndNew != null)
                {
                    step = 2;
                    form.BeginInvoke((Action)saveAndNew.PerformClick);
                }
                else if (step == 2 && 0.Equals(roles.Value))
                {
                    open = privileges.All(c => c.Enabled);
                    form.Close();
                    return true;
                }
                return false;
            });
            Assert.Equal(2, step);
            Assert.True(open);
        }

        [Fact]
        public void ScheduleRenamedInItsCardIsSaved()
        {
            central.Scalar("INSERT INTO Schedule (Description) VALUES ('Lunch')");
            // Typed once the card is ready: it lists its store groups after the record.
            Rename(DataSourceKind.Schedules, "Lunch", typeof(ScheduleDetailForm), "txtDescription", "Late lunch", ListGridsTests.StoreGroupsLoaded);
            CentralDatabase.PumpUntil(() => "Late lunch".Equals(central.Scalar("SELECT Description FROM Schedule WHERE Description LIKE 'Late%'")));
        }

        /// <summary>
        /// A schedule saved on another day (its times carry that day's date), renamed in its card and
        /// saved: its marked times are kept, since the card shows them and saves what it shows.
        /// </summary>
        [Fact]
        public void ScheduleRenamedInItsCardKeepsItsTimes()
        {
            var id = central.Scalar("INSERT INTO Schedule (Description, Increment) VALUES ('Breakfast', 15); SELECT SCOPE_IDENTITY()");
            central.Scalar("INSERT INTO ScheduleSegment (ScheduleID, StartDay, EndDay, StartTime, EndTime) VALUES (" + id + ", 2, 2, '2020-01-06 09:00:00', '2020-01-06 09:14:59')");
            Rename(DataSourceKind.Schedules, "Breakfast", typeof(ScheduleDetailForm), "txtDescription", "Early breakfast", ListGridsTests.StoreGroupsLoaded);
            CentralDatabase.PumpUntil(() => "Early breakfast".Equals(central.Scalar("SELECT Description FROM Schedule WHERE ID = " + id)));

            Assert.Equal(2, Convert.ToInt32(central.Scalar("SELECT StartDay FROM ScheduleSegment WHERE ScheduleID = " + id)));
            Assert.Equal(new TimeSpan(9, 0, 0), Convert.ToDateTime(central.Scalar("SELECT StartTime FROM ScheduleSegment WHERE ScheduleID = " + id)).TimeOfDay);
        }

        [Fact]
        public void TareRelabelledInItsCardIsSaved()
        {
            central.Scalar("INSERT INTO MELDADEX_WAM_TareConfig (Label, Weight) VALUES ('Tray', 0.05)");
            Rename(DataSourceKind.Tares, "Tray", typeof(TaresDetailForm), "txtLabel", "Deep tray");
            CentralDatabase.PumpUntil(() => "Deep tray".Equals(central.Scalar("SELECT Label FROM MELDADEX_WAM_TareConfig WHERE Weight = 0.05")));
        }

        [Fact]
        public void UnitOfMeasureRenamedInItsCardIsSaved()
        {
            central.Scalar("INSERT INTO POA_UOM (Code, Name) VALUES ('JKG', 'Kilo')");
            Rename(DataSourceKind.UnitOfMeasures, "Kilo", typeof(UnitOfMeasuresDetailForm), "txtName", "Kilogram");
            CentralDatabase.PumpUntil(() => "Kilogram".Equals(central.Scalar("SELECT Name FROM POA_UOM WHERE Code = 'JKG'")));
        }

        [Fact]
        public void ItemCustomPropertyRenamedInItsCardIsSaved()
        {
            central.Scalar("INSERT INTO ItemCustomProperty (Name, Type) VALUES ('Colour', 0)");
            Rename(DataSourceKind.ItemCustomProperties, "Colour", typeof(ItemCustomPropertyDetailForm), "txtName", "Shade");
            CentralDatabase.PumpUntil(() => Convert.ToInt32(central.Scalar("SELECT COUNT(*) FROM ItemCustomProperty WHERE Name = 'Shade'")) == 1);
        }

        [Fact]
        public void NewItemCustomPropertyUnderATakenNameIsRefused()
        {
            central.Scalar("INSERT INTO ItemCustomProperty (Name, Type) VALUES ('Material', 0)");
            var refused = false;
            using (var form = new GridForm(DataSourceKind.ItemCustomProperties))
            {
                form.Show();
                var grid = All(form).OfType<UltraGrid>().Single();
                CentralDatabase.PumpUntil(() => (grid.ActiveRow = grid.Rows.Cast<UltraGridRow>().FirstOrDefault(r => "Material".Equals(r.Cells["Name"].Value))) != null);
                ToolStripItem add = null;
                CentralDatabase.PumpUntil(() => (add = All(form).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripItem>()).FirstOrDefault(i => i.Text == AppResource.LBL_NEW && i.Enabled)) != null);
                var deadline = DateTime.Now.AddSeconds(30);
                var saving = false;
                using (var timer = new Timer { Interval = 50 })
                {
                    timer.Tick += (s, e) =>
                    {
                        var card = Application.OpenForms.OfType<ItemCustomPropertyDetailForm>().FirstOrDefault();
                        var message = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == CentralResource.LBL_CENTRAL_OPR_MANAGER);
                        if (message != null)
                        {
                            // The card shows why it refused and stays open: the user closes both.
                            refused = card != null;
                            message.DialogResult = DialogResult.OK;
                            card?.Close();
                        }
                        else if (card != null && !saving && card.Text.EndsWith(AppResource.TXT_NEW))
                        {
                            var editor = card.Controls.Find("txtName", true)[0];
                            typeof(Control).GetMethod("OnEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { EventArgs.Empty });
                            editor.Text = "Material";
                            var save = All(card).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripItem>()).FirstOrDefault(i => i.Text == AppResource.TOOL_BTN_SAVE1 && i.Enabled);
                            if (saving = save != null)
                                card.BeginInvoke((Action)save.PerformClick);
                        }
                        if (DateTime.Now > deadline)
                            Application.OpenForms.Cast<Form>().Where(f => f != form).ToList().ForEach(f => f.Close());
                    };
                    timer.Start();
                    add.PerformClick();
                }
            }
            Assert.True(refused);
            Assert.Equal(1, Convert.ToInt32(central.Scalar("SELECT COUNT(*) FROM ItemCustomProperty WHERE Name = 'Material'")));
        }

        /// <summary>Before any row is chosen (as on a list with no property yet) the list offers "New".</summary>
        [Fact]
        public void ItemCustomPropertiesListWithNoRowChosenOffersNew()
        {
            using (var form = new GridForm(DataSourceKind.ItemCustomProperties))
            {
                form.Show();
                Assert.Null(All(form).OfType<UltraGrid>().Single().ActiveRow);
                Assert.True(All(form).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripItem>()).First(i => i.Text == AppResource.LBL_NEW).Enabled);
            }
        }

        [Fact]
        public void CentralConfigurationOptionTickedIsSaved()
        {
            // The ribbon's "STORE_CONFIG" opens the form; option 8 (worksheet 304 leaves central data) is bit 128.
            central.Scalar("IF NOT EXISTS (SELECT * FROM HQConfiguration) INSERT INTO HQConfiguration (AccountLockedCheck, LockOutAttempts) VALUES (1, 3)");
            central.Scalar("UPDATE HQConfiguration SET NextNumber = '0;1' WHERE NextNumber IS NULL");
            var form = new CentralConfigurationForm();
            try
            {
                form.Show();
                var grid = All(form).OfType<UltraGrid>().Single();
                UltraGridRow row = null;
                CentralDatabase.PumpUntil(() => (row = grid.Rows.Cast<UltraGridRow>().FirstOrDefault(r => Convert.ToInt16(r.Cells["BytePosition"].Value) == 8)) != null);
                // The user ticks the box with the space key on its cell.
                grid.ActiveRow = row;
                grid.ActiveCell = row.Cells["Value"];
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new KeyEventArgs(Keys.Space) });
                row.Cells["Value"].Value = true;
                All(form).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripItem>()).First(i => i.Text == AppResource.TOOL_BTN_SAVE1 && i.Enabled).PerformClick();
                CentralDatabase.PumpUntil(() => Convert.ToInt32(central.Scalar("SELECT COUNT(*) FROM HQConfiguration WHERE HQOptions & 128 = 128")) > 0);
            }
            finally
            {
                form.Dispose();
            }
        }

        /// <summary>
        /// Opens the kind's grid window, double-clicks the row that holds the value, types the new
        /// text over it in the card's box (entered first: the cards count a change only in a box
        /// the user has entered) and saves with "Save and Close" once that is offered.
        /// </summary>
        private static void Rename(DataSourceKind kind, string value, Type card, string box, string newText, Func<Form, bool> loaded = null)
        {
            var saved = false;
            DoubleClickRow(kind, value, form =>
            {
                if (!card.IsInstanceOfType(form))
                    return false;
                var editor = form.Controls.Find(box, true)[0];
                // Typed once the card has loaded the record: the box shows the value listed.
                if (editor.Text == value && (loaded == null || loaded(form)))
                {
                    typeof(Control).GetMethod("OnEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { EventArgs.Empty });
                    editor.Text = newText;
                }
                if (editor.Text != newText)
                    return false;
                var save = All(form).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripItem>()).FirstOrDefault(i => i.Text == AppResource.TOOL_BTN_SAVE1 && i.Enabled);
                if (save == null)
                    return false;
                // Clicked after this tick: the save's message boxes run the timer's ticks again.
                form.BeginInvoke((Action)save.PerformClick);
                return saved = true;
            });
            Assert.True(saved);
        }

        /// <summary>
        /// Opens the kind's grid window, waits for a row with a cell holding the value and
        /// double-clicks it; the card opens modally, so a timer hands each open form to the step
        /// until it returns true (a form still open after 30 s is closed, so that the test fails).
        /// </summary>
        private static void DoubleClickRow(DataSourceKind kind, string value, Func<Form, bool> step)
        {
            using (var form = new GridForm(kind))
            {
                form.Show();
                var grid = All(form).OfType<UltraGrid>().Single();
                UltraGridRow row = null;
                CentralDatabase.PumpUntil(() => (row = grid.Rows.Cast<UltraGridRow>().FirstOrDefault(r => r.Cells.Any(c => value.Equals(c.Value)))) != null);

                var deadline = DateTime.Now.AddSeconds(30);
                var done = false;
                using (var timer = new Timer { Interval = 50 })
                {
                    timer.Tick += (s, e) =>
                    {
                        var open = Application.OpenForms.Cast<Form>().Where(f => f != form).ToList();
                        // A save that touches records of other store groups asks whether to align them: the user agrees.
                        open.Where(f => f.Text == "Inconsistency Store Groups").ToList().ForEach(f => f.DialogResult = DialogResult.OK);
                        // The save of an existing item custom property asks to be confirmed: the user answers yes.
                        open.Where(f => f.Text == CentralResource.LBL_CENTRAL_OPR_MANAGER).ToList().ForEach(f => f.DialogResult = DialogResult.Yes);
                        if (!done)
                            done = open.Any(step);
                        if (DateTime.Now > deadline)
                            open.ForEach(f => f.Close());
                    };
                    timer.Start();
                    grid.ActiveRow = row;
                    var view = All(grid).OfType<DataGridView>().Single();
                    typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(view, new object[] { new DataGridViewCellEventArgs(0, grid.Rows.IndexOf(row)) });
                }
            }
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
