/*
 * Drives the store loyalty manager's own code paths. It starts the manager on a freshly created
 * database named by a config file, saves programs through the programs screen, imports exported
 * legacy point schedules through the configuration tab's import, and reads a customer's points on
 * the adjust-points screen. Started swaps the process-wide connection string and the registered
 * LoyaltyTransactionModel for a throwaway database and restores both afterwards, so any job run
 * inside it must finish before the store's state comes back. Import writes the two export files to
 * a temp folder, seeds legacy history and a known customer, scripts the file dialogs through
 * OpenFileDialog.Answer, and returns the one program the import added. Screens are built without
 * their constructors, so no window is created.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Microsoft.Win32;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Common.Helpers.Central;
using SelneRia.Loyalty.Common.Transactions;
using SelneRia.Loyalty.Manager.Controller;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Models.Enums;
using SelneRia.Loyalty.Common.PosModels;
using SelneRia.Loyalty.Manager.ViewModels;
using SelneRia.Loyalty.Manager.ViewModels.Configuration;
using Xunit;
using static Loyalty.Tests.LoyaltyStore;

namespace Loyalty.Tests
{
    /// <summary>
    /// The store loyalty manager (075) on the store database: the Hero Point 3.x import and a
    /// customer's points on the adjust-points screen. Its screens and dialogs are WPF windows, which
    /// Mono lacks (see README); the import asks for its files through WPF's file dialog, which the
    /// test answers (Wpf/OpenFileDialog.cs).
    /// </summary>
    [Collection("store")]
    public class StoreManagerTests
    {
        private readonly LoyaltyStore store;

        static StoreManagerTests()
        {
            // The assembly that holds the test's OpenFileDialog type.
            var dialogs = typeof(OpenFileDialog).Assembly;
            // Any request for PresentationFramework, whatever follows the first comma of its name,
            // is answered with that assembly, so the import's file dialog resolves to the test's
            // type; every other name returns null and resolves as usual.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) => e.Name.Split(',')[0] == "PresentationFramework" ? dialogs : null;
        }

        public StoreManagerTests(LoyaltyStore store)
        {
            this.store = store;
        }

        /// <summary>
        /// The store manager's start, as App.OnStartup runs it with "-c file.config" up to the WPF
        /// shell: the settings read from the file, the database it names, the controller's
        /// components and tables; then the job on that database. The store's model is put back
        /// afterwards.
        /// </summary>
        private void Started(Action<string> job)
        {
            // A fresh name on every call, so a run never meets a database left behind by another.
            var database = "LoyaltyStart" + Guid.NewGuid().ToString("N");
            Run("master", "CREATE DATABASE [" + database + "]");
            // Builds the store schema from the script copied beside the test binaries.
            Run(database, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RMHStore.sql")));
            // The tables the POS adds to its store database.
            RHSettings.InitCustomTable("Server=127.0.0.1;Database=" + database + ";User Id=sa;Password=x;");
            // The config file has the layout the manager reads at start: a StoreDBConnection
            // section naming the server, this database, the user and SQL authentication.
            var config = Path.Combine(Path.GetTempPath(), database + ".config");
            File.WriteAllText(config, $@"<?xml version=""1.0"" encoding=""utf-8"" ?>
<configuration><StoreDBConnection><item key=""server"" value=""127.0.0.1"" /><item key=""database"" value=""{database}"" /><item key=""user"" value=""sa"" /><item key=""password"" value="""" /><item key=""timeout"" value=""15"" /><item key=""useTrusted"" value=""False"" /></StoreDBConnection></configuration>");
            // The store's model and connection string are saved because the controller's start
            // replaces both; the finally block puts them back.
            var storeModel = store.Model;
            var storeSettings = RHSettingsBase.ConnectionString;
            // The store's model is taken out of the service provider before the controller
            // registers its own components.
            ModelHelper.ServiceProvider.UnRegisterService(typeof(LoyaltyTransactionModel));
            try
            {
                // Reading the config sets RHSettingsBase.ConnectionString, which the next line
                // hands to the model helper.
                LoyaltyRHSettings.LoadConfig(config);
                ModelHelper.SetConnectionString(RHSettingsBase.ConnectionString);
                foreach (var step in new[] { "RegisterComponents", "InitializeDataTables" })
                {
                    // Both steps are non-public, so they are called by reflection on the
                    // controller's singleton, in start order: components first, then tables.
                    typeof(ManagerController).GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ManagerController.Instance, null);
                }
                // The job gets the database name so it can query that database directly with Run.
                job(database);
            }
            finally
            {
                RHSettingsBase.ConnectionString = storeSettings;
                ModelHelper.SetConnectionString(store.ConnectionString);
                // Whatever the controller registered is removed before the saved model is
                // registered again, and that model's components are set up anew.
                ModelHelper.ServiceProvider.UnRegisterService(typeof(LoyaltyTransactionModel));
                ModelHelper.ServiceProvider.RegisterService(typeof(LoyaltyTransactionModel), storeModel);
                storeModel.RegisterComponents();
                // The central settings the controller read from this database stay cached in the helper; cleared for the other tests.
                typeof(CentralExtensionHelper).GetField("meldadexCentralModel", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(CentralExtensionHelper.Instance, null);
                File.Delete(config);
                // Pooled connections keep the database in use and DROP DATABASE fails while any
                // are open, so the pools are cleared first.
                SqlConnection.ClearAllPools();
                Run("master", "DROP DATABASE [" + database + "]");
            }
        }

        /// <summary>
        /// A cashier signs in as the login dialog checks them, with and without the loyalty privilege.
        /// </summary>
        [Fact]
        public void TheStoreManagerStartsOnTheDatabaseItsConfigNamesAndLetsInOnlyACashierWithTheLoyaltyPrivilege()
        {
            Started(database =>
            {
                // SCOPE_IDENTITY returns the new role's id; S1 is linked to it and S2 to -1, which
                // matches no role.
                var role = Run(database, "INSERT INTO [MELDADEX_ApplicationRole] ([Code], [Name], [PrivilegesType], [Privileges]) VALUES ('LOY', 'Loyalty', 0, '992') SELECT SCOPE_IDENTITY()");
                foreach (var cashier in new[] { "S1", "S2" })
                {
                    var id = Run(database, "INSERT INTO [Cashier] ([Number], [Name], [Password]) VALUES (@number, @number, @password) SELECT SCOPE_IDENTITY()",
                        new SqlParameter("@number", cashier), new SqlParameter("@password", Cryptographer.Encrypt("secret")));
                    Run(database, "INSERT INTO [MELDADEX_LoginRole] ([CashierID], [ManagerRoleID]) VALUES (@id, @role)", new SqlParameter("@id", id), new SqlParameter("@role", cashier == "S1" ? role : -1));
                }

                // The new database starts with no loyalty programs.
                Assert.Equal(0, Run(database, "SELECT COUNT(*) FROM [RHL_Loyalty]"));
                // Null means S1's password was accepted; only S1's role then lets it into the
                // loyalty program.
                Assert.Null(store.Model.ValidateLoginPassOrGetErrorMessage("S1", "secret"));
                Assert.True(store.Model.CheckAllowedToAccessTheLoyaltyProgramByUserID("S1"));
                Assert.False(store.Model.CheckAllowedToAccessTheLoyaltyProgramByUserID("S2"));
            });
        }

        /// <summary>
        /// A program, its collection schedule with a rule and its redemption schedule, as the add
        /// dialogs put them into the model, saved with the programs screen's Save and read back there.
        /// </summary>
        [Fact]
        public void AProgramWithACollectionRuleSavedOnTheProgramsScreenIsReadBack()
        {
            Started(database =>
            {
                var model = store.Model;
                var schedule = model.GetNewItemAndInsert<CollectionScheduleModel>();
                schedule.Name = "Weekdays";
                schedule.CollectionType = PointCollectionType.Percentual;
                var rule = model.GetNewItem<CollectionScheduleEntryModel>();
                rule.CollectionScheduleID = schedule.ID;
                rule.CollectionRule = PointCollectionRule.Point;
                rule.Value = "2";
                model.InsertModel(rule);
                var redemption = model.GetNewItemAndInsert<RedemptionScheduleModel>();
                redemption.Name = "Cash back";
                var program = model.GetNewItemAndInsert<LoyaltyModel>();
                program.Name = "Weekday points";
                // A program links to its schedules through entries whose Value is the schedule's
                // Guid as text.
                foreach (var entry in new[] { Tuple.Create(LoyaltyRule.CollectionSchedule, schedule.ID), Tuple.Create(LoyaltyRule.RedemptionSchedule, redemption.ID) })
                {
                    var programRule = model.GetNewItem<LoyaltyEntryModel>();
                    programRule.LoyaltyID = program.ID;
                    programRule.LoyaltyRule = entry.Item1;
                    programRule.Value = entry.Item2.ToString();
                    model.InsertModel(programRule);
                }
                // The screen, without its WPF view (its constructor only hands itself to the view).
                var screen = (LoyaltyViewModel)FormatterServices.GetUninitializedObject(typeof(LoyaltyViewModel));

                // Save commits the model's pending inserts, and reloading then reads them back
                // from the database.
                screen.SaveCommand.Execute(null);
                model.ReloadData();

                // The database was created for this test, so the program just saved is the only
                // one.
                var saved = screen.Loyalties.Single();
                Assert.Equal("Weekday points", saved.Name);
                var savedSchedule = model.GetItemByKey<CollectionScheduleModel>(Guid.Parse(saved.Children.Single(o => o.LoyaltyRule == LoyaltyRule.CollectionSchedule).Value));
                // The schedule keeps exactly its one Point rule, with value 2.
                Assert.Equal(new[] { Tuple.Create(PointCollectionRule.Point, "2") }, savedSchedule.Children.Select(o => Tuple.Create(o.CollectionRule, o.Value)));
                // Nothing is left uncommitted after the save.
                Assert.False(model.HasDataChanged);
            });
        }

        /// <summary>
        /// Hero Point 3.x's collection schedule (fixed points, exceptions, settings, customer
        /// accelerators), as its export writes one row per table element.
        /// </summary>
        private const string Collection = @"<?xml version=""1.0"" standalone=""yes""?>
<PointCollectionSchedule>
  <tblMiscSettings><Setting>UseFixedPointsFlag</Setting><Value>True</Value></tblMiscSettings>
  <tblMiscSettings><Setting>FixedPointsValue</Setting><Value>2</Value></tblMiscSettings>
  <tblMiscSettings><Setting>ExcludeVouchersFlag</Setting><Value>True</Value></tblMiscSettings>
  <tblMiscSettings><Setting>ExcludeLayawaysFlag</Setting><Value>False</Value></tblMiscSettings>
  <tblCustomerException><ID>1</ID><AccountNumber>HP-KNOWN</AccountNumber></tblCustomerException>
  <tblCustomerException><ID>2</ID><AccountNumber>HP-GHOST</AccountNumber></tblCustomerException>
  <tblCustomerAccelerators><AccountNumber>HP-GHOST</AccountNumber><Multiplier>2</Multiplier></tblCustomerAccelerators>
  <tblCustomerAccelerators><AccountNumber>hp-known</AccountNumber><Multiplier>3</Multiplier></tblCustomerAccelerators>
</PointCollectionSchedule>";

        /// <summary>
        /// The redemption export: 100 points give a discount of 5, and the largest discount allowed
        /// is 50 percent.
        /// </summary>
        private const string Redemption = @"<?xml version=""1.0"" standalone=""yes""?>
<PointDiscountRedemptionSchedule>
  <tblPointRedemptionSchedule><NumberOfPoints>100</NumberOfPoints><DollarDiscount>5</DollarDiscount></tblPointRedemptionSchedule>
  <tblMiscSettings><Setting>MaxDiscountAllowedPercent</Setting><Value>50</Value></tblMiscSettings>
</PointDiscountRedemptionSchedule>";

        /// <summary>
        /// Runs the import as the configuration tab does, the user picking the two exported files
        /// it asks for (cancelling the dialogs of the files named); the program it made, if any.
        /// </summary>
        private LoyaltyModel Import(params string[] cancelled)
        {
            // A fresh folder per call keeps the files of different imports apart; it is deleted
            // when the import returns.
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // These are the file names the import puts into its dialogs; the answer below compares
            // against them and resolves them inside this folder.
            File.WriteAllText(Path.Combine(folder, "HeroPointsCollectionSchedule.xml"), Collection);
            File.WriteAllText(Path.Combine(folder, "HeroPointsRedemptionSchedule.xml"), Redemption);
            // Created on the first call and reused by later ones, since all the tests share one
            // database.
            store.Scalar("IF OBJECT_ID('RH24_PointsHistory') IS NULL CREATE TABLE [RH24_PointsHistory] ([CustomerAccountNumber] nvarchar(20), [LastUpdate] datetime, [PointsChange] float, [StoreID] int, [TransactionNumber] int)");
            // Emptied and refilled on every call, so each import reads the same three HP-KNOWN
            // rows: 50 - 20 + 10 = 40 points.
            store.Scalar("DELETE FROM [RH24_PointsHistory] INSERT INTO [RH24_PointsHistory] VALUES ('HP-KNOWN', '2020-01-02', 50, 3, 11), ('HP-KNOWN', '2020-02-03', -20, 3, 12), ('HP-KNOWN', '2020-03-04', 10, 3, 13)");
            // HP-KNOWN is added to the store's customers only once across tests; HP-GHOST never
            // is, and that is the customer the import must leave out.
            if (store.Scalar("SELECT COUNT(*) FROM [Customer] WHERE [AccountNumber] = 'HP-KNOWN'").Equals(0))
            {
                store.Scalar("INSERT INTO [Customer] ([AccountNumber]) VALUES ('HP-KNOWN')");
            }
            // The customer row was inserted by SQL, so the model's customer items are cleared
            // before the import reads them.
            store.Model.CleanupData<CustomerModel>();
            // The programs already present are recorded, so the one the import adds can be told
            // apart afterwards.
            var before = store.Model.GetItems<LoyaltyModel>().Select(o => o.ID).ToList();
            // A dialog whose preset file name is in the cancelled list returns false and is
            // cancelled; any other has its name pointed into the folder and is confirmed.
            OpenFileDialog.Answer = dialog =>
            {
                if (cancelled.Contains(dialog.FileName))
                {
                    return false;
                }
                dialog.FileName = Path.Combine(folder, dialog.FileName);
                return true;
            };
            try
            {
                HeroPointMigration.Instance.Run();
            }
            finally
            {
                // Later dialogs are cancelled by default, so no other test picks up these files,
                // which are deleted next.
                OpenFileDialog.Answer = dialog => false;
                Directory.Delete(folder, true);
            }
            store.Model.ReloadData();
            // Null when no program was added; more than one new program throws.
            return store.Model.GetItems<LoyaltyModel>().SingleOrDefault(o => !before.Contains(o.ID));
        }

        [Fact]
        public void AHeroPointImportMakesAProgramOfItsSchedulesAndCarriesOverTheCustomersPoints()
        {
            var program = Import();

            Assert.Equal("Legacy Hero Points", program.Name);
            var collection = store.Model.GetItemByKey<CollectionScheduleModel>(Guid.Parse(program.Children.Single(o => o.LoyaltyRule == LoyaltyRule.Collection).Value));
            // The export's fixed-points flag is True, and the schedule is expected to have the
            // Action collection type.
            Assert.Equal(PointCollectionType.Action, collection.CollectionType);
            // The rules expected from the export's settings are the fixed value 2, ExcludeVouchers
            // from its True flag, none for the False layaway flag, and one accelerator. The
            // accelerator is compared only by kind because its value holds a generated group id.
            Assert.Equal(new[] { "None=2", "ExcludeVouchers=True", "Accelerator" }.OrderBy(o => o),
                collection.Children.Select(o => o.CollectionRule == PointCollectionRule.Accelerator ? "Accelerator" : o.CollectionRule + "=" + o.Value).OrderBy(o => o));
            var redemption = store.Model.GetItemByKey<RedemptionScheduleModel>(Guid.Parse(program.Children.Single(o => o.LoyaltyRule == LoyaltyRule.Redemption).Value));
            // The discount row comes first, then the 50 percent cap; the discount value is
            // expected as 5 and 100, each right-aligned in a ten-character field and joined by a
            // slash.
            Assert.Equal(new[] { "         5/       100", "50" }, redemption.Children.OrderBy(o => o.RedemptionRule == RedemptionRule.Discount ? 0 : 1).Select(o => o.Value));
            // 50 - 20 + 10 from the legacy history rows.
            Assert.Equal(40.0, store.Model.GetPointTotal(program.ID, "HP-KNOWN").PointsRunning);
            // Each of the three legacy rows becomes one history row in the new program.
            Assert.Equal(3, store.Scalar("SELECT COUNT(*) FROM [RHL_PointsHistory] WHERE [LoyaltyProgramID] = @id", new SqlParameter("@id", program.ID)));
        }

        [Fact]
        public void AHeroPointImportLeavesOutTheCustomersThatTheStoreDoesNotHave()
        {
            var program = Import();

            // The export's customer exceptions become an excluded customer group, and HP-GHOST,
            // which the store does not have, is left out of it.
            var exceptions = store.Model.GetItemByKey<CollectionScheduleModel>(Guid.Parse(program.Children.Single(o => o.LoyaltyRule == LoyaltyRule.Schedule).Value));
            var excludedGroup = store.Model.GetItemByKey<CustomerGroupModel>(Guid.Parse(exceptions.Children.Single(o => o.CollectionRule == PointCollectionRule.ExceptCustomerGroup).Value));
            Assert.Equal(new[] { "HP-KNOWN" }, excludedGroup.Children.Select(o => o.AccountNumber));
            // Every import into the shared database adds another accelerator with this name, so
            // the last one is taken.
            var accelerator = store.Model.GetItems<AcceleratorModel>().Last(o => o.Name == "Legacy Customer Accelerators");
            var rule = accelerator.Children.Single();
            // The rule's Value is "group id/multiplier". The export's hp-known is matched to
            // HP-KNOWN and keeps multiplier 3, while HP-GHOST's multiplier 2 is dropped along with
            // that customer.
            var group = store.Model.GetItemByKey<CustomerGroupModel>(Guid.Parse(rule.Value.Split('/')[0]));
            Assert.Equal("3", rule.Value.Split('/')[1]);
            Assert.Equal(new[] { "HP-KNOWN" }, group.Children.Select(o => o.AccountNumber));
        }

        [Fact]
        public void AHeroPointImportCancelledAtEitherFileLeavesNoProgram()
        {
            // Neither cancelled import may add history, so the count must be the same before and
            // after.
            var history = store.Scalar("SELECT COUNT(*) FROM [RHL_PointsHistory]");

            Assert.Null(Import("HeroPointsCollectionSchedule.xml"));
            Assert.Null(Import("HeroPointsRedemptionSchedule.xml"));
            Assert.Equal(history, store.Scalar("SELECT COUNT(*) FROM [RHL_PointsHistory]"));
        }

        [Fact]
        public void AHeroPointImportCarriesOverTheCouponsNotYetRedeemed()
        {
            // Only this test has a legacy coupon table; it is dropped in the finally block, so
            // other imports find none.
            store.Scalar("CREATE TABLE [RH24_Coupon] ([AccountNumber] nvarchar(20), [CouponNumber] nvarchar(20), [CouponValue] money, [IssuedAtStoreID] int, [IssuedOn] datetime, [ValidFrom] datetime, [ValidThrough] datetime, [LastUpdate] datetime, [IsRedeemed] bit)");
            try
            {
                // Two coupons for HP-KNOWN, one with IsRedeemed 0 and one with IsRedeemed 1.
                store.Scalar("INSERT INTO [RH24_Coupon] VALUES ('HP-KNOWN', 'HP-OPEN', 5, 3, '2020-01-02', '2020-01-02', '2030-01-02', '2020-01-02', 0), ('HP-KNOWN', 'HP-USED', 5, 3, '2020-01-02', '2020-01-02', '2030-01-02', '2020-02-03', 1)");

                Import();

                // Only the unredeemed coupon is carried over, and it stays unredeemed.
                Assert.Equal(new[] { "HP-OPEN=False" }, store.Model.GetItems<CouponModel>().Where(o => o.CouponNumber?.StartsWith("HP-") == true).Select(o => o.CouponNumber + "=" + (o.IsRedeemed == true)));
            }
            finally
            {
                // The imported coupons are deleted too, so the HP- filter above never finds
                // coupons left by an earlier run.
                store.Scalar("DELETE FROM [Coupon] WHERE [CouponNumber] LIKE 'HP-%' DROP TABLE [RH24_Coupon]");
            }
        }

        [Fact]
        public void ACustomersAddedPointsShowOnTheAdjustPointsScreen()
        {
            var program = store.AddProgram("Adjusted", PointCollectionType.Percentual, new[] { Rule(PointCollectionRule.Point, "1") });
            store.AddHistory(program.ID, "ADJ1", 50, 801);
            store.Scalar("INSERT INTO [Customer] ([AccountNumber]) VALUES ('ADJ1')");
            store.Model.CommitData();
            // Builds the total of 50 and the open batch that the added points go into.
            store.Model.RecalculatePointData();

            // What the screen's Add command books once the points dialog is confirmed with 20, and
            // its save.
            var batch = store.Model.GetOpenLoyaltyBatch(program.ID, "ADJ1");
            var added = store.Model.GetNewItem<PointsHistoryModel>();
            added.AccountNumber = "ADJ1";
            added.LoyaltyProgramID = program.ID;
            added.LoyaltyBatchID = batch.ID;
            added.TransactionNumber = -1;
            added.DateTime = DateTime.Now;
            added.PointsCollected = 20;
            store.Model.InsertModel(added);
            var total = store.Model.GetPointTotal(program.ID, "ADJ1");
            // The running total is set by hand to 50 + 20 = 70 and committed together with the
            // history row.
            total.PointsRunning = 70;
            store.Model.UpdateModel(total);
            store.Model.CommitData();

            // Clears the model's customer items, so ADJ1, inserted by SQL, is listed below.
            store.Model.CleanupData<CustomerModel>();
            // The screen, without its WPF view (its constructor only hands itself to the view).
            var screen = (AdjustCustomerPointViewModel)FormatterServices.GetUninitializedObject(typeof(AdjustCustomerPointViewModel));
            // Setting Customer fills SelectedLoyalty and CustomerPoints, the properties checked
            // below.
            screen.Customer = store.Model.GetItems<CustomerModel>().Single(o => o.AccountNumber == "ADJ1");

            Assert.Equal(program.ID, screen.SelectedLoyalty.ID);
            // Tag holds the customer's running total in that program.
            Assert.Equal(70.0, screen.SelectedLoyalty.Tag);
            // The original 50 and the added 20, compared in sorted order.
            Assert.Equal(new[] { 20.0, 50.0 }, screen.CustomerPoints.Select(o => o.PointsCollected).OrderBy(o => o));
        }
    }
}
