using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.Script.Serialization;

namespace MELDADEX.ProdLicense.Rules
{
    /// <summary>
    /// What the licensing manager (025) keeps and asks here: who is signed in (customer, reseller or
    /// distributor, by a one-time code), the diagnostics mode of its database (its licences put aside
    /// in License_Backup and restored), and its requests to the licence server (activity reports,
    /// one-time codes, store resets, seat deactivation). No request is answered here: where the server
    /// does not answer, each gives null (or false) and the caller takes its own path.
    /// </summary>
    public partial class Global
    {
        public static string CustomerName { get; set; }
        public static string CustNumber { get; set; }
        public static string OTP { get; set; }
        public static string RegisteredEmail { get; set; }
        public static string DistributorNo { get; set; }
        public static string ResellerNo { get; set; }
        public static bool IsDistributorLogin { get; set; }
        public static bool IsResellerLogin { get; set; }
        public static bool IsLoginVerify { get; set; }
        public static bool IsSessionTimeout { get; set; }
        public static bool IsLicenceNotFound { get; set; }
        public static bool IsDiagnosticsPerform { get; set; }
        public static bool DiagnosticsNFR { get; set; }
        public static bool IsActivityPerform { get; set; }
        public static bool IsMessageDisplay { get; set; }
        public static bool IsRestoreGridLayout { get; set; }
        public static bool IsSuccess { get; set; }
        public static bool CustomerIncluded { get; set; }
        public static EnumLicenseType LicType { get; set; }

        /// <summary>
        /// The licence tokens of the customer as the grids last loaded them.
        /// </summary>
        public static DataSet _dataset { get; set; }

        private const string MultiLicenseApi = "/api/v2/multi_license_managers/";

        private static readonly string[] KeyTables = { "RR_AppKey", "MLM_AppKey", "MELDADEX_Subscription", "MLM_Subscription" };

        /// <summary>
        /// The register dialog for a customer's licence: its customer number and token (when given)
        /// become the session's, then as OpenRegisterLicense(rowCount, renew).
        /// </summary>
        public static bool OpenRegisterLicense(int rowCount, int customerNumber, string token, bool renew = false)
        {
            if (customerNumber > 0)
                CustomerNo = customerNumber.ToString();
            if (!string.IsNullOrEmpty(token))
                Token = token;
            return OpenRegisterLicense(rowCount, renew);
        }

        public static void KeyresetCache()
        {
            KeyDB.ClearCache();
        }

        /// <summary>
        /// The licence key of the database: the first code stored in any of the key tables, or null.
        /// </summary>
        public static string GetProductKey(SqlConnection con)
        {
            return GetLicneseKeys(con).FirstOrDefault();
        }

        /// <summary>
        /// Every licence key the database holds (RR_AppKey's ID 0 row holds the store's details, not a key).
        /// </summary>
        public static IEnumerable<string> GetLicneseKeys(SqlConnection con)
        {
            var keys = new List<string>();
            foreach (var table in KeyTables.Where(t => ApplicationSession.Database.CheckSingleTable(con, t)))
                using (var reader = new SqlCommand("SELECT Code FROM " + table + (table.EndsWith("AppKey") ? " WHERE ID > 0" : ""), con).ExecuteReader())
                    while (reader.Read())
                        if (!reader.IsDBNull(0) && reader.GetString(0).Length > 0)
                            keys.Add(reader.GetString(0));
            return keys;
        }

        public static void DeleteLicensesData(SqlConnection con)
        {
            foreach (var table in KeyTables.Where(t => ApplicationSession.Database.CheckSingleTable(con, t)))
                new SqlCommand("DELETE FROM " + table + (table == "RR_AppKey" ? " WHERE ID > 0" : ""), con).ExecuteNonQuery();
            KeyDB.ClearCache();
        }

        /// <summary>
        /// Diagnostics mode: the licence rows are copied into License_Backup and taken out of the key
        /// tables, so the database runs unlicensed until RestoreLicense puts them back. False when the
        /// database is in diagnostics mode already or holds no licence.
        /// </summary>
        public static bool Diagnostics(bool silent)
        {
            using (var con = new SqlConnection(ApplicationSession.Database.ConnectionString))
            {
                con.Open();
                if (ApplicationSession.Database.CheckSingleTable(con, "License_Backup") || !GetLicneseKeys(con).Any())
                    return false;
                new SqlCommand("CREATE TABLE License_Backup (TableName nvarchar(50) NOT NULL, ID int NOT NULL, Product_ID int NULL, Code nvarchar(50) NOT NULL, Name nvarchar(50) NOT NULL, Version real NOT NULL, KeyDate datetime NULL, ExpDate datetime NULL, ExtData nvarchar(2000) NULL)", con).ExecuteNonQuery();
                foreach (var table in KeyTables.Where(t => ApplicationSession.Database.CheckSingleTable(con, t)))
                {
                    bool bySubscription = table.EndsWith("Subscription");
                    var copy = new SqlCommand("INSERT INTO License_Backup (TableName, ID, Product_ID, Code, Name, Version, KeyDate, ExpDate, ExtData) SELECT @Table, ID, "
                        + (bySubscription ? "Product_ID" : "NULL") + ", Code, Name, Version, KeyDate, ExpDate, ExtData FROM " + table + (bySubscription ? "" : " WHERE ID > 0"), con);
                    copy.Parameters.AddWithValue("@Table", table);
                    copy.ExecuteNonQuery();
                }
                DeleteLicensesData(con);
                return true;
            }
        }

