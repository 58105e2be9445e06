using System;
using System.Data.SqlClient;
using System.Linq;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Models.Enums;
using Xunit;
using static Loyalty.Tests.LoyaltyStore;

namespace Loyalty.Tests
{
    /// <summary>
    /// The loyalty model's jobs on the store database: programs, totals, customers.
    /// </summary>
    [Collection("store")]
    public class ProgramTests
    {
        private readonly LoyaltyStore store;

        public ProgramTests(LoyaltyStore store)
        {
            this.store = store;
        }

        [Fact]
        public void ASavedProgramIsReadBackWithItsRulesAndOffersItselfOnlyToItsCustomerGroup()
        {
            var group = store.Model.GetNewItemAndInsert<CustomerGroupModel>();
            group.Name = "Gold";
            var member = store.Model.GetNewItem<CustomerGroupEntryModel>();
            member.CustomerGroupID = group.ID;
            member.AccountNumber = "G100";
            store.Model.InsertModel(member);
            var program = store.AddProgram("Gold points", PointCollectionType.FixedQuantity, new[] { Rule(PointCollectionRule.Point, "2") }, "5/50");
            var schedule = Guid.Parse(program.Children.Single(o => o.LoyaltyRule == LoyaltyRule.CollectionScheduleId).Value);
            var include = store.Model.GetNewItem<CollectionScheduleEntryModel>();
            include.CollectionScheduleID = schedule;
            include.CollectionRule = PointCollectionRule.IncludeCustomerGroup;
            include.Value = group.ID.ToString();
            store.Model.InsertModel(include);
            store.Model.CommitData();

            store.Model.ReloadData();

            var read = store.Model.GetItemByKey<LoyaltyModel>(program.ID);
            Assert.Equal("Gold points", read.Name);
            Assert.Equal(new[] { LoyaltyRule.CollectionScheduleId, LoyaltyRule.RedeemScheduleId }, read.Children.Select(o => o.LoyaltyRule).OrderBy(o => o).ToArray());
            Assert.Equal(new[] { PointCollectionRule.IncludeCustomerGroup, PointCollectionRule.Point },
                store.Model.GetItemByKey<CollectionScheduleModel>(schedule).Children.Select(o => o.CollectionRule).OrderBy(o => o).ToArray());
            Assert.Contains(store.Model.GetValidLoyaltyForCustomer("g100"), o => o.ID == program.ID);
            Assert.DoesNotContain(store.Model.GetValidLoyaltyForCustomer("C999"), o => o.ID == program.ID);
        }

        [Fact]
        public void RecalculationSumsTheHistoryIntoTotalsAndReopensOneBatchWithTheBalance()
        {
            var program = store.AddProgram("Recalculated", PointCollectionType.Percentual, new[] { Rule(PointCollectionRule.Point, "1") }, "10/100");
            store.AddHistory(program.ID, "R200", 40, 501);
            store.AddHistory(program.ID, "R200", 25.5, 502);
            store.AddHistory(program.ID, "R200", -10, 503);
            store.Model.CommitData();

            store.Model.RecalculatePointData();

            Assert.Equal(55.5, store.Scalar("SELECT [PointsRunning] FROM [RHL_PointsTotal] WHERE [AccountNumber] = 'R200' AND [LoyaltyProgramID] = @id", new SqlParameter("@id", program.ID)));
            Assert.Equal(55.5, store.Scalar("SELECT [BatchOpenedBalance] FROM [RHL_LoyaltyBatch] WHERE [AccountNumber] = 'R200' AND [BatchStatus] = 1"));
            Assert.Equal(1, store.Scalar("SELECT COUNT(*) FROM [RHL_LoyaltyBatch] WHERE [AccountNumber] = 'R200'"));
        }
    }
}
