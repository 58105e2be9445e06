/*
 * Nearly every overload funnels into Run, which opens the connection when it is not open, attaches
 * the connection and optional transaction to the command, runs the given delegate and disposes the
 * command. Connection-string overloads wrap a new connection in a using, so it is closed when the
 * call ends. Connection and transaction overloads leave the connection's lifetime to the caller.
 * Map and QueryAsync pass ReadAsync as the delegate, which hands the reader to
 * SqlMapExtensions.Read. Any SqlCommand passed in is disposed after one run and cannot be reused.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Framework.Helpers
{
    /// <summary>
    /// Runs SQL text on a connection string (a connection opened for it), a connection (opened
    /// first when closed) or a transaction: the first value, the rows affected, or the rows mapped
    /// to T as SqlMapExtensions maps them.
    /// </summary>
    public static class DataHelpers
    {
        /// <summary>
        /// Opens the connection only when it is not already open and leaves it open on return; the
        /// command alone is disposed.
        /// </summary>
        public static object ExecuteScalar(SqlConnection connection, string query)
        {
            if (connection.State != ConnectionState.Open)
                connection.Open();
            using (var command = new SqlCommand(query, connection))
                return command.ExecuteScalar();
        }

        /// <summary>
        /// Disposing the connection closes it after the inner overload opened it.
        /// </summary>
        public static object ExecuteScalar(string connectionString, string query)
        {
            using (var connection = new SqlConnection(connectionString))
                return ExecuteScalar(connection, query);
        }

        /// <summary>
        /// The await sits inside the using so the connection is not disposed before the query
        /// finishes.
        /// </summary>
        public static async Task<object> ExecuteScalarAsync(string connectionString, string query)
        {
            using (var connection = new SqlConnection(connectionString))
                return await ExecuteScalarAsync(connection, query);
        }

        /// <summary>
        /// The new command is given no connection here; Run attaches this connection to it and
        /// disposes it afterwards.
        /// </summary>
        public static async Task<object> ExecuteScalarAsync(SqlConnection connection, string query)
        {
            return await Run(connection, null, new SqlCommand(query), c => c.ExecuteScalarAsync());
        }

        /// <summary>
        /// The transaction must still be active, since its Connection is the one the command runs
        /// on.
        /// </summary>
        public static Task<object> ExecuteScalarAsync(SqlTransaction transaction, string query)
        {
            return Run(transaction.Connection, transaction, new SqlCommand(query), c => c.ExecuteScalarAsync());
        }

        /// <summary>
        /// The caller's command gets this new connection set on it and is disposed after it runs.
        /// </summary>
        public static async Task<object> ExecuteScalarAsync(string connectionString, SqlCommand command)
        {
            using (var connection = new SqlConnection(connectionString))
                return await Run(connection, null, command, c => c.ExecuteScalarAsync());
        }

        public static async Task<int> ExecuteNonQueryAsync(string connectionString, string query)
        {
            using (var connection = new SqlConnection(connectionString))
                return await ExecuteNonQueryAsync(connection, query);
        }

        /// <summary>
        /// Runs outside any transaction; Run sets the command's Transaction to null.
        /// </summary>
        public static Task<int> ExecuteNonQueryAsync(SqlConnection connection, string query)
        {
            return ExecuteNonQueryAsync(connection, new SqlCommand(query));
        }

        /// <summary>
        /// Any Connection or Transaction already set on the command is overwritten.
        /// </summary>
        public static Task<int> ExecuteNonQueryAsync(SqlConnection connection, SqlCommand command)
        {
            return Run(connection, null, command, c => c.ExecuteNonQueryAsync());
        }

        public static Task<int> ExecuteNonQueryAsync(SqlTransaction transaction, string query)
        {
            return ExecuteNonQueryAsync(transaction, new SqlCommand(query));
        }

        /// <summary>
        /// Runs on the transaction's own connection, enlisted in that transaction.
        /// </summary>
        public static Task<int> ExecuteNonQueryAsync(SqlTransaction transaction, SqlCommand command)
        {
            return Run(transaction.Connection, transaction, command, c => c.ExecuteNonQueryAsync());
        }

        /// <summary>
        /// The rows are fully read into the list before the connection is disposed.
        /// </summary>
        public static async Task<List<T>> Map<T>(string connectionString, string query)
        {
            using (var connection = new SqlConnection(connectionString))
                return await Map<T>(connection, query);
        }

        public static Task<List<T>> Map<T>(SqlConnection connection, string query)
        {
            return Run(connection, null, new SqlCommand(query), ReadAsync<T>);
        }

        public static Task<List<T>> Map<T>(SqlTransaction transaction, string query)
        {
            return Run(transaction.Connection, transaction, new SqlCommand(query), ReadAsync<T>);
        }

        public static Task<List<T>> Map<T>(SqlTransaction transaction, SqlCommand command)
        {
            return Run(transaction.Connection, transaction, command, ReadAsync<T>);
        }

        /// <summary>
        /// The command gets this connection and no transaction, and is disposed after it runs.
        /// </summary>
        public static async Task<List<T>> Map<T>(string connectionString, SqlCommand command)
        {
            using (var connection = new SqlConnection(connectionString))
                return await Run(connection, null, command, ReadAsync<T>);
        }

        /// <summary>
        /// QueryAsync overloads only forward to the matching Map overloads.
        /// </summary>
        public static Task<List<T>> QueryAsync<T>(string connectionString, SqlCommand command)
        {
            return Map<T>(connectionString, command);
        }

        public static Task<List<T>> QueryAsync<T>(string connectionString, string query)
        {
            return Map<T>(connectionString, query);
        }

        public static Task<List<T>> QueryAsync<T>(SqlConnection connection, string query)
        {
            return Map<T>(connection, query);
        }

        /// <summary>
        /// Executes asynchronously but reads all rows synchronously through SqlMapExtensions.Read;
        /// the reader is disposed only after the list is complete.
        /// </summary>
        private static async Task<List<T>> ReadAsync<T>(SqlCommand command)
        {
            using (var reader = await command.ExecuteReaderAsync())
                return SqlMapExtensions.Read<T>(reader);
        }

        /// <summary>
        /// Opens only a connection that is not open and never closes it, so a caller's connection
        /// stays open afterwards. The command is disposed once the delegate's task completes.
        /// </summary>
        private static async Task<TResult> Run<TResult>(SqlConnection connection, SqlTransaction transaction, SqlCommand command, System.Func<SqlCommand, Task<TResult>> run)
        {
            if (connection.State != ConnectionState.Open)
                await connection.OpenAsync();
            using (command)
            {
                command.Connection = connection;
                // A null here runs the command outside any transaction; the transaction overloads
                // pass theirs so SqlClient accepts the command on that connection.
                command.Transaction = transaction;
                return await run(command);
            }
        }
    }
}
