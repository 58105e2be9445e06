/*
 * Loads register batch records from the Batch table through the shared factory base, handing
 * parameterized SqlCommands to base helpers that run them and map rows to IBatch models. Batches
 * are keyed by BatchNumber, which GetByID uses through the query text supplied in
 * GenerateGetModelByIDQuery. A batch counts as open when its Status is one of four listed codes,
 * and a register's open batch is the one with the highest such number. GetFullByBatchNumber loads
 * a batch and then, only when an ITransaction service is registered, fills its purchase history
 * and its tax and tender totals from that service. The single instance is created lazily through
 * Instance.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Factories;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Services;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;

namespace SelneRia.POS.Models.Transaction.Factories
{
    internal class BatchFactory : FactoryBase<IBatch, BatchModel>, IBatchFactory
    {
        #region Constants

        /// <summary>
        /// Returns one value: the highest BatchNumber among the register's rows whose Status is 0,
        /// 2, 4 or 6, or NULL when none match. For example, open batches 12 and 15 on one register
        /// give 15.
        /// </summary>
        private const string SQL_GET_CURRENT_OPEN_BATCHNUMBER = "SELECT MAX(BatchNumber) FROM [Batch]" +
                                                                              " WHERE ([Status] = 0 OR [Status] = 2 OR [Status] = 4 OR [Status] = 6) AND [RegisterID]=@RegisterID";


        /// <summary>
        /// Uses the same open-batch rule as the number query, but the subquery result picks out the
        /// whole row so it can be mapped to a model. With no open batch the outer query returns no
        /// rows.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Minor performance impact because there is no other constructor and no chance to refactor this, because implements interface method")]
        private const string SQL_GET_CURRENT_OPEN_BATCH = "SELECT * FROM [Batch]" +
                                                                  " WHERE BatchNumber =" +
                                                                  " (SELECT MAX(BatchNumber) FROM [Batch]" +
                                                                  " WHERE ([Status] = 0 OR [Status] = 2 OR [Status] = 4 OR [Status] = 6) AND [RegisterID]=@RegisterID)";

        /// <summary>
        /// Lists batches with their register's number and description for searching. The LEFT JOIN
        /// keeps batches whose register row is missing, and the register Number is exposed under
        /// the RegisterID alias. There is no WHERE clause, so callers append one.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Minor performance impact because there is no other constructor and no chance to refactor this, because implements interface method")]
        private const string SQL_SELECT_BATCH_REGISTER_BY_SEARCHCRITERIA = "SELECT Batch.BatchNumber, Register.Number as RegisterID, Register.Description as Register_Description, Batch.OpeningTime, Batch.ClosingTime\r\n" +
                                                                     "            FROM Batch LEFT JOIN Register ON Batch.RegisterID = Register.ID ";

        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Minor performance impact because there is no other constructor and no chance to refactor this, because implements interface method")]
        private const string SQL_SELECT_BATCH_BY_REGISTERID = "SELECT * FROM [Batch] " +
                                                                          " WHERE [RegisterID]=@RegisterID";

        /// <summary>
        /// Selects a batch-number range for one register, inclusive at both ends: start 10 and end
        /// 12 return batches 10, 11 and 12. A start above the end returns nothing.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Minor performance impact because there is no other constructor and no chance to refactor this, because implements interface method")]
        private const string SQL_SELECT_BATCH_FOR_ZZREPORT = "SELECT * FROM [Batch] " +
                                                                        " WHERE [RegisterID]=@RegisterID" +
                                                                        " AND [BatchNumber] >= @StartBatchNumber" +
                                                                        " AND [BatchNumber] <= @EndBatchNumber";

        /// <summary>
        /// Like the search listing, but the INNER JOIN drops batches without a matching register.
        /// The text already ends in a WHERE clause, so any extra filter must be joined with AND.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Minor performance impact because there is no other constructor and no chance to refactor this, because implements interface method")]
        private const string SQL_SELECT_BATCH_REGISTER_BY_REGISTERID = "SELECT Batch.BatchNumber, Register.Number as RegisterID, Register.Description as Register_Description, Batch.OpeningTime, Batch.ClosingTime\r\n" +
                                                                       "            FROM Batch INNER JOIN Register ON Batch.RegisterID = Register.ID WHERE [RegisterID]=@RegisterID ";
        #endregion

        #region Constructor

        /// <summary>
        /// Private, so Instance is the only way to obtain the factory.
        /// </summary>
        private BatchFactory()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Names the table that the base class uses for its generic operations.
        /// </summary>
        protected override string TableName
        {
            get { return "Batch"; }
        }

        #endregion

        #region IBatchFactory Members

        /// <summary>
        /// Looks up the batch through the base GetByID. Any exception, such as a database failure,
        /// is swallowed and turned into null, so a null result does not tell a missing batch apart
        /// from an error.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Getting by batchnumber returns null on exception")]
        public IBatch GetByBatchNumber(int batchNumber)
        {
            try
            {
                return GetByID(batchNumber);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null when the batch is not found. The extra collections are filled only if an
        /// ITransaction service is registered; otherwise the batch comes back with just its own
        /// columns.
        /// </summary>
        public IBatch GetFullByBatchNumber(int batchNumber)
        {
            IBatch batch = GetByBatchNumber(batchNumber);
            if (batch != null)
            {
                if (ServiceProvider.Instance.IsRegistered(typeof(ITransaction)))
                {
                    ITransaction transaction = (ITransaction)ServiceProvider.Instance.GetService(typeof(ITransaction));
                    batch.PurchaseHistoryCollection = transaction.PurchaseHistory_GetCollectionByBatchNumber(batch.BatchNumber);
                    batch.TaxTotals = transaction.TaxTotals_GetCollectionByBatchNumber(batchNumber);
                    batch.TenderTotals = transaction.TenderTotals_GetCollectionByBatchNumber(batchNumber);
                }
            }
            return batch;
        }

        /// <summary>
        /// Convenience overload that runs the open-batch query against the default connection
        /// string from RHSettingsBase.
        /// </summary>
        public IBatch GetCurrentOpenBatch(int registerID)
        {
            return GetCurrentOpenBatch(RHSettingsBase.ConnectionString, registerID);
        }

        /// <summary>
        /// Returns 0 when the register has no open batch. MAX then yields NULL, which either the
        /// null check or the int parse rejects, so callers must treat 0 as "no batch" rather than
        /// as a real number.
        /// </summary>
        public int GetCurrentOpenBatchNumber(int registerID)
        {
            SqlCommand command = new SqlCommand(SQL_GET_CURRENT_OPEN_BATCHNUMBER);
            command.Parameters.AddWithValue("@RegisterID", registerID);
            object result = OnExecuteScalar(command);
            int intResult = 0;
            if (result != null)
            {
                if (int.TryParse(result.ToString(), out intResult))
                {
                    return intResult;
                }
            }
            return 0;
        }

        /// <summary>
        /// Get the collection of Batch models by the register ID
        /// </summary>
        /// <param name="registerID"></param>
        /// <returns></returns>
        public IEnumerable<IBatch> GetCollectionByRegisterID(int registerID)
        {
            // Returns every batch for the register, whatever its status.
            SqlCommand select = new SqlCommand(SQL_SELECT_BATCH_BY_REGISTERID);
            select.Parameters.AddWithValue("@RegisterID", registerID);

            return OnExecuteQuery(select);
        }

        /// <summary>
        /// Gathers the batches covered by a report over a batch-number range. All three values are
        /// bound as parameters rather than written into the SQL text.
        /// </summary>
        public IEnumerable<IBatch> Batch_GetForZZReport(int registerID, int startBatchNumber, int endBatchNumber)
        {
            SqlCommand command = new SqlCommand(SQL_SELECT_BATCH_FOR_ZZREPORT);
            command.Parameters.AddWithValue("@RegisterID", registerID);
            command.Parameters.AddWithValue("@StartBatchNumber", startBatchNumber);
            command.Parameters.AddWithValue("@EndBatchNumber", endBatchNumber);
            return OnExecuteQuery(command);
        }

        public IEnumerable<IBatch> GetCollectionByRegisterID(int registerID, string searchCriteria)
        {
            // The bracketed names are split on commas and passed to DbHelper to build the search
            // filter. BatchNumber belongs to Batch, while Number and Description come from the
            // joined Register table.
            string columnNames = "[BatchNumber]" + "," +
                                 "[Number]" + "," +
                                 "[Description]";

            string sql = SQL_SELECT_BATCH_REGISTER_BY_REGISTERID;
            // A null or empty search string leaves only the register filter, so all of that
            // register's batches are returned.
            if (!string.IsNullOrEmpty(searchCriteria))
            {
                string whereString = DbHelper.GetSqlWhereFromSearchString(columnNames.Split(','), searchCriteria);
                // AND is used because the base query already has a WHERE clause.
                sql += " AND " + whereString; // ! DB dependent
            }
            // ORDER BY must come after any appended filter for the SQL to stay valid.
            sql += " ORDER BY Batch.BatchNumber"; // ! DB dependent
            SqlCommand command = new SqlCommand(sql);
            command.Parameters.AddWithValue("@RegisterID", registerID);
            return OnExecuteQuery(command);
        }

        /// <summary>
        /// Works like the register overload but across all registers. Null or empty criteria return
        /// every batch.
        /// </summary>
        public IEnumerable<IBatch> GetCollectionBySearchCriteria(string searchCriteria)
        {
            new System.Collections.ObjectModel.ObservableCollection<IBatch>();
            // Hard-coded column names !!! Must NOT contains spaces!
            string columnNames = "[BatchNumber]" + "," +
                                 "[Number]" + "," +
                                 "[Description]";
            string sql = SQL_SELECT_BATCH_REGISTER_BY_SEARCHCRITERIA;
            if (!string.IsNullOrEmpty(searchCriteria))
            {
                string whereString = DbHelper.GetSqlWhereFromSearchString(columnNames.Split(','), searchCriteria);
                // WHERE is used here because this base query has none, unlike the register
                // variant.
                sql += " WHERE " + whereString; // ! DB dependent
            }
            sql += " ORDER BY Batch.BatchNumber"; // ! DB dependent
            SqlCommand command = new SqlCommand(sql);
            return OnExecuteQuery(command);
        }

        /// <summary>
        /// Returns the first mapped row of the open-batch query on the given connection, which lets
        /// a caller read a database other than the default one.
        /// </summary>
        public IBatch GetCurrentOpenBatch(string connectionString, int registerID)
        {
            SqlCommand select = new SqlCommand(SQL_GET_CURRENT_OPEN_BATCH);
            select.Parameters.AddWithValue("@RegisterID", registerID);

            return OnGetFirstModel(connectionString, select);
        }

        #endregion

        /// <summary>
        /// Supplies the base class with its by-ID query. The {0} slot takes the key, so GetByID in
        /// this factory matches on BatchNumber, and GetByBatchNumber relies on that.
        /// </summary>
        protected override string GenerateGetModelByIDQuery()
        {
            return "SELECT TOP(1) * FROM " + TableName + " WHERE [BatchNumber] = {0}";
        }
        #region Factory Methods

        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "There is no other constructor and no chance to refactor this, because implements interface method")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "The complexitdy is okay for this method but the tool's default is very conservative")]
        public static IBatchFactory Instance
        {
            get
            {
                // Created on first access and reused by every later call.
                if (instance == null)
                {
                    instance = new BatchFactory();
                }
                return instance;
            }
        }
        #endregion

        #region Fields

        /// <summary>
        /// Holds the single factory once Instance has created it; null before that.
        /// </summary>
        static IBatchFactory instance;

        #endregion
    }
}
