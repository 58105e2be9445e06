using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace MELDADEX.Framework.License
{
    /// <summary>
    /// The registers a product's licence seats are given to (RR_AppTerminal: the product as
    /// AppID, the register, and the subscription the seat belongs to), beside the store's
    /// registers.
    /// </summary>
    public class commandTerminal
    {
        public bool CheckTable(SqlConnection connection, string table)
        {
            var cmd = new SqlCommand("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @table", connection);
            cmd.Parameters.AddWithValue("@table", table);
            return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
        }

        public void CreateRR_AppTerminal(SqlConnection connection)
        {
            new SqlCommand("CREATE TABLE RR_AppTerminal (ID int IDENTITY(1,1) NOT NULL PRIMARY KEY, AppID int NOT NULL, RegisterID int NOT NULL, SubscriptionID int NOT NULL DEFAULT 0)", connection).ExecuteNonQuery();
        }

        /// <summary>
        /// One row for each register: whether it holds a seat of the product (Select, and OldValue
        /// as read), its number (Code) and description, and the seat's key and subscription.
        /// </summary>
        public DataSet GetALLTerminals(SqlConnection connection, int appId)
        {
            var cmd = new SqlCommand(@"SELECT CASE WHEN T.ID IS NULL THEN 0 ELSE 1 END AS [Select], CAST(R.Number AS nvarchar(20)) AS Code,
                R.Description, '' AS [License Type], '' AS Expiry, CASE WHEN T.ID IS NULL THEN 0 ELSE 1 END AS OldValue,
                R.ID AS RegisterID, ISNULL(T.ID, 0) AS ID, ISNULL(T.SubscriptionID, 0) AS SubscriptionID
                FROM Register R LEFT JOIN RR_AppTerminal T ON T.RegisterID = R.ID AND T.AppID = @app ORDER BY R.Number", connection);
            cmd.Parameters.AddWithValue("@app", appId);
            var ds = new DataSet();
            new SqlDataAdapter(cmd).Fill(ds);
            return ds;
        }

        /// <summary>
        /// The subscription the licence key was given under (RR_AppKey); 0 when it is not there.
        /// </summary>
        public int GetSubscriptionIDByLicenseKey(SqlTransaction transaction, string code, int appId)
        {
            var cmd = new SqlCommand("SELECT ISNULL(MAX(ID), 0) FROM RR_AppKey WHERE Code = @code AND AppID = @app", transaction.Connection, transaction);
            cmd.Parameters.AddWithValue("@code", (object)code ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@app", appId);
            return Convert.ToInt32(cmd.ExecuteScalar());
        }

        public void AddTerminals(SqlTransaction transaction, int appId, int subscriptionId, List<int> registerIds)
        {
            foreach (int register in registerIds)
            {
                var cmd = new SqlCommand("INSERT INTO RR_AppTerminal (AppID, RegisterID, SubscriptionID) VALUES (@app, @register, @subscription)", transaction.Connection, transaction);
                cmd.Parameters.AddWithValue("@app", appId);
                cmd.Parameters.AddWithValue("@register", register);
                cmd.Parameters.AddWithValue("@subscription", subscriptionId);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Removes the seats given as (subscription, seat key).
        /// </summary>
        public void RemoveTerminals(SqlTransaction transaction, int appId, List<Tuple<int, int>> seats)
        {
            foreach (Tuple<int, int> seat in seats)
            {
                var cmd = new SqlCommand("DELETE FROM RR_AppTerminal WHERE AppID = @app AND ID = @id", transaction.Connection, transaction);
                cmd.Parameters.AddWithValue("@app", appId);
                cmd.Parameters.AddWithValue("@id", seat.Item2);
                cmd.ExecuteNonQuery();
            }
        }
    }
}
