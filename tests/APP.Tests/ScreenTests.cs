/*
 * Tests several of the application's screens against the shared store database. Each test opens a
 * form with the Host's core and changes a control or a bound record reached through private
 * fields. It then fires the screen's save tool through its toolbar handler and checks the written
 * row with a direct query. Most tests then open a second instance of the form to see the value
 * read back. Before each test, xUnit builds a new class instance, and the constructor logs a
 * cashier on and registers the context's access manager, which the forms look up. The "Store"
 * collection gives all these tests one StoreFixture, so they run one after another on the same
 * database.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.Forms;
using Xunit;

namespace APP.Tests
{
    /// <summary>
    /// The framework's concrete screens, opened as their callers open them, a value edited and
    /// saved through the screen's own tool, and read back.
    /// </summary>
    [Collection("Store")]
    public class ScreenTests
    {
        private readonly StoreFixture _store;
        /// <summary>
        /// Built on the fixture's business context; its Core is passed to every form, and its
        /// FormData holds the stored list layouts.
        /// </summary>
        private readonly Host _host;

        public ScreenTests(StoreFixture store)
        {
            _store = store;
            _host = new Host(store.Context);
            // The program logs the cashier on and registers her rights, which the forms look up.
            store.Context.Logon(new System.Net.NetworkCredential("100", "secret"));
            ServiceProvider.Instance.RegisterService(typeof(ContextAccessManager), store.Context.Access);
        }

        /// <summary>
        /// Builds a ButtonTool with the given key and passes it to the form's non-public
        /// ToolbarClicked handler, so the form runs whatever it ties to that tool key.
        /// </summary>
        private static void Click(object form, string key)
        {
            StoreFixture.Call(form, "ToolbarClicked", new ToolClickEventArgs(new ButtonTool(key), null));
        }

        [Fact]
        public void RandomWeightEan13LayoutIsSavedAndShownAgain()
        {
            using (var form = new frmRandomWeightEAN13(_host.Core))
            {
                var combo = StoreFixture.Field<UltraComboEditor>(form, "cmbConfigRandomWeightEAN13");
                // Picks the item whose data value is "5I-5P"; Single throws unless the combo
                // offers exactly one such item.
                combo.SelectedItem = combo.Items.Cast<Infragistics.Win.ValueListItem>().Single(i => (string)i.DataValue == "5I-5P");
                Click(form, frmBaseCard.TOOL_RecSave1);
            }
            // The layout is stored inside the XML document in ConfigurationExt, so the test looks
            // for the element text rather than a column.
            Assert.Contains("<CodeRandomWeightEAN13>5I-5P</CodeRandomWeightEAN13>", (string)_store.Scalar("SELECT XmlData FROM ConfigurationExt"));
            using (var again = new frmRandomWeightEAN13(_host.Core))
            {
                // A fresh form must preselect the saved value, which shows the load side reads the
                // same XML.
                Assert.Equal("5I-5P", StoreFixture.Field<UltraComboEditor>(again, "cmbConfigRandomWeightEAN13").SelectedItem.DataValue);
            }
        }

        [Fact]
        public void CustomFieldCaptionIsSavedAndReadBack()
        {
            // Two field definitions, style 1 and style 6, each with a default caption; only the
            // first one is renamed.
            var fields = new[] { new rrCustomFieldDat(1, "Text1", "Text 1"), new rrCustomFieldDat(6, "Number1", "Number 1") };
            using (var form = new frmCustomFields(_host.Core))
            {
                Assert.True(form.Open(boCustomField.CUSTOMER, "Customer", "Custom fields", fields, true));
                var list = (BindingList<rrCustomFieldDat>)StoreFixture.Field<BindingSource>(form, "recSource").DataSource;
                list[0].Caption = "Birthday";
                // The caption was changed on the bound list directly, so the CFText part of the
                // business object is flagged as updated by hand for the save to include it.
                StoreFixture.Field<boCustomField>(form, "BO").CFText.Updated = true;
                Click(form, frmBaseCard.TOOL_RecSave1);
            }
            // Style 1 is the number given to the first rrCustomFieldDat.
            Assert.Equal("Birthday", _store.Scalar("SELECT Caption FROM CustomCaption WHERE Style = 1"));
            using (var again = new frmCustomFields(_host.Core))
            {
                again.Open(boCustomField.CUSTOMER, "Customer", "Custom fields", fields, true);
                var list = (BindingList<rrCustomFieldDat>)StoreFixture.Field<BindingSource>(again, "recSource").DataSource;
                Assert.Equal("Birthday", list[0].Caption);
                // The second field was never touched and keeps its default caption when it is read
                // back.
                Assert.Equal("Number 1", list[1].Caption);
            }
        }

        [Fact]
        public void ApplicationRoleAndLoginRoleAreSavedAndReadBack()
        {
            using (var form = new frmAppRoleEdit(_host.Core, _host))
            {
                // The list is put in List mode before Open loads the application roles.
                form.Init(ListFormAction.List);
                Assert.True(form.Open());
                // First throws if no application with ID 111 is listed.
                var app = ((BindingList<recSysAppRole>)StoreFixture.Field<BindingSource>(form, "listSource").DataSource).First(a => a.ID == 111);
                // Adds role CLERK to that application; the login-role part below assigns this same
                // role.
                app.Roles.Add(new borSysAppRole { Code = "CLERK", Name = "Clerk" });
                Click(form, frmBaseList.TOOL_RecSave);
            }
            Assert.Equal("Clerk", _store.Scalar("SELECT Name FROM RR_AppRole WHERE AppID = 111 AND Code = 'CLERK'"));

            // The only login given to the login-role screen; its code "100" is the cashier the
            // fixture inserted.
            var anna = new Login(1, "100", "Anna");
            using (var form = new frmLoginRoleEdit(_host.Core, _host, new ISysLoginRecord[] { anna }))
            {
                form.Init(ListFormAction.List);
                Assert.True(form.Open());
                var login = ((BindingList<recSysLoginRole>)StoreFixture.Field<BindingSource>(form, "listSource").DataSource).Single();
                var role = login.Roles.Single(r => r.ID == 111);
                // The code is typed in lower case, yet the name resolves to Clerk and the row is
                // stored as CLERK, as the query below checks.
                role.RoleCode = "clerk";
                Assert.Equal("Clerk", role.RoleName);
                Click(form, frmBaseList.TOOL_RecSave);
            }
            Assert.Equal("CLERK", _store.Scalar("SELECT RoleCode FROM RR_LoginRole WHERE LoginID = 1 AND AppID = 111"));
        }

        [Fact]
        public void ListWithALayoutStoredUnderItsSecondNumberOpensWithItsGridMenu()
        {
            string form = frmAppRoleEdit.FORM_ID.ToString();
            // Layouts are keyed by the form's ID as text and a layout number; this stores an empty
            // layout under number 1.
            _host.FormData.SaveLayout(form, 1, new rrListLayout());
            try
            {
                using (var list = new frmAppRoleEdit(_host.Core, _host))
                {
                    list.Init(ListFormAction.List);
                    Assert.True(list.Open());
                    // The grid menu is found on the toolbar manager by GridMenuManager's key, and
                    // its tools must appear in exactly this order.
                    var menu = (PopupMenuTool)StoreFixture.Field<UltraToolbarsManager>(list, "ultraTB").Tools[GridMenuManager.TOOL_MENU];
                    Assert.Equal(new[] { "GridOpt", "GridView", "GridSave", "GridExport1", "GridExport2", "GridPrint", "GridSort", "GridFilt" }, menu.Tools.Select(t => t.Key));
                }
            }
            finally
            {
                // Called in finally, so it runs whether or not the assertions above pass.
                _host.FormData.RestoreLayout(form, 1);
            }
        }

        [Fact]
        public void PasswordIsChangedOnlyWithTheOldOne()
        {
            // A second cashier, so its password can change without touching the one the
            // constructor logs on.
            _store.Execute("INSERT INTO Cashier (Number, Name, Password) VALUES ('200', 'Ben', 'old')");
            // A context of its own, so the change goes through this cashier's access and not the
            // shared context's.
            var context = new BusinessContext(_store.ConnectionString);
            context.Logon(new System.Net.NetworkCredential("200", "old"));
            using (var form = new frmPasswordChange(context.Access))
            {
                // The form fills the user number from the access it was given.
                Assert.Equal("200", StoreFixture.Field<UltraTextEditor>(form, "txtUserNumber").Text);
                StoreFixture.Field<UltraTextEditor>(form, "txtOldPassword").Text = "old";
                StoreFixture.Field<UltraTextEditor>(form, "txtNewPassword").Text = "new";
                StoreFixture.Field<UltraTextEditor>(form, "txtTestPassword").Text = "new";
                context.Access.ChangePassword("old", "new");
            }
            Assert.Equal("new", _store.Scalar("SELECT Password FROM Cashier WHERE Number = '200'"));
            // A second change that still gives the old password is rejected with a
            // ValidationException, and the stored password stays as "new".
            Assert.Throws<MELDADEX.APP.Core.ValidationException>(() => context.Access.ChangePassword("old", "other"));
            Assert.Equal("new", _store.Scalar("SELECT Password FROM Cashier WHERE Number = '200'"));
        }

        /// <summary>
        /// A login as the program lists its logins.
        /// </summary>
        private sealed class Login : ISysLoginRecord
        {
            public Login(int id, string code, string name) { ID = id; Code = code; Name = name; }
            public int ID { get; }
            public string Code { get; }
            public string Name { get; }
            /// <summary>
            /// Always false, so the login counts as active.
            /// </summary>
            public bool Inactive { get { return false; } }
        }
    }
}
