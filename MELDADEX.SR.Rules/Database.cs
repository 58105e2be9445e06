using System.Data.SqlClient;

namespace MELDADEX.SR.Rules
{
    /// <summary>
    /// The session's connection to the head office database.
    /// </summary>
    public class Database
    {
        public SqlConnection Connection { get; private set; }

        public void OpenConnection(string connectionString)
        {
            Connection?.Dispose();
            Connection = new SqlConnection(connectionString);
            Connection.Open();
        }
    }
}
