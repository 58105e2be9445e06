/*
 * Reads NonTenderTransaction rows through the generic factory base and adds one query that finds
 * all of them for a given item. The item ID is bound as a parameter, and the base helper maps the
 * rows to models. Instance creates the single factory on first use.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;

namespace SelneRia.POS.Models.Transaction.Factories
{
    internal class NonTenderTransactionFactory : FactoryBase<INonTenderTransaction, NonTenderTransactionModel>, INonTenderTransactionFactory
    {

        #region Constants

        /// <summary>
        /// Holds the single factory once Instance has created it; null until then.
        /// </summary>
        static INonTenderTransactionFactory instance;

        /// <summary>
        /// Selects every non-tender row for the item. An item with none matches no rows.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Minor performance impact because there is no other constructor and no chance to refactor this, because implements interface method")]
        private const string SQL_SELECT_MULTIPLE_NonTenderTransaction_BY_ITEMID = "SELECT * FROM [NonTenderTransaction] WHERE [ItemID]=@ItemID";

        #endregion

        #region Constructor

        /// <summary>
        /// Private, so Instance is the only way to obtain the factory.
        /// </summary>
        private NonTenderTransactionFactory()
        {
        }

        #endregion

        #region Properties

        protected override string TableName
        {
            get { return "NonTenderTransaction"; }
        }

        #endregion

        #region INonTenderTransactionFactory Members

        /// <summary>
        /// Builds a fresh command on each call, so parameters never carry over between calls.
        /// </summary>
        public IEnumerable<INonTenderTransaction> GetCollectionByItemID(int itemID)
        {
            SqlCommand selectNonTenderTransaction = new SqlCommand(SQL_SELECT_MULTIPLE_NonTenderTransaction_BY_ITEMID);
            selectNonTenderTransaction.Parameters.AddWithValue("@ItemID", itemID);

            return OnExecuteQuery(selectNonTenderTransaction);
        }

        public static INonTenderTransactionFactory Instance
        {
            get
            {
                // The first access creates the instance; later calls return the same one.
                if (instance == null)
                {
                    instance = new NonTenderTransactionFactory();
                }
                return instance;
            }
        }
        #endregion
    }
}
