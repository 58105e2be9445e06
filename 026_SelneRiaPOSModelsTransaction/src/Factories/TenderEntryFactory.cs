/*
 * Reads tender entry rows by batch number, transaction number, payment ID or order history ID
 * using parameterized SQL, and exposes one lazily created shared instance. The transaction-number
 * and payment-ID lookups come back ordered by ID and have each entry's Tender filled in from
 * TenderFactory. The batch and order-history lookups return rows without that step. GetFullByID
 * instead pulls the batch and the purchase history through an ITransaction service that it
 * resolves at call time.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Services;

namespace SelneRia.POS.Models.Transaction.Factories
{
    /// <summary>A tender entry factory.</summary>
    /// <seealso cref="CacheableFactoryBase{T,O}"/>
    /// <seealso cref="ITenderEntryFactory"/>
    internal class TenderEntryFactory : CacheableFactoryBase<ITenderEntry, TenderEntryModel>, ITenderEntryFactory
    {
        const string SQL_SELECT_SINGLE_BY_ID = "SELECT TOP(1) * FROM [TenderEntry] "
                                                + " WHERE [TransactionNumber]=@ID";

        const string SQL_SELECT_MULTIPLE_BY_BATCHNUMBER = "SELECT * FROM [TenderEntry] "
                                                            + " WHERE [BatchNumber]=@BatchNumber";

        /// <summary>
        /// ORDER BY ID returns entries in ascending ID order, unlike the batch and order-history
        /// queries, which leave row order to the database.
        /// </summary>
        const string SQL_SELECT_MULTIPLE_BY_TRANSACTIONNUMBER = "SELECT * FROM [TenderEntry] "
                                                            + " WHERE [TransactionNumber]=@TransactionNumber ORDER BY ID";

        const string SQL_SELECT_MULTIPLE_BY_PAYMENTID = "SELECT * FROM [TenderEntry] "
                                                            + " WHERE [PaymentID]=@PaymentID ORDER BY ID";
        
        const string SQL_SELECT_MULTIPLE_BY_ORDERHISTORYID = "SELECT * FROM [TenderEntry] "
                                                             + " WHERE [OrderHistoryID]=@OrderHistoryID";

        static ITenderEntryFactory instance;

        TenderEntryFactory() : base()
        {
        }

        #region ITenderEntryFactory Members

        public static ITenderEntryFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TenderEntryFactory();
                }

                return instance;
            }
        }

        protected override string TableName
        {
            get { return "TenderEntry"; }
        }

        public ITenderEntry GetFullByID(int id)
        {
            ITenderEntry model = GetByID(id);
            // Both the row and a registered ITransaction service are required; if either is
            // missing, the bare model or null is returned without related data.
            if (model != null && ServiceProvider.Instance.IsRegistered(typeof(ITransaction)))
            {
                var transaction = (ITransaction)ServiceProvider.Instance.GetService(typeof(ITransaction));
                // A number of 0 is treated as unset, so the matching lookup is skipped.
                if (model.BatchNumber != 0)
                    model.Batch = transaction.Batch_GetByBatchNumber(model.BatchNumber);

                if (model.TransactionNumber != 0)
                    model.PurchaseHistory = transaction.PurchaseHistory_GetByTransactionNumber(model.TransactionNumber);
            }
            return model;
        }

        public IEnumerable<ITenderEntry> GetCollectionByBatchNumber(int batchNumber)
        {
            var command = new SqlCommand(SQL_SELECT_MULTIPLE_BY_BATCHNUMBER);
            command.Parameters.AddWithValue("@BatchNumber", batchNumber);

            return OnExecuteQuery(command);
        }

        public IEnumerable<ITenderEntry> GetCollectionByTransactionNumber(int transactionNumber)
        {
            var command = new SqlCommand(SQL_SELECT_MULTIPLE_BY_TRANSACTIONNUMBER);
            command.Parameters.AddWithValue("@TransactionNumber", transactionNumber);
            var result = OnExecuteQuery(command);
            // Each entry is filled in before the sequence is returned, and the same sequence
            // object is handed back rather than a new list.
            foreach (var entry in result)
            {
                UpdateModel(entry);
            }
            return result;
        }

        public IEnumerable<ITenderEntry> GetCollectionByPaymentID(int paymentId)
        {
            var command = new SqlCommand(SQL_SELECT_MULTIPLE_BY_PAYMENTID);
            command.Parameters.AddWithValue("@PaymentID", paymentId);
            var result = OnExecuteQuery(command);
            foreach (var entry in result)
            {
                UpdateModel(entry);
            }
            return result;
        }

        private void UpdateModel(ITenderEntry entry)
        {
            // Null entries are skipped; the tender is fetched by TenderID from TenderFactory's
            // shared instance.
            if (entry != null)
            {
                entry.Tender = TenderFactory.Instance.GetByID(entry.TenderID);
            }
        }
        
        public IEnumerable<ITenderEntry> GetCollectionByOrderHistoryID(int orderHistoryID)
        {
            var command = new SqlCommand(SQL_SELECT_MULTIPLE_BY_ORDERHISTORYID);
            command.Parameters.AddWithValue("@OrderHistoryID", orderHistoryID);

            return OnExecuteQuery(command);
        }

        #endregion
    }
}
