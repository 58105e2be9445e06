/*
 * Reads points history rows from RHL_PointsHistory by account, by account and program, or by
 * transaction number. Each inserted record gets a new Guid once the base insert accepts it. The
 * account number is passed through SqlValueHelper before it is quoted into the query.
 */
using SelneRia.Loyalty.Common.Models;
using MELDADEX.Framework.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelneRia.Loyalty.Common.Factories
{
    public class PointsHistoryFactory : LoyaltyFactoryBase<PointsHistoryModel>
    {
        public override bool LazyLoad
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns the account's history across every loyalty program.
        /// </summary>
        public IEnumerable<PointsHistoryModel> GetPointHistoryByCustomer(string accountNumber)
        {
            accountNumber = SqlValueHelper.QualifyStringValueForQuery(accountNumber);
            string queryToSearch = "SELECT * FROM [RHL_PointsHistory]  WHERE [AccountNumber] = '" + accountNumber + "'";
            return this.GetItems(queryToSearch);
        }

        public IEnumerable<PointsHistoryModel> GetPointHistoryByTransaction(int transactionNumber)
        {
            // The transaction number is an int, so it is written into the query without quotes.
            string queryToSearch = string.Format("SELECT * FROM [RHL_PointsHistory]  WHERE [TransactionNumber] = {0}", transactionNumber);
            return this.GetItems(queryToSearch);
        }


        /// <summary>
        /// Narrows the account's history to one loyalty program, whose ID is written as quoted Guid
        /// text.
        /// </summary>
        public IEnumerable<PointsHistoryModel> GetPointHistoryByCustomer(string accountNumber, Guid loyaltyID)
        {
            accountNumber = SqlValueHelper.QualifyStringValueForQuery(accountNumber);
            string queryToSearch = string.Format("SELECT * FROM [RHL_PointsHistory]  WHERE [AccountNumber] = '{0}' AND [LoyaltyProgramID] = '{1}'", accountNumber, loyaltyID);
            return this.GetItems(queryToSearch);
        }

        protected override String GetTableName()
        {
            return "RHL_PointsHistory";
        }

        protected override PointsHistoryModel OnGetItemByKey(Object key)
        {
            return this.Models.FirstOrDefault(o => o.ID.Equals(key));
        }

        protected override bool OnInsert(PointsHistoryModel model)
        {
            if (!base.OnInsert(model))
            {
                return false;
            }

            // The ID is set only after the base insert returns true, so a rejected model keeps its
            // previous ID.
            model.ID = Guid.NewGuid();

            return true;
        }
    }
}
