/*
 * Creates the multi-licensing key and terminal tables when they are absent, writes and renews
 * product keys, and clears terminal assignments whose key has expired. Every action is a plain
 * command on a connection the caller opens. Creation goes through CreateTable, which asks
 * CheckTable first. Inserts and renewals share Execute, which binds one fixed parameter set, and
 * the expiry reads and deletes share one WHERE clause. The store lookups pick the local store ID
 * and the first store ID.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace MELDADEX.ProdLicense.Rules
{
    /// <summary>
    /// The licensing manager's (025) tables beside the products' keys: its own keys (MLM_AppKey,
    /// MLM_Subscription), the terminals the licences are assigned to (RR_AppTerminal, MLM_AppTerminal,
    /// the links of terminals to keys and subscriptions), made as the key tables are; and the writes
    /// and reads it does on them.
    /// </summary>
    public partial class Command
    {
        /// <summary>
        /// Both key tables add these after their own ID columns. Text columns default to empty and
        /// numbers to 0; the two dates and ExtData may be null.
        /// </summary>
        private const string KeyColumns = "[Code] [nvarchar](50) NOT NULL DEFAULT '', [Name] [nvarchar](50) NOT NULL DEFAULT '', [Version] [real] NOT NULL DEFAULT 0, [Data1] [int] NOT NULL DEFAULT 0, [Data2] [int] NOT NULL DEFAULT 0, [Data3] [int] NOT NULL DEFAULT 0, [KeyDate] [datetime] NULL, [ExpDate] [datetime] NULL, [ExtData] [nvarchar](2000) NULL";

        /// <summary>
        /// Serves as the existence test before each CREATE and before the expiry queries.
        /// </summary>
        public bool CheckTable(SqlConnection con, string tableName)
        {
            return _Session.Database.CheckSingleTable(con, tableName);
        }

        /// <summary>
        /// MLM_AppKey takes its ID from the caller, whereas MLM_Subscription numbers its rows
        /// itself and keeps the product in Product_ID.
        /// </summary>
        public void CreateMLM_AppKey(SqlConnection con) => CreateTable(con, "MLM_AppKey", "[ID] [int] NOT NULL PRIMARY KEY, " + KeyColumns);

        public void CreateMLM_Subscription(SqlConnection con) => CreateTable(con, "MLM_Subscription", "[ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY, [Product_ID] [int] NOT NULL, " + KeyColumns);

        /// <summary>
        /// RR_AppTerminal, MLM_AppTerminal and the two SubscriptionTerminal tables share one shape,
        /// with SubscriptionID 0 unless set. RR_AppLinkTerminal instead holds a code, a type and an
        /// expiry for each register.
        /// </summary>
        public void CreateRR_AppTerminal(SqlConnection con) => CreateTable(con, "RR_AppTerminal", "[ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY, [AppID] [int] NOT NULL, [RegisterID] [int] NOT NULL, [SubscriptionID] [int] NOT NULL DEFAULT 0");

        public void CreateMLM_AppTerminal(SqlConnection con) => CreateTable(con, "MLM_AppTerminal", "[ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY, [AppID] [int] NOT NULL, [RegisterID] [int] NOT NULL, [SubscriptionID] [int] NOT NULL DEFAULT 0");

        public void CreateRR_AppLinkTerminal(SqlConnection con) => CreateTable(con, "RR_AppLinkTerminal", "[ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY, [AppID] [int] NOT NULL, [RegisterID] [int] NOT NULL, [Code] [nvarchar](50) NULL, [Type] [int] NOT NULL DEFAULT 0, [Expiry] [datetime] NULL");

        public void CreateMELDADEX_SubscriptionTerminal(SqlConnection con) => CreateTable(con, "MELDADEX_SubscriptionTerminal", "[ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY, [AppID] [int] NOT NULL, [RegisterID] [int] NOT NULL, [SubscriptionID] [int] NOT NULL DEFAULT 0");

        public void CreateMLM_SubscriptionTerminal(SqlConnection con) => CreateTable(con, "MLM_SubscriptionTerminal", "[ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY, [AppID] [int] NOT NULL, [RegisterID] [int] NOT NULL, [SubscriptionID] [int] NOT NULL DEFAULT 0");

        /// <summary>
        /// Does nothing when the table already exists, so each Create method can be called
        /// repeatedly.
        /// </summary>
        private void CreateTable(SqlConnection con, string table, string columns)
        {
            if (!CheckTable(con, table))
                new SqlCommand("CREATE TABLE [dbo].[" + table + "] (" + columns + ")", con).ExecuteNonQuery();
        }

        public void InsertMLMProductKey(SqlConnection con, int id, string Code, string Name, double Version, DateTime? ExpDate, string ExtData)
        {
            // KeyDate comes from the server clock through GetDate(), not from the caller.
            Execute(con, "INSERT INTO MLM_AppKey (ID, Code, Name, Version, KeyDate, ExpDate, ExtData) VALUES (@Key, @Code, @Name, @Version, GetDate(), @ExpiryDate, @ExtData)", id, Code, Name, Version, ExpDate, ExtData);
        }

        public void InsertMLMSubscriptionProductKey(SqlConnection con, int ProdNum, string Code, string Name, double Version, DateTime? ExpDate, string ExtData)
        {
            // The subscription table is created here on demand; the MLM_AppKey insert expects its
            // table to exist already.
            if (!CheckTable(con, "MLM_Subscription"))
                CreateMLM_Subscription(con);
            // @Key carries ProdNum into Product_ID, and the identity column assigns ID.
            Execute(con, "INSERT INTO MLM_Subscription (Product_ID, Code, Name, Version, KeyDate, ExpDate, ExtData) VALUES (@Key, @Code, @Name, @Version, GetDate(), @ExpiryDate, @ExtData)", ProdNum, Code, Name, Version, ExpDate, ExtData);
        }

        /// <summary>
        /// The "ByDate" updates replace the key a product holds under its old code with the renewed key
        /// and expiry; 0 when no row holds the old code, so the caller inserts instead.
        /// </summary>
        public int UpdateProductKeyByDate(SqlConnection con, int id, string Code, string Name, double Version, DateTime? ExpDate, string oldCode)
            => UpdateByDate(con, "RR_AppKey", "ID", id, Code, Name, Version, ExpDate, oldCode);

        public int UpdateSubscriptionProductKeyByDate(SqlConnection con, int ProdID, string Code, string Name, double Version, DateTime? ExpDate, string oldCode)
            => UpdateByDate(con, "MELDADEX_Subscription", "Product_ID", ProdID, Code, Name, Version, ExpDate, oldCode);

        public int UpdateMLMProductKeyByDate(SqlConnection con, int id, string Code, string Name, double Version, DateTime? ExpDate, string oldCode)
            => UpdateByDate(con, "MLM_AppKey", "ID", id, Code, Name, Version, ExpDate, oldCode);

        public int UpdateMLMSubscriptionProductKeyByDate(SqlConnection con, int ProdID, string Code, string Name, double Version, DateTime? ExpDate, string oldCode)
            => UpdateByDate(con, "MLM_Subscription", "Product_ID", ProdID, Code, Name, Version, ExpDate, oldCode);

        /// <summary>
        /// The result is the row count from ExecuteNonQuery. Example: a row with ID 7 and Code "A"
        /// is renewed by a call for key 7 with oldCode "A", which returns 1 and stamps a new
        /// KeyDate; oldCode "B" returns 0. A null oldCode compares Code with NULL, which matches no
        /// row under the default null rules, so it also returns 0.
        /// </summary>
        private int UpdateByDate(SqlConnection con, string table, string keyColumn, int key, string Code, string Name, double Version, DateTime? ExpDate, string oldCode)
        {
            return Execute(con, "UPDATE " + table + " SET Code = @Code, Name = @Name, Version = @Version, KeyDate = GetDate(), ExpDate = @ExpiryDate WHERE " + keyColumn + " = @Key AND Code = @OldCode", key, Code, Name, Version, ExpDate, oldCode);
        }

        private int Execute(SqlConnection con, string sql, int key, string code, string name, double version, DateTime? expDate, string last)
        {
            var cmd = new SqlCommand(sql, con);
            cmd.Parameters.AddWithValue("@Key", key);
            cmd.Parameters.AddWithValue("@Code", code ?? "");
            cmd.Parameters.AddWithValue("@Name", name ?? "");
            cmd.Parameters.AddWithValue("@Version", version);
            cmd.Parameters.AddWithValue("@ExpiryDate", GetDBValue(expDate));
            cmd.Parameters.AddWithValue("@ExtData", (object)last ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@OldCode", (object)last ?? DBNull.Value);
            return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// The registers assigned to a product whose key has expired, joined by commas, for the log.
        /// </summary>
        public string SelectAssociatedTerminalswithExpiredLicense(SqlConnection con) => SelectExpired(con, "RR_AppTerminal", "RR_AppKey");

        public string SelectAssociatedMLMTerminalswithExpiredLicense(SqlConnection con) => SelectExpired(con, "MLM_AppTerminal", "MLM_AppKey");

        /// <summary>
        /// Releases the registers assigned to a product whose key has expired; the number released.
        /// </summary>
        public int DeleteAssociatedTerminalswithExpiredLicense(SqlConnection con) => DeleteExpired(con, "RR_AppTerminal", "RR_AppKey");

        public int DeleteAssociatedMLMTerminalswithExpiredLicense(SqlConnection con) => DeleteExpired(con, "MLM_AppTerminal", "MLM_AppKey");

        /// <summary>
        /// Keys with no ExpDate never count as expired, and the comparison uses the server's clock.
        /// {0} takes the name of the key table.
        /// </summary>
        private const string ExpiredKey = " WHERE AppID IN (SELECT ID FROM {0} WHERE ExpDate IS NOT NULL AND ExpDate < GetDate())";

        /// <summary>
        /// Returns empty text when either table is absent or nothing has expired; registers 3 and 5
        /// give "3,5".
        /// </summary>
        private string SelectExpired(SqlConnection con, string terminals, string keys)
        {
            var registers = new List<string>();
            if (CheckTable(con, terminals) && CheckTable(con, keys))
                using (var reader = new SqlCommand("SELECT RegisterID FROM " + terminals + string.Format(ExpiredKey, keys), con).ExecuteReader())
                    while (reader.Read())
                        registers.Add(reader[0].ToString());
            return string.Join(",", registers);
        }

        /// <summary>
        /// Returns 0 without running a query when either table is absent.
        /// </summary>
        private int DeleteExpired(SqlConnection con, string terminals, string keys)
        {
            if (!CheckTable(con, terminals) || !CheckTable(con, keys))
                return 0;
            return new SqlCommand("DELETE FROM " + terminals + string.Format(ExpiredKey, keys), con).ExecuteNonQuery();
        }

        /// <summary>
        /// The database's own store (the store the configuration names, else the first), 0 when none.
        /// </summary>
        public int GetstoreID(SqlConnection con)
        {
            // Tries three sources in order. First comes the StoreID of one Configuration row,
            // taken without ordering if there are several. If that is missing or null, the lowest
            // store ID is used, and failing that, 0. Example: no Configuration row and stores 2
            // and 4 give 2.
            return Convert.ToInt32(new SqlCommand("SELECT ISNULL((SELECT TOP 1 StoreID FROM Configuration), ISNULL((SELECT MIN(ID) FROM Store), 0))", con).ExecuteScalar());
        }

        /// <summary>
        /// The head office's store in its own database (the first store), 0 when none.
        /// </summary>
        public int GetHQID(SqlConnection con)
        {
            // Stores 1 and 3 give 1; an empty Store table gives 0.
            return Convert.ToInt32(new SqlCommand("SELECT ISNULL(MIN(ID), 0) FROM Store", con).ExecuteScalar());
        }
    }
}
