/*
 * Manages the entry rows of held transactions in the TransactionHoldEntry table, on an extendable
 * base that pairs each entry model with an extension model. An entry can be deleted as a model, or
 * by ID after it is loaded. All of a hold's entries can also be removed at once with a single
 * DELETE statement. Reading a hold's entries returns them in DBTimeStamp order.
 * TransactionHoldFactory uses the bulk delete before removing a hold. The factory is a lazily
 * created singleton.
 */
namespace SelneRia.POS.Models.Transaction.Factories
{
    /// <summary>
    /// Define the transaction hold entry factory.
    /// </summary>
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using SelneRia.POS.Core.Shared;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Factories;
    using SelneRia.POS.Core.Shared.Contracts.Models;

    internal class TransactionHoldEntryFactory : ExtendableModelFactoryBase<ITransactionHoldEntry, TransactionHoldEntryModel, ITransactionHoldEntryExt, TransactionHoldEntryExtModel>, ITransactionHoldEntryFactory
    {
        #region Constants

        #region Queries

        /// <summary>
        /// Removes every entry of a hold in one statement, without loading the entries or going
        /// through OnDelete.
        /// </summary>
        private const string SQL_DELETE_BY_HOLDID = "DELETE [TransactionHoldEntry] WHERE [TransactionHoldID]=@TransactionHoldID";

        /// <summary>
        /// Entries come back with the oldest DBTimeStamp first.
        /// </summary>
        private const string SQL_SELECT_MULTIPLE_TRANSACTION_BY_TRANSACTIONNUMBER = "SELECT * FROM [TransactionHoldEntry]  WHERE TransactionHoldID=@TransactionID ORDER BY DBTimeStamp";

        #endregion

        #endregion Constants

        #region Variables

        private static ITransactionHoldEntryFactory instance;

        #endregion Variables

        #region Constructors

        private TransactionHoldEntryFactory()
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The instance is created on first access, and the private constructor makes this the only
        /// way to get one.
        /// </summary>
        public static ITransactionHoldEntryFactory Instance
        {
            get
            {
                if (instance == null)
                    instance = new TransactionHoldEntryFactory();

                return instance;
            }
        }

        protected override string TableName
        {
            get
            {
                return "TransactionHoldEntry";
            }
        }

        #endregion Properties

        #region Methods

        public bool Delete(ITransactionHoldEntry model)
        {
            return OnDelete(model);
        }

        public bool Delete(int id)
        {
            // The entry is loaded first, so an unknown ID returns false instead of attempting a
            // delete.
            ITransactionHoldEntry model = GetByID(id);

            if (model == null)
                return false;

            return Delete(model);
        }

        public void DeleteByHoldId(int holdId)
        {
            SqlCommand getQuery = new SqlCommand(SQL_DELETE_BY_HOLDID);
            getQuery.Parameters.AddWithValue("@TransactionHoldID", holdId);
            // No row count is returned, so a hold with no entries looks the same as one whose
            // entries were removed.
            OnExecuteNonQuery(getQuery);
        }

        public IEnumerable<ITransactionHoldEntry> GetCollectionByTransactionNumber(int transactionNumber)
        {
            SqlCommand getQuery = new SqlCommand(SQL_SELECT_MULTIPLE_TRANSACTION_BY_TRANSACTIONNUMBER);
            // The value is matched against the TransactionHoldID column, whatever the method and
            // parameter names suggest.
            getQuery.Parameters.AddWithValue("@TransactionID", transactionNumber);

            return this.OnExecuteQuery(getQuery);
        }

        #endregion Methods
    }
}
