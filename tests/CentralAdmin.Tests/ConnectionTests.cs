/*
 * Drives the head office window's connect dialog and DB tools through AdminWindow, and Dialogs
 * answers each modal box. The tests cover connecting to the configured database and disconnecting,
 * reconnecting after master, a connection string with no database, and a server that cannot be
 * reached.
 */
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using MELDADEX.Central.Admin.WinUI.Helpers;
using MELDADEX.Central.Admin.WinUI.Views;
using Xunit;

namespace CentralAdmin.Tests
{
    /// <summary>
    /// Connecting to a server and database through the connect dialog, and disconnecting.
    /// </summary>
    [Collection("admin")]
    public class ConnectionTests
    {
        private readonly AdminFixture _fixture;

        public ConnectionTests(AdminFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void ConnectsToTheConfiguredDatabaseAndDisconnects()
        {
            using (var dialogs = new Dialogs())
            using (var window = new AdminWindow())
            {
                // With no name given, the dialog keeps the database from the settings file that
                // the fixture wrote.
                window.Connect(dialogs);
                Assert.Equal(_fixture.Database, window.ViewManager.DBConnected.DatabaseName);
                Assert.Contains(_fixture.Database, GlobalMELDADEXCentral.ConnectionString);

                window.Tool("DB_DIS_CONN");
                Assert.Null(window.ViewManager.DBConnected);
                // Disconnecting clears both the view manager's connection and the global
                // connection string.
                Assert.Equal(string.Empty, GlobalMELDADEXCentral.ConnectionString);
            }
        }

        [Fact]
        public void TheStoreImportIsOfferedAgainAfterTheMasterDatabase()
        {
            using (var dialogs = new Dialogs())
            using (var window = new AdminWindow())
            {
                // Connecting to master first; IMPORT_STORE_DB must be enabled again once the head
                // office database is connected.
                window.Connect(dialogs, "master");
                window.Connect(dialogs, _fixture.Database);
                var bar = AdminFixture.Field<Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar>(window.ViewManager, "_ultrEBAdmin");
                Assert.Equal(Infragistics.Win.DefaultableBoolean.True, bar.Groups["DB"].Items["IMPORT_STORE_DB"].Settings.Enabled);
            }
        }

        [Fact]
        public void AConnectionWithNoDatabaseNameOpensTheDefaultDatabase()
        {
            // No database name is set, so the login's default database opens, which is master for
            // sa.
            var config = new RmsAppConfig();
            config.Database.Server = "127.0.0.1";
            config.Database.User = "sa";
            config.Database.Password = "x";
            using (var conn = new SqlConnection(config.Database.ToString()))
            {
                conn.Open();
                Assert.Equal("master", conn.Database);
            }
        }

        [Fact]
        public void AWrongServerIsRefusedAtConnect()
        {
            using (var dialogs = new Dialogs())
            using (var window = new AdminWindow())
            {
                bool stayedOpen = false;
                dialogs.On<frmConnect>(f =>
                {
                    // ",1" names port 1 on the server, so the connection attempt fails.
                    AdminFixture.Field<Infragistics.Win.UltraWinEditors.UltraComboEditor>(f, "comboServer").Text = "127.0.0.1,1";
                    AdminFixture.Call(f, "btnConnect_Click", f, System.EventArgs.Empty);
                    // None means the click left the dialog open. Cancel then closes it so that
                    // Tool returns.
                    stayedOpen = f.DialogResult == DialogResult.None;
                    f.DialogResult = DialogResult.Cancel;
                });
                window.Tool("DB_CONNECT");
                dialogs.Check();
                Assert.True(stayedOpen);
                // The single message is the connection failure.
                Assert.Single(dialogs.Messages);
                Assert.Null(window.ViewManager.DBConnected);
            }
        }
    }
}
