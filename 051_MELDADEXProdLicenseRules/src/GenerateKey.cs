using System.Data.SqlClient;
using KC;

namespace MELDADEX.ProdLicense.Rules
{
    /// <summary>
    /// The account (database) key and store key that a licence request sends, and the store
    /// details kept beside the keys so that the store key stays the same.
    /// </summary>
    public static partial class GenerateKey
    {
        private const string TableAppKey = "RR_AppKey";

        /// <summary>
        /// Null when the database has no key table yet.
        /// </summary>
        public static string DatabaseKey(SqlConnection con)
        {
            if (!Global.ApplicationSession.Database.CheckSingleTable(con, TableAppKey))
                return null;
            return LicenseKeys.BuildKeyFromRequest(KeyDB.ReadKeyRecord(con));
        }

        public static string StoreKey(SqlConnection con)
        {
            return LicenseKeys.BuildStoreKey(docDataKey.GetDetailsForStoreKey(con, false), 0);
        }

        /// <summary>
        /// Stores the store's current details, encrypted, in the ExtData of the ID 0 row.
        /// </summary>
        public static void StoreExtData(SqlConnection con)
        {
            var data = KeyManager.SerializeStore(docDataKey.GetDetailsForStoreKey(con, true));
            using (var cmd = new SqlCommand("UPDATE RR_AppKey SET ExtData = @ExtData WHERE ID = 0", con))
            {
                cmd.Parameters.AddWithValue("@ExtData", data);
                if (cmd.ExecuteNonQuery() > 0)
                    return;
                cmd.CommandText = "INSERT INTO RR_AppKey (ID, Code, Name, Version, ExtData) VALUES (0, '', '', 0, @ExtData)";
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The account key of a database whose keys the Multi Licensing Manager keeps (MLM_AppKey),
        /// built as DatabaseKey is, from that table's creation time; null when there is none.
        /// </summary>
        public static string DatabaseMLMKey(SqlConnection con)
        {
            using (var cmd = new SqlCommand("SELECT create_date, DB_NAME() FROM sys.objects WHERE object_id = OBJECT_ID('[dbo].[MLM_AppKey]') AND type in (N'U')", con))
            using (var reader = cmd.ExecuteReader())
            {
                if (!reader.Read())
                    return null;
                return LicenseKeys.BuildKeyFromRequest(new KeyRecord { CreatedTicks = reader.GetDateTime(0).Ticks, DatabaseName = reader.GetString(1) });
            }
        }
    }
}
