using System.Data.SqlClient;
using System.Linq;
using KC;

namespace MELDADEX.ProdLicense.Rules
{
    /// <summary>
    /// The licensing manager's (025) key tables, made beside the products' ones.
    /// </summary>
    public static partial class docDataKey
    {
        public static void InitAppMLMKeyDatabase() => InitMLMTable((command, con) => command.CreateMLM_AppKey(con));

        public static void InitMLMSubScriptionDatabase() => InitMLMTable((command, con) => command.CreateMLM_Subscription(con));

        private static void InitMLMTable(System.Action<Command, SqlConnection> create)
        {
            using (var con = new SqlConnection(Global.ApplicationSession.Database.ConnectionString))
            {
                con.Open();
                create(Global.ApplicationSession.Command, con);
            }
        }
    }

    /// <summary>
    /// The store's details kept, encrypted, in the ID 0 row of the licensing manager's key table
    /// (MLM_AppKey), as StoreExtData keeps them in RR_AppKey's.
    /// </summary>
    public static partial class GenerateKey
    {
        public static void StoreMLMExtData(SqlConnection con)
        {
            if (!StoreUpdateMLMExtData(con))
                using (var cmd = new SqlCommand("INSERT INTO MLM_AppKey (ID, Code, Name, Version, ExtData) VALUES (0, '', '', 0, @ExtData)", con))
                {
                    cmd.Parameters.AddWithValue("@ExtData", KeyManager.SerializeStore(docDataKey.GetDetailsForStoreKey(con, true)));
                    cmd.ExecuteNonQuery();
                }
        }

        /// <summary>
        /// Updates the kept details; false when MLM_AppKey has no ID 0 row (or no table) to update.
        /// </summary>
        public static bool StoreUpdateMLMExtData(SqlConnection con)
        {
            if (!Global.ApplicationSession.Database.CheckSingleTable(con, "MLM_AppKey"))
                return false;
            using (var cmd = new SqlCommand("UPDATE MLM_AppKey SET ExtData = @ExtData WHERE ID = 0", con))
            {
                cmd.Parameters.AddWithValue("@ExtData", KeyManager.SerializeStore(docDataKey.GetDetailsForStoreKey(con, true)));
                return cmd.ExecuteNonQuery() > 0;
            }
        }
    }

    public static partial class BuildRequest
    {
        /// <summary>
        /// The store's details as UpdateStoreDetails sends them (its keys are set by the caller).
        /// </summary>
        public static UpdateStoreDetails GetStoreDetails()
        {
            var store = StoreDetails();
            return new UpdateStoreDetails { name = store.name, address = store.address, address2 = store.address2, city = store.city, state = store.state, country = store.country, postal_code = store.postal_code, phone = store.phone, email = store.email };
        }

        /// <summary>
        /// Every licence key the database holds.
        /// </summary>
        public static string[] GetALLTokens()
        {
            using (var con = new SqlConnection(Global.ApplicationSession.Database.ConnectionString))
            {
                con.Open();
                return Global.GetLicneseKeys(con).ToArray();
            }
        }
    }
}
