/*
 * The string and connection extensions that take query text forward to DataHelpers, which calls
 * back into Read. The other overloads set up the command themselves. Every overload reads all rows
 * into a list before its reader closes, so the result stays usable after the connection is gone.
 * The commands passed to these overloads are not disposed here.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace MELDADEX.Framework.Helpers
{
    /// <summary>
    /// Runs a query inside a transaction, or on a connection opened for it from a connection
    /// string, and maps its rows to T: a simple type takes the first column, a class each column
    /// into the property of the same name (case ignored).
    /// </summary>
    public static class SqlMapExtensions
    {
        /// <summary>
        /// Overwrites the command's Connection and Transaction; the transaction's connection must
        /// already be open, because nothing here opens it.
        /// </summary>
        public static async Task<IEnumerable<T>> Map<T>(this SqlTransaction transaction, SqlCommand command)
        {
            command.Connection = transaction.Connection;
            command.Transaction = transaction;
            using (var reader = await command.ExecuteReaderAsync())
                return Read<T>(reader);
        }

        /// <summary>
        /// The connection exists only for this call; the rows are materialized before it closes.
        /// </summary>
        public static async Task<IEnumerable<T>> Map<T>(this string connectionString, SqlCommand command)
        {
            using (var connection = new SqlConnection(connectionString))
            {
                await connection.OpenAsync();
                command.Connection = connection;
                using (var reader = await command.ExecuteReaderAsync())
                    return Read<T>(reader);
            }
        }

        public static Task<List<T>> Map<T>(this string connectionString, string query)
        {
            return DataHelpers.Map<T>(connectionString, query);
        }

        public static Task<List<T>> Map<T>(this SqlConnection connection, string query)
        {
            return DataHelpers.Map<T>(connection, query);
        }

        /// <summary>
        /// Synchronous counterpart of the overload above, with the same connection lifetime.
        /// </summary>
        public static IEnumerable<T> ExecuteQuery<T>(this string connectionString, SqlCommand command)
        {
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Open();
                command.Connection = connection;
                using (var reader = command.ExecuteReader())
                    return Read<T>(reader);
            }
        }

        internal static List<T> Read<T>(SqlDataReader reader)
        {
            // Unwraps Nullable, so int? and Guid? count as simple types.
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            // A simple T takes only column 0 of each row. For T = string, a row ("abc", 5) yields
            // "abc".
            bool simple = type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(Guid);
            // Only public, writable instance properties are kept, keyed without regard to case;
            // when two names differ only in case, the first one found wins.
            var properties = simple ? null : typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanWrite)
                .GroupBy(p => p.Name, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);
            var rows = new List<T>();
            while (reader.Read())
            {
                if (simple)
                {
                    // A null column gives default(T): null for string or int?, 0 for int.
                    rows.Add(reader.IsDBNull(0) ? default(T) : (T)Convert(reader.GetValue(0), type));
                    continue;
                }
                // T needs a public parameterless constructor, otherwise Activator.CreateInstance
                // throws.
                var row = Activator.CreateInstance<T>();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    // Null columns and columns with no matching property are skipped, so those
                    // properties keep their initial values.
                    if (reader.IsDBNull(i) || !properties.TryGetValue(reader.GetName(i), out var property))
                        continue;
                    // A decimal? property converts to decimal, and the boxed value is assigned to
                    // the nullable property.
                    var target = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    property.SetValue(row, Convert(reader.GetValue(i), target));
                }
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// Tries in order: a value already of the type is returned as is; an enum is built from its
        /// number, so 3 gives the member with value 3; a Guid is parsed from its text. Anything
        /// else goes through ChangeType with the invariant culture, so a long 5 becomes an int 5,
        /// while a long too large for int throws OverflowException.
        /// </summary>
        private static object Convert(object value, Type type)
        {
            if (type.IsInstanceOfType(value))
                return value;
            if (type.IsEnum)
                return Enum.ToObject(type, value);
            if (type == typeof(Guid))
                return Guid.Parse(value.ToString());
            return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
