/*
 * Tests the database items of the admin window on throwaway databases. The backup test makes its
 * own database with a table, connects to it, and answers the file dialog with a temporary path. It
 * then backs up and drops the database, after which the window falls back to master. The create
 * test backs up the fixture's database with DatabaseHelper and creates a new database from that
 * backup through the wizard. It then polls until the install that follows has finished before
 * checking its results.
 */
using System;
using System.IO;
using MELDADEX.Central.Admin.WinUI.Views;
using Xunit;

namespace CentralAdmin.Tests
{
    /// <summary>
    /// The database group of the main window: back up, reindex, drop.
    /// </summary>
    [Collection("admin")]
    public class DatabaseTests
    {
        private readonly AdminFixture _fixture;

        public DatabaseTests(AdminFixture fixture)
        {
            _fixture = fixture;
        }
        [Fact]
        public void ABackupFileIsWrittenAndTheDroppedDatabaseIsGone()
        {
            // A database of its own, so dropping it leaves the fixture's database untouched.
            string database = AdminFixture.NewDatabase("AdminBackup");
            string cs = AdminFixture.Server + "Initial Catalog=" + database + ";";
            // Gives the database a table and a row for the backup to hold.
            AdminFixture.Execute(cs, "CREATE TABLE Note (ID int IDENTITY(1,1) PRIMARY KEY, Text nvarchar(50)); INSERT INTO Note (Text) VALUES ('kept')");
            string backup = Path.Combine(Path.GetTempPath(), database + ".bck");
            using (var dialogs = new Dialogs())
            using (var window = new AdminWindow())
            {
                window.Connect(dialogs, database);
                // The next file dialog is answered with this path.
                dialogs.OnFileDialog(backup);
                window.Item("DB_BACKUP");
                dialogs.Check();
                Assert.True(File.Exists(backup));
                // The first message, the backup notice, names the database.
                Assert.Contains(database, dialogs.Messages[0]);

                window.Item("DELETE");
                dialogs.Check();
                Assert.False(AdminFixture.DatabaseExists(database));
                // After the drop, the window is connected to master again.
                Assert.Equal("master", window.ViewManager.DBConnected.DatabaseName);
                Assert.Equal(4, dialogs.Messages.Count); // backup done, two confirmations, dropped
            }
        }

        [Fact]
        public void ADatabaseIsCreatedFromABackupAndItsTablesInstalled()
        {
            // A head office database's backup, made as the main window makes one.
            string backup = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bck");
            // The new database will be restored from this backup of the fixture's database.
            MELDADEX.Central.Admin.UiControllers.DatabaseHelper.BackupDatabase(_fixture.ConnectionString, backup);
            string database = "AdminCreated_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string cs = AdminFixture.Server + "Initial Catalog=" + database + ";";
            using (var dialogs = new Dialogs())
            using (var window = new AdminWindow())
            {
                window.Connect(dialogs, "master");
                // The handler fills the wizard's name and backup path, then runs its create
                // handler as a click would.
                dialogs.On<frmCreateDBWizard>(f =>
                {
                    AdminFixture.Field<System.Windows.Forms.TextBox>(f, "txtDatabaseName").Text = database;
                    AdminFixture.Field<System.Windows.Forms.TextBox>(f, "txtBackupFile").Text = backup;
                    AdminFixture.Call(f, "btnCreate_Click", f, EventArgs.Empty);
                });
                window.Item("DB_CREATE");
                dialogs.Check();
                Assert.True(AdminFixture.DatabaseExists(database));
                // The store row shows the new database holds the restored data.
                Assert.Equal("Main street", AdminFixture.Scalar(cs, "SELECT Name FROM Store WHERE ID = 1"));

                // The silent install (082, which 038 starts) prepares the head office's own
                // configuration row and, last, its sync GUIDs.
                AdminFixture.Pump(() => Convert.ToInt32(AdminFixture.Scalar(cs, "SELECT CASE WHEN OBJECT_ID('dbo.GenerateSyncGuid') IS NULL THEN 0 ELSE 1 END")) == 1, 90);
                // Exactly one configuration row for StoreID 0 must exist once the install is done.
                Assert.Equal(1, Convert.ToInt32(AdminFixture.Scalar(cs, "SELECT COUNT(*) FROM Configuration WHERE StoreID = 0")));
                // Pooled connections opened before the install are discarded, so the next query
                // opens a new connection.
                System.Data.SqlClient.SqlConnection.ClearAllPools();
                Assert.StartsWith("000", AdminFixture.Scalar(cs, "SELECT dbo.GenerateSyncGuid()").ToString());
                // Neither the create nor the install showed any message.
                Assert.Empty(dialogs.Messages);
            }
        }
    }
}
