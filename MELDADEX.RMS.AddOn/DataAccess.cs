using System;
using System.Data.SqlClient;
using MELDADEX.POP.BO;

namespace MELDADEX.RMS.AddOn
{
    /// <summary>
    /// The store database's records of the add-ons: the version each module's tables are at
    /// (RR_APPLICATION, APPID the module's number, ID 1, TEXT the version).
    /// </summary>
    public class DataAccess
    {
        public DataAccess(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; }

        public void SetCurrentDbVersion(DbAdmRule rule, Version version, SqlTransaction transaction)
        {
            var del = new SqlCommand("DELETE FROM RR_APPLICATION WHERE [APPID] = @app AND [ID] = 1", transaction.Connection, transaction);
            del.Parameters.AddWithValue("@app", rule.Module.Number);
            del.ExecuteNonQuery();
            var ins = new SqlCommand("INSERT INTO RR_APPLICATION ([APPID], [ID], [TEXT]) VALUES (@app, 1, @text)", transaction.Connection, transaction);
            ins.Parameters.AddWithValue("@app", rule.Module.Number);
            ins.Parameters.AddWithValue("@text", version.ToString());
            ins.ExecuteNonQuery();
        }
    }
}