        /// <summary>
        /// Puts the licence rows that diagnostics set aside back, and ends diagnostics mode. False when
        /// there is nothing to restore.
        /// </summary>
        public static bool RestoreLicense(SqlConnection con)
        {
            if (!ApplicationSession.Database.CheckSingleTable(con, "License_Backup"))
                return false;
            foreach (var table in KeyTables.Where(t => ApplicationSession.Database.CheckSingleTable(con, t)))
            {
                bool bySubscription = table.EndsWith("Subscription");
                var restore = new SqlCommand("INSERT INTO " + table + (bySubscription ? " (Product_ID" : " (ID") + ", Code, Name, Version, KeyDate, ExpDate, ExtData) SELECT "
                    + (bySubscription ? "Product_ID" : "ID") + ", Code, Name, Version, KeyDate, ExpDate, ExtData FROM License_Backup WHERE TableName = @Table", con);
                restore.Parameters.AddWithValue("@Table", table);
                restore.ExecuteNonQuery();
            }
            new SqlCommand("DROP TABLE License_Backup", con).ExecuteNonQuery();
            KeyDB.ClearCache();
            return true;
        }

        /// <summary>
        /// Backs the connection's database up to a file; "-1" (the statement's row count) when it is written.
        /// </summary>
        public static string BackUpDatabase(SqlConnection con, string path)
        {
            var cmd = new SqlCommand("BACKUP DATABASE [" + con.Database + "] TO DISK = @Path WITH INIT", con) { CommandTimeout = 0 };
            cmd.Parameters.AddWithValue("@Path", path);
            return cmd.ExecuteNonQuery().ToString();
        }

        public static bool CheckDatabaseExists(SqlConnection con, string name)
        {
            var cmd = new SqlCommand("SELECT COUNT(*) FROM sys.databases WHERE name = @Name", con);
            cmd.Parameters.AddWithValue("@Name", name);
            return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
        }

        public static void DropDatabase(SqlConnection con, string name)
        {
            new SqlCommand("DROP DATABASE [" + name.Replace("]", "]]") + "]", con).ExecuteNonQuery();
        }

