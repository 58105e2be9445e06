using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Moq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text.RegularExpressions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Models.Enums;
using SelneRia.Loyalty.Common.Transactions;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Service.Logging;
using Xunit;

namespace Loyalty.Tests
{
    /// <summary>
    /// A store database of its own on the SQL Server stand-in, made from database/RMHStore.sql and
    /// the POS's table set-up, with the loyalty model registered and the loyalty tables created as
    /// the POS extension (006) does at load.
    /// </summary>
    public class LoyaltyStore : IDisposable
    {
        public readonly string Database = "Loyalty" + Guid.NewGuid().ToString("N");

        private readonly List<string> databases = new List<string>();

        /// <summary>
        /// Mono has no WPF, and the POS engine's contract (ITransaction) names one of its types,
        /// System.Windows.Visibility (LicenseStatusVisibility), without which no object of the
        /// contract can be made; the extension (006) is an info panel content, whose contract
        /// names UIElement. Here PresentationCore resolves to an assembly holding these types
        /// alone (the few PresentationFramework types the engine's sale methods name are in Wpf/).
        /// </summary>
        static LoyaltyStore()
        {
            Assembly presentationCore = null;
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                if (e.Name.Split(',')[0] != "PresentationCore")
                    return null;
                if (presentationCore == null)
                {
                    var builder = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(e.Name), AssemblyBuilderAccess.Run);
                    var module = builder.DefineDynamicModule("PresentationCore");
                    module.DefineEnum("System.Windows.Visibility", TypeAttributes.Public, typeof(byte)).CreateType();
                    module.DefineType("System.Windows.UIElement", TypeAttributes.Public).CreateType();
                    presentationCore = builder;
                }
                return presentationCore;
            };
        }

        public LoyaltyStore()
        {
            Run("master", "CREATE DATABASE [" + Database + "]");
            databases.Add(Database);
            Run(Database, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RMHStore.sql")));
            if (!ModelHelper.ServiceProvider.IsRegistered(typeof(ILogger)))
            {
                ModelHelper.ServiceProvider.RegisterService(typeof(ILogger), new Mock<ILogger>().Object);
            }
            RHSettings.InitCustomTable(ConnectionString);
            Run(Database, "INSERT INTO [Configuration] ([StoreID]) VALUES (3)");
            ModelHelper.SetConnectionString(ConnectionString);

            // The till's sale (its customer), as the POS engine hands it to its extensions.
            Transaction.SetupGet(o => o.Customer).Returns(() => Customer);
            Register(typeof(ITransaction), Transaction.Object);
            Register(typeof(IConfiguration), Mock.Of<IConfiguration>(o => o.StoreID == 3));

            // As the POS extension (006) does when it is loaded.
            var loyaltyTransaction = new LoyaltyTransactionModel();
            Register(typeof(LoyaltyTransactionModel), loyaltyTransaction);
            loyaltyTransaction.RegisterComponents();
            loyaltyTransaction.CreateDataTables();
        }

        public string ConnectionString => "Server=127.0.0.1;Database=" + Database + ";User Id=sa;Password=x;";

        /// <summary>
        /// A central database of its own, made from database/MELDADEXCentral.sql with the loyalty
        /// tables; its connection string.
        /// </summary>
        public string CreateCentralDatabase()
        {
            var central = "LoyaltyCentral" + Guid.NewGuid().ToString("N");
            Run("master", "CREATE DATABASE [" + central + "]");
            databases.Add(central);
            // Its batches, split at the GO lines, as a SQL client sends them.
            foreach (var batch in Regex.Split(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MELDADEXCentral.sql")), @"^\s*GO\s*$", RegexOptions.Multiline))
            {
                Run(central, batch);
            }
            return "Server=127.0.0.1;Database=" + central + ";User Id=sa;Password=x;";
        }

        /// <summary>
        /// The customer of the sale on the till.
        /// </summary>
        public ICustomer Customer { get; set; }

        /// <summary>
        /// The till's sale: the POS engine's transaction, which its extensions subscribe to.
        /// </summary>
        public readonly Mock<ITransaction> Transaction = new Mock<ITransaction>();

        public LoyaltyTransactionModel Model => (LoyaltyTransactionModel)ModelHelper.ServiceProvider.GetService(typeof(LoyaltyTransactionModel));

        public void Dispose()
        {
            SqlConnection.ClearAllPools();
            databases.ForEach(o => Run("master", "DROP DATABASE [" + o + "]"));
        }

        /// <summary>
        /// A program saved through the loyalty model as the loyalty manager saves one: its
        /// collection schedule with the given rules (rule, value), and a cash redemption schedule
        /// whose rewards are "reward value/points".
        /// </summary>
        public LoyaltyModel AddProgram(string name, PointCollectionType type, IEnumerable<Tuple<PointCollectionRule, string>> collectionRules, params string[] cashRewards)
        {
            var schedule = Model.GetNewItemAndInsert<CollectionScheduleModel>();
            schedule.Name = name;
            schedule.CollectionType = type;
            foreach (var rule in collectionRules)
            {
                var entry = Model.GetNewItem<CollectionScheduleEntryModel>();
                entry.CollectionScheduleID = schedule.ID;
                entry.CollectionRule = rule.Item1;
                entry.Value = rule.Item2;
                Model.InsertModel(entry);
            }
            var redemption = Model.GetNewItemAndInsert<RedemptionScheduleModel>();
            redemption.Name = name;
            redemption.RedemptionType = RedemptionType.CashDiscount;
            foreach (var reward in cashRewards)
            {
                var entry = Model.GetNewItem<RedemptionScheduleEntryModel>();
                entry.RedemptionScheduleID = redemption.ID;
                entry.RedemptionRule = RedemptionRule.CashRewardToPithRatio;
                entry.Value = reward;
                Model.InsertModel(entry);
            }
            var program = Model.GetNewItemAndInsert<LoyaltyModel>();
            program.Name = name;
            foreach (var rule in new[] { Tuple.Create(LoyaltyRule.CollectionScheduleId, schedule.ID), Tuple.Create(LoyaltyRule.RedeemScheduleId, redemption.ID) })
            {
                var entry = Model.GetNewItem<LoyaltyEntryModel>();
                entry.LoyaltyID = program.ID;
                entry.LoyaltyRule = rule.Item1;
                entry.Value = rule.Item2.ToString();
                Model.InsertModel(entry);
            }
            Model.CommitData();
            return program;
        }

        /// <summary>
        /// Points collected by a customer in a program at a sale, as the engine books them.
        /// </summary>
        public PointsHistoryModel AddHistory(Guid programId, string accountNumber, double points, int transactionNumber)
        {
            var history = Model.GetNewItemAndInsert<PointsHistoryModel>();
            history.LoyaltyProgramID = programId;
            history.AccountNumber = accountNumber;
            history.PointsCollected = points;
            history.TransactionNumber = transactionNumber;
            history.DateTime = DateTime.Now;
            history.StoreNumber = 3;
            return history;
        }

        /// <summary>
        /// An accelerator of a type with the given rules (rule, value).
        /// </summary>
        public AcceleratorModel AddAccelerator(AcceleratorType type, params Tuple<AcceleratorRule, string>[] rules)
        {
            var accelerator = Model.GetNewItemAndInsert<AcceleratorModel>();
            accelerator.Name = "Accelerator";
            accelerator.AcceleratorType = type;
            foreach (var rule in rules)
            {
                var entry = Model.GetNewItem<AcceleratorEntryModel>();
                entry.AcceleratorID = accelerator.ID;
                entry.AcceleratorRule = rule.Item1;
                entry.Value = rule.Item2;
                Model.InsertModel(entry);
            }
            return accelerator;
        }

        public static Tuple<PointCollectionRule, string> Rule(PointCollectionRule rule, string value)
        {
            return Tuple.Create(rule, value);
        }

        public int AddItem(string lookupCode, decimal price)
        {
            return Convert.ToInt32(Run(Database, "INSERT INTO [Item] ([ItemLookupCode], [Description], [Price]) VALUES (@code, @code, @price) SELECT SCOPE_IDENTITY()",
                new SqlParameter("@code", lookupCode), new SqlParameter("@price", price)));
        }

        public object Scalar(string sql, params SqlParameter[] parameters)
        {
            return Run(Database, sql, parameters);
        }

        private static void Register(Type type, object service)
        {
            ModelHelper.ServiceProvider.UnRegisterService(type);
            ModelHelper.ServiceProvider.RegisterService(type, service);
        }

        public static object Run(string catalog, string sql, params SqlParameter[] parameters)
        {
            using (var connection = new SqlConnection("Server=127.0.0.1;Database=" + catalog + ";User Id=sa;Password=x;"))
            {
                connection.Open();
                var command = new SqlCommand(sql, connection);
                command.Parameters.AddRange(parameters);
                return command.ExecuteScalar();
            }
        }
    }

    [CollectionDefinition("store")]
    public class StoreCollection : ICollectionFixture<LoyaltyStore>
    {
    }
}
