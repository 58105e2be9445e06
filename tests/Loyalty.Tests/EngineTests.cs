/*
 * The tests set up loyalty programs, batches, point histories and items through the LoyaltyStore
 * fixture's model, commit them, and then call the BusinessLogic singleton the way the till would.
 * The customer and the transaction are Moq mocks held on the fixture. Results are read back from
 * the store tables with Scalar, or taken from the engine's return values. The fixture and its
 * Transaction mock are shared across the "store" collection, so a setup made by one test stays in
 * place for later tests unless it is overwritten.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using Moq;
using SelneRia.Loyalty.BusinessLogic;
using SelneRia.Loyalty.BusinessLogic.Factory;
using SelneRia.Loyalty.Extension;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Models.Enums;
using SelneRia.Loyalty.Common.Models.Helper;
using SelneRia.Loyalty.Resources;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using Xunit;
using static Loyalty.Tests.LoyaltyStore;

namespace Loyalty.Tests
{
    /// <summary>
    /// The loyalty engine (061) on the programs of the store database: a posted sale through the
    /// till's extension (006), and the engine's rules on their own. The sale is the POS engine's
    /// transaction, a mock (the engine needs WPF).
    /// </summary>
    [Collection("store")]
    public class EngineTests
    {
        private readonly LoyaltyStore store;

        public EngineTests(LoyaltyStore store)
        {
            this.store = store;
        }

        [Fact]
        public void TheCustomersPointsShowInTheInfoPanelWithTheNextRewardAndWhetherOneIsCovered()
        {
            // Each redemption is written as two numbers, and the second is its points cost: the
            // reward test below leaves 30 of 130 after choosing "10/100". The first rule gives 1
            // point.
            var program = store.AddProgram("Panel points", PointCollectionType.Percentual, new[] { Rule(PointCollectionRule.Point, "1") }, "5/50", "10/100");
            // The arguments are program, account, points and transaction number: 70 points from
            // sale 601.
            store.AddHistory(program.ID, "P300", 70, 601);
            store.Model.CommitData();
            store.Model.RecalculatePointData("P300");
            // The customer's total is recalculated first, then every total, and RefreshSession
            // makes the engine reload what was committed.
            store.Model.RecalculatePointData();
            BusinessLogic.Instance.RefreshSession();
            var customer = new Mock<ICustomer>();
            customer.SetupGet(o => o.AccountNumber).Returns("P300");

            var panel = new LoyaltyInfoFactory { Customer = customer.Object };
            panel.ReloadData();

            var row = panel.Models.Single(o => o.LoyaltyID == program.ID);
            // 70 points against a next reward of 100 leaves 30 to go. It counts as eligible
            // because 70 covers the 50-point reward.
            Assert.Equal(new object[] { "Panel points", "$pts", 70.0, 30.0, Strings.Global_Label_Yes }, new object[] { row.LoyaltyName, row.LoyaltyType, row.Points, row.RemainPoint, row.Eligible });
        }

        /// <summary>
        /// The loyalty extension (006) as the till loads it, on a sale of two $10 teas to a
        /// customer who joined the program at an earlier sale (30 points, an open batch): at
        /// tender the engine takes the sale's lines, and once the sale is posted the extension has
        /// the engine collect the customer's points (BusinessLogic.TransactionPosted) into the open
        /// batch and commit them.
        /// </summary>
        [Fact]
        public void APostedSaleEarnsTheCustomerPointsInTheHistoryAndTheTotal()
        {
            var program = store.AddProgram("Sale points", PointCollectionType.Percentual, new[] { Rule(PointCollectionRule.Point, "1") }, "5/50");
            var batch = store.Model.GetNewItemAndInsert<LoyaltyBatchModel>();
            batch.LoyaltyProgramID = program.ID;
            batch.AccountNumber = "S500";
            batch.BatchStatus = LoyaltyBatchStatus.Open;
            batch.BatchOpened = DateTime.Now;
            // The earlier sale's history row is tied to the open batch, which the new points are
            // expected to join.
            store.AddHistory(program.ID, "S500", 30, 700).LoyaltyBatchID = batch.ID;
            store.Model.CommitData();
            store.Model.RecalculatePointData("S500");
            var itemId = store.AddItem("LP-TEA", 10m);
            store.Customer = Mock.Of<ICustomer>(o => o.AccountNumber == "S500");
            // Two teas at $10 make a $20 line, which earns the 20 points asserted below.
            var line = Mock.Of<ITransactionItem>(o => o.ItemLookupCode == "LP-TEA" && o.Quantity == 2 && o.EffectivePrice == 10m && o.Price == 10m && o.Item == Mock.Of<IItem>(i => i.ID == itemId));
            store.Transaction.SetupGet(o => o.TransactionItemCollection).Returns(new ObservableCollectionEx<ITransactionItem> { line });
            store.Transaction.SetupGet(o => o.Transaction_Number).Returns(901);
            store.Transaction.SetupGet(o => o.Transaction_Time).Returns(DateTime.Now);
            // Only the constructor's effect is needed: it hooks the extension to the engine and
            // the transaction, and the instance itself is not kept.
            new LoyaltyExtensionController();

            // At tender the extension hands the sale to the engine, then refreshes its info panel,
            // a WPF view; the engine's part is taken as it calls it.
            BusinessLogic.Instance.TenderBefore();
            // Raising PostedAfter on the mock runs the extension's handler, which collects and
            // commits the points.
            store.Transaction.Raise(o => o.TransactionEvent_PostedAfter += null, new CancelEventArgs());

            Assert.Equal(20.0, store.Scalar("SELECT PointsCollected FROM RHL_PointsHistory WHERE AccountNumber = 'S500' AND TransactionNumber = 901 AND LoyaltyProgramID = @p", new SqlParameter("@p", program.ID)));
            Assert.Equal(batch.ID, store.Scalar("SELECT LoyaltyBatchID FROM RHL_PointsHistory WHERE AccountNumber = 'S500' AND TransactionNumber = 901 AND LoyaltyProgramID = @p", new SqlParameter("@p", program.ID)));
            // The running total is the 30 points already held plus 20 for this sale, which makes
            // 50.
            Assert.Equal(50.0, store.Scalar("SELECT PointsRunning FROM RHL_PointsTotal WHERE AccountNumber = 'S500' AND LoyaltyProgramID = @p", new SqlParameter("@p", program.ID)));
        }

        /// <summary>
        /// A complete return of two of the four $5 teas of a recalled sale that earned 20 points
        /// on them, one tea per line: each line takes back its tea's 5 points.
        /// </summary>
        [Fact]
        public void AReturnOfPartOfARecalledSaleTakesBackThePointsOfTheUnitsReturned()
        {
            var program = store.AddProgram("Return points", PointCollectionType.Percentual, new[] { Rule(PointCollectionRule.Point, "1") }, "5/50");
            var batch = store.Model.GetNewItemAndInsert<LoyaltyBatchModel>();
            batch.LoyaltyProgramID = program.ID;
            batch.AccountNumber = "R900";
            batch.BatchStatus = LoyaltyBatchStatus.Open;
            batch.BatchOpened = DateTime.Now;
            // Sale 960 earned 20 points. The history entry below records 4 units at $5, so each
            // unit is worth 5 points.
            var sale = store.AddHistory(program.ID, "R900", 20, 960);
            sale.LoyaltyBatchID = batch.ID;
            var itemId = store.AddItem("LP-RET", 5m);
            var entry = store.Model.GetNewItem<PointsHistoryEntryModel>();
            entry.PointsHistoryID = sale.ID;
            entry.ItemId = itemId;
            entry.SalePrice = 5m;
            entry.Quantity = 4;
            entry.PointsTotal = 20;
            store.Model.InsertModel(entry);
            store.Model.CommitData();
            store.Customer = Mock.Of<ICustomer>(o => o.AccountNumber == "R900");
            // Each returned line carries one tea with quantity -1, marked both as a return and as
            // a recalled item.
            Func<ITransactionItem> tea = () => Mock.Of<ITransactionItem>(o => o.IsReturn == true && o.IsRecallItem == true && o.Quantity == -1 && o.EffectivePrice == 5m && o.Price == 5m && o.Item == Mock.Of<IItem>(i => i.ID == itemId));
            store.Transaction.SetupGet(o => o.TransactionItemCollection).Returns(new ObservableCollectionEx<ITransactionItem> { tea(), tea() });
            store.Transaction.SetupGet(o => o.Transaction_Number).Returns(961);
            store.Transaction.SetupGet(o => o.RecallType).Returns(RecallType.CompleteReturn);
            store.Transaction.SetupGet(o => o.RecallTransaction).Returns(Mock.Of<IPurchaseHistory>(o => o.TransactionNumber == 960));

            BusinessLogic.Instance.TenderBefore();
            // Here TransactionPosted is called directly, without the extension's event.
            BusinessLogic.Instance.TransactionPosted();
            // RecallTransaction is reset because the mock is shared and later tests expect no
            // recall.
            store.Transaction.SetupGet(o => o.RecallTransaction).Returns((IPurchaseHistory)null);

            // Two units returned at 5 points each give -10 points.
            Assert.Equal(-10.0, store.Scalar("SELECT PointsCollected FROM RHL_PointsHistory WHERE AccountNumber = 'R900' AND TransactionNumber = 961 AND LoyaltyProgramID = @p", new SqlParameter("@p", program.ID)));
        }

        /// <summary>
        /// A program that only collects points, with no redemption schedule, and a sale of one
        /// item to a customer.
        /// </summary>
        [Fact]
        public void ACustomersTenderGoesOnBesideAProgramThatOnlyCollectsPoints()
        {
            // The program's only entry points at a collection schedule. There are no redemption
            // rules, so nothing can be redeemed.
            var schedule = store.Model.GetNewItemAndInsert<CollectionScheduleModel>();
            schedule.Name = "Collect only";
            var program = store.Model.GetNewItemAndInsert<LoyaltyModel>();
            program.Name = "Collect only";
            var entry = store.Model.GetNewItem<LoyaltyEntryModel>();
            entry.LoyaltyID = program.ID;
            entry.LoyaltyRule = LoyaltyRule.CollectionScheduleId;
            entry.Value = schedule.ID.ToString();
            store.Model.InsertModel(entry);
            store.Model.CommitData();
            var itemId = store.AddItem("LP-ONLY", 4m);
            store.Customer = Mock.Of<ICustomer>(o => o.AccountNumber == "C100");
            var line = Mock.Of<ITransactionItem>(o => o.ItemLookupCode == "LP-ONLY" && o.Quantity == 1 && o.EffectivePrice == 4m && o.Price == 4m && o.Item == Mock.Of<IItem>(i => i.ID == itemId));
            store.Transaction.SetupGet(o => o.TransactionItemCollection).Returns(new ObservableCollectionEx<ITransactionItem> { line });

            // The test passes when tender raises no exception for this program.
            Assert.Null(Record.Exception(() => BusinessLogic.Instance.TenderBefore()));
        }

        [Fact]
        public void AnIncentiveGroupTakesAnItemByLookupCodeByCategoryOrByItsWholeDepartment()
        {
            // SCOPE_IDENTITY in the same batch returns the new department's identity.
            var drinks = Convert.ToInt32(store.Scalar("INSERT INTO [Department] ([Code], [Name]) VALUES ('DRINK', 'Drinks') SELECT SCOPE_IDENTITY()"));
            var teas = Convert.ToInt32(store.Scalar("INSERT INTO [Category] ([Code], [Name], [DepartmentID]) VALUES ('TEA', 'Teas', @d) SELECT SCOPE_IDENTITY()", new SqlParameter("@d", drinks)));
            // Coffee is in the department but has category 0, and the snack has neither a
            // department nor a category, so each item matches a different set of groups.
            store.Scalar("INSERT INTO [Item] ([ItemLookupCode], [Description], [DepartmentID], [CategoryID]) VALUES ('IG-TEA', 'Tea', @d, @c), ('IG-COFFEE', 'Coffee', @d, 0), ('IG-SNACK', 'Snack', 0, 0)",
                new SqlParameter("@d", drinks), new SqlParameter("@c", teas));
            var byCode = AddIncentiveGroup("IG-SNACK", null, null);
            var byCategory = AddIncentiveGroup(null, "DRINK", "TEA");
            var byDepartment = AddIncentiveGroup(null, "DRINK", null);
            store.Model.CommitData();
            BusinessLogic.Instance.RefreshSession();
            Func<string, ITransactionItem> line = code => Mock.Of<ITransactionItem>(o => o.ItemLookupCode == code);

            // The tea falls in the category group and the department group but not the lookup-code
            // group. The IDs are sorted so that order does not matter.
            Assert.Equal(new[] { byCategory, byDepartment }.OrderBy(o => o), BusinessLogic.Instance.GetIncentiveGroups(line("IG-TEA")).Select(o => o.ID).OrderBy(o => o).ToArray());
            // Coffee matches the whole department but not the Teas category within it.
            Assert.True(BusinessLogic.Instance.IsIncentiveGroupValid(byDepartment, line("IG-COFFEE")));
            Assert.False(BusinessLogic.Instance.IsIncentiveGroupValid(byCategory, line("IG-COFFEE")));
            Assert.True(BusinessLogic.Instance.IsIncentiveGroupValid(byCode, line("IG-SNACK")));
            Assert.False(BusinessLogic.Instance.IsIncentiveGroupValid(byCode, line("IG-TEA")));
        }

        /// <summary>
        /// A group is named after its first non-null criterion. Its entry is inserted but not
        /// committed, so the caller has to commit.
        /// </summary>
        private Guid AddIncentiveGroup(string lookupCode, string departmentCode, string categoryCode)
        {
            var group = store.Model.GetNewItemAndInsert<IncentiveGroupModel>();
            group.Name = lookupCode ?? categoryCode ?? departmentCode;
            var entry = store.Model.GetNewItem<IncentiveGroupEntryModel>();
            entry.IncentiveGroupID = group.ID;
            entry.ItemLookupCode = lookupCode;
            entry.DepartmentCode = departmentCode;
            entry.CategoryCode = categoryCode;
            store.Model.InsertModel(entry);
            return group.ID;
        }

        [Fact]
        public void TheRewardChosenIsTheDearestTheBalanceCoversAndNoneWhenItCoversNone()
        {
            var program = store.AddProgram("Rewards", PointCollectionType.Percentual, new[] { Rule(PointCollectionRule.Point, "1") }, "5/50", "10/100", "20/200");
            BusinessLogic.Instance.RefreshSession();
            var batch = new LoyaltyBatchModel { LoyaltyProgramID = program.ID, AccountNumber = "W400" };

            // 130 points covers the 50- and 100-point rewards but not the 200-point one, so the
            // dearest covered is "10/100", with 130 - 100 = 30 left.
            var reward = BusinessLogic.Instance.GetSufficientRedemption(batch, 130, out var left);
            // 40 points covers no reward, so null is returned.
            var none = BusinessLogic.Instance.GetSufficientRedemption(batch, 40, out var noneLeft);

            Assert.Equal("10/100", reward.Value);
            Assert.Equal(30, left);
            Assert.Null(none);
            // The nearest reward costs 50 points, and 50 - 40 = 10 are still missing.
            Assert.Equal(10, BusinessLogic.Instance.GetNearestRedemptionPoint(40, batch));
        }

        [Fact]
        public void TheLargestActiveAcceleratorWinsAmongHappyHourPromoClubAndSalesAndReturnedPointsAreNotMultiplied()
        {
            var now = DateTime.Now;
            // Day/from/to (ticks)/multiplier, as the happy hour editor writes it (its writer names
            // the day through a WPF value converter).
            var happyHour = store.AddAccelerator(AcceleratorType.HappyHour, Tuple.Create(AcceleratorRule.HappyHour, $"{now.DayOfWeek}/0/{new TimeSpan(23, 59, 59).Ticks}/2"));
            // One promo covers today with x3. The other ended two days ago with x5 and must not
            // count.
            var promos = store.AddAccelerator(AcceleratorType.Promo,
                Tuple.Create(AcceleratorRule.Promo, new Promo { DateFrom = now.Date.AddDays(-1), DateTo = now.Date.AddDays(1), Multiplier = 3 }.ConvertTo()),
                Tuple.Create(AcceleratorRule.Promo, new Promo { DateFrom = now.Date.AddDays(-9), DateTo = now.Date.AddDays(-2), Multiplier = 5 }.ConvertTo()));
            var club = store.Model.GetNewItemAndInsert<CustomerGroupModel>();
            var member = store.Model.GetNewItem<CustomerGroupEntryModel>();
            member.CustomerGroupID = club.ID;
            member.AccountNumber = "A700";
            store.Model.InsertModel(member);
            // The club multiplier is x4 and applies to account A700. The sales accelerator below
            // gives x6 from 500 in total sales.
            var clubAccelerator = store.AddAccelerator(AcceleratorType.Club, Tuple.Create(AcceleratorRule.ClubIncentive, new Club { CustomerGroup = club.ID, Multiplier = 4 }.ConvertTo()));
            var sales = store.AddAccelerator(AcceleratorType.Sales, Tuple.Create(AcceleratorRule.SalesIncentive, new Sales { TotalSales = 500, Multiplier = 6 }.ConvertTo()));
            store.AddProgram("Accelerated", PointCollectionType.Percentual, new[] { Rule(PointCollectionRule.Point, "1") }
                .Concat(new[] { happyHour, promos, clubAccelerator, sales }.Select(o => Rule(PointCollectionRule.Accelerator, o.ID.ToString()))));
            // AddProgram creates a schedule named after the program, and Single depends on there
            // being exactly one.
            var schedule = store.Model.GetItems<CollectionScheduleModel>().Single(o => o.Name == "Accelerated");
            var points = new Func<string, decimal, double, double>((account, totalSales, point) =>
            {
                var customer = new Mock<ICustomer>();
                customer.SetupGet(o => o.AccountNumber).Returns(account);
                customer.SetupGet(o => o.TotalSales).Returns(totalSales);
                store.Customer = customer.Object;
                return BusinessLogic.Instance.ProcessAccelerator(point, schedule);
            });

            // N800 is not a club member and its 499 in sales is below 500. Of happy hour x2 and
            // promo x3, the larger wins: 100 × 3 = 300.
            Assert.Equal(300, points("N800", 499, 100));
            // "a700" in lower case still counts as the member A700, so the club's x4 gives 400.
            Assert.Equal(400, points("a700", 499, 100));
            // 500 in sales reaches the threshold, and x6 gives 600.
            Assert.Equal(600, points("N800", 500, 100));
            // This overload applies only the given accelerator, happy hour x2.
            Assert.Equal(200, BusinessLogic.Instance.ProcessAccelerator(100, happyHour.ID.ToString()));
            // Negative (returned) points come back unchanged, even for a customer who qualifies
            // for every multiplier.
            Assert.Equal(-40, points("A700", 900, -40));
        }

        [Fact]
        public void AClubMultiplierWithAFractionReadsBackTheSameUnderACommaDecimalCulture()
        {
            // The value is written under the test's current culture and read back under de-DE,
            // where the comma is the decimal separator.
            var saved = new Club { CustomerGroup = Guid.NewGuid(), Multiplier = 1.5m }.ConvertTo();
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(1.5m, ((Club)new Club().ConvertFrom(saved)).Multiplier);
            }
            finally
            {
                // The culture is restored in finally so that later tests on this thread do not run
                // under de-DE.
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
