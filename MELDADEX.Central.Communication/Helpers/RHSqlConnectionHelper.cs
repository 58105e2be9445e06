using System.Data.SqlClient;
using System.Linq;

namespace MELDADEX.Central.Communication.Helpers
{
    public static class RHSqlConnectionHelper
    {
        /// <summary>
        /// Serves as both the connect timeout and the command timeout, in seconds, so 900 is
        /// fifteen minutes.
        /// </summary>
        public static readonly int DEFAULT_TIMEOUT = 900;

        /// <summary>
        /// Creates an SQL connection from a valid connection string.
        /// </summary>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        public static SqlConnection CreateSqlConnection(string connectionString)
        {
            return CreateSqlConnection(connectionString, DEFAULT_TIMEOUT);
        }

        /// <summary>
        /// Creates a SqlConnection and sets its connect timeout.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="connectTimeout">The connect timeout.</param>
        /// <returns></returns>
        public static SqlConnection CreateSqlConnection(string connectionString, int connectTimeout)
        {
            // Throws ArgumentException on an unparsable connection string. Other keys are kept as
            // given.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
            builder.ConnectTimeout = connectTimeout;
            // With pooling off, every Open makes a new physical connection and every Close really
            // ends it.
            builder.Pooling = false;

            var connection = new SqlConnection(builder.ConnectionString);

            return connection;
        }

        /// <summary>
        /// Creates an SQL command from a valid connection.
        /// </summary>
        /// <param name="sqlConn"></param>
        /// <returns></returns>
        public static SqlCommand CreateCommand(SqlConnection sqlConn)
        {
            // The command is bound to sqlConn, so sqlConn must not be null here.
            SqlCommand result = sqlConn.CreateCommand();
            result.CommandTimeout = DEFAULT_TIMEOUT;

            return result;
        }

        /// <summary>
        /// Creates an SQL command with a connection which can be null, along with a string for the SQL Command.
        /// </summary>
        /// <param name="sqlConn"></param>
        /// <param name="commandText"></param>
        /// <returns></returns>
        public static SqlCommand CreateSqlCommand(SqlConnection sqlConn = null, string commandText = "")
        {
            // An empty commandText and a null connection are both accepted. Both must be set
            // before the command is executed.
            return new SqlCommand(commandText, sqlConn) { CommandTimeout = DEFAULT_TIMEOUT };
        }

        /// <summary>
        /// Creates an SQL command with a connection which can be null, along with a string for the SQL Command.
        /// </summary>
        /// <param name="commandText"></param>
        /// <returns></returns>
        public static SqlCommand CreateSqlCommand(string commandText)
        {
            // The command has no connection, so one must be assigned before it is executed.
            return new SqlCommand(commandText) { CommandTimeout = DEFAULT_TIMEOUT };
        }
    }
}
