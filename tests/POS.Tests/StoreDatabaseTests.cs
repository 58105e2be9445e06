/*
 * Gives each test a fresh store database. The constructor puts a new catalog name into a copy of
 * the config and loads it, so RHSettingsBase.ConnectionString points at that database. It then
 * creates the database through master, runs the schema script and registers a do-nothing logger;
 * Dispose undoes these steps in reverse. The tests check that InitCustomTable adds the POS's own
 * tables, and that a factory reads back a model it saved.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Services;
using Xunit;

namespace POS.Tests
{
    /// <summary>
    /// Each test runs on its own store database, made on the SQL Server stand-in from
    /// database/RMHStore.sql and named in a copy of the shipped RMHPOS.config, and drops it after.
    /// </summary>
    [Collection("POS static state")]
    public class StoreDatabaseTests : IDisposable
    {
        /// <summary>
        /// Format "N" leaves out the hyphens, so the name needs no escaping inside the brackets;
        /// xUnit makes a new instance for each test, so each test gets its own name.
        /// </summary>
        private readonly string database = "RMHStore" + Guid.NewGuid().ToString("N");
        private readonly string configFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");

        public StoreDatabaseTests()
        {
            string shipped = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RMHPOS.config"));
            // Only the exact text value="RMHStore" is replaced; if the config spells it another
            // way, the catalog name stays unchanged.
            File.WriteAllText(configFile, shipped.Replace("value=\"RMHStore\"", "value=\"" + database + "\""));
            // Has to come before Run, which builds its connection strings from
            // RHSettingsBase.ConnectionString.
            RHSettingsBase.LoadConfig(configFile);
            // Made through master because the new catalog does not exist yet.
            Run("master", "CREATE DATABASE [" + database + "]");
            Run(database, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RMHStore.sql")));
            ServiceProvider.Instance.RegisterService(typeof(ILogger), new Log());
        }

        public void Dispose()
        {
            // Pooled connections from the test would keep the database in use, and DROP DATABASE
            // would fail.
            ServiceProvider.Instance.UnRegisterService(typeof(ILogger));
            SqlConnection.ClearAllPools();
            Run("master", "DROP DATABASE [" + database + "]");
            File.Delete(configFile);
        }

        [Fact]
        public void InitCustomTableCreatesThePosTablesInTheStoreDatabase()
        {
            RHSettings.InitCustomTable(RHSettingsBase.ConnectionString);

            var connection = new SqlConnection(RHSettingsBase.ConnectionString);
            var tables = new[] { "CashierExt", "JournalExt", "POA_Charge", "Layout", "Panel", "RegisterExt", "ConfigurationExt",
                "MELDADEX_POSProfile", "CustomerAlias", "Coupon", "CustomerExt", "ItemExt", "TransactionEntryExt", "CustomerPolicy", "SalesRepExt" };
            // A null result counts as missing too, since only true passes; the list of missing
            // tables must be empty.
            Assert.Empty(tables.Where(table => DbHelper.CheckIfTableExist(connection, table) != true));
            // A column that InitCustomTable is expected to add to the existing Command table.
            Assert.True(DbHelper.CheckIfColumnInTableExist(connection, "Command", "TaskpadButtons"));
        }

        [Fact]
        public void AModelSavedThroughItsFactoryIsReadBackByID()
        {
            var factory = EngineDatabase.Factory<ICustomCaptionFactory>("CustomCaptionFactory");
            var caption = factory.Create();
            caption.HQID = 7;
            caption.Style = CustomCaptionStyle.CustomerText2;
            caption.Caption = "Loyalty card";

            // Save fills caption.ID, which the read below uses.
            Assert.True(factory.Save(caption));

            var read = factory.GetByID(caption.ID);
            Assert.Equal(new object[] { 7, CustomCaptionStyle.CustomerText2, "Loyalty card" }, new object[] { read.HQID, read.Style, read.Caption });
        }

        /// <summary>
        /// Connects with the loaded server and credentials but the given catalog, runs the SQL as
        /// one command and returns the first column of the first row.
        /// </summary>
        private object Run(string catalog, string sql, params SqlParameter[] parameters)
        {
            var builder = new SqlConnectionStringBuilder(RHSettingsBase.ConnectionString) { InitialCatalog = catalog };
            using (var connection = new SqlConnection(builder.ConnectionString))
            {
                connection.Open();
                var command = new SqlCommand(sql, connection);
                command.Parameters.AddRange(parameters);
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// The POS logs what its table set-up catches and goes on (App.OnStartup registers a
        /// logger); without one the first failing statement would stop InitCustomTable.
        /// </summary>
        private class Log : ILogger
        {
            /// <summary>
            /// Every message is dropped; the logger only has to be registered.
            /// </summary>
            public void Debug(string message) { }
            public void Info(string message) { }
            public void Warn(string message) { }
            public void Error(string message) { }
            public void Error(Exception ex) { }
            public void Fatal(string message) { }
            public void Fatal(Exception ex) { }
        }
    }
}
