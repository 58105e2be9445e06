using System;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Models.Transaction;

namespace POS.Tests
{
    /// <summary>
    /// One store database for the engine tests, made on the SQL Server stand-in from
    /// database/RMHStore.sql with the POS's own tables (RHSettings.InitCustomTable), named in a copy
    /// of the shipped RMHPOS.config, and dropped after. The engine's factories are reached as the
    /// engine reaches them, through their Instance.
    /// </summary>
    public class EngineDatabase : IDisposable
    {
        private readonly string database = "RMHStore" + Guid.NewGuid().ToString("N");
        private readonly string configFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");

        public EngineDatabase()
        {
            string shipped = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RMHPOS.config"));
            File.WriteAllText(configFile, shipped.Replace("value=\"RMHStore\"", "value=\"" + database + "\""));
            RHSettingsBase.LoadConfig(configFile);
            Run("master", "CREATE DATABASE [" + database + "]");
            Run(database, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RMHStore.sql")));
            ServiceProvider.Instance.RegisterService(typeof(ILogger), new Log());
            RHSettings.InitCustomTable(RHSettingsBase.ConnectionString);
        }

        public void Dispose()
        {
            ServiceProvider.Instance.UnRegisterService(typeof(ILogger));
            SqlConnection.ClearAllPools();
            Run("master", "DROP DATABASE [" + database + "]");
            File.Delete(configFile);
        }

        /// <summary>
        /// The engine's factory of that name (SelneRia.POS.Models.Transaction.Factories).
        /// </summary>
        public static T Factory<T>(string name)
        {
            var type = typeof(TransactionModel).Assembly.GetType("SelneRia.POS.Models.Transaction.Factories." + name, true);
            return (T)type.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static).GetValue(null);
        }

        /// <summary>
        /// Registers the factory with the engine's cache and loads the cache, as the
        /// transaction's CacheData does at start.
        /// </summary>
        public static void Cache<TModel>(string name) where TModel : SelneRia.POS.Core.Shared.BaseClasses.ICacheableModel
        {
            SelneRia.POS.Core.Shared.Utilities.DataCachedManager.RegisterFactory<TModel>(Factory<SelneRia.POS.Core.Shared.BaseClasses.ICacheableFactory>(name));
            SelneRia.POS.Core.Shared.Utilities.DataCachedManager.InitializeCacheData();
        }

        public object Scalar(string sql, params SqlParameter[] parameters)
        {
            return Run(database, sql, parameters);
        }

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
        /// logger).
        /// </summary>
        private class Log : ILogger
        {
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
