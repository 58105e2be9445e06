/*
 * Reads voucher entry rows by voucher ID, by voucher and item ID, or by transaction number,
 * through a singleton reached by Instance. Each method builds a parameterized SqlCommand and hands
 * it to the base class, which returns either the first mapped model or the whole collection.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Collections.Generic;
using System.Data.SqlClient;
using SelneRia.POS.Core.Shared.Service.Logging;

namespace SelneRia.POS.Models.Transaction.Factories
{
    /// <summary>
    /// The model factory of VoucherEntry.
    /// </summary>
    internal class VoucherEntryFactory : FactoryBase<IVoucherEntry, VoucherEntry>, IVoucherEntryFactory
    {
        /// <summary>
        /// Shared by GetByVoucherID and GetCollectionByVoucherID. The two differ only in whether
        /// they keep the first row or all rows.
        /// </summary>
        private const string SQL_SELECT_BY_Voucher_ID       = "SELECT * FROM [VoucherEntry]  WHERE [voucherID]=@ID";
        private const string SQL_SELECT_BY_VoucherID_AND_ITEMID = "SELECT * FROM [VoucherEntry]  WHERE [voucherID]=@voucherID AND [ItemID]=@ItemID";
        private const string SQL_SELECT_BY_TRANSACTIONNUMBER = "SELECT * FROM VoucherEntry WHERE TransactionNumber =@TransactionNumber";
        private static IVoucherEntryFactory instance;

        /// <summary>
        /// Private, so instances come only from Instance, which creates one on first use and reuses
        /// it.
        /// </summary>
        private VoucherEntryFactory()
        { }

        public static IVoucherEntryFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new VoucherEntryFactory();
                }

                return instance;
            }
        }

        protected override string TableName
        {
            get { return "VoucherEntry"; }
        }

        public IVoucherEntry GetByVoucherID(int id)
        {
            SqlCommand cmd = new SqlCommand(SQL_SELECT_BY_Voucher_ID);
            cmd.Parameters.AddWithValue("@ID", id);
            // A voucher may match several entries, and this keeps only the first model the base
            // class yields. No ORDER BY fixes which one that is.
            return OnGetFirstModel(cmd);
        }

        public IVoucherEntry GetByVoucherIDAndItemID(int voucherID, int itemID)
        {
            SqlCommand cmd = new SqlCommand(SQL_SELECT_BY_VoucherID_AND_ITEMID);
            cmd.Parameters.AddWithValue("@voucherID", voucherID);
            cmd.Parameters.AddWithValue("@ItemID", itemID);
            // Narrows the lookup to one item within the voucher.
            return OnGetFirstModel(cmd);
        }

        public IEnumerable<IVoucherEntry> GetCollectionByVoucherID(int voucherID)
        {
            SqlCommand cmd = new SqlCommand(SQL_SELECT_BY_Voucher_ID);
            cmd.Parameters.AddWithValue("@ID", voucherID);
            return OnExecuteQuery(cmd);
        }

        public IEnumerable<IVoucherEntry> GetCollectionByTransactionNumber(int transactionNumber)
        {
            SqlCommand cmd = new SqlCommand(SQL_SELECT_BY_TRANSACTIONNUMBER);
            cmd.Parameters.AddWithValue("@TransactionNumber", transactionNumber);
            // Returns every entry tied to the transaction, whatever voucher each belongs to.
            return OnExecuteQuery(cmd);
        }
    }
}
