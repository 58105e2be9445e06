/*
 * Loads and creates loyalty batch records for a customer account and loyalty program, stored in
 * the RHL_LoyaltyBatch table. GetOpenLoyaltyBatch first asks the database for an open batch. It
 * then searches the models the factory already holds in InternalModels, and only after that
 * creates and inserts a new batch through CreateNewBatch. A new batch takes its number from
 * GetNextNumber and gets a fresh Guid in OnInsert. Each query method passes the account number
 * through SqlValueHelper before placing it in the SQL text, and returns models through the base
 * GetItems.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Models.Enums;
using SelneRia.POS.Core.Shared.Helpers;
using MELDADEX.Framework.Helpers;
using System;
using System.Linq;

namespace SelneRia.Loyalty.Common.Factories
{
    public class LoyaltyBatchFactory : LoyaltyFactoryBase<LoyaltyBatchModel>
    {
        public override bool LazyLoad
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Never returns null: it returns the stored open batch, else an open batch held in memory,
        /// else a newly inserted one. A batch created here has status None, so the in-memory Open
        /// filter does not match it on a later call.
        /// </summary>
        public LoyaltyBatchModel GetOpenLoyaltyBatch(Guid loyaltyID, String accountNumber)
        {
            LoyaltyBatchModel batch = this.GetSingleBatchByCustomer(accountNumber, loyaltyID);

            if (batch == null)
            {
                //check whether model already there
                batch = this.InternalModels.FirstOrDefault(o => o.LoyaltyProgramID == loyaltyID && o.BatchStatus == LoyaltyBatchStatus.Open && o.AccountNumber == accountNumber);
            }
            //still nothing? create newone
            if (batch == null)
            {
                batch = this.CreateNewBatch(loyaltyID, accountNumber);
            }

            return batch;
        }

        public LoyaltyBatchModel CreateNewBatch(Guid loyaltyID, String accountNumber)
        {
            LoyaltyBatchModel batch = this.GetNewSpecificItem();
            // With stored batch numbers up to 41 the new batch gets 42, and when the scalar result
            // does not parse it gets 1.
            batch.BatchNumber = this.GetNextNumber();
            batch.AccountNumber = accountNumber;
            batch.LoyaltyProgramID = loyaltyID;
            batch.BatchStatus = LoyaltyBatchStatus.None;
            this.Insert(batch);
            return batch;
        }

        public LoyaltyBatchModel GetSingleBatchByCustomer(String accountNumber, Guid loyaltyId)
        {
            accountNumber = SqlValueHelper.QualifyStringValueForQuery(accountNumber);
            // Returns null when no open batch matches both the account and the program.
            string queryToSearch = string.Format("SELECT TOP 1 * FROM [RHL_LoyaltyBatch] WITH(NOLOCK) WHERE [BatchStatus] = {0} AND [AccountNumber] = '{1}' AND [LoyaltyProgramID] = '{2}'",
                (int)LoyaltyBatchStatus.Open, accountNumber, loyaltyId);
            return this.GetItems(queryToSearch).FirstOrDefault();
        }

        /// <summary>
        /// Returns open batches for the account across every loyalty program.
        /// </summary>
        public System.Collections.Generic.IEnumerable<LoyaltyBatchModel> GetBatchByCustomer(String accountNumber)
        {
            accountNumber = SqlValueHelper.QualifyStringValueForQuery(accountNumber);
            string queryToSearch = string.Format("SELECT * FROM [RHL_LoyaltyBatch] WITH(NOLOCK) WHERE [BatchStatus] = {0} AND [AccountNumber] = '{1}'",
                (int)LoyaltyBatchStatus.Open, accountNumber);
            return this.GetItems(queryToSearch);
        }

        /// <summary>
        /// Unlike the single-argument overload, this one has no status filter, so it returns
        /// batches in any status for the account and program.
        /// </summary>
        public System.Collections.Generic.IEnumerable<LoyaltyBatchModel> GetBatchByCustomer(String accountNumber, Guid loyaltyId)
        {
            accountNumber = SqlValueHelper.QualifyStringValueForQuery(accountNumber);
            string queryToSearch = string.Format("SELECT * FROM [RHL_LoyaltyBatch] WITH(NOLOCK) WHERE [AccountNumber] = '{0}' AND [LoyaltyProgramID] = '{1}'",
                accountNumber, loyaltyId);
            return this.GetItems(queryToSearch);
        }

        public int GetNextNumber()
        {
            // The query reads the largest stored batch number plus one.
            string result = DbHelper.ExecuteScalar(this.ConnectionString, "SELECT MAX(BatchNumber) + 1 FROM [RHL_LoyaltyBatch] WITH(NOLOCK)");

            int batchNumber = 1;
            // If the scalar text does not parse as an integer, the method returns 1.
            if (int.TryParse(result, out batchNumber))
            {
                return batchNumber;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// The factory's full model set therefore contains only open batches.
        /// </summary>
        protected override System.Collections.ObjectModel.ObservableCollection<LoyaltyBatchModel> OnGetAll()
        {
            string queryString = string.Format("SELECT * FROM [RHL_LoyaltyBatch] WITH(NOLOCK) WHERE [BatchStatus] = {0}", (int)LoyaltyBatchStatus.Open);
            return this.GetItems(queryString);
        }

        protected override String GetTableName()
        {
            return "RHL_LoyaltyBatch";
        }


        protected override LoyaltyBatchModel OnGetItemByKey(Object key)
        {
            // The key is compared with Equals against ID, which OnInsert sets from Guid.NewGuid,
            // so a key given as a string does not match.
            return this.Models.FirstOrDefault(o => o.ID.Equals(key));
        }

        protected override bool OnInsert(LoyaltyBatchModel model)
        {
            if (!base.OnInsert(model))
            {
                return false;
            }

            // The ID is assigned only after the base insert returns true, so a rejected model
            // keeps its previous ID.
            model.ID = Guid.NewGuid();

            return true;
        }
    }
}
