/*
 * Gives a command a connection from one of three sources and runs it: a connection the caller
 * holds, the connection of a transaction, or a connection opened and closed within the call. The
 * string-query overloads wrap the text in a command they own and dispose, then go through the
 * matching command overload; commands passed in stay the caller's to dispose.
 */
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Framework.Helpers
{
    /// <summary>
    /// Runs a statement on a connection, inside a transaction, or on a connection opened for it
    /// from a connection string, and gives the rows affected.
    /// </summary>
    public static class SqlExecuteExtensions
    {
        public static Task<int> ExecuteNonQueryAsync(this SqlConnection connection, SqlCommand command)
        {
            return DataHelpers.ExecuteNonQueryAsync(connection, command);
        }

        public static Task<int> ExecuteNonQueryAsync(this SqlConnection connection, string query)
        {
            return DataHelpers.ExecuteNonQueryAsync(connection, query);
        }

        /// <summary>
        /// The first value the command returns, run on the (open) connection.
        /// </summary>
        public static object ExecuteScalar(this SqlConnection connection, SqlCommand command)
        {
            command.Connection = connection;
            return command.ExecuteScalar();
        }

        public static Task<int> ExecuteNonQueryAsync(this SqlTransaction transaction, SqlCommand command)
        {
            // Both the connection and the transaction must be set: SqlClient rejects a command on
            // a connection with a pending transaction unless the command carries that transaction.
            command.Connection = transaction.Connection;
            command.Transaction = transaction;
            return command.ExecuteNonQueryAsync();
        }

        public static async Task<int> ExecuteNonQueryAsync(this SqlTransaction transaction, string query)
        {
            using (var command = new SqlCommand(query))
                return await transaction.ExecuteNonQueryAsync(command);
        }

        public static async Task<int> ExecuteNonQueryAsync(this string connectionString, SqlCommand command)
        {
            using (var connection = new SqlConnection(connectionString))
            {
                await connection.OpenAsync();
                command.Connection = connection;
                // Awaiting inside the using keeps the connection open until the statement
                // finishes; returning the task without await would dispose the connection first.
                return await command.ExecuteNonQueryAsync();
            }
        }

        public static async Task<int> ExecuteNonQueryAsync(this string connectionString, string query)
        {
            using (var command = new SqlCommand(query))
                return await connectionString.ExecuteNonQueryAsync(command);
        }
    }
}
