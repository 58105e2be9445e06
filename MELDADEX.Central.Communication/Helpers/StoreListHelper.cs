/*
 * Reads store lists from the Store table of the central database. GetStoreList opens its own
 * connection, runs one query and collects the ID of every row with Inactive = 0, smallest first.
 * GetStoreModels passes a query over every store, inactive ones included, to DataHelpers.Map,
 * which maps the rows onto StoreModel.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MELDADEX.Central.Communication.Models;
using MELDADEX.Framework.Helpers;

namespace MELDADEX.Central.Communication.Helpers
{
    public static class StoreListHelper
    {
        /// <summary>
        /// The IDs of the active stores in the central database.
        /// </summary>
        public static async Task<List<int>> GetStoreList(string connectionString)
        {
            var storeList = new List<int>();
            using (var conn = RHSqlConnectionHelper.CreateSqlConnection(connectionString))
            using (var cmd = RHSqlConnectionHelper.CreateCommand(conn))
            {
                cmd.CommandText = "SELECT ID FROM Store WHERE Inactive = 0 ORDER BY ID";
                await conn.OpenAsync();
                using (var reader = await cmd.ExecuteReaderAsync())
                {
                    while (await reader.ReadAsync())
                    {
                        // GetInt32 expects ID to be a non-null integer column.
                        storeList.Add(reader.GetInt32(0));
                    }
                }
            }
            // Empty, not null, when no store is active.
            return storeList;
        }
    
        /// <summary>
        /// Every store of the central database, with its name.
        /// </summary>
        public static Task<List<StoreModel>> GetStoreModels(string connectionString)
        {
            return DataHelpers.Map<StoreModel>(connectionString, "SELECT ID, Name FROM Store ORDER BY ID");
        }
    }
}
