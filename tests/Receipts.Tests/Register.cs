using System;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using Moq;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Contracts.Factories;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Device.NewReceiptPrinter;
using SelneRia.POS.Models.Transaction;
using Xunit;

namespace Receipts.Tests
{
    /// <summary>
    /// Register 1 of a store database made on the SQL Server stand-in from database/RMHStore.sql
    /// (with the receipt templates it ships), named in a copy of the till's RMHPOS.config. Its
    /// receipt printer 1 is the OPOS printer of the POS for .NET stand-in, printing every receipt,
    /// with the shipped templates. The configuration is read by the engine's own factory; the
    /// engine's transaction, which needs WPF, is a mock that answers with it and with what the
    /// engine's factories read. The receipt print service is created once, as the extension loader
    /// creates it (under Mono the loader's catalog stops at 005's WPF page classes), and keeps its
    /// printers and session for the process, as in the till.
    /// </summary>
    public class Register : IDisposable
    {
        public readonly string Database = "RMHStore" + Guid.NewGuid().ToString("N");
        public readonly Mock<ITransaction> Transaction = new Mock<ITransaction> { DefaultValue = DefaultValue.Mock };
        public IConfiguration Configuration { get; private set; }
        public IReceiptPrintService Printer { get; private set; }
        private readonly string configFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");

        public Register()
        {
            Wpf.Resolve();
            Open();
        }

        /// <summary>
        /// Apart from the constructor, so that it is compiled once the WPF types resolve.
        /// </summary>
        private void Open()
        {
            string shipped = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RMHPOS.config"));
            File.WriteAllText(configFile, shipped.Replace("value=\"RMHStore\"", "value=\"" + Database + "\""));
            RHSettingsBase.LoadConfig(configFile);
            Run("master", "CREATE DATABASE [" + Database + "]");
            Run(Database, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RMHStore.sql")));
            ServiceProvider.Instance.RegisterService(typeof(ILogger), Mock.Of<ILogger>());
            RHSettings.InitCustomTable(RHSettingsBase.ConnectionString);
            Run(Database, "INSERT INTO Configuration (StoreName, StoreCity, StoreState, StoreZip) VALUES ('Corner Shop', 'Springfield', 'IL', '62701');" +
                "INSERT INTO Register (Number, Description, Receipt1ID, Printer1Name, Printer1Type, Printer1Options) VALUES (1, 'Till 1', 1, 'PosPrinter', 0, 1);" +
                "INSERT INTO Cashier (Number, Name) VALUES ('1', 'Ada');" +
                "INSERT INTO Department (Name) VALUES ('Kitchen');" +
                "INSERT INTO Tender (Description) VALUES ('Cash')");
            Configuration = Factory<IConfigurationFactory>("ConfigurationFactory").Configuration_Get();

            Transaction.Setup(t => t.Configuration).Returns(Configuration);
            Transaction.SetupProperty(t => t.Transaction_TransactionType, TransactionType.Sales);
            Transaction.Setup(t => t.CanPrintReceipt).Returns(true);
            // What the engine's transaction answers through its factories.
            Transaction.Setup(t => t.Batch_GetByBatchNumber(It.IsAny<int>())).Returns((int number) => Factory<IBatchFactory>("BatchFactory").GetByBatchNumber(number));
            Transaction.Setup(t => t.PurchaseHistory_GetFullByTransactionNumber(It.IsAny<int>())).Returns((int number) => Factory<IPurchaseHistoryFactory>("PurchaseHistoryFactory").GetFullByTransactionNumber(number));
            Transaction.Setup(t => t.Item_GetByIDFromCacheVault(It.IsAny<int>())).Returns((int id) => Factory<IItemFactory>("ItemFactory").GetFullByID(id, true));
            Transaction.Setup(t => t.PurchaseHistoryEntry_GetCollectionByTransactionNumber(It.IsAny<int>())).Returns((int number) => new ObservableCollection<IPurchaseHistoryEntry>(Factory<IPurchaseHistoryEntryFactory>("PurchaseHistoryEntryFactory").GetCollectionByTransactionNumber(number)));
            Transaction.Setup(t => t.TaxEntry_GetCollectionByTransactionNumber(It.IsAny<int>())).Returns((int number) => new ObservableCollection<ITaxEntry>(Factory<ITaxEntryFactory>("TaxEntryFactory").GetCollectionByTransactionNumber(number)));
            Transaction.Setup(t => t.TenderEntry_GetCollectionByTransactionNumber(It.IsAny<int>())).Returns((int number) => new ObservableCollection<ITenderEntry>(Factory<ITenderEntryFactory>("TenderEntryFactory").GetCollectionByTransactionNumber(number)));
            Transaction.Setup(t => t.Cashier_GetByID(It.IsAny<int>())).Returns((int id) => Factory<ICashierFactory>("CashierFactory").GetByID(id));
            Transaction.Setup(t => t.Tender_GetByID(It.IsAny<int>())).Returns((int id) => Factory<ITenderFactory>("TenderFactory").GetByID(id));
            Transaction.Setup(t => t.OrderHistory_GetByID(It.IsAny<int>())).Returns((IOrderHistory)null);
            Attach();
            // The store shares the OPOS printer with other applications: the printers are opened
            // for each print, not when the service starts.
            Configuration.ConfigurationOptions.POS_ShareTheOPOSPrinterWithOtherApplications = true;
            Printer = new ReceiptPrintService();
        }

        /// <summary>
        /// The register's transaction and configuration in the till's service provider (the device
        /// tests put their own there).
        /// </summary>
        public void Attach()
        {
            ServiceProvider.Instance.RegisterService(typeof(ITransaction), Transaction.Object);
            ServiceProvider.Instance.RegisterService(typeof(IConfiguration), Configuration);
        }

        public void Dispose()
        {
            foreach (var type in new[] { typeof(ITransaction), typeof(IConfiguration), typeof(ILogger) })
                ServiceProvider.Instance.UnRegisterService(type);
            SqlConnection.ClearAllPools();
            Run("master", "DROP DATABASE [" + Database + "]");
            File.Delete(configFile);
        }

        /// <summary>
        /// The engine's factory of that name, as the engine reaches it, through its Instance.
        /// </summary>
        public static T Factory<T>(string name)
        {
            var type = typeof(TransactionModel).Assembly.GetType("SelneRia.POS.Models.Transaction.Factories." + name, true);
            return (T)type.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static).GetValue(null);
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

    [CollectionDefinition("Register")]
    public class RegisterCollection : ICollectionFixture<Register>
    {
    }
}
