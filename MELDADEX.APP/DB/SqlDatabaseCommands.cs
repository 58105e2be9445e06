using System.Data.SqlClient;

namespace MELDADEX.APP.DB
{
    /// <summary>
    /// Commands on a database whose text the caller fills in, with its values as parameters.
    /// </summary>
    public static class SqlDatabaseCommands
    {
        public static SqlCommand GetSqlStringCommand(this SqlDatabase database, string commandText = null)
        {
            return new SqlCommand { CommandType = System.Data.CommandType.Text, CommandText = commandText };
        }

        public static void AddParameter(this SqlDatabase database, SqlCommand command, string name, object value)
        {
            command.Parameters.AddWithValue(name, value ?? System.DBNull.Value);
        }

        /// <summary>
        /// The value under "@" and its name.
        /// </summary>
        public static void AddParameter(this SqlDatabase database, SqlCommand command, SqlParamValue param)
        {
            AddParameter(database, command, "@" + param.Name, param.Value);
        }
    }
}
