/*
 * Runs the offline module against real SQL Server databases. A collection fixture creates a fresh
 * store database and offline database under unique names. It also writes a copy of the shipped
 * config that points at them, and registers a Log as the service provider's ILogger that keeps
 * only errors. One test builds the offline database from the store and empties it again. The other
 * syncs offline sales and tables back to the store, with a mocked transaction registered only for
 * the duration of the call. Both clear the shared error list first and fail with its messages if
 * anything was logged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using SelneRia.POS.Core.Shared;
using Moq;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Services;
using Xunit;

// The tests share the service provider and the settings, which are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace POSViews.Tests
{
    /// <summary>
    /// The store and offline databases that a copy of the shipped RMHPOS.config names, made on the
    /// SQL Server stand-in from database/RMHStore.sql, with a few store rows; dropped at the end.
    /// </summary>
    public class StoreDatabases : IDisposable
    {
        /// <summary>
        /// A GUID suffix keeps each run's databases apart from any others on the same server.
        /// </summary>
        public readonly string Store = "RMHStore" + Guid.NewGuid().ToString("N");
        public readonly string OfflineStore = "RMHOffline" + Guid.NewGuid().ToString("N");
        public readonly Log Log = new Log();
        private readonly string configFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");

        public StoreDatabases()
        {
            string shipped = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RMHPOS.config"));
            // Only the two database names in the config change, and the replacements depend on the
            // exact text value="RMHStore" and value="RMHOffline".
            File.WriteAllText(configFile, shipped.Replace("value=\"RMHStore\"", "value=\"" + Store + "\"").Replace("value=\"RMHOffline\"", "value=\"" + OfflineStore + "\""));
            // Loading the copy sets the static settings, whose connection strings Run and the
            // module then use.
            RHSettingsBase.LoadConfig(configFile);
            string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RMHStore.sql"));
            foreach (var database in new[] { Store, OfflineStore })
            {
                Run("master", "CREATE DATABASE [" + database + "]");
                // Both databases get the same schema, so the offline one starts empty but has
                // every store table.
                Run(database, schema);
            }
            ServiceProvider.Instance.RegisterService(typeof(ILogger), Log);
        }

        public void Dispose()
        {
            ServiceProvider.Instance.UnRegisterService(typeof(ILogger));
            // Pooled connections would keep the databases in use, and SQL Server refuses to drop a
            // database that is in use.
            SqlConnection.ClearAllPools();
            Run("master", "DROP DATABASE [" + Store + "]");
            Run("master", "DROP DATABASE [" + OfflineStore + "]");
            File.Delete(configFile);
        }

        /// <summary>
        /// Runs a batch on the named database with the settings' server and credentials, and
        /// returns the first column of the first row, or null when there is none.
        /// </summary>
        public object Run(string database, string sql, params SqlParameter[] parameters)
        {
            var builder = new SqlConnectionStringBuilder(RHSettingsBase.ConnectionString) { InitialCatalog = database };
            using (var connection = new SqlConnection(builder.ConnectionString))
            {
                connection.Open();
                var command = new SqlCommand(sql, connection);
                command.Parameters.AddRange(parameters);
                return command.ExecuteScalar();
            }
        }
    }

    /// <summary>The POS's log (App.OnStartup registers one); 088 logs each table it fails on.</summary>
    public class Log : ILogger
    {
        /// <summary>
        /// Only Error and Fatal are kept, so a test that asserts an empty list ignores debug, info
        /// and warning output.
        /// </summary>
        public readonly List<string> Errors = new List<string>();
        public void Debug(string message) { }
        public void Info(string message) { }
        public void Warn(string message) { }
        public void Error(string message) { Errors.Add(message); }
        public void Error(Exception ex) { Errors.Add(ex.ToString()); }
        public void Fatal(string message) { Errors.Add(message); }
        public void Fatal(Exception ex) { Errors.Add(ex.ToString()); }
    }

    /// <summary>
    /// xUnit creates one StoreDatabases for all classes in this collection before the first test,
    /// and disposes it after the last test.
    /// </summary>
    [CollectionDefinition("Store databases")]
    public class StoreDatabasesCollection : ICollectionFixture<StoreDatabases> { }

    [Collection("Store databases")]
    public class OfflineTests
    {
        private readonly StoreDatabases databases;

        public OfflineTests(StoreDatabases databases)
        {
            this.databases = databases;
        }

        [Fact]
        public void TheOfflineDatabaseIsMadeFromTheStoreDatabaseAndEmptiedAgain()
        {
            // The fixture's log outlives each test, so earlier messages are cleared first.
            databases.Log.Errors.Clear();
            databases.Run(databases.Store, "INSERT INTO Item (ItemLookupCode, Description, Price) VALUES ('TEA', 'Green tea', 3.5), ('MUG', 'Mug', 6)");
            RHSettings.InitCustomTable(RHSettingsBase.ConnectionString);
            IOffline offline = new SelneRia.POS.Offline.Offline();
            var progress = new List<int>();
            offline.OfflineEvent_SyncProgressChanged += progress.Add;

            Assert.True(offline.MakeOfflineDatabase());
            Assert.True(databases.Log.Errors.Count == 0, string.Join(Environment.NewLine, databases.Log.Errors));
            // Two rows were copied, and the one priced 6 is the mug, which shows that data moved
            // and not only the schema.
            Assert.Equal(new object[] { 2, "Mug" }, new[] { databases.Run(databases.OfflineStore, "SELECT COUNT(*) FROM Item"), databases.Run(databases.OfflineStore, "SELECT Description FROM Item WHERE Price = 6") });

            Assert.True(offline.DeleteAllTablesOfOfflineDatabase());
            Assert.Equal(0, databases.Run(databases.OfflineStore, "SELECT COUNT(*) FROM Item"));
        }

        /// <summary>
        /// The engine's transaction (here a mock, handed in as the till does) posts each sale; the
        /// offline tables are merged into the store's by ID and LastUpdated.
        /// </summary>
        [Fact]
        public void AnOfflineSaleIsPostedBackAndNewerOfflineRowsAreMergedIntoTheStore()
        {
            MonoWpf.Resolve();
            databases.Log.Errors.Clear();
            databases.Run(databases.Store, "SET IDENTITY_INSERT Cashier ON; INSERT INTO Cashier (ID, Number, Name, LastUpdated) VALUES (501, '7', 'Ann', '2024-05-01 10:00')");
            // Store row 501 is five minutes older than its offline copy, and 502 exists only
            // offline. After the sync the store must hold the offline name for 501 and the new row
            // 502. IDENTITY_INSERT lets both rows keep their IDs.
            databases.Run(databases.OfflineStore, "SET IDENTITY_INSERT Cashier ON; INSERT INTO Cashier (ID, Number, Name, LastUpdated) VALUES (501, '7', 'Ann Lee', '2024-05-01 10:05'), (502, '8', 'Bob', '2024-05-01 09:00')");
            var sale = new Mock<IPurchaseHistory>();
            sale.SetupAllProperties();
            sale.Object.TransactionNumber = 5;
            var transaction = new Mock<ITransaction>();
            transaction.Setup(t => t.Batch_GetCurrentOpenBatch(RHSettingsBase.OfflineConnectionString)).Returns(Mock.Of<IBatch>(b => b.BatchNumber == 3));
            // Successive calls return 7, 8, then 9. The verifications below expect batches 7 and 8
            // to be closed and the sale to be posted in batch 8.
            transaction.SetupSequence(t => t.Batch_GetCurrentOpenBatchNumber()).Returns(7).Returns(8).Returns(9);
            transaction.Setup(t => t.PurchaseHistory_GetFullCollectionByBatchNumber(3, RHSettingsBase.OfflineConnectionString)).Returns(new ObservableCollection<IPurchaseHistory> { sale.Object });
            // The next number for batch 7 is 1200, which the posted sale must carry; its offline
            // number 5 is passed in as the string "5".
            transaction.Setup(t => t.GetNextTransactionNumber(7)).Returns(1200);
            ServiceProvider.Instance.RegisterService(typeof(ITransaction), transaction.Object);
            // The registration is removed even if the sync throws, because the service provider is
            // static and later tests share it.
            try
            {
                Assert.True(new SelneRia.POS.Offline.Offline().SyncDatabase());
            }
            finally
            {
                ServiceProvider.Instance.UnRegisterService(typeof(ITransaction));
            }

            string error;
            transaction.Verify(t => t.Offline_PostTransaction(8, It.Is<IPurchaseHistory>(p => p.TransactionNumber == 1200), "5", out error));
            transaction.Verify(t => t.Batch_CloseBlindClose(7));
            transaction.Verify(t => t.Batch_CloseBlindClose(8));
            Assert.True(databases.Log.Errors.Count == 0, string.Join(Environment.NewLine, databases.Log.Errors));
            Assert.Equal(new object[] { "Ann Lee", "Bob" }, new[] { databases.Run(databases.Store, "SELECT Name FROM Cashier WHERE ID = 501"), databases.Run(databases.Store, "SELECT Name FROM Cashier WHERE ID = 502") });
        }
}
}
