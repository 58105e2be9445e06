using System;
using System.Data.SqlClient;
using System.Linq;
using MELDADEX.APP.Core.Shared;

namespace MELDADEX.SyncClientHelper.Helpers
{
    public static class SyncGuidHelpers
    {
        /// <summary>
        /// Gets the Store ID
        /// </summary>
        public static int StoreId { get; set; }

        /// <summary>
        /// Generates a new Guid which begins with a 3 letter hexadecimal which is meant to be the first three letters of the StoreId.
        /// </summary>
        /// <param name="storeId"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static Guid GenerateSyncGuid(int storeId)
        {
            // The store ID must fit in three hex digits, 0 to 4095 (0xFFF).
            if (storeId < 0 || storeId > 4095)
            {
                throw new ArgumentOutOfRangeException(string.Format("The store ID has to be greater than -1 and lower than 4096. Current value: {0}", storeId));
            }

            // The first three characters of a new random Guid string are replaced by the
            // zero-padded lower-case hex store ID. For example, store 42 gives "02a" followed by
            // the rest of the string.
            return Guid.Parse(string.Format("{0}{1}", storeId.ToString("x").PadLeft(3, '0'), Guid.NewGuid().ToString().Substring(3)));
        }

        /// <summary>
        /// Generates a new Guid which begins with a 3 letter hexadecimal which is meant to be the first three letters of the StoreId.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static Guid GenerateSyncGuidFromCurrentSettings()
        {
            // StoreId is 0 until it is set, so an unset value yields a "000" prefix rather than an
            // error.
            return GenerateSyncGuid(StoreId);
        }

        /// <summary>
        /// A new Guid that begins with the current StoreId, as GenerateSyncGuidFromCurrentSettings.
        /// </summary>
        public static Guid GenerateSyncGuid()
        {
            return GenerateSyncGuidFromCurrentSettings();
        }

        /// <summary>
        /// Gets a SyncGuid from a given table name, primary key column name and primary key id value.
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="column"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static Guid GetSyncGuidFromId(string tableName, string column, object id)
        {
            var result = Guid.Empty;
            // Table and column names cannot be parameters, so they are bracketed with any ]
            // doubled. Only id is passed as a parameter.
            var sqlQuery = string.Format("SELECT [SyncGUID] FROM [dbo].[{0}] WHERE [{1}]=@id", QuoteName(tableName), QuoteName(column));

            using (var connection = new SqlConnection(AppSettings.Database.ConnectionString))
            {
                using (var sqlCommand = connection.CreateCommand())
                {
                    sqlCommand.CommandText = sqlQuery;
                    // A null id becomes DBNull. With ANSI_NULLS on, "= NULL" matches no row, so
                    // Guid.Empty is returned.
                    sqlCommand.Parameters.AddWithValue("@id", id ?? DBNull.Value);
                    connection.Open();

                    using (var reader = sqlCommand.ExecuteReader())
                    {
                        // If several rows match, the last one read wins; if none match, the result
                        // stays Guid.Empty. GetGuid throws if the column is NULL.
                        while (reader.Read())
                        {
                            result = reader.GetGuid(0);
                        }
                    }

                    connection.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// Runs the query exactly as given and returns the first column of the last row read, or
        /// Guid.Empty when there are no rows.
        /// </summary>
        private static Guid GetSyncGuidFromId(string sqlQuery)
        {
            var result = Guid.Empty;

            using (var connection = new SqlConnection(AppSettings.Database.ConnectionString))
            {
                using (var sqlCommand = connection.CreateCommand())
                {
                    sqlCommand.CommandText = sqlQuery;
                    connection.Open();

                    using (var reader = sqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            result = reader.GetGuid(0);
                        }
                    }

                    connection.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// Gets a SyncGuid from a given table name, primary key column name and primary key id value.
        /// </summary>
        /// <param name="con"></param>
        /// <param name="tableName"></param>
        /// <param name="column"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static Guid GetSyncGuidFromId(SqlConnection con, string tableName, string column, object id)
        {
            Guid result = Guid.Empty;

            // Uses the caller's connection, which must already be open. It is neither opened nor
            // closed here.
            var sqlCommand = new SqlCommand(string.Format("SELECT [SyncGUID] FROM [dbo].[{0}] WHERE [{1}]=@id", QuoteName(tableName), QuoteName(column)), con);
            sqlCommand.Parameters.AddWithValue("@id", id ?? DBNull.Value);
            // No row or a NULL value converts to an empty string, and Guid.Parse then throws
            // FormatException. The other overload returns Guid.Empty in that case instead.
            result = System.Guid.Parse(Convert.ToString(sqlCommand.ExecuteScalar()));

            return result;
        }

        private static string QuoteName(string name)
        {
            // Doubles ] as T-SQL requires inside bracketed names. Null is returned as is, and
            // string.Format then inserts nothing between the brackets.
            return name == null ? null : name.Replace("]", "]]");
        }
    }
}
