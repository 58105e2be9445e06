using System;
using System.Data.SqlClient;
using SelneRia.POS.Core.Shared.Helpers;

namespace MELDADEX.Central.POS.Extension.Transaction.Helpers
{
    /// <summary>
    /// The SyncGuids and IDs of the store database's rows (the till's database) that the central
    /// server knows them by.
    /// </summary>
    public static class PosSyncGuidHelpers
    {
        public static Guid GetItemSyncGuidById(int itemId)
        {
            var value = Scalar("SELECT [SyncGuid] FROM [Item] WHERE [ID] = @Value", itemId);
            return value == null ? Guid.Empty : (Guid)value;
        }

        /// <summary>
        /// The serial of the item that the transaction entry sold; 0 when none.
        /// </summary>
        public static int GetSerialId(int itemId, int transactionEntryId)
        {
            var value = Scalar("SELECT [ID] FROM [Serial] WHERE [ItemID] = @Value AND [TransactionEntryID] = @TransactionEntryID", itemId, transactionEntryId);
            return value == null ? 0 : Convert.ToInt32(value);
        }

        public static Guid GetSerialSyncGuidById(int serialId)
        {
            var value = Scalar("SELECT [SyncGuid] FROM [Serial] WHERE [ID] = @Value", serialId);
            return value == null ? Guid.Empty : (Guid)value;
        }

        /// <summary>
        /// The ID of the row of the table with the SyncGuid; 0 when none.
        /// </summary>
        public static int GetIDBySyncGuid(Guid syncGuid, string tableName)
        {
            var value = Scalar("SELECT [ID] FROM [" + tableName.Replace("]", "]]") + "] WHERE [SyncGuid] = @Value", syncGuid);
            return value == null ? 0 : Convert.ToInt32(value);
        }

        private static object Scalar(string sql, object value, int transactionEntryId = 0)
        {
            using (var connection = new SqlConnection(RHSettingsBase.ConnectionString))
            using (var command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddWithValue("@Value", value);
                command.Parameters.AddWithValue("@TransactionEntryID", transactionEntryId);
                connection.Open();
                var result = command.ExecuteScalar();
                return result == null || result is DBNull ? null : result;
            }
        }
    }
}
