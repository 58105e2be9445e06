/*
 * Migrates legacy Q-Reward data, read by SQL from four RH_3 tables, into loyalty models created
 * through the shared LoyaltyTransactionModel. Run first checks that the tables exist, then imports
 * every active group inside a deferred-validation scope. For each group it builds an incentive
 * group with a collection schedule from the group's entries, and a redemption schedule from the
 * group's threshold, quantity and discount. A loyalty program links both schedules by ID, and
 * points histories, batches and totals come from the group's customer batches. CommitData is
 * called once, after all groups, while the same scope is still open.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Models.Enums;
using SelneRia.Loyalty.Common.Transactions;
using SelneRia.Loyalty.Resources;
using SelneRia.POS.Core.Shared.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace SelneRia.Loyalty.Manager.ViewModels.Configuration
{
    public class QRewardMigration
    {
        /// <summary>
        /// Formatted with the group's Name, so a group named Gold becomes Legacy_QReward_Gold. The
        /// same name goes on the group's incentive group, collection, redemption and loyalty
        /// program.
        /// </summary>
        private readonly String MigratedNamePattern = "Legacy_QReward_{0}";
        /// <summary>
        /// Has no placeholder, so every migrated item gets this same text, including the one passed
        /// through string.Format in ImportCollection.
        /// </summary>
        private readonly String MigratedDescription = "Migrated from Q-Reward";

        private static QRewardMigration instance;

        /// <summary>
        /// Created on first access and reused, like the controller's instance.
        /// </summary>
        public static QRewardMigration Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new QRewardMigration();
                }

                return instance;
            }
        }

        private LoyaltyTransactionModel loyaltyTransactionModel;

        /// <summary>
        /// Resolved from the service provider on first use and then cached. It throws if no
        /// LoyaltyTransactionModel is registered yet, so application components must be registered
        /// before Run.
        /// </summary>
        public LoyaltyTransactionModel LoyaltyTransactionModel
        {
            get
            {
                if (loyaltyTransactionModel == null)
                {
                    if (ModelHelper.ServiceProvider.IsRegistered(typeof(LoyaltyTransactionModel)))
                    {
                        loyaltyTransactionModel = ModelHelper.ServiceProvider.GetService(typeof(LoyaltyTransactionModel)) as LoyaltyTransactionModel;
                    }
                    else
                    {
                        throw new Exception("The LoyaltyTransactionModel have not registered yet.");
                    }
                }

                return loyaltyTransactionModel;
            }
        }

        public void Run()
        {
            // Fails before anything is inserted when any of the four source tables is missing.
            if (!CheckTables())
            {
                throw new Exception(Strings.CannotFindDataTablesOfQReward_Message);
            }

            try
            {
                // Validation stays deferred while the import inserts many items that refer to each
                // other by ID. The scope ends only after CommitData has run.
                using (LoyaltyTransactionModel.DeferValidation())
                {
                    ImportGroup();

                    CommitData();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// {0} is filled with the group's GroupID in ImportBatch. Only batches with StatusTypeID 1
        /// are selected, and the join to Customer gives each row the customer's AccountNumber. The
        /// property is virtual so a subclass can change the selection.
        /// </summary>
        protected virtual String SelectBatchQuery
        {
            get
            {
                return "SELECT *, [Customer].[AccountNumber] " +
                       "FROM [dbo].[RH_3_Batch] " +
                       "JOIN [Customer] ON [dbo].[RH_3_Batch].[RMSCustomerID] = [dbo].[Customer].[ID] " +
                       "WHERE [GroupID] = '{0}' " +
                       "AND [StatusTypeID] = '1'";
            }
        }

        /// <summary>
        /// Virtual hook called once, after every group has been imported.
        /// </summary>
        protected virtual void CommitData()
        {
            LoyaltyTransactionModel.CommitData();
        }

        /// <summary>
        /// Turns the value into text and doubles each single quote so the value can sit between
        /// quotes in the query strings. For example, O'Brien becomes O''Brien.
        /// </summary>
        private static String SqlLiteral(Object value)
        {
            return (Convert.ToString(value) ?? String.Empty).Replace("'", "''");
        }

        private Boolean CheckTables()
        {
            String[] tableNames = new[]
            {
                "RH_3_Batch",
                "RH_3_BatchEntry",
                "RH_3_Group",
                "RH_3_GroupEntry"
            };

            // One connection object is passed to all four table checks.
            SqlConnection sqlConnection = new SqlConnection(ModelHelper.ConnectionString);

            foreach (String tableName in tableNames)
            {
                // Stops at the first table that is not reported as present.
                if (DbHelper.CheckIfTableExist(sqlConnection, tableName) != true)
                {
                    return false;
                }
            }

            return true;
        }

        private void ImportGroup()
        {
            // Only groups whose ActiveFlag is true are migrated.
            String groupQuery = "SELECT * FROM [dbo].[RH_3_Group] WHERE [ActiveFlag] = 'true'";

            var tableGroup = DbHelper.Execute(ModelHelper.ConnectionString, groupQuery);

            if (tableGroup.Rows.Count == 0)
            {
                return;
            }

            foreach (DataRow groupRow in tableGroup.Rows)
            {
                String migratedName = String.Format(MigratedNamePattern, groupRow["Name"].ToString());

                // A group with no entries yields null and is skipped entirely. No redemption,
                // loyalty program or batches are created for it.
                CollectionScheduleModel collection = ImportCollection(groupRow);

                if (collection != null)
                {
                    /*  Update the migrated name and description for CollectionScheduleModel  */
                    collection.Name = migratedName;
                    collection.Description = MigratedDescription;

                    RedemptionScheduleModel redemption = ImportRedemption(groupRow);

                    /*  Update the migrated name and description for RedemptionScheduleModel  */
                    redemption.Name = migratedName;
                    redemption.Description = MigratedDescription;

                    /* Create loyalty model for each group */
                    LoyaltyModel loyalty = LoyaltyTransactionModel.GetNewItemAndInsert<LoyaltyModel>();

                    /*  Change the value and description  */
                    loyalty.Name = migratedName;
                    loyalty.Description = MigratedDescription;

                    /* Create loyalty entry for CollectionSchedule ID */
                    LoyaltyEntryModel collectionEntry = LoyaltyTransactionModel.GetNewItemAndInsert<LoyaltyEntryModel>();
                    collectionEntry.LoyaltyID = loyalty.ID;
                    collectionEntry.LoyaltyRule = LoyaltyRule.CollectionScheduleId;
                    collectionEntry.Value = collection.ID.ToString();

                    /* Create loyalty entry for RedemptionSchedule ID */
                    LoyaltyEntryModel redemptionEntry = LoyaltyTransactionModel.GetNewItemAndInsert<LoyaltyEntryModel>();
                    redemptionEntry.LoyaltyID = loyalty.ID;
                    redemptionEntry.LoyaltyRule = LoyaltyRule.RedemptionScheduleId;
                    redemptionEntry.Value = redemption.ID.ToString();

                    // The period entry is added only when both dates are present. Its value joins
                    // them as From/To, using each column value's default string form.
                    if (groupRow.IsNull("FromDate") == false && groupRow.IsNull("ToDate") == false)
                    {
                        /* Create loyalty entry for program period */
                        LoyaltyEntryModel dateEntry = LoyaltyTransactionModel.GetNewItemAndInsert<LoyaltyEntryModel>();
                        dateEntry.LoyaltyID = loyalty.ID;
                        dateEntry.LoyaltyRule = LoyaltyRule.ProgramPeriod;
                        dateEntry.Value = string.Format("{0}/{1}", groupRow["FromDate"], groupRow["ToDate"]);
                    }

                    // Runs after the loyalty program exists, because the points histories and
                    // batches reference loyalty.ID.
                    ImportBatch(groupRow, loyalty);
                }
            }
        }

        private CollectionScheduleModel ImportCollection(DataRow groupRow)
        {
            String groupEntryQuery = "SELECT * FROM [dbo].[RH_3_GroupEntry] WHERE [GroupID] = '{0}'";

            // Reads the group's entries, with GroupID quoted through SqlLiteral.
            DataTable tableGroupEntry = DbHelper.Execute(ModelHelper.ConnectionString, string.Format(groupEntryQuery, SqlLiteral(groupRow["GroupID"])));

            if (tableGroupEntry.Rows.Count == 0)
            {
                return null;
            }

            /*  Create IncentiveGroup  */
            IncentiveGroupModel incentive = LoyaltyTransactionModel.GetNewItemAndInsert<IncentiveGroupModel>();
            incentive.Name = string.Format(MigratedNamePattern, groupRow["Name"].ToString());
            incentive.Description = string.Format(MigratedDescription, groupRow["Description"].ToString());

            /*      COLLECTION SCHEDULE     */

            foreach (DataRow groupEntryRow in tableGroupEntry.Rows)
            {
                // One incentive entry per group entry row, holding its RMSItemLookupCode and
                // pointing at the incentive group.
                IncentiveGroupEntryModel incentiveEntry = LoyaltyTransactionModel.GetNewItemAndInsert<IncentiveGroupEntryModel>();
                incentiveEntry.ItemLookupCode = groupEntryRow["RMSItemLookupCode"].ToString();
                incentiveEntry.IncentiveGroupID = incentive.ID;
            }

            // The purchase-incentive collection schedule gets two rule entries: the incentive
            // group ID and a percent value fixed at "1.00".
            CollectionScheduleModel collection = LoyaltyTransactionModel.GetNewItemAndInsert<CollectionScheduleModel>();
            collection.CollectionType = PointCollectionType.PurchaseIncentive;

            CollectionScheduleEntryModel scheduleEntry = LoyaltyTransactionModel.GetNewItemAndInsert<CollectionScheduleEntryModel>();
            scheduleEntry.CollectionScheduleID = collection.ID;
            scheduleEntry.CollectionRule = PointCollectionRule.IncentiveGroupId;
            scheduleEntry.Value = incentive.ID.ToString(); /*  IncentiveGroup Id  */

            CollectionScheduleEntryModel percentEntry = LoyaltyTransactionModel.GetNewItemAndInsert<CollectionScheduleEntryModel>();
            percentEntry.CollectionScheduleID = collection.ID;
            percentEntry.CollectionRule = PointCollectionRule.PercentValue;
            percentEntry.Value = "1.00";

            /*      COLLECTION SCHEDULE END     */

            return collection;
        }

        private RedemptionScheduleModel ImportRedemption(DataRow groupRow)
        {
            RedemptionScheduleModel redemption = LoyaltyTransactionModel.GetNewItemAndInsert<RedemptionScheduleModel>();
            redemption.RedemptionType = RedemptionType.DiscountRuleDiscount;

            /*      REDEMPTION       */

            RedemptionScheduleEntryModel thresholdEntry = LoyaltyTransactionModel.GetNewItemAndInsert<RedemptionScheduleEntryModel>();
            thresholdEntry.RedemptionScheduleID = redemption.ID;
            thresholdEntry.RedemptionRule = RedemptionRule.DiscountEntry;
            // The value packs Threshold, Quantity and Discount as three right-aligned 10-character
            // fields separated by slashes, with Discount divided by 100. For example, 100, 2 and
            // 15 give "       100/         2/      0.15". The Discount column must hold a Double,
            // or the cast throws.
            thresholdEntry.Value = string.Format("{0,10}/{1,10}/{2,10}", groupRow["Threshold"], groupRow["Quantity"], ((Double)groupRow["Discount"] / 100));

            RedemptionScheduleEntryModel sameTransactionEntry = LoyaltyTransactionModel.GetNewItemAndInsert<RedemptionScheduleEntryModel>();
            sameTransactionEntry.RedemptionScheduleID = redemption.ID;
            sameTransactionEntry.RedemptionRule = RedemptionRule.SameTransactionFlag;
            // The flag is copied as its text form.
            sameTransactionEntry.Value = groupRow["SameTransactionAllowedFlag"].ToString();

            /*      REDEMPTION END  */

            return redemption;
        }

        private void ImportBatch(DataRow groupRow, LoyaltyModel loyalty)
        {
            // The inner join to Item drops entries whose lookup code matches no item, and exposes
            // Item.ID as ItemID for parsing below.
            String batcheEntryQuery = "SELECT *, [Item].[ID] AS [ItemID] " +
                                      "FROM [dbo].[RH_3_BatchEntry] " +
                                      "JOIN [Item] ON [dbo].[RH_3_BatchEntry].[RMSItemLookupCode] = [dbo].[Item].[ItemLookupCode] " +
                                      "WHERE [BatchID] = '{0}'";

            // Fetches this group's batches through the overridable SelectBatchQuery.
            var tableBatch = DbHelper.Execute(ModelHelper.ConnectionString, string.Format(SelectBatchQuery, SqlLiteral(groupRow["GroupID"])));

            if (tableBatch.Rows.Count == 0)
            {
                return;
            }

            // Gathers, per customer account, the points histories created across all of this
            // group's batches. After the loop, one loyalty batch and one points total are made per
            // account.
            Dictionary<String, List<PointsHistoryModel>> mapByAccount = new Dictionary<string, List<PointsHistoryModel>>();

            /*  Create for each batch   */

            foreach (DataRow batchRow in tableBatch.Rows)
            {
                String accountNumber = batchRow["AccountNumber"]?.ToString();

                DataTable tableBatchEntry = DbHelper.Execute(ModelHelper.ConnectionString, string.Format(batcheEntryQuery, SqlLiteral(batchRow["BatchID"])));

                if (tableBatchEntry.Rows.Count == 0)
                {
                    continue;
                }

                // Within one batch, entries that share an RMSTransactionNumber are grouped into a
                // single PointsHistoryModel. The map is rebuilt for each batch, so the same
                // transaction number in two batches gives two histories.
                Dictionary<object, PointsHistoryModel> mapByTransactionNumber = new Dictionary<object, PointsHistoryModel>();

                PointsHistoryModel pointsHistory = null;

                foreach (DataRow batchEntryRow in tableBatchEntry.Rows)
                {
                    Int32? itemNumber = DataParser.ToInt(batchEntryRow["ItemID"].ToString());

                    // Entries whose ItemID does not parse to an integer are skipped.
                    if (itemNumber != null)
                    {
                        if (!mapByTransactionNumber.ContainsKey(batchEntryRow["RMSTransactionNumber"]))
                        {
                            pointsHistory = LoyaltyTransactionModel.GetNewItemAndInsert<PointsHistoryModel>();
                            pointsHistory.AccountNumber = accountNumber;
                            // An unparseable date falls back to the current time, and store and
                            // transaction numbers fall back to 0.
                            pointsHistory.DateTime = DataParser.ToDateTime(batchEntryRow["UpdatedOn"].ToString()) ?? DateTime.Now;
                            pointsHistory.LoyaltyProgramID = loyalty.ID;
                            pointsHistory.StoreNumber = DataParser.ToInt(batchEntryRow["StoreID"].ToString()) ?? 0;
                            pointsHistory.TransactionNumber = DataParser.ToInt(batchEntryRow["RMSTransactionNumber"].ToString()) ?? 0;

                            mapByTransactionNumber[batchEntryRow["RMSTransactionNumber"]] = pointsHistory;

                            if (!mapByAccount.ContainsKey(pointsHistory.AccountNumber))
                            {
                                mapByAccount[pointsHistory.AccountNumber] = new List<PointsHistoryModel>();
                            }

                            mapByAccount[pointsHistory.AccountNumber].Add(pointsHistory);
                        }
                        else
                        {
                            pointsHistory = mapByTransactionNumber[batchEntryRow["RMSTransactionNumber"]];
                        }

                        PointsHistoryEntryModel pointsHistoryEntry = LoyaltyTransactionModel.GetNewItemAndInsert<PointsHistoryEntryModel>();
                        pointsHistoryEntry.PointsHistoryID = pointsHistory.ID;
                        pointsHistoryEntry.ItemId = (Int32)itemNumber;
                        // A missing or unparseable price becomes 0 and a missing quantity becomes
                        // 1. Points equal the quantity and are added to the history, so quantities
                        // 2 and 3 in one transaction give PointsCollected 5.
                        pointsHistoryEntry.SalePrice = DataParser.ToDecimal(batchEntryRow["RMSTransactionPrice"].ToString(), false) ?? 0;
                        pointsHistoryEntry.Quantity = DataParser.ToDouble(batchEntryRow["RMSTransactionQuantity"].ToString(), false) ?? 1;
                        pointsHistoryEntry.PointsTotal = pointsHistoryEntry.Quantity;

                        pointsHistory.PointsCollected += pointsHistoryEntry.PointsTotal;
                    }
                }
            }

            // Runs after all batches, so each account's histories from every batch of the group
            // end up under one loyalty batch.
            if (mapByAccount.Count > 0)
            {
                foreach (KeyValuePair<String, List<PointsHistoryModel>> map in mapByAccount)
                {
                    if (map.Value.Count == 0)
                    {
                        continue;
                    }

                    // The batch opens with a balance of 0, at the date, ID and transaction number
                    // of the account's first history in query order.
                    LoyaltyBatchModel loyaltyBatch = LoyaltyTransactionModel.GetNewItemAndInsert<LoyaltyBatchModel>();
                    loyaltyBatch.AccountNumber = map.Key;
                    loyaltyBatch.LoyaltyProgramID = loyalty.ID;
                    loyaltyBatch.BatchStatus = LoyaltyBatchStatus.Opened;
                    loyaltyBatch.BatchOpened = map.Value[0].DateTime; /*  First transaction date */
                    loyaltyBatch.BatchOpenedBalance = 0;
                    loyaltyBatch.BatchOpenedPointsHistoryID = map.Value[0].ID;
                    loyaltyBatch.BatchOpenedTransacionID = map.Value[0].TransactionNumber;

                    PointsTotalModel pointsTotal = LoyaltyTransactionModel.GetNewItemAndInsert<PointsTotalModel>();
                    pointsTotal.AccountNumber = map.Key;
                    pointsTotal.LoyaltyProgramID = loyalty.ID;

                    // Each history of the account is attached to the new batch, and its points are
                    // added to the running total. For example, histories of 5 and 3 points add 8
                    // to PointsRunning.
                    foreach (PointsHistoryModel pointsHistory in map.Value)
                    {
                        pointsHistory.LoyaltyBatchID = loyaltyBatch.ID;

                        pointsTotal.PointsRunning += pointsHistory.PointsCollected;
                    }
                }
            }
        }
    }
}
