/*
 * Builds and checks sync GUIDs whose first three hex digits carry the store ID from the
 * Configuration table, and maps between those GUIDs and local row IDs in named tables. StoreID
 * loads the store ID lazily and caches it in a static field, and GenerateSyncGuid and IsValidGuid
 * both depend on it. The lookup and update methods each run one statement against
 * RHSettingsBase.ConnectionString.
 */
using System;
using System.Data.SqlClient;

namespace SelneRia.POS.Core.Shared.Helpers
{
    public static class SyncGuidHelper
    {
        private static string storeID = string.Empty;

        public static string StoreID
        {
            get
            {
                // A blank value is never cached, so a failed lookup is retried on the next access.
                if (string.IsNullOrWhiteSpace(storeID))
                {
                    storeID = GetStoreID();
                }

                return storeID;
            }
        }

        public static Guid GenerateSyncGuid()
        {
            Guid TempGUID = System.Guid.NewGuid();

            if (string.IsNullOrWhiteSpace(StoreID))
            {
                return System.Guid.Empty;
            }
            else
            {
                // Replacing the first three of the 36 characters keeps the length and hyphen
                // positions, so the result still parses; for store "01a", a GUID "3f2c9..."
                // becomes "01ac9...".
                return System.Guid.Parse(StoreID + TempGUID.ToString().Substring(3));
            }
        }

        public static bool IsValidGuid(Guid syncGuid)
        {
            // Matches only GUIDs that carry this store's prefix; both sides are lowercase hex.
            return syncGuid.ToString().Substring(0, 3) == StoreID;
        }

        private static string GetStoreID()
        {
            if (DbHelper.TestDBConnection(RHSettingsBase.ConnectionString))
            {
                SqlConnection conn = new SqlConnection(RHSettingsBase.ConnectionString);
                int iStoreID = 0;

                if (int.TryParse(DbHelper.ExecuteScalar(conn, "SELECT TOP(1) StoreID FROM [Configuration]"), out iStoreID))
                {
                    // Masking to 12 bits leaves exactly three hex digits: 5000 & 0xFFF = 904,
                    // which formats as "388".
                    return (iStoreID & 0xFFF).ToString("x3");
                }
            }

            return string.Empty;
        }

        public static Guid GetSyncGuidFromId(string tableName, string column, object id)
        {
            Guid result = Guid.Empty;
            string sql = string.Format("SELECT [SyncGUID] FROM [dbo].[{0}] WHERE [{1}]=@id", tableName, column);

            using (SqlConnection cnn = new SqlConnection(RHSettingsBase.ConnectionString))
            {
                using (SqlCommand cmd = cnn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Parameters.AddWithValue("@id", id ?? DBNull.Value);
                    cnn.Open();

                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        // If several rows match, the last one read wins; with no match the result
                        // stays Guid.Empty.
                        while (dr.Read())
                        {
                            result = dr.GetGuid(0);
                        }
                    }

                    cnn.Close();
                }
            }

            return result;
        }

        public static int GetLocalIdBySyncGuid(string tableName, Guid syncGuid)
        {
            int result = 0;
            string sql = string.Format("SELECT ID FROM [dbo].[{0}] WHERE [SyncGuid]=@syncGuid", tableName);

            using (SqlConnection cnn = new SqlConnection(RHSettingsBase.ConnectionString))
            {
                using (SqlCommand cmd = cnn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Parameters.AddWithValue("@syncGuid", syncGuid);
                    cnn.Open();

                    object oid = cmd.ExecuteScalar();
                    // No row gives null, and a NULL column gives DBNull, whose empty text fails
                    // TryParse; both cases end as 0.
                    if (oid != null)
                    {
                        if (!int.TryParse(oid.ToString(), out result))
                        {
                            result = 0;
                        }
                    }

                    cnn.Close();
                }
            }

            return result;
        }

        public static bool UpdateSyncGuidToTable(string tableName, Guid syncGuid, string column, object id)
        {
            // The GUID is written as a quoted literal and id is inserted as its text form.
            string sql = string.Format("UPDATE [dbo].[{0}] SET [SyncGUID] = '{1}' WHERE [{2}]={3}", tableName, syncGuid, column, id);
            return DbHelper.ExecuteNonQuery(RHSettingsBase.ConnectionString, sql);
        }
    }
}
