using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Helpers;
using Xunit;

namespace POSExtensions.Tests
{
    /// <summary>
    /// One store database for the tests, made on the SQL Server stand-in from database/RMHStore.sql
    /// and named in a copy of the till's RMHPOS.config; dropped at the end.
    /// </summary>
    public class StoreDatabase : IDisposable
    {
        public readonly string Name = "RMHStore" + Guid.NewGuid().ToString("N");
        private readonly string configFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");

        public StoreDatabase()
        {
            string shipped = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RMHPOS.config"));
            File.WriteAllText(configFile, shipped.Replace("value=\"RMHStore\"", "value=\"" + Name + "\""));
            RHSettingsBase.LoadConfig(configFile);
            Run("master", "CREATE DATABASE [" + Name + "]");
            Run(Name, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RMHStore.sql")));
        }

        public void Dispose()
        {
            SqlConnection.ClearAllPools();
            Run("master", "DROP DATABASE [" + Name + "]");
            File.Delete(configFile);
        }

        public object Run(string catalog, string sql)
        {
            var builder = new SqlConnectionStringBuilder(RHSettingsBase.ConnectionString) { InitialCatalog = catalog };
            using (var connection = new SqlConnection(builder.ConnectionString))
            {
                connection.Open();
                return new SqlCommand(sql, connection).ExecuteScalar();
            }
        }
    }

    [CollectionDefinition("Store")]
    public class StoreCollection : ICollectionFixture<StoreDatabase>
    {
    }

    /// <summary>
    /// The till's part: the engine's transaction (a mock that raises the events of the contract)
    /// is registered, then the extension loader creates the extension from its folder under
    /// Extensions, and the extension subscribes to the transaction's events.
    /// </summary>
    [Collection("Store")]
    public abstract class ExtensionTestBase : IDisposable
    {
        protected readonly Fake<ITransaction> Transaction = new Fake<ITransaction>();

        protected ICustomExtension Load(string folder)
        {
            ServiceProvider.Instance.RegisterService(typeof(ITransaction), Transaction.Object);
            var loaded = ExtensionLoader.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Extensions", folder), null, ServiceProvider.Instance);
            return loaded.OfType<ICustomExtension>().Single();
        }

        public virtual void Dispose()
        {
            foreach (var type in new[] { typeof(ITransaction), typeof(ICustomExtension), typeof(IAuditLog), typeof(IAccountTranBase) })
                ServiceProvider.Instance.UnRegisterService(type);
        }
    }
}