        /// <summary>
        /// Restores a backup file as a database of the given name on the server of the connection string.
        /// </summary>
        public static void RestoreDB(string path, string connectionString, string name)
        {
            var builder = new SqlConnectionStringBuilder(connectionString) { InitialCatalog = "master" };
            using (var con = new SqlConnection(builder.ConnectionString))
            {
                con.Open();
                var cmd = new SqlCommand("RESTORE DATABASE [" + name.Replace("]", "]]") + "] FROM DISK = @Path WITH REPLACE", con) { CommandTimeout = 0 };
                cmd.Parameters.AddWithValue("@Path", path);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// A diagnostics copy of the database keeps no licence: its key tables and the backup of its licences go.
        /// </summary>
        public static void DropTableForDiagnosticsBackup(SqlConnection con)
        {
            foreach (var table in KeyTables.Concat(new[] { "License_Backup", "RR_AppTerminal" }).Where(t => ApplicationSession.Database.CheckSingleTable(con, t)))
                new SqlCommand("DROP TABLE " + table, con).ExecuteNonQuery();
        }

        /// <summary>
        /// A diagnostics copy keeps no sign-in data: the passwords of the cashiers and head office users are cleared.
        /// </summary>
        public static void ClearSelectedTablesData(SqlConnection con)
        {
            foreach (var table in new[] { "Cashier", "HQUser" }.Where(t => ApplicationSession.Database.CheckSingleTable(con, t)))
                new SqlCommand("UPDATE " + table + " SET Password = ''", con).ExecuteNonQuery();
        }

        /// <summary>
        /// A diagnostics copy without customer data: the customers go.
        /// </summary>
        public static void ClearCustomerTables(SqlConnection con)
        {
            if (ApplicationSession.Database.CheckSingleTable(con, "Customer"))
                new SqlCommand("DELETE FROM Customer", con).ExecuteNonQuery();
        }

        /// <summary>
        /// The retail products' keys (RR_AppKey) give way to the multi licence manager's (MLM_AppKey):
        /// a product whose key stands in both keeps only the manager's.
        /// </summary>
        public static void CheckRRRMSProductKeyPresentInDBAndDelete(SqlConnection con)
        {
            if (ApplicationSession.Database.CheckSingleTable(con, "RR_AppKey") && ApplicationSession.Database.CheckSingleTable(con, "MLM_AppKey"))
                if (new SqlCommand("DELETE FROM RR_AppKey WHERE ID > 0 AND ID IN (SELECT ID FROM MLM_AppKey)", con).ExecuteNonQuery() > 0)
                    KeyDB.ClearCache();
        }

        /// <summary>
        /// Terminal links made before the subscription tables: an RR_AppTerminal row without its subscription
        /// takes the product's first subscription.
        /// </summary>
        public static void AutoMigration(string connectionString, int appId, int subscriptionId)
        {
            using (var con = new SqlConnection(connectionString))
            {
                con.Open();
                if (!ApplicationSession.Database.CheckSingleTable(con, "RR_AppTerminal") || !ApplicationSession.Database.CheckSingleTable(con, "MELDADEX_Subscription"))
                    return;
                var cmd = new SqlCommand("UPDATE T SET SubscriptionID = ISNULL((SELECT MIN(S.ID) FROM MELDADEX_Subscription S WHERE S.Product_ID = T.AppID), 0) FROM RR_AppTerminal T WHERE T.SubscriptionID = @SubscriptionID AND (@AppID = 0 OR T.AppID = @AppID)", con);
                cmd.Parameters.AddWithValue("@AppID", appId);
                cmd.Parameters.AddWithValue("@SubscriptionID", subscriptionId);
                cmd.ExecuteNonQuery();
            }
        }

        #region Licence server requests of the licensing manager

        /// <summary>
        /// Reports what the licensing manager did to the server's activity log; nothing when it does not answer.
        /// </summary>
        public static void ReportMLMActivityToOP(EnumMLMActions action, Storetype storeType, string licenseKey, string message, bool showError = true)
        {
            HttpPostRequest(_apiBaseUrl + MultiLicenseApi + "mlm_activity", ConvertToJson(new { customer_number = CustomerNo, action = action.ToString(), store_type = storeType.ToString(), license_key = licenseKey, message }), !showError);
        }

        /// <summary>
        /// Sends the store's details and keys to have the database's licence keys made again; the
        /// server's answer, or null.
        /// </summary>
        public static LicenseResponseAllKey GenerateKey(UpdateStoreDetails details)
        {
            string reply = HttpPostRequest(_apiBaseUrl + MultiLicenseApi + "update_store_details", string.Format("{{\"store\":  {0}}}", ConvertToJson(details)));
            return reply == null ? null : new JavaScriptSerializer().Deserialize<LicenseResponseAllKey>(reply);
        }

        /// <summary>
        /// Asks the server to mail a one-time code for a store reset; its reply, or null.
        /// </summary>
        public static string GetOTPResetStoreEmails()
        {
            return HttpPostRequest(_apiBaseUrl + MultiLicenseApi + "change_store_detail_OTP_request", ConvertToJson(new { customer_number = CustomerNo }));
        }

        /// <summary>
        /// Has the server check a one-time code; its reply ("Code validated successfully" when valid), or null.
        /// </summary>
        public static string VerifyOTP(string otp)
        {
            return HttpPostRequest(_apiBaseUrl + MultiLicenseApi + "change_store_detail_OTP_validate", ConvertToJson(new { customer_number = CustomerNo, otp }));
        }

        /// <summary>
        /// Asks the server to reset a store's licences; its message, or null.
        /// </summary>
        public static string RequestResetStore(Stores store)
        {
            string reply = HttpPostRequest(_apiBaseUrl + MultiLicenseApi + "reset_store", string.Format("{{\"store\":  {0}}}", ConvertToJson(store)));
            if (reply == null)
                return null;
            var response = new JavaScriptSerializer().Deserialize<DeactivateReturn>(reply);
            return response?.message ?? reply;
        }

        /// <summary>
        /// The stores of the customer that the server can reset, or null.
        /// </summary>
        public static string HttpGETRequestGetStore()
        {
            return HttpGETRequest(_apiBaseUrl + MultiLicenseApi + "stores?customer_number=", CustomerNo, out _);
        }

        /// <summary>
        /// Releases seats of a licence on the server; null when it does not answer.
        /// </summary>
        public static DeactivateReturn DeactivateLicenseBySeats(DeactivateLicenseDetailsBySeats request)
        {
            string reply = HttpAutoPostRequest(_apiBaseUrl + "/api/v1/license_tokens/de_activate_license_by_seats", ConvertToJson(request));
            if (reply == null)
                return null;
            KeyDB.ClearCache();
            return new JavaScriptSerializer().Deserialize<DeactivateReturn>(reply);
        }

        #endregion
    }
}
