/*
 * Looks up vouchers by number, by item and number, or by the transaction that recorded them. Each
 * method fills a fixed SQL text with named parameters and hands the command to FactoryBase.
 * Collection methods return OnExecuteQuery's mapped list, single-voucher methods take
 * OnGetFirstModel's result, and GetFullByID defers to GetByID. The shared instance is created
 * lazily on first access.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace SelneRia.POS.Models.Transaction.Factories
{
    internal class VoucherFactory : FactoryBase<IVoucher, Voucher>, IVoucherFactory
    {
        /// <summary>
        /// Selects voucher columns explicitly and adds the item's Description and ID. The inner
        /// join leaves out vouchers whose ItemID has no Item row.
        /// </summary>
        private const string SQL_SELECT_ALL_BY_NUMBER = "  SELECT v.ID as ID, v.Balance, v.ExpirationDate, v.Number, i.Description as Description, i.ID as ItemID, v.StoreID as StoreID\r\n  FROM [Voucher] v JOIN [Item] i ON v.ItemID = i.ID \r\n  WHERE [NUMBER] = @NUMBER";

        private const string SQL_SELECT_BY_ITEMID_AND_NUMBER = "SELECT * FROM [Voucher] " + " WHERE [ITEMID]=@ITEMID AND NUMBER = @NUMBER";

        /// <summary>
        /// Joins through VoucherEntry, so DISTINCT collapses a voucher that has several entries in
        /// the same transaction. The != 0 test means a transaction number of 0 never matches.
        /// </summary>
        private const string SQL_SELECT_BY_ITEMID_AND_TRANSACTIONNUMBER_AND_TRANSACTIONENTYID = @"
SELECT DISTINCT  v.* 
FROM Voucher v 
join VoucherEntry ve ON v.ID = ve.VoucherID 
WHERE 
v.ItemID=@ItemID 
AND ve.TransactionNumber =@TransactionNumber 
AND ve.TransactionNumber != 0
AND ve.TransactionEntryID = @TransactionEntryID
";

        /// <summary>
        /// Same as the query above without the entry filter, so any entry of the transaction for
        /// that item qualifies.
        /// </summary>
        private const string SQL_SELECT_BY_ITEMID_AND_TRANSACTIONNUMBER = "SELECT DISTINCT  v.* FROM Voucher v join VoucherEntry ve ON v.ID = ve.VoucherID WHERE v.ItemID=@ItemID AND ve.TransactionNumber =@TransactionNumber AND ve.TransactionNumber != 0";

        /// <summary>
        /// Unlike the item-scoped queries, this one does not exclude transaction number 0.
        /// </summary>
        private const string SQL_SELECT_BY_TRANSACTIONNUMBER = "SELECT DISTINCT  v.* FROM Voucher v join VoucherEntry ve ON v.ID = ve.VoucherID WHERE ve.TransactionNumber =@TransactionNumber";

        /// <summary>
        /// Returns all voucher columns plus the item description; as with the explicit-column
        /// query, vouchers without an Item row are left out.
        /// </summary>
        private const string SQL_SELECT_BY_NUMBER = "SELECT v.*, i.Description as Description" + " FROM [Voucher] v" + " JOIN [Item] i ON v.ItemID = i.ID " + " WHERE v.Number =@NUMBER";

        private static IVoucherFactory instance;

        private VoucherFactory()
        {
        }

        public static IVoucherFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new VoucherFactory();
                }

                return instance;
            }
        }

        protected override string TableName
        {
            get { return "Voucher"; }
        }

        public IEnumerable<IVoucher> GetAllCollectionByNumber(string number)
        {
            SqlCommand command = new SqlCommand(SQL_SELECT_ALL_BY_NUMBER);

            command.Parameters.AddWithValue("@NUMBER", number);
            return OnExecuteQuery(command);
        }

        public IVoucher GetByItemIDAndNumber(int itemId, string number)
        {
            SqlCommand command = new SqlCommand(SQL_SELECT_BY_ITEMID_AND_NUMBER);
            command.Parameters.AddWithValue("@ITEMID", itemId);
            command.Parameters.AddWithValue("@NUMBER", number);
            // The number is matched together with the item, so the same number under another item
            // is not returned; only the first mapped row comes back.
            return OnGetFirstModel(command);
        }

        public IVoucher GetByItemIDAndTransactionNumberAndTransactionEntryId(int itemId, int transactionNumber, int TransactionEntryId)
        {
            SqlCommand command = new SqlCommand(SQL_SELECT_BY_ITEMID_AND_TRANSACTIONNUMBER_AND_TRANSACTIONENTYID);
            command.Parameters.AddWithValue("@ItemID", itemId);
            command.Parameters.AddWithValue("@TransactionNumber", transactionNumber);
            command.Parameters.AddWithValue("@TransactionEntryId", TransactionEntryId);
            return OnGetFirstModel(command);
        }

        public IVoucher GetByItemIDAndTransactionNumber(int itemId, int transactionNumber)
        {
            SqlCommand command = new SqlCommand(SQL_SELECT_BY_ITEMID_AND_TRANSACTIONNUMBER);
            command.Parameters.AddWithValue("@ItemID", itemId);
            command.Parameters.AddWithValue("@TransactionNumber", transactionNumber);
            return OnGetFirstModel(command);
        }

        public IEnumerable<IVoucher> GetCollectionByNumber(string number)
        {
            SqlCommand command = new SqlCommand(SQL_SELECT_BY_NUMBER);
            command.Parameters.AddWithValue("@NUMBER", number);
            return OnExecuteQuery(command);
        }

        public IVoucher GetFullByID(int id)
        {
            // Adds nothing to GetByID; callers get whatever the base class loads for that ID.
            return GetByID(id); ;
        }

        public IEnumerable<IVoucher> GetCollectionByTransactionNumber(int transactionNumber)
        {
            SqlCommand command = new SqlCommand(SQL_SELECT_BY_TRANSACTIONNUMBER);
            command.Parameters.AddWithValue("@TransactionNumber", transactionNumber);
            return OnExecuteQuery(command);
        }
    }
}
