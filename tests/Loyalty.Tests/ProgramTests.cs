/*
 * Exercises the loyalty model against the shared store database. It covers saving programs with
 * their schedule rules and reading them back, the validation messages that schedule entries
 * report, rebuilding point totals and batches from history, removing a customer from one program,
 * and manager sign-in. Each test builds its rows through the model or through raw SQL via
 * LoyaltyStore, commits them, then calls the model operation and checks the outcome through the
 * model or with direct queries. Every test in the "store" collection writes to the same database,
 * so each one uses its own program names and account numbers and its assertions only see its own
 * rows.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Models.Enums;
using SelneRia.Loyalty.Resources;
using SelneRia.POS.Core.Shared;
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
        /// <summary>
        /// The fixture shared by the "store" collection; it holds the model and the connection that
        /// all tests here use.
        /// </summary>
        private readonly LoyaltyStore store;

        public ProgramTests(LoyaltyStore store)
        {
            this.store = store;
        }

        [Fact]
        public void ASavedProgramIsReadBackWithItsRulesAndOffersItselfOnlyToItsCustomerGroup()
        {
            // The group is inserted and G100 added to it before the schedule refers to the group.
            var group = store.Model.GetNewItemAndInsert<CustomerGroupModel>();
            group.Name = "Gold";
            var member = store.Model.GetNewItem<CustomerGroupEntryModel>();
            member.CustomerGroupID = group.ID;
            member.AccountNumber = "G100";
            store.Model.InsertModel(member);
            var program = store.AddProgram("Gold points", PointCollectionType.FixedQuantity, new[] { Rule(PointCollectionRule.Point, "2") }, "5/50");
            // The program's children carry a CollectionScheduleId entry whose Value is the
            // schedule's Guid as text; parsing it finds the schedule the group rule is attached
            // to.
            var schedule = Guid.Parse(program.Children.Single(o => o.LoyaltyRule == LoyaltyRule.CollectionScheduleId).Value);
            var include = store.Model.GetNewItem<CollectionScheduleEntryModel>();
            include.CollectionScheduleID = schedule;
            include.CollectionRule = PointCollectionRule.IncludeCustomerGroup;
            include.Value = group.ID.ToString();
            store.Model.InsertModel(include);
            store.Model.CommitData();

            // Reloading discards the in-memory items, so the assertions below read what was
            // actually committed.
            store.Model.ReloadData();

            var read = store.Model.GetItemByKey<LoyaltyModel>(program.ID);
            Assert.Equal("Gold points", read.Name);
            // Sorted before comparing because the order of children as loaded is not relied upon;
            // the two entries link the collection and redemption schedules.
            Assert.Equal(new[] { LoyaltyRule.CollectionScheduleId, LoyaltyRule.RedeemScheduleId }, read.Children.Select(o => o.LoyaltyRule).OrderBy(o => o).ToArray());
            Assert.Equal(new[] { PointCollectionRule.IncludeCustomerGroup, PointCollectionRule.Point },
                store.Model.GetItemByKey<CollectionScheduleModel>(schedule).Children.Select(o => o.CollectionRule).OrderBy(o => o).ToArray());
            // The member was saved as "G100" but is looked up as "g100", so this asserts that the
            // lookup ignores case; C999 belongs to no group and must not be offered the program.
            Assert.Contains(store.Model.GetValidLoyaltyForCustomer("g100"), o => o.ID == program.ID);
            Assert.DoesNotContain(store.Model.GetValidLoyaltyForCustomer("C999"), o => o.ID == program.ID);
        }

        [Fact]
        public void AScheduleRefusesASecondSingleRuleAndAGroupBothIncludedAndExcluded()
        {
            var group = Guid.NewGuid().ToString();
            store.AddProgram("Validated", PointCollectionType.Percentual,
                new[] { Rule(PointCollectionRule.MinimumPurchase, "20"), Rule(PointCollectionRule.IncludeCustomerGroup, group) });
            // Found by name, which works only because no other test creates a schedule named
            // "Validated".
            var schedule = store.Model.GetItems<CollectionScheduleModel>().Single(o => o.Name == "Validated");

            var minimum = store.Model.GetNewItem<CollectionScheduleEntryModel>();
            minimum.CollectionScheduleID = schedule.ID;
            minimum.CollectionRule = PointCollectionRule.MinimumPurchase;
            var exclude = store.Model.GetNewItem<CollectionScheduleEntryModel>();
            exclude.CollectionScheduleID = schedule.ID;
            exclude.CollectionRule = PointCollectionRule.ExcludeCustomerGroup;
            exclude.Value = group;

            // The indexer returns the validation message for one property; MinimumPurchase is
            // already on this schedule, so a second one is refused before it is even inserted.
            Assert.StartsWith("Rule indentifier", minimum[CollectionScheduleEntryModel.CollectionRuleProperty]);
            // The same group id is already included, so excluding it is reported on the Value
            // property.
            Assert.Contains("Customer group already", exclude[CollectionScheduleEntryModel.ValueProperty]);
            exclude.Value = Guid.NewGuid().ToString();
            // An unrelated group id gives an empty message, meaning no error.
            Assert.Empty(exclude[CollectionScheduleEntryModel.ValueProperty]);
        }

        [Fact]
        public void RecalculationSumsTheHistoryIntoTotalsAndReopensOneBatchWithTheBalance()
        {
            var program = store.AddProgram("Recalculated", PointCollectionType.Percentual, new[] { Rule(PointCollectionRule.Point, "1") }, "10/100");
            // Three history rows for one customer: 40 + 25.5 - 10 = 55.5, the running total and
            // opening balance expected below.
            store.AddHistory(program.ID, "R200", 40, 501);
            store.AddHistory(program.ID, "R200", 25.5, 502);
            store.AddHistory(program.ID, "R200", -10, 503);
            store.Model.CommitData();

            // With no account number the recalculation covers every customer.
            store.Model.RecalculatePointData();

            Assert.Equal(55.5, store.Scalar("SELECT [PointsRunning] FROM [RHL_PointsTotal] WHERE [AccountNumber] = 'R200' AND [LoyaltyProgramID] = @id", new SqlParameter("@id", program.ID)));
            Assert.Equal(55.5, store.Scalar("SELECT [BatchOpenedBalance] FROM [RHL_LoyaltyBatch] WHERE [AccountNumber] = 'R200' AND [BatchStatus] = 1"));
            // The history rows alone yield a single batch for R200.
            Assert.Equal(1, store.Scalar("SELECT COUNT(*) FROM [RHL_LoyaltyBatch] WHERE [AccountNumber] = 'R200'"));
        }

        [Fact]
        public void RecalculatingACustomerWithTwoOpenBatchesLeavesOtherCustomersBatchesAlone()
        {
            var program = store.AddProgram("Two batches", PointCollectionType.Percentual, new[] { Rule(PointCollectionRule.Point, "1") });
            store.AddHistory(program.ID, "D100", 30, 801);
            store.Model.CommitData();
            // Two batches with status 1 for D100 and one with status 2 for D200, written by SQL
            // after the commit, so the model holds no items for them.
            foreach (var batch in new[] { Tuple.Create("D100", 1), Tuple.Create("D100", 1), Tuple.Create("D200", 2) })
                store.Scalar("INSERT INTO [RHL_LoyaltyBatch] ([BatchNumber], [AccountNumber], [LoyaltyProgramID], [BatchStatus], [BatchOpened]) VALUES (1, @account, @id, @status, GETDATE())",
                    new SqlParameter("@account", batch.Item1), new SqlParameter("@id", program.ID), new SqlParameter("@status", batch.Item2));

            // Limited to D100; D100's two status-1 batches must end up as one, while D200's row
            // keeps status 2.
            store.Model.RecalculatePointData("D100");

            Assert.Equal(1, store.Scalar("SELECT COUNT(*) FROM [RHL_LoyaltyBatch] WHERE [AccountNumber] = 'D100' AND [BatchStatus] = 1"));
            Assert.Equal(2, store.Scalar("SELECT [BatchStatus] FROM [RHL_LoyaltyBatch] WHERE [AccountNumber] = 'D200'"));
        }
    
        [Fact]
        public void RemovingACustomerFromAProgramDropsTheirPointsThereOnly()
        {
            var kept = store.AddProgram("Kept", PointCollectionType.Percentual, new[] { Rule(PointCollectionRule.Point, "1") });
            var left = store.AddProgram("Left", PointCollectionType.Percentual, new[] { Rule(PointCollectionRule.Point, "1") });
            store.AddHistory(kept.ID, "X500", 12, 701);
            store.AddHistory(left.ID, "X500", 30, 701);
            store.Model.CommitData();
            // Both the single-customer and the full recalculation run, so that totals and batches
            // exist in both programs before the removal.
            store.Model.RecalculatePointData("X500");
            store.Model.RecalculatePointData();

            store.Model.RemoveCustomerPoints("X500", left.ID);

            // Counts X500's rows for the left program in the totals, history and batch tables; all
            // three counts must be zero.
            Assert.Equal(new object[] { 0, 0, 0 }, new[] { "RHL_PointsTotal", "RHL_PointsHistory", "RHL_LoyaltyBatch" }
                .Select(table => store.Scalar($"SELECT COUNT(*) FROM [{table}] WHERE [AccountNumber] = 'X500' AND [LoyaltyProgramID] = @id", new SqlParameter("@id", left.ID))).ToArray());
            // The kept program's total of 12 is untouched.
            Assert.Equal(12.0, store.Model.GetPointTotal(kept.ID, "X500").PointsRunning);
        }

        [Fact]
        public void AManagerSignsInWithTheCashiersPasswordAndNeedsTheLoyaltyPrivilege()
        {
            // SCOPE_IDENTITY makes the insert return the new role's id through Scalar; the two
            // roles differ only in their Privileges string.
            var role = store.Scalar("INSERT INTO [MELDADEX_ApplicationRole] ([Code], [Name], [PrivilegesType], [Privileges]) VALUES ('LOY', 'Loyalty', 0, '100;992.10') SELECT SCOPE_IDENTITY()");
            var clerkRole = store.Scalar("INSERT INTO [MELDADEX_ApplicationRole] ([Code], [Name], [PrivilegesType], [Privileges]) VALUES ('CLK', 'Clerk', 0, '100;200') SELECT SCOPE_IDENTITY()");
            foreach (var cashier in new[] { Tuple.Create("M1", role), Tuple.Create("M2", clerkRole) })
            {
                // The password is stored encrypted with the same Cryptographer the sign-in check
                // uses, so "secret" must match.
                var id = store.Scalar("INSERT INTO [Cashier] ([Number], [Name], [Password]) VALUES (@number, @number, @password) SELECT SCOPE_IDENTITY()",
                    new SqlParameter("@number", cashier.Item1), new SqlParameter("@password", Cryptographer.Encrypt("secret")));
                store.Scalar("INSERT INTO [MELDADEX_LoginRole] ([CashierID], [ManagerRoleID]) VALUES (@id, @role)", new SqlParameter("@id", id), new SqlParameter("@role", cashier.Item2));
            }

            // Null means the credentials were accepted; a wrong password returns the resource
            // message instead.
            Assert.Null(store.Model.ValidateLoginPassOrGetErrorMessage("M1", "secret"));
            Assert.Equal(Strings.MESSAGE_INVALID_LOGIN_CREDENTIALS_OR_THE_USER_WAS_NOT_FOUND, store.Model.ValidateLoginPassOrGetErrorMessage("M1", "guess"));
            // Only M1's role grants the loyalty privilege, so M1 is allowed and M2 is refused.
            Assert.True(store.Model.CheckAllowedToAccessTheLoyaltyProgramByUserID("M1"));
            Assert.False(store.Model.CheckAllowedToAccessTheLoyaltyProgramByUserID("M2"));
        }
    }
}
