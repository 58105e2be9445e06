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
                return ExecuteScalar(connection, commandType, commandText, parameters);
            }
        }

        private static SqlCommand CreateCommand(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, SqlParameter[] parameters)
        {
            var command = new SqlCommand(commandText, connection, transaction) { CommandType = commandType };
            if (parameters != null)
                command.Parameters.AddRange(parameters);
            return command;
        }
    }
}
