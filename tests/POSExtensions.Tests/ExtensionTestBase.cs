using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Moq;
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
        protected readonly Mock<ITransaction> Transaction = new Mock<ITransaction>();

        /// <summary>
        /// Mono has no WPF. The POS contracts and the extensions name a few of its types:
        /// ITransaction.LicenseStatusVisibility is a System.Windows.Visibility, without which no
        /// object of the contract can be made, and the extensions' logs end in a message box. Here
        /// PresentationCore and PresentationFramework resolve to assemblies holding these types
        /// alone; the message box answers OK at once, as the cashier would.
        /// </summary>
        static ExtensionTestBase()
        {
            var wpf = new Dictionary<string, Assembly>();
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string name = e.Name.Split(',')[0];
                if (name != "PresentationCore" && name != "PresentationFramework")
                    return null;
                if (!wpf.TryGetValue(name, out var assembly))
                {
                    var builder = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(e.Name), AssemblyBuilderAccess.Run);
                    var module = builder.DefineDynamicModule(name);
                    if (name == "PresentationCore")
                    {
                        module.DefineEnum("System.Windows.Visibility", TypeAttributes.Public, typeof(byte)).CreateType();
                    }
                    else
                    {
                        var types = new[] { "MessageBoxButton", "MessageBoxImage", "MessageBoxResult" }
                            .Select(type => module.DefineEnum("System.Windows." + type, TypeAttributes.Public, typeof(int)).CreateType()).ToArray();
                        var messageBox = module.DefineType("System.Windows.MessageBox", TypeAttributes.Public | TypeAttributes.Sealed);
                        var il = messageBox.DefineMethod("Show", MethodAttributes.Public | MethodAttributes.Static, types[2], new[] { typeof(string), typeof(string), types[0], types[1] }).GetILGenerator();
                        il.Emit(OpCodes.Ldc_I4_1);
                        il.Emit(OpCodes.Ret);
                        messageBox.CreateType();
                    }
                    wpf[name] = assembly = builder;
                }
                return assembly;
            };
        }

        protected ICustomExtension Load(string folder)
        {
            ServiceProvider.Instance.UnRegisterService(typeof(ITransaction));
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
