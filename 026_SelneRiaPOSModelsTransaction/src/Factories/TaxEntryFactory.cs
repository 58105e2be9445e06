/*
 * Loads tax entry rows for a transaction entry or a transaction number by building parameterized
 * SQL commands and passing them to the base query helper, and exposes one shared instance created
 * on first access. GetFullByID adds the related purchase history entry and sales tax through
 * FinalizeModel, which does nothing unless the base Transaction is set.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction.Factories
{
    /// <summary>A tax entry factory.</summary>
    /// <seealso cref="CacheableFactoryBase{T,O}"/>
    /// <seealso cref="ITaxEntryFactory"/>
    internal class TaxEntryFactory : CacheableFactoryBase<ITaxEntry, TaxEntryModel>, ITaxEntryFactory
    {
        /// <summary>
        /// Both queries bind their key as a parameter rather than joining it into the SQL text; the
        /// two collection methods below differ only in which column they match.
        /// </summary>
        const string SQL_SELECT_MULTIPLE_TAXENTRY_BY_TRANSACTIONENTRYID = "SELECT * FROM [TaxEntry] "
                                                                          + " WHERE [TransactionEntryID]=@TransactionEntryID";

        const string SQL_SELECT_MULTIPLE_TAXENTRY_BY_TRANSACTIONNUMBER = "SELECT * FROM [TaxEntry] "
                                                                         + " WHERE [TransactionNumber]=@TransactionNumber";

        static ITaxEntryFactory instance;

        TaxEntryFactory() : base()
        {
        }

        #region ITaxEntryFactory Members

        public static ITaxEntryFactory Instance
        {
            get
            {
                // The instance is created on the first read and every later read returns that same
                // object, so all callers share one factory.
                if (instance == null)
                {
                    instance = new TaxEntryFactory();
                }

                return instance;
            }
        }

        protected override string TableName
        {
            get { return "TaxEntry"; }
        }

        public IEnumerable<ITaxEntry> GetCollectionByTransactionEntryID(int transactionEntryID)
        {
            var command = new SqlCommand(SQL_SELECT_MULTIPLE_TAXENTRY_BY_TRANSACTIONENTRYID);
            command.Parameters.AddWithValue("@TransactionEntryID", transactionEntryID);

            return OnExecuteQuery(command);
        }

        public IEnumerable<ITaxEntry> GetCollectionByTransactionNumber(int transactionNumber)
        {
            var command = new SqlCommand(SQL_SELECT_MULTIPLE_TAXENTRY_BY_TRANSACTIONNUMBER);
            command.Parameters.AddWithValue("@TransactionNumber", transactionNumber);

            return OnExecuteQuery(command);
        }

        public ITaxEntry GetFullByID(int id)
        {
            var model = GetByID(id);
            // A missing row yields null, which is returned without finalizing.
            if (model != null)
            {
                FinalizeModel(model);
            }
            return model;
        }

        protected override void FinalizeModel(ITaxEntry model)
        {
            if (Transaction != null)
            {
                // Zero is treated as no link, so each lookup is skipped when its key is 0; for
                // example a row with TransactionEntryID 0 and TaxID 7 gets only its SalesTax set.
                if (model.TransactionEntryID != 0)
                {
                    model.PurchaseHistoryEntryModel = Transaction.PurchaseHistoryEntry_GetByID(model.TransactionEntryID);
                }

                if (model.TaxID != 0)
                {
                    model.SalesTax = Transaction.SalesTax_GetByID(model.TaxID);
                }
            }
        }
        #endregion
    }
}
