/*
 * Tracks, per sale line, the quantity of an item that an open sale holds, in the shared
 * ItemReserve table so that a total across registers can be read. Each row's EntryKey is this
 * register's AppID, a colon and the line's Key; insert, update and delete address one line by that
 * key, the truncate removes every key with this register's prefix, and the sum reads all rows of
 * an item whatever the register. Only the sum checks CanDo first.
 */
using System;
using System.Data.SqlClient;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Helpers;

namespace SelneRia.POS.Models.Transaction.Factories
{
    /// <summary>
    /// Keeps the quantities that the lines of open sales reserve, one row per line in the
    /// ItemReserve table, so that every register sees what the others hold. A line's row is named
    /// by the register and the line's key.
    /// </summary>
    internal class ItemReserveFactory : FactoryBase<IItemReserve, ItemReserveModel>, IItemReserveFactory
    {
        private static ItemReserveFactory instance;
        /// <summary>
        /// Null until CanDo first runs; from then on it keeps that answer for the life of the
        /// instance, so a table added later is not seen.
        /// </summary>
        private bool? canDo;

        private ItemReserveFactory() : base() { }

        public static ItemReserveFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ItemReserveFactory();
                }
                return instance;
            }
        }

        protected override string TableName
        {
            get { return "ItemReserve"; }
        }

        /// <summary>
        /// True when the store database holds the ItemReserve table.
        /// </summary>
        public bool CanDo
        {
            get
            {
                if (canDo == null)
                {
                    // Counts tables of that name in the schema views; any count above zero means
                    // the table exists.
                    canDo = OnExecuteScalar<int>("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'ItemReserve'") > 0;
                }
                return canDo.Value;
            }
        }

        /// <summary>
        /// Removes this register's reservations (a new sale starts with none).
        /// </summary>
        public void ItemReserver_Truncate()
        {
            using (var command = new SqlCommand("DELETE FROM ItemReserve WHERE EntryKey LIKE @Register"))
            {
                // With AppID 1 the pattern is "1:%", which removes "1:5" but not "11:5", because
                // the colon ends the prefix.
                command.Parameters.AddWithValue("@Register", RHSettingsBase.AppID + ":%");
                OnExecuteNonQuery(command);
            }
        }

        public void ItemReserver_Insert(ITransactionItem transactionItem)
        {
            // A line without an item writes nothing, so no row is reserved for it.
            if (transactionItem?.Item == null)
            {
                return;
            }

            using (var command = new SqlCommand("INSERT INTO ItemReserve (ItemID, EntryKey, QuantityReserved) VALUES (@ItemID, @EntryKey, @QuantityReserved)"))
            {
                command.Parameters.AddWithValue("@ItemID", transactionItem.Item.ID);
                command.Parameters.AddWithValue("@EntryKey", GetEntryKey(transactionItem));
                // Stores the line's current quantity; a later change goes through
                // ItemReserver_Update with the new value.
                command.Parameters.AddWithValue("@QuantityReserved", transactionItem.Quantity);
                OnExecuteNonQuery(command);
            }
        }

        public void ItemReserver_Update(ITransactionItem transactionItem, double newQuantity)
        {
            // Matches by EntryKey alone, so a line that was never inserted updates no row and none
            // is added.
            using (var command = new SqlCommand("UPDATE ItemReserve SET QuantityReserved = @QuantityReserved WHERE EntryKey = @EntryKey"))
            {
                command.Parameters.AddWithValue("@EntryKey", GetEntryKey(transactionItem));
                command.Parameters.AddWithValue("@QuantityReserved", newQuantity);
                OnExecuteNonQuery(command);
            }
        }

        public void ItemReserver_Delete(ITransactionItem transactionItem)
        {
            using (var command = new SqlCommand("DELETE FROM ItemReserve WHERE EntryKey = @EntryKey"))
            {
                command.Parameters.AddWithValue("@EntryKey", GetEntryKey(transactionItem));
                OnExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// The quantity of the item that the sales of all registers reserve.
        /// </summary>
        public double ItemReserver_GetSumOfAllRegister(IItem transactionItem)
        {
            // A null item or a store without the table gives 0, so callers see no reservations
            // instead of an error.
            if (transactionItem == null || !CanDo)
            {
                return 0;
            }

            using (var command = new SqlCommand("SELECT SUM(QuantityReserved) FROM ItemReserve WHERE ItemID = @ItemID"))
            {
                command.Parameters.AddWithValue("@ItemID", transactionItem.ID);
                // SUM over no rows yields NULL, read back as DBNull, which becomes 0; otherwise
                // the sum is converted, so rows of 2 and 1.5 give 3.5.
                return Convert.ToDouble(OnExecuteScalar(command) is object sum && !(sum is DBNull) ? sum : 0);
            }
        }

        private static string GetEntryKey(ITransactionItem transactionItem)
        {
            // With an AppID of 7 and a line Key of 12 the key is "7:12".
            return RHSettingsBase.AppID + ":" + transactionItem.Key;
        }
    }
}
