using System;
using System.Data.SqlClient;
using SelneRia.POS.Core.Shared.Helpers;

namespace MELDADEX.Central.POS.Extension.Transaction.Helpers
{
    /// <summary>
    /// The SyncGuids and IDs of the till's rows that the central server knows them by, read from
    /// the store database through the POS core's SyncGuidHelper.
    /// </summary>
    public static class PosSyncGuidHelpers
    {
        public static Guid GetItemSyncGuidById(int itemId)
        {
            return SyncGuidHelper.GetSyncGuidFromId("Item", "ID", itemId);
        }

        public static Guid GetSerialSyncGuidById(int serialId)
        {
            return SyncGuidHelper.GetSyncGuidFromId("Serial", "ID", serialId);
        }

        public static int GetIDBySyncGuid(Guid syncGuid, string tableName)
        {
            return SyncGuidHelper.GetLocalIdBySyncGuid(tableName, syncGuid);
        }

        /// <summary>
        /// The serial of the item that the transaction entry sold; 0 when none.
        /// </summary>
        public static int GetSerialId(int itemId, int transactionEntryId)
        {
            using (var connection = new SqlConnection(RHSettingsBase.ConnectionString))
            using (var command = new SqlCommand("SELECT [ID] FROM [Serial] WHERE [ItemID] = @ItemID AND [TransactionEntryID] = @TransactionEntryID", connection))
            {
                command.Parameters.AddWithValue("@ItemID", itemId);
                command.Parameters.AddWithValue("@TransactionEntryID", transactionEntryId);
                connection.Open();
                var result = command.ExecuteScalar();
                return result == null || result is DBNull ? 0 : Convert.ToInt32(result);
            }
        }
    }
}
