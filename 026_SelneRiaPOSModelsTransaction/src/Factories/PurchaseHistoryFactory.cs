/*
 * Loads purchase history (transaction) records from the Transaction and TransactionHold tables
 * through the FactoryBase query helpers, exposed as one lazily created instance. Simple lookups
 * return rows as read. The "Full" methods and the customer lookup pass each model through
 * FinalizeModel_Temp, which adds the customer, cashier, shipping address, line, tender and tax
 * collections and the recalled transaction. Held transactions come from TransactionHold, with
 * columns aliased to match the model, and are enriched by their own method. The next-number
 * queries take the most recent row by time and add one.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Helpers;

namespace SelneRia.POS.Models.Transaction.Factories
{
    internal class PurchaseHistoryFactory : FactoryBase<IPurchaseHistory, PurchaseHistoryModel>, IPurchaseHistoryFactory
    {
        /// <summary>
        /// Exact lookup by transaction number with no RecallType filter, so it can return rows that
        /// the collection queries drop with RecallType &lt;&gt; -1.
        /// </summary>
        private const string SQL_SELECT_BY_TRANSACTION_NUMBER = "SELECT * FROM [Transaction] " +
                                                                " WHERE [TransactionNumber]=@TransactionNumber";

        /// <summary>
        /// Newest first by transaction number, capped at 1000 rows, skipping rows whose RecallType
        /// is -1.
        /// </summary>
        private const string SQL_SELECT_MULTIPLE_BY_BATCHNUMBER =
            "SELECT TOP 1000 * FROM [Transaction]" +
            " WHERE [BatchNumber]=@BatchNumber" +
            " AND RecallType <> -1 " +
            " ORDER BY [TransactionNumber] DESC";

        /// <summary>
        /// Because of the CustomerID &gt; 0 clause, a customer id of 0 or below returns no rows
        /// even when such rows exist.
        /// </summary>
        private const string SQL_SELECT_BY_CUSTOMER_ID = "SELECT TOP 1000 * " +
                                                         "FROM [Transaction] " +
                                                         " WHERE [CustomerID]=@CustomerID" +
                                                         " AND RecallType <> -1 AND [CustomerID] > 0 " +
                                                         "ORDER BY [TransactionNumber] DESC";

        /// <summary>
        /// Unlike the batch and customer queries, this has no ORDER BY, so the database decides the
        /// row order and which rows fall under the 1000 cap.
        /// </summary>
        private const string SQL_SELECT_BY_RECALL_ID = "SELECT TOP 1000 * FROM [Transaction] " +
                                                       " WHERE RecallType <> -1 AND " +
                                                       "RecallID = @RecallID";

        /// <summary>
        /// No row cap and no RecallType filter, unlike SQL_SELECT_MULTIPLE_BY_BATCHNUMBER; the full
        /// batch load reads every row of the batch.
        /// </summary>
        private const string SQL_SELECT_ALL_BY_BATCHNUMBER = "SELECT  * FROM [Transaction]" +
                                                             " WHERE [BatchNumber]=@BatchNumber";


        /// <summary>
        /// Renames the TransactionHold columns ID, DiscountPercent and TransactionTime to the
        /// Transaction column names the model mapping reads, then also selects every raw column.
        /// </summary>
        private const string SQL_SELECT_TRANSACTION_HOLD_BY_ID = "SELECT Trans.ID as TransactionNumber," +
                                                                 "DiscountPercent as TransactionDiscount," +
                                                                 " TransactionTime as Time, " +
                                                                 "* FROM [TransactionHold] as Trans" +
                                                                 " WHERE [ID]=@TransactionNumber";

        /// <summary>
        /// Takes the row with the latest [time] in the batch, not the highest number, and adds one:
        /// if that row's number is 57, the result is 58. An empty batch yields no row.
        /// </summary>
        private const string SQL_SELECT_NEXT_TRANSACTIONNUMBER_BY_BATCHNUMBER = "SELECT TOP 1 [TransactionNumber] " +
                                                                                "+ 1 " +
                                                                                "FROM [Transaction] " +
                                                                                " WHERE  [BatchNumber]=@BatchNumber " +
                                                                                "ORDER BY [time]" +
                                                                                " " +
                                                                                "DESC";

        /// <summary>
        /// Same rule as the batch version but across every batch in the table.
        /// </summary>
        private const string SQL_SELECT_NEXT_TRANSACTIONNUMBER = "SELECT TOP 1 [TransactionNumber] + 1 FROM " +
                                                                 "[Transaction] ORDER" +
                                                                 " BY [time] DESC";

        /// <summary>
        /// Reads the Payment table's ID column with the same latest-by-time rule and takes no
        /// parameters.
        /// </summary>
        private const string SQL_SELECT_NEXT_PAYMENTNNUMBER = "SELECT TOP 1 [ID] + 1 FROM [Payment] ORDER BY [Time] DESC";

        /// <summary>
        /// Set on the first read of Instance and reused after that.
        /// </summary>
        private static IPurchaseHistoryFactory instance;
        private PurchaseHistoryFactory()
        {
        }

        /// <summary>
        /// Creates the factory on first access and returns that same object on every later access.
        /// </summary>
        public static IPurchaseHistoryFactory Instance
        {
            get
            {
                if (instance == null)
                    instance = new PurchaseHistoryFactory();

                return instance;
            }
        }

        #region Property

        protected override string TableName
        {
            get { return "Transaction"; }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Adds related objects to a model already read from Transaction. Each lookup through
        /// Transaction runs only when that source is set and the id it needs is non-zero, so a
        /// model with CustomerID 0 keeps whatever Customer it already had. A null model is returned
        /// at once. Called once per row, it issues several extra queries for every transaction.
        /// </summary>
        private void FinalizeModel_Temp(IPurchaseHistory model)
        {
            if (model == null)
                return;

            if (Transaction != null)
            {
                if (model.ShipToID != 0)
                    model.ShippingAddress = Transaction.ShippingAddress_GetByID(model.ShipToID);

                if (model.CustomerID != 0)
                    model.Customer = Transaction.Customer_Get(model.CustomerID);

                if (model.CashierID != 0)
                    model.Cashier = Transaction.Cashier_GetByID(model.CashierID);

                //Get data we need for merchandise sale (e.g. refund of an refund)
                if (model.TransactionNumber != 0)
                {
                    model.PurchaseHistoryEntryCollection =
                        Transaction.PurchaseHistoryEntry_GetCollectionByTransactionNumber(
                            model.TransactionNumber);
                    model.TenderEntryCollection = Transaction.TenderEntry_GetCollectionByTransactionNumber(
                        model.TransactionNumber);
                    model.TaxEntryCollection = Transaction.TaxEntry_GetCollectionByTransactionNumber(
                        model.TransactionNumber);
                }
            }

            //Get RecallTransaction just in case we're dealing with a recall transaction (e.g. refunding a purchase from a few days ago)
            model.RecallTransaction = GetByTransactionNumber(model.RecallID);
        }

        #endregion

        #region IPurchaseHistoryFactory implementation

        /// <summary>
        /// The result is one past the ID of the most recent Payment by Time in the whole table,
        /// returned through OnExecuteScalar.
        /// </summary>
        public int? GetNextPaymentNumber(int batchNumber)
        {
            SqlCommand command = new SqlCommand(SQL_SELECT_NEXT_PAYMENTNNUMBER);
            command.Parameters.AddWithValue("@BatchNumber", batchNumber);

            return OnExecuteScalar<int>(command);
        }

        /// <summary>
        /// Runs SQL_SELECT_NEXT_TRANSACTIONNUMBER, so the number is one past the most recent
        /// transaction by time in any batch.
        /// </summary>
        public int? GetNextTransactionNumber(int batchNumber)
        {
            SqlCommand command = new SqlCommand(SQL_SELECT_NEXT_TRANSACTIONNUMBER);
            command.Parameters.AddWithValue("@BatchNumber", batchNumber);

            return OnExecuteScalar<int>(command);
        }

        /// <summary>
        /// Reads the row without related data. FinalizeModel_Temp also calls it to load the
        /// recalled transaction.
        /// </summary>
        public IPurchaseHistory GetByTransactionNumber(int transactionNumber)
        {
            SqlCommand command = new SqlCommand(SQL_SELECT_BY_TRANSACTION_NUMBER);
            command.Parameters.AddWithValue("@TransactionNumber", transactionNumber);

            return OnGetFirstModel(command);
        }


        /// <summary>
        /// Returns the capped, RecallType-filtered list as read, without the enrichment step.
        /// </summary>
        public IEnumerable<IPurchaseHistory> GetCollectionByBatchNumber(int batchNumber)
        {
            SqlCommand command = new SqlCommand(SQL_SELECT_MULTIPLE_BY_BATCHNUMBER);
            command.Parameters.AddWithValue("@BatchNumber", batchNumber);

            return OnExecuteQuery(command, true);
        }

        /// <summary>
        /// Every returned model goes through FinalizeModel_Temp, so up to 1000 rows each cause
        /// several more lookups.
        /// </summary>
        public IEnumerable<IPurchaseHistory> GetCollectionByCustomerId(int customerId)
        {
            SqlCommand command = new SqlCommand(SQL_SELECT_BY_CUSTOMER_ID);
            command.Parameters.AddWithValue("@CustomerID", customerId);

            IEnumerable<IPurchaseHistory> orderCollection = OnExecuteQuery(command, true);

            foreach (IPurchaseHistory current in orderCollection)
            {
                FinalizeModel_Temp(current);
            }

            return orderCollection;
        }

        /// <summary>
        /// Lists transactions whose RecallID matches, leaving out RecallType -1. Models are not
        /// enriched.
        /// </summary>
        public IEnumerable<IPurchaseHistory> GetCollectionByRecallID(int recallId)
        {
            SqlCommand command = new SqlCommand(SQL_SELECT_BY_RECALL_ID);
            command.Parameters.AddWithValue("@RecallID", recallId);

            return OnExecuteQuery(command);
        }


        /// <summary>
        /// Uses the same query as GetByTransactionNumber, then runs FinalizeModel_Temp. If the read
        /// yields null, FinalizeModel_Temp returns at once and null is passed back.
        /// </summary>
        public IPurchaseHistory GetFullByTransactionNumber(int transactionNumber)
        {
            SqlCommand command = new SqlCommand(SQL_SELECT_BY_TRANSACTION_NUMBER);
            command.Parameters.AddWithValue("@TransactionNumber", transactionNumber);

            IPurchaseHistory transaction = OnGetFirstModel(command, true);
            FinalizeModel_Temp(transaction);

            return transaction;
        }

        /// <summary>
        /// connectionString lets the load run against another database. The shared
        /// RHSettingsBase.ConnectionString is switched to it for the query and the enrichment.
        /// Afterwards it is set to the primary connection string, not to the value it held before
        /// the call.
        /// </summary>
        public IEnumerable<IPurchaseHistory> GetFullCollectionByBatchNumber(int batchNumber,
            string connectionString = null)
        {
            SqlCommand command = new SqlCommand(SQL_SELECT_ALL_BY_BATCHNUMBER);
            command.Parameters.AddWithValue("@BatchNumber", batchNumber);

            // Switches only when the string is non-blank and differs from the current setting;
            // otherwise the current setting is used.
            if (!string.IsNullOrWhiteSpace(connectionString) &&
                RHSettingsBase.ConnectionString != connectionString) 
                    RHSettingsBase.ConnectionString = connectionString;

            IEnumerable<IPurchaseHistory> orderCollection = OnExecuteQuery(RHSettingsBase.ConnectionString, command, true);

            // Enrichment runs while the switched setting is still in place, before the reset
            // below.
            foreach (IPurchaseHistory current in orderCollection)
            {
                FinalizeModel_Temp(current);
            }

            RHSettingsBase.ConnectionString = RHSettingsBase.GetPrimaryConnectionString();
            return orderCollection;
        }

        /// <summary>
        /// Loads a held transaction and prepares it as a work-in-process sale. Its collections are
        /// replaced with empty ones and ExchangeID is set to 0. Lines then come from the
        /// hold-specific entry query. Customer, recall transaction, sales rep and shipping address
        /// are loaded only when their ids are non-zero. Tax and tender totals stay empty.
        /// </summary>
        public IPurchaseHistory GetFullTransactionHoldByTransactionNumber(int transactionNumber)
        {
            SqlCommand command = new SqlCommand(SQL_SELECT_TRANSACTION_HOLD_BY_ID);
            command.Parameters.AddWithValue("@TransactionNumber", transactionNumber);

            IPurchaseHistory model = OnGetFirstModel(command, true);
            model.TaxTotalsCollection = new System.Collections.ObjectModel.ObservableCollection<ITaxTotals>();
            model.PurchaseHistoryEntryCollection = new System.Collections.ObjectModel.ObservableCollection<IPurchaseHistoryEntry>();
            model.TenderTotalsCollection = new System.Collections.ObjectModel.ObservableCollection<ITenderTotals>();
            model.Status = Core.Shared.Enumerations.Status.WorkInProcess;
            model.ExchangeID = 0;
            model.TaxTotalsCollection = new System.Collections.ObjectModel.ObservableCollection<ITaxTotals>();
            model.PurchaseHistoryEntryCollection = new System.Collections.ObjectModel.ObservableCollection<IPurchaseHistoryEntry>();
            model.TenderTotalsCollection = new System.Collections.ObjectModel.ObservableCollection<ITenderTotals>();

            // Replaces the empty entry collection set above with the lines stored for the hold.
            model.PurchaseHistoryEntryCollection = Transaction.PurchaseHistoryEntry_GetCollectionByTransactionNumberForHold(transactionNumber);

            if (model.CustomerID != 0)
                model.Customer = Transaction.Customer_Get(model.CustomerID);

            // Unlike FinalizeModel_Temp, this skips the recall lookup when RecallID is 0.
            if (model.RecallID != 0)
            {
                model.RecallTransaction =
                    GetByTransactionNumber(model.RecallID);
            }


            if (model.SalesRepID != 0)
                model.SalesRep = Transaction.SalesRep_GetByID(model.SalesRepID);

            if (model.ShipToID != 0)
                model.ShippingAddress = Transaction.ShippingAddress_GetByID(model.ShipToID);

            return model;
        }

        #endregion

        /// <summary>
        /// Left empty. Enrichment in this class happens only where FinalizeModel_Temp or the hold
        /// method calls it.
        /// </summary>
        protected override void FinalizeModel(IPurchaseHistory model)
        {
        }
    }
}
