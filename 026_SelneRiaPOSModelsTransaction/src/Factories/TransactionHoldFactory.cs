/*
 * Deletes held transactions together with their entries, and reports whether any transaction is on
 * hold. Deleting a hold first removes all of its TransactionHoldEntry rows through
 * TransactionHoldEntryFactory, then deletes the hold row itself. The factory is a lazily created
 * singleton reached through Instance.
 */
namespace SelneRia.POS.Models.Transaction.Factories
{
    /// <summary>
    /// Define the transaction hold factory.
    /// </summary>
    using System.Data.SqlClient;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Factories;
    using SelneRia.POS.Core.Shared.Contracts.Models;

    internal class TransactionHoldFactory : FactoryBase<ITransactionHold, TransactionHoldModel>, ITransactionHoldFactory
    {
        #region Constants

        #region Queries

        /// <summary>
        /// Yields 1 whenever TransactionHold has at least one row, no matter which register or
        /// customer it belongs to.
        /// </summary>
        private const string SQL_TRANSACTIONHOLD_EXISTS = "SELECT CAST(CASE WHEN EXISTS(SELECT 1 FROM[dbo].[TransactionHold]) THEN 1 ELSE 0 END AS BIT)";

        #endregion

        #endregion Constants

        #region Variables

        private static ITransactionHoldFactory instance;

        #endregion Variables

        #region Constructors

        private TransactionHoldFactory()
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The instance is created on first access, and the private constructor makes this the only
        /// way to get one.
        /// </summary>
        public static ITransactionHoldFactory Instance
        {
            get
            {
                if (instance == null)
                    instance = new TransactionHoldFactory();

                return instance;
            }
        }

		protected override string TableName
        {
            get
            {
                return "TransactionHold";
            }
        }

        #endregion Properties

        #region Methods
        /// <summary>
        /// Loading first makes an unknown ID return false rather than attempting any delete.
        /// </summary>
        public bool Delete(int transactionHoldID)
        {
            ITransactionHold model = GetByID(transactionHoldID);
            if (model == null)
                return false;

            return Delete(model);
        }

        /// <summary>
        /// The model must not be null, since model.ID is read before anything else. The result
        /// reflects only the hold deletion, because the entry delete returns nothing.
        /// </summary>
        public bool Delete(ITransactionHold model)
        {
            //delete transaction holdentries first
            TransactionHoldEntryFactory.Instance.DeleteByHoldId(model.ID);

            //delete transaction hold
            return this.OnDelete(model);
        }

        public bool IsOnHold()
        {

            SqlCommand getQuery = new SqlCommand(SQL_TRANSACTIONHOLD_EXISTS);
            // True whenever at least one hold row exists anywhere in the table.
            return this.OnExecuteScalar<bool>(getQuery) == true;
        }


        #endregion Methods
    }
}
