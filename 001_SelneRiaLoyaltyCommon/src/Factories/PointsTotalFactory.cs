/*
 * Reads and rebuilds the running point totals kept in table RHL_PointsTotal, with one row per
 * account number and loyalty program. A lookup tries three sources in order: the factory's
 * InternalModels, then GetItemsFromDataManager, then a query on the table. The three
 * RecalculatePointTotal overloads first make sure a total row exists for each account and program
 * pair. They then set PointsRunning to the sum of PointsCollected in RHL_PointsHistory for that
 * pair. The overload for all accounts and the one for a single account also rebuild open loyalty
 * batches so that each new batch opens with the recomputed total.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using SelneRia.Loyalty.Common.Models;
using SelneRia.POS.Core.Shared.Helpers;
using MELDADEX.Framework.Helpers;

namespace SelneRia.Loyalty.Common.Factories
{
    /// <summary>
    /// Factory for the PointsTotalModel
    /// </summary>
    public class PointsTotalFactory : LoyaltyFactoryBase<PointsTotalModel>
    {
        /// <summary>
        /// Gets specific model from item key
        /// </summary>
        /// <param name="loyaltyProgramID">The loyalty program identifier.</param>
        /// <param name="accountNumber">The Account #</param>
        /// <returns>A PointsTotalModel</returns>
        public PointsTotalModel GetPointTotal(Guid loyaltyProgramID, string accountNumber)
        {
            // The qualified value is used both in the in-memory comparisons below and in the query
            // text, so a cached model matches only when its AccountNumber equals this qualified
            // form.
            accountNumber = SqlValueHelper.QualifyStringValueForQuery(accountNumber);

            // First source: models already held by this factory. The first source with a match
            // wins, and the later sources are not consulted.
            var result = InternalModels.FirstOrDefault(o => o.LoyaltyProgramID == loyaltyProgramID && o.AccountNumber == accountNumber);

            if (result != null)
            {
                return result;
            }

            // look through the data manager
            var items = GetItemsFromDataManager(o => o.LoyaltyProgramID == loyaltyProgramID && o.AccountNumber == accountNumber);
            // GetItemsFromDataManager may return null or an empty sequence; both fall through to
            // the database query.
            if (items != null && items.Any())
            {
                return items.FirstOrDefault();
            }

            // TOP(1) with NOLOCK reads a single row without waiting on locks held by other
            // sessions. FirstOrDefault yields null when the pair has no total row.
            string query = string.Format("SELECT TOP(1) * FROM {0} WITH(NOLOCK) " +
                                        "WHERE [LoyaltyProgramID] = '{1}' AND [AccountNumber] = '{2}'", GetTableName(), loyaltyProgramID.ToString(), accountNumber);
            return GetItems(query).FirstOrDefault();
        }

        /// <summary>
        /// Gets specific model from item key
        /// </summary>
        /// <param name="accountNumber">The Account #</param>
        /// <returns>List of PointsTotalModel</returns>
        public IEnumerable<PointsTotalModel> GetPointTotal(string accountNumber)
        {
            accountNumber = SqlValueHelper.QualifyStringValueForQuery(accountNumber);
            // Returns the account's total in every loyalty program it has a row for, or an empty
            // result when there are none.
            string query = String.Format("SELECT * FROM {0} WITH(NOLOCK) " +
                                         "WHERE [AccountNumber] = '{1}'", GetTableName(), accountNumber);
            return GetItems(query);
        }

        /// <summary>
        /// Recalculates the point total.
        /// </summary>
        public void RecalculatePointTotal()
        {
            // Tuple equality compares by value, so Distinct keeps each account and program pair
            // once. For example, three history items for account A in program P produce one pair.
            var detailInfoList = LoyaltyTransactionModel.GetItems<PointsHistoryModel>()
                .Select(o=> new Tuple<string, Guid>(SqlValueHelper.QualifyStringValueForQuery(o.AccountNumber), o.LoyaltyProgramID))
                .Distinct().ToList();
            string sql = string.Empty;
            using (var con = new SqlConnection(ConnectionString))
            {
                int counter = 0;
                // inserts the detatils info
                foreach (var detailInfo in detailInfoList)
                {
                    // IF NOT EXISTS means a pair that already has a total row is skipped, and a
                    // missing pair gets a row starting at 0.
                    sql += $@"
                            IF NOT EXISTS(SELECT 1 FROM [dbo].[RHL_PointsTotal] WHERE [AccountNumber] = '{detailInfo.Item1}' AND [LoyaltyProgramID] = '{detailInfo.Item2}')
                            BEGIN
                                INSERT INTO [dbo].[RHL_PointsTotal] (AccountNumber, LoyaltyProgramID, PointsRunning) VALUES ('{detailInfo.Item1}','{detailInfo.Item2}',0)
                            END
                            ";
                    counter++;
                    // Statements are sent in batches of 100 pairs. For example, 250 pairs are sent
                    // as 100, then 100, and the remaining 50 go after the loop.
                    if (counter == 100)
                    {
                        DbHelper.ExecuteBatchNonQuery(con, sql);
                        sql = string.Empty;
                        counter = 0;
                    }
                }

                // ensure last statements are executed (even if counter < 100)
                if (counter > 0)
                {
                    // Sends the remainder. Without this step, any pairs after the last full batch
                    // of 100 would never get their rows created.
                    DbHelper.ExecuteBatchNonQuery(con, sql);
                    sql = string.Empty;
                    counter = 0;
                }

                // This update covers every row in the table, not only the pairs collected above.
                // ISNULL turns a pair with no history rows into 0 instead of NULL.
                sql = @"UPDATE [dbo].[RHL_PointsTotal] SET [PointsRunning] = ISNULL((SELECT SUM([RHL_PointsHistory].PointsCollected) FROM [RHL_PointsHistory]
                                                                            WHERE [RHL_PointsHistory].[AccountNumber] = [RHL_PointsTotal].AccountNumber
                                                                            AND [RHL_PointsHistory].[LoyaltyProgramID] = [RHL_PointsTotal].LoyaltyProgramID), 0)";
                DbHelper.ExecuteNonQuery(con, sql);
                

                // Status values follow LoyaltyBatchStatus: 1 is Open, 2 is Closed and 3 is
                // Dropped. The script first drops open batches and closed batches that have no
                // close date. It then opens one batch per total row, with the balance set to
                // PointsRunning and BatchNumber set to one above that pair's highest number, or 1
                // if the pair has none. The delete runs only after the insert, so the dropped rows
                // still count toward MAX. For example, if batches 1 to 4 exist, the new batch is
                // number 5.
                sql = @"
    --Drop all current Loyalty Batch
	UPDATE [RHL_LoyaltyBatch]
	SET	 [BatchStatus] = 3
		,[BatchClosed] = GETDATE()
		,[BatchClosedTransacionID] = 0
		,[BatchClosedPointsHistoryID] = '00000000-0000-0000-0000-000000000000'
	WHERE ([BatchStatus] = 2 AND [BatchClosed] IS NULL) OR [BatchStatus] = 1

	-- Open new Loyalty Batch with correct Points Running
	INSERT INTO [RHL_LoyaltyBatch]
		([BatchNumber]
		,[AccountNumber]
		,[LoyaltyProgramID]
		,[BatchStatus]
		,[BatchOpened]
		,[BatchOpenedTransacionID]
		,[BatchOpenedPointsHistoryID]
		,[BatchOpenedBalance])
	SELECT (SELECT ISNULL(MAX([BatchNumber]) + 1, 1) FROM [RHL_LoyaltyBatch] WHERE [AccountNumber] = [RHL_PointsTotal].[AccountNumber] AND [RHL_LoyaltyBatch].[LoyaltyProgramID] = [RHL_PointsTotal].[LoyaltyProgramID])
			, [AccountNumber]
			, [LoyaltyProgramID]
			, 1, GETDATE()
			, 0
			, '00000000-0000-0000-0000-000000000000'
			, [PointsRunning]
	FROM [RHL_PointsTotal]

    DELETE [RHL_LoyaltyBatch] WHERE
            [BatchStatus] = 3
		AND [BatchClosedTransacionID] = 0
		AND [BatchClosedPointsHistoryID] = '00000000-0000-0000-0000-000000000000'
";
                // The drop, the insert and the delete run together as one command on the same
                // connection.
                DbHelper.ExecuteNonQuery(con, sql);
            }
        }

        /// <summary>
        /// Recalculates the point total.
        /// </summary>
        public void RecalculatePointTotal(string accountNumber)
        {
            accountNumber = SqlValueHelper.QualifyStringValueForQuery(accountNumber);
            // The temp-table loop takes one program at a time from the account's history and
            // creates a zero total row if one is missing. The update then recomputes every total
            // row of the account, and a program with no history gets 0.
            string sql = @"
                                DECLARE @accountNumber NVARCHAR(255) = '" + accountNumber + @"';

                                SELECT DISTINCT [LoyaltyProgramID] INTO #temp FROM [RHL_PointsHistory] WHERE [AccountNumber] = @accountNumber;

                                WHILE (SELECT COUNT(1) FROM #temp) > 0
                                BEGIN
	                                DECLARE @programId UNIQUEIDENTIFIER = (SELECT TOP(1) [LoyaltyProgramID] FROM #temp);

	                                IF NOT EXISTS(SELECT 1 FROM [dbo].[RHL_PointsTotal] WHERE [AccountNumber] = @accountNumber AND [LoyaltyProgramID] = @programId)
                                        BEGIN
                                            INSERT INTO [dbo].[RHL_PointsTotal] (AccountNumber, LoyaltyProgramID, PointsRunning) VALUES (@accountNumber,@programId,0)
                                        END

	                                DELETE #temp WHERE [LoyaltyProgramID] = @programId;
                                END
                                DROP TABLE #temp

                                UPDATE [dbo].[RHL_PointsTotal] SET [PointsRunning] = ISNULL((SELECT SUM([RHL_PointsHistory].PointsCollected) FROM [RHL_PointsHistory]
                                                                                        WHERE [RHL_PointsHistory].[AccountNumber] = '" + accountNumber + @"'
                                                                                        AND [RHL_PointsHistory].[LoyaltyProgramID] = [RHL_PointsTotal].LoyaltyProgramID), 0)
                                WHERE [AccountNumber] = '" + accountNumber + "'";

            // Batches are rebuilt only when the account has more than one open batch. The count
            // spans all programs of the account, so one open batch in each of two programs also
            // meets the condition. Otherwise the account's batches are left unchanged.
            string updateLoyaltyBatch = @"
                                -- If there are more than 1 Batch open (due conflict when download points from Central)
                                IF((SELECT COUNT(1) FROM [RHL_LoyaltyBatch] WHERE [AccountNumber]='" + accountNumber + @"' AND [BatchStatus] = 1) > 1)
                                BEGIN
                                    --Drop all current Loyalty Batch
	                                UPDATE [RHL_LoyaltyBatch]
	                                SET	 [BatchStatus] = 3
		                                ,[BatchClosed] = GETDATE()
		                                ,[BatchClosedTransacionID] = 0
		                                ,[BatchClosedPointsHistoryID] = '00000000-0000-0000-0000-000000000000'
	                                WHERE (([BatchStatus] = 2 AND [BatchClosed] IS NULL) OR [BatchStatus] = 1) AND [AccountNumber] = '" + accountNumber + @"'

	                                -- Open new Loyalty Batch with correct Points Running
	                                INSERT INTO [RHL_LoyaltyBatch]
		                                ([BatchNumber]
		                                ,[AccountNumber]
		                                ,[LoyaltyProgramID]
		                                ,[BatchStatus]
		                                ,[BatchOpened]
		                                ,[BatchOpenedTransacionID]
		                                ,[BatchOpenedPointsHistoryID]
		                                ,[BatchOpenedBalance])
	                                SELECT (SELECT ISNULL(MAX([BatchNumber]) + 1, 1) FROM [RHL_LoyaltyBatch] WHERE [AccountNumber] = [RHL_PointsTotal].[AccountNumber] AND [RHL_LoyaltyBatch].[LoyaltyProgramID] = [RHL_PointsTotal].[LoyaltyProgramID])
			                                , [AccountNumber]
			                                , [LoyaltyProgramID]
			                                , 1, GETDATE()
			                                , 0
			                                , '00000000-0000-0000-0000-000000000000'
			                                , [PointsRunning]
	                                FROM [RHL_PointsTotal] WHERE [RHL_PointsTotal].[AccountNumber] = '" + accountNumber + @"'
                                    
                                    DELETE [RHL_LoyaltyBatch] WHERE
                                            [BatchStatus] = 3
		                                AND [BatchClosedTransacionID] = 0
		                                AND [BatchClosedPointsHistoryID] = '00000000-0000-0000-0000-000000000000'
                                        AND [AccountNumber] = '" + accountNumber + "'" + @"
                                END";

            // Both scripts share one connection. The totals script runs first so that any new
            // batch opens with the freshly computed PointsRunning.
            using (var con = new SqlConnection(ConnectionString))
            {
                DbHelper.ExecuteBatchNonQuery(con, sql);
                DbHelper.ExecuteNonQuery(con, updateLoyaltyBatch);
            }
        }

        /// <summary>
        /// Recalculates the point total.
        /// </summary>
        /// <param name="accountNumber">The account number.</param>
        /// <param name="loyaltyID">The loyalty identifier.</param>
        public void RecalculatePointTotal(string accountNumber, Guid loyaltyID)
        {
            // Unlike the other overloads, this one touches only the single account and program
            // pair and never alters loyalty batches.
            accountNumber = SqlValueHelper.QualifyStringValueForQuery(accountNumber);
            // Placeholders {0} and {2} both receive the same qualified account number.
            string sql = string.Format(@"
                                DECLARE @accountNumber NVARCHAR(255) = '{0}';
                                DECLARE @programId UNIQUEIDENTIFIER = '{1}'

	                                IF NOT EXISTS(SELECT 1 FROM [dbo].[RHL_PointsTotal] WHERE [AccountNumber] = @accountNumber AND [LoyaltyProgramID] = @programId)
                                        BEGIN
                                            INSERT INTO [dbo].[RHL_PointsTotal] (AccountNumber, LoyaltyProgramID, PointsRunning) VALUES (@accountNumber,@programId,0)
                                        END

                                UPDATE [dbo].[RHL_PointsTotal] SET [PointsRunning] = ISNULL((SELECT SUM([RHL_PointsHistory].PointsCollected) FROM [RHL_PointsHistory]
                                                                                        WHERE [RHL_PointsHistory].[AccountNumber] = @accountNumber
                                                                                        AND [RHL_PointsHistory].[LoyaltyProgramID] = @programId), 0)
                                WHERE [AccountNumber] = '{2}' AND [LoyaltyProgramID] = @programId", accountNumber, loyaltyID, accountNumber);

            using (var con = new SqlConnection(ConnectionString))
            {
                DbHelper.ExecuteBatchNonQuery(con, sql);
            }
        }

        /// <summary>
        /// Gets the name of the table blong to the object (should be internal)
        /// </summary>
        /// <returns>A <see cref="System.String" /></returns>
        protected override string GetTableName()
        {
            // Used as the table name in the GetPointTotal queries.
            return "RHL_PointsTotal";
        }

        /// <summary>
        /// Gets specific model from item key
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>A <see cref="IModel" /></returns>
        protected override PointsTotalModel OnGetItemByKey(object key)
        {
            // Guid.Equals(object) is true only for a boxed Guid with the same value. Passing the
            // ID's string form as the key therefore returns null.
            return Models.FirstOrDefault(o => o.ID.Equals(key));
        }

        /// <summary>
        /// Called when [insert].
        /// </summary>
        /// <param name="model">The model.</param>
        protected override bool OnInsert(PointsTotalModel model)
        {
            // The ID is assigned only after the base insert accepts the model. When the base
            // insert refuses, the model is left unchanged and false is returned.
            if (!base.OnInsert(model)) return false;

            // set the default id
            model.ID = Guid.NewGuid();
            return true;
        }
    }
}
