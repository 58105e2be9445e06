using System;
using System.Data;
using System.Data.SqlClient;

namespace MELDADEX.ProdLicense.Rules
{
    /// <summary>
    /// The session's database: its connection string, and the shared connection that commands are
    /// bound to when one is open (m_objConnection; null until a caller sets it).
    /// </summary>
    public class Database : IDisposable
    {
        public SqlConnection m_objConnection;

        public string ConnectionString { get; set; }

        public void SetActiveConnection(SqlCommand command)
        {
            command.Connection = m_objConnection;
        }

        public DataSet GetDataSet(SqlCommand command)
        {
            var ds = new DataSet();
            using (var adapter = new SqlDataAdapter(command))
                adapter.Fill(ds);
            return ds;
        }

        public SqlDataReader GetDataReader(SqlConnection connection, string sql)
        {
            return new SqlCommand(sql, connection).ExecuteReader();
        }

        /// <summary>
        /// True when the table exists in the connection's database.
        /// </summary>
        public bool CheckSingleTable(SqlConnection connection, string tableName)
        {
            using (var cmd = new SqlCommand("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @TableName", connection))
            {
                cmd.Parameters.AddWithValue("@TableName", tableName);
                return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            }
        }

        public bool TestConnection(string connectionString)
        {
            try
            {
                using (var connection = new SqlConnection(connectionString))
                {
                    connection.Open();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Dispose()
        {
            if (m_objConnection != null)
            {
                m_objConnection.Dispose();
                m_objConnection = null;
            }
        }
    }
}
