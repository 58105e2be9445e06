using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Services;
using Xunit;

namespace POSViews.Tests
{
    /// <summary>
    /// The store and offline databases that a copy of the shipped RMHPOS.config names, made on the
    /// SQL Server stand-in from database/RMHStore.sql, with a few store rows; dropped at the end.
    /// </summary>
    public class StoreDatabases : IDisposable
    {
        public readonly string Store = "RMHStore" + Guid.NewGuid().ToString("N");
        public readonly string OfflineStore = "RMHOffline" + Guid.NewGuid().ToString("N");
        public readonly Log Log = new Log();
        private readonly string configFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");

        public StoreDatabases()
        {
            string shipped = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RMHPOS.config"));
            File.WriteAllText(configFile, shipped.Replace("value=\"RMHStore\"", "value=\"" + Store + "\"").Replace("value=\"RMHOffline\"", "value=\"" + OfflineStore + "\""));
            RHSettingsBase.LoadConfig(configFile);
            string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RMHStore.sql"));
            foreach (var database in new[] { Store, OfflineStore })
            {
                Run("master", "CREATE DATABASE [" + database + "]");
                Run(database, schema);
            }
            ServiceProvider.Instance.RegisterService(typeof(ILogger), Log);
        }

        public void Dispose()
        {
            ServiceProvider.Instance.UnRegisterService(typeof(ILogger));
            SqlConnection.ClearAllPools();
            Run("master", "DROP DATABASE [" + Store + "]");
            Run("master", "DROP DATABASE [" + OfflineStore + "]");
            File.Delete(configFile);
        }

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
        public readonly List<string> Errors = new List<string>();
        public void Debug(string message) { }
        public void Info(string message) { }
        public void Warn(string message) { }
        public void Error(string message) { Errors.Add(message); }
        public void Error(Exception ex) { Errors.Add(ex.ToString()); }
        public void Fatal(string message) { Errors.Add(message); }
        public void Fatal(Exception ex) { Errors.Add(ex.ToString()); }
    }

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
            databases.Run(databases.Store, "INSERT INTO Item (ItemLookupCode, Description, Price) VALUES ('TEA', 'Green tea', 3.5), ('MUG', 'Mug', 6)");
            RHSettings.InitCustomTable(RHSettingsBase.ConnectionString);
            IOffline offline = new SelneRia.POS.Offline.Offline();
            var progress = new List<int>();
            offline.OfflineEvent_SyncProgressChanged += progress.Add;

            Assert.True(offline.MakeOfflineDatabase());
            Assert.True(databases.Log.Errors.Count == 0, string.Join(Environment.NewLine, databases.Log.Errors));
            Assert.Equal(new object[] { 2, "Mug" }, new[] { databases.Run(databases.OfflineStore, "SELECT COUNT(*) FROM Item"), databases.Run(databases.OfflineStore, "SELECT Description FROM Item WHERE Price = 6") });

            Assert.True(offline.DeleteAllTablesOfOfflineDatabase());
            Assert.Equal(0, databases.Run(databases.OfflineStore, "SELECT COUNT(*) FROM Item"));
        }
    }
}
