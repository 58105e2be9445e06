/*
 * Runs single SQL commands for callers that hold a transaction or an open connection, or only a
 * connection string. Every entry point builds its command through CreateCommand, which sets the
 * command type and attaches the parameters. The connection-string overloads open their own
 * connection and close it when done, except ExecuteReader, which hands the open connection over to
 * the returned reader.
 */
using System.Data;
using System.Data.SqlClient;

namespace MELDADEX.RMSPOP.DB
{
    /// <summary>
    /// The legacy data access helper: runs one command on a transaction, a connection or a
    /// connection string of its own, with the given parameters.
    /// </summary>
    public static class SqlHelper
    {
        public static object ExecuteScalar(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] parameters)
        {
            // The command runs on the transaction's connection, so the caller keeps that
            // connection open and commits or rolls back itself.
            using (var command = CreateCommand(transaction.Connection, transaction, commandType, commandText, parameters))
                return command.ExecuteScalar();
        }

        public static object ExecuteScalar(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] parameters)
        {
            using (var command = CreateCommand(connection, null, commandType, commandText, parameters))
                return command.ExecuteScalar();
        }

        public static object ExecuteScalar(string connectionString, CommandType commandType, string commandText, params SqlParameter[] parameters)
        {
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Open();
                // Delegates to the connection overload; the using block closes the connection once
                // the scalar is read.
                return ExecuteScalar(connection, commandType, commandText, parameters);
            }
        }

        public static void FillDataset(string connectionString, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames, params SqlParameter[] parameters)
        {
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Open();
                using (var command = CreateCommand(connection, null, commandType, commandText, parameters))
                using (var adapter = new SqlDataAdapter(command))
                {
                    // The first result goes to the first named table, the next to "Table1" mapped to the second ...
                    for (int i = 0; tableNames != null && i < tableNames.Length; i++)
                        adapter.TableMappings.Add(i == 0 ? "Table" : "Table" + i, tableNames[i]);
                    // Fill adds any table missing from dataSet; with no names given, results land
                    // in "Table", "Table1" and so on.
                    adapter.Fill(dataSet);
                }
            }
        }

        /// <summary>
        /// The reader closes its connection when it is closed.
        /// </summary>
        public static SqlDataReader ExecuteReader(string connectionString, CommandType commandType, string commandText, params SqlParameter[] parameters)
        {
            var connection = new SqlConnection(connectionString);
            try
            {
                connection.Open();
                // The caller must dispose the reader, or the connection stays open.
                return CreateCommand(connection, null, commandType, commandText, parameters).ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                // The connection is disposed here only when opening or executing fails; once a
                // reader is returned, the reader owns it.
                connection.Dispose();
                throw;
            }
        }

        private static SqlCommand CreateCommand(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, SqlParameter[] parameters)
        {
            var command = new SqlCommand(commandText, connection, transaction) { CommandType = commandType };
            // A null array adds no parameters; a SqlParameter already held by another command's
            // collection makes AddRange throw.
            if (parameters != null)
                command.Parameters.AddRange(parameters);
            return command;
        }
    }
}
