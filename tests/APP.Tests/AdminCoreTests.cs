/*
 * Checks the store database admin, the licence form and the configuration file against the shared
 * "Store" fixture. Each database test builds a fresh database of its own, so the fixture's store
 * is never installed over or upgraded. The check's mode decides what happens to an empty or older
 * database: modes 0 and 1 throw a MessageException, and mode 2 installs or upgrades. The
 * configuration test works on a random exe path in the temp folder. Before each read it clears the
 * configuration that ConfigurationManagement keeps in a static field, and its finally block clears
 * that field and deletes the file.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using MELDADEX.APP.Admin.Core;
using MELDADEX.APP.BO;
using MELDADEX.APP.Core;
using MELDADEX.APP.DB;
using MELDADEX.APP.Resources;
using MELDADEX.Framework.Arguments;
using MELDADEX.POP.BO;
using Xunit;
using LicenseManager = MELDADEX.APP.Common.LicenseManager;

namespace APP.Tests
{
    /// <summary>
    /// The admin core (052): the check and repair of a store database's tables, the licence
    /// form's activation (which the licence server stand-in refuses), and the program's
    /// configuration file written, read and edited in its form.
    /// </summary>
    [Collection("Store")]
    public class AdminCoreTests
    {
        /// <summary>
        /// The shared fixture, passed in by xUnit through the "Store" collection. These tests use
        /// its Folder, ConnectionString and Database.
        /// </summary>
        private readonly StoreFixture _store;

        public AdminCoreTests(StoreFixture store)
        {
            _store = store;
        }

        /// <summary>
        /// Reads the store version text that the checks write. It is row APPID 1020, ID 1 of
        /// RR_APPLICATION, which the tests expect to be "2.86" after install or upgrade.
        /// </summary>
        private static object Version(string connectionString)
        {
            return StoreFixture.Scalar(connectionString, "SELECT [TEXT] FROM RR_APPLICATION WHERE APPID = 1020 AND ID = 1");
        }

        [Fact]
        public void DatabaseCheckInstallsTheStoreTablesOnAnEmptyDatabase()
        {
            // Appending a new catalog to the fixture's server part gives each test its own empty
            // database.
            string cs = StoreFixture.Server + "Initial Catalog=" + StoreFixture.NewDatabase("APPCheck") + ";";
            // Only the store module's admin rule BusinessRule.DbAdm takes part in the check.
            var admin = new DatabaseAdminBase[] { BusinessRule.DbAdm };

            // Checked without repair, the empty database fails its core module.
            var ex = Assert.Throws<MessageException>(() => DatabaseManager.Check(new BusinessContext(cs), 0, admin, DbAdmRule.MODULE));
            Assert.Equal(ResAppText.Text("ERR_DB_NOT_INSTALLED", "POP"), ex.Message);

            // Mode 2 repairs. It installs the tables, after which the version reads 2.86, Cashier
            // exists with no rows, and RR_LoginRole is present.
            Assert.True(DatabaseManager.Check(new BusinessContext(cs), 2, admin, DbAdmRule.MODULE));
            Assert.Equal("2.86", Version(cs));
            Assert.Equal(0, StoreFixture.Scalar(cs, "SELECT COUNT(*) FROM Cashier"));
            Assert.Equal(1, StoreFixture.Scalar(cs, "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'RR_LoginRole'"));

            // Up to date, it passes in every mode.
            Assert.True(DatabaseManager.Check(new BusinessContext(cs), 0, admin, DbAdmRule.MODULE));
            Assert.True(DatabaseManager.Check(new BusinessContext(cs), 2, admin, DbAdmRule.MODULE));
        }

        [Fact]
        public void DatabaseCheckUpgradesAnOlderVersion()
        {
            string cs = StoreFixture.Server + "Initial Catalog=" + StoreFixture.NewDatabase("APPUpgrade") + ";";
            // The store script followed by a version row of 2.80 makes the database look like an
            // older install.
            StoreFixture.RunScript(cs, File.ReadAllText(Path.Combine(_store.Folder, "RMHStore.sql")));
            StoreFixture.Execute(cs, "INSERT INTO RR_APPLICATION (APPID, ID, TEXT) VALUES (1020, 1, '2.80')");
            var admin = new DatabaseAdminBase[] { BusinessRule.DbAdm };

            // Mode 1 also refuses, with a message that names the found version 2.80 and the wanted
            // version 2.86.
            var ex = Assert.Throws<MessageException>(() => DatabaseManager.Check(new BusinessContext(cs), 1, admin, DbAdmRule.MODULE));
            Assert.Equal(ResAppText.Text("ERR_DB_VERSION", "POP", "2.80", "2.86"), ex.Message);
            // The admin rule's first pending action on this database is the upgrade.
            var actions = BusinessRule.DbAdm.GetActionList(new SqlDatabase(cs).DefaultScope);
            Assert.Equal(DatabaseAdminAction.GetUpgradeAction().Action, actions[0].Action);

            Assert.True(DatabaseManager.Check(new BusinessContext(cs), 2, admin, DbAdmRule.MODULE));
            Assert.Equal("2.86", Version(cs));
            // Only one row for APPID 1020 remains, so the upgrade rewrote the version row instead
            // of adding a second one.
            Assert.Equal(1, StoreFixture.Scalar(cs, "SELECT COUNT(*) FROM RR_APPLICATION WHERE APPID = 1020"));
        }

        [Fact]
        public void NothingToCheckPasses()
        {
            // With an empty admin list the check returns true even with a null context, because
            // there is nothing to check.
            Assert.True(DatabaseManager.Check(null, 2, new DatabaseAdminBase[0], DbAdmRule.MODULE));
        }

        [Fact]
        public void LicenceActivationIsRefused()
        {
            // The licence file path points to the temp folder, outside the program's own folder.
            LicenseManager.License.Initialize(new MELDADEXLicenseSpringInitArgument
            {
                ApiKey = "api",
                SharedKey = "shared",
                ProductCode = "SM",
                LicenseFilePath = Path.Combine(Path.GetTempPath(), "APP.Tests.license"),
            });
            // While dialogs is alive, the messages the form shows are collected in
            // dialogs.Messages in order.
            using (var dialogs = new Dialogs())
            using (var form = new frmLicense())
            {
                form.Show();
                Assert.False(form.IsActiveLicense);
                form.LicenseKey = "AAAA-BBBB-CCCC-DDDD";
                // Runs the form's private btnActivate_Click handler with the form as sender, as a
                // click on the button would.
                StoreFixture.Call(form, "btnActivate_Click", form, EventArgs.Empty);
                form.LicenseKey = "";
                StoreFixture.Call(form, "btnActivate_Click", form, EventArgs.Empty);
                // The key and the empty key each give one Failed_Activate_License message, and the
                // form stays inactive.
                Assert.Equal(new[] { AppResource.Failed_Activate_License, AppResource.Failed_Activate_License }, dialogs.Messages);
                Assert.False(form.IsActiveLicense);
            }
            // A refused activation leaves no local licence behind.
            Assert.Null(LicenseManager.License.GetLocalLicense());
        }

        /// <summary>
        /// The configuration is read once per run and kept; a test reads the file afresh.
        /// </summary>
        private static void ForgetReadConfiguration()
        {
            // Clears ConfigurationManagement's private static _config so that the next Read goes
            // to the file. If the field is renamed, GetField returns null and this line throws a
            // NullReferenceException.
            typeof(ConfigurationManagement).GetField("_config", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }

        [Fact]
        public void ConfigurationIsWrittenReadAndEdited()
        {
            // Builds a random eight-hex-digit name in the temp folder. The configuration file is
            // the same path with a .config extension.
            string exe = Path.Combine(Path.GetTempPath(), "APPTests_" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".exe");
            string file = Path.ChangeExtension(exe, "config");
            try
            {
                ForgetReadConfiguration();
                // No file exists yet, so the configuration read is empty apart from the packet
                // size added to its connection string.
                var config = ConfigurationManagement.Read(exe, rrappConfigurationType.Database);
                // Any type taking in the database (the connection string flag shares its bit) adds
                // the packet size to the connection string, even to none.
                Assert.Equal(";Packet Size=8000", config.Database.ConnectionString);
                config.Database.ConnectionString = _store.ConnectionString;
                // Write creates the .config file next to the exe path.
                ConfigurationManagement.Write(exe, config);
                Assert.True(File.Exists(file));

                // Read once, the configuration stays as read for the rest of the run.
                ForgetReadConfiguration();
                var read = ConfigurationManagement.Read(exe, rrappConfigurationType.Database);
                // Reading the file appends the packet size again after the connection string that
                // was stored.
                Assert.Equal(_store.ConnectionString + ";Packet Size=8000", read.Database.ConnectionString);
                Assert.Equal(_store.Database, new System.Data.SqlClient.SqlConnectionStringBuilder(read.Database.ConnectionString).InitialCatalog);
                // A second Read with another exe path returns the same object, because the kept
                // configuration is returned without looking at the path.
                Assert.Same(read, ConfigurationManagement.Read(Path.ChangeExtension(exe, ".other.exe"), rrappConfigurationType.Database));

                // The form shows the saved database; another database name typed in it is saved.
                string other = StoreFixture.NewDatabase("APPConfig");
                // Holds the database name the form displayed, so it can be checked after Edit
                // returns.
                string shown = null;
                ForgetReadConfiguration();
                bool saved;
                using (var dialogs = new Dialogs())
                {
                    // Looks up the internal AppConfigurationForm type by name in
                    // ConfigurationManagement's assembly. When that form is shown, the handler
                    // types the other database name and runs its "Save And Close" tool.
                    dialogs.On(typeof(ConfigurationManagement).Assembly.GetType("AppConfigurationForm"), form =>
                    {
                        var database = StoreFixture.Field<UltraTextEditor>(form, "primaryDatabaseText");
                        shown = database.Text;
                        database.Text = other;
                        StoreFixture.Call(form, "HandleToolClick", form, new Infragistics.Win.UltraWinToolbars.ToolClickEventArgs(new Infragistics.Win.UltraWinToolbars.ButtonTool("Save And Close"), null));
                    });
                    // Edit returns true here because the form was closed through "Save And Close".
                    saved = ConfigurationManagement.Edit(exe, rrappConfigurationType.Database);
                    Assert.Empty(dialogs.Messages);
                }
                Assert.True(saved);
                Assert.Equal(_store.Database, shown);
                ForgetReadConfiguration();
                var edited = ConfigurationManagement.Read(exe, rrappConfigurationType.Database);
                // Read afresh, the file now names the database typed in the form.
                Assert.Equal(other, new System.Data.SqlClient.SqlConnectionStringBuilder(edited.Database.ConnectionString).InitialCatalog);
            }
            finally
            {
                // Clearing the static again, even after a failure, keeps later tests from getting
                // this run's configuration.
                ForgetReadConfiguration();
                File.Delete(file);
            }
        }
    }
}
