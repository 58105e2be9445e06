using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Admin.WinUI.Views;
using MELDADEX.Central.Models;
using Xunit;

namespace CentralAdmin.Tests
{
    /// <summary>
    /// A store's database exported from a head office database through the export wizard, and
    /// imported back through the import window.
    /// </summary>
    [Collection("admin")]
    public class StoreDatabaseTests
    {
        private readonly AdminFixture _fixture;

        public StoreDatabaseTests(AdminFixture fixture)
        {
            _fixture = fixture;
        }

        private static void Next(object viewManager)
        {
            AdminFixture.Call(viewManager, "onNextPageClickAsync", null, EventArgs.Empty);
        }

        private static int Page(object viewManager) => AdminFixture.Field<int>(viewManager, "_currentPageIndex");

        [Fact(Skip = "Under Mono the export wizard's connect dialog, shown a second time, is not told apart from its first showing (see README)")]
        public void AStoreDatabaseIsExportedWithTheCentralRowsAndImportedBack()
        {
            // A head office database of its own, as the import empties the central tables.
            string central = AdminFixture.NewDatabase("AdminExport");
            string centralCs = AdminFixture.Server + "Initial Catalog=" + central + ";";
            AdminFixture.RunScript(centralCs, File.ReadAllText(Path.Combine(_fixture.Folder, "MELDADEXCentral.sql")));
            AdminFixture.Execute(centralCs, @"INSERT INTO HQConfiguration (HQName, HQCity, NextNumber) VALUES ('Head office', 'Porto', '1000;1');
                INSERT INTO Store (ID, Name, City, Inactive) VALUES (1, 'Main street', 'Porto', 0);
                INSERT INTO Department (Code, Name) VALUES ('GARDEN', 'Garden');
                INSERT INTO Item (ItemLookupCode, Description, Price, DepartmentID) VALUES ('LAMP-01', 'Lamp', 20, 1);
                INSERT INTO ItemDynamic (ItemID, StoreID, Price, Quantity) VALUES (1, 1, 18.5, 4)");
            // The template: a store database as the stores' own programs make it.
            string template = AdminFixture.NewDatabase("AdminTemplate");
            AdminFixture.RunScript(AdminFixture.Server + "Initial Catalog=" + template + ";", File.ReadAllText(Path.Combine(_fixture.Folder, "RMHStore.sql")));
            AdminFixture.Execute(AdminFixture.Server + "Initial Catalog=" + template + ";", "INSERT INTO Configuration (StoreID) VALUES (0)");
            string store = "AdminStore_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string storeCs = AdminFixture.Server + "Initial Catalog=" + store + ";";

            using (var dialogs = new Dialogs { SayNo = text => text == CentralResource.MSG_WANT_ANOTHERDB })
            using (var window = new AdminWindow())
            {
                window.Connect(dialogs, central);
                dialogs.On<frmExportDb>(form =>
                {
                    var wizard = form.ViewManager;
                    var stores = AdminFixture.Field<ListBox>(wizard, "lstStores");
                    Next(wizard);
                    AdminFixture.Pump(() => stores.Items.Count > 0);
                    stores.SelectedItem = stores.Items.Cast<IdAndName>().Single(s => s.Id == 1);
                    Next(wizard);
                    AdminFixture.Pump(() => Page(wizard) == 2);

                    dialogs.On<frmConnect>(f =>
                    {
                        AdminFixture.Field<Control>(f, "comboDatabase").Text = template;
                        AdminFixture.Field<Control>(f, "txtUser").Text = "sa";
                        AdminFixture.Call(f, "btnConnect_Click", f, EventArgs.Empty);
                    });
                    AdminFixture.Call(wizard, "btnConnectToTemplateDB_Click", null, EventArgs.Empty);
                    Next(wizard);
                    AdminFixture.Pump(() => Page(wizard) == 3);

                    dialogs.On<frmConnect>(f => AdminFixture.Call(f, "btnConnect_Click", f, EventArgs.Empty));
                    dialogs.On<frmCreateDBWizard>(f =>
                    {
                        AdminFixture.Field<TextBox>(f, "txtDatabaseName").Text = store;
                        AdminFixture.Call(f, "btnCreate_Click", f, EventArgs.Empty);
                    });
                    AdminFixture.Call(wizard, "btnCreateNew_Click", null, EventArgs.Empty);
                    var create = AdminFixture.Field<UltraButton>(wizard, "btnCreateNew");
                    AdminFixture.Pump(() => dialogs.Messages.Count > 0 && create.Enabled, 60);
                    // The new database takes the template's tables from SMO's Scripter, whose SQL
                    // client does not run under Mono (see the README): here it takes them from the
                    // template's own script.
                    Assert.True(AdminFixture.DatabaseExists(store));
                    AdminFixture.RunScript(storeCs, File.ReadAllText(Path.Combine(_fixture.Folder, "RMHStore.sql")));

                    Next(wizard);
                    var next = AdminFixture.Field<UltraButton>(wizard, "btnNext");
                    AdminFixture.Pump(() => Page(wizard) == 4 && next.Enabled, 120);
                    Next(wizard);
                    Next(wizard);
                    Next(wizard);
                });
                window.Item("EXPORT_STORE_DB");
                dialogs.Check();
                Assert.Equal("Lamp", AdminFixture.Scalar(storeCs, "SELECT Description FROM Item WHERE ItemLookupCode = 'LAMP-01'"));
                Assert.Equal(18.5, Convert.ToDouble(AdminFixture.Scalar(storeCs, "SELECT Price FROM Item WHERE ItemLookupCode = 'LAMP-01'")));
                Assert.Equal("Garden", AdminFixture.Scalar(storeCs, "SELECT Name FROM Department WHERE Code = 'GARDEN'"));
                Assert.Equal("Main street", AdminFixture.Scalar(storeCs, "SELECT StoreName FROM Configuration"));

                // The store takes a department of its own; central's is replaced by the store's.
                AdminFixture.Execute(storeCs, "INSERT INTO Department (Code, Name) VALUES ('TOOLS', 'Tools')");
                dialogs.On<frmConnect>(f =>
                {
                    AdminFixture.Field<Control>(f, "comboDatabase").Text = store;
                    AdminFixture.Call(f, "btnConnect_Click", f, EventArgs.Empty);
                });
                dialogs.On<frmImportDb>(form =>
                {
                    var status = AdminFixture.Field<Control>(form.ViewManager, "txtImportStatus");
                    AdminFixture.Pump(() => !form.UseWaitCursor, 120);
                    AdminFixture.Call(form.ViewManager, "onOk_Clicked", null, EventArgs.Empty);
                });
                window.Item("IMPORT_STORE_DB");
                dialogs.Check();
                Assert.Equal(2, Convert.ToInt32(AdminFixture.Scalar(centralCs, "SELECT COUNT(*) FROM Department")));
                Assert.Equal("Tools", AdminFixture.Scalar(centralCs, "SELECT Name FROM Department WHERE Code = 'TOOLS'"));
            }
        }
    }
}
