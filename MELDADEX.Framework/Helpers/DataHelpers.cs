using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading.Tasks;

namespace MELDADEX.Framework.Helpers
{
    /// <summary>
    /// Runs a statement on a connection of its own and returns what it reads.
    /// </summary>
    public static class DataHelpers
    {
        /// <summary>
        /// The first column of every row, as T (NULL as T's default).
        /// </summary>
        public static async Task<List<T>> QueryAsync<T>(string connectionString, string sql)
        {
            var result = new List<T>();
            using (var connection = new SqlConnection(connectionString))
            using (var command = new SqlCommand(sql, connection))
            {
                await connection.OpenAsync();
                using (var reader = await command.ExecuteReaderAsync())
                {
                    while (await reader.ReadAsync())
                    {
                        result.Add(reader.IsDBNull(0) ? default(T) : ConvertTo<T>(reader.GetValue(0)));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The first column of the first row; null when there is no row.
        /// </summary>
        public static object ExecuteScalar(string connectionString, string sql)
        {
            using (var connection = new SqlConnection(connectionString))
            using (var command = new SqlCommand(sql, connection))
            {
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        public static async Task<object> ExecuteScalarAsync(string connectionString, string sql)
        {
            using (var connection = new SqlConnection(connectionString))
            using (var command = new SqlCommand(sql, connection))
            {
                await connection.OpenAsync();
                return await command.ExecuteScalarAsync();
            }
        }

        private static T ConvertTo<T>(object value)
        {
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (value is T typed)
            {
                return typed;
            }
            if (type == typeof(Guid))
            {
                return (T)(object)Guid.Parse(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            return (T)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
