/*
 * Runs the service's license checks against a SQL Server database and a remote licensing API. It
 * reads license keys from whichever key or subscription table holds them, collects per-register
 * payment-terminal details and posts them as JSON. Each server reply is an envelope whose Data
 * field is decrypted with AesCrypto, keyed by the envelope's Date, and then deserialized into a
 * result object. The static constructor loads the database configuration once, and most public
 * methods return early when it is null. Static fields carry state between calls: licensekey
 * supplies the header HttpPostRequest can add, and HttpPostRequest writes its failures into the
 * same Result object that GetEP and GetPaymentTerminalLicenseDetails return.
 */
using System;
using MELDADEX.ProdLicense.Rules;
using MELDADEX.APP.Admin.Core;
using MELDADEX.MLMWinService.MELDADEX_MultiModuleLicense;
using System.Net;
using System.IO;
using System.Data.SqlClient;
using System.Text;
using System.ComponentModel;
using System.IO.Ports;
using System.Net.NetworkInformation;

using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Reflection;
using System.Globalization;
using System.Data.Sql;

namespace MELDADEX.MLMWinService
{
    /// <summary>
    /// Static class, so every field below is shared by all callers in the process. A call to one
    /// method can change what a later call sees, for example the license key header or the error
    /// fields of Result.
    /// </summary>
    public static class ConsumeAPI
    {
        private const string rmhposLicenseURL = @"https://order.licensing.example";
        private static string LicenseKey = string.Empty;
        private static rrappConfiguration config;
        private static rrappConfiguration configRegsiter; 
        #region Web Service to call
        /// <summary>
        /// Holds the key most recently read or processed. HttpPostRequest puts it in the
        /// X-License-Key header when asked to, so it must be assigned before such a post.
        /// </summary>
        private static string licensekey = string.Empty;        
        /// <summary>
        /// The object GetEP and GetPaymentTerminalLicenseDetails return. HttpPostRequest also
        /// writes its error message and status 1 into it, which is how a failed post reaches those
        /// callers.
        /// </summary>
        private static EPResult Result=null;
        /// <summary>
        /// Outcome of VerifyAvailablityAndAutoReLicense. It is reset at the start of each call and
        /// overwritten for each license processed.
        /// </summary>
        private static VerifyAvailablityResult VResult=null;
        /// <summary>
        /// Database and store keys from GenerateKey, cached here after a method computes them and
        /// copied into every register or store entry built in that call.
        /// </summary>
        private static string _dbKey = string.Empty;
        private static string _storeKey = string.Empty;
        private static string strDisplayMesg = string.Empty;
        private static int licenseType = 0;
        private static string _expiry = string.Empty;
        /// <summary>
        /// Path under the common application-data folder, ending in a folder named after the entry
        /// assembly.
        /// </summary>
        private static string folderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelneRia", System.Reflection.Assembly.GetEntryAssembly().GetName().Name);
        private static string meldadexLicenseURL = rmhposLicenseURL;
        #endregion
        /// <summary>
        /// Runs once, before the first use of any member. If a configuration read throws, the
        /// exception is logged and config can stay null; the public methods test for that before
        /// opening a connection.
        /// </summary>
        static ConsumeAPI()
        {
            // Replaces the process-wide protocol setting so HTTPS requests made through WebRequest
            // negotiate TLS 1.2.
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            
            try
            {
                // The Database configuration supplies the connection string used by every query in
                // this class.
                config = ConfigurationManagement.Read(null, rrappConfigurationType.Database);
                configRegsiter = ConfigurationManagement.Read(null, rrappConfigurationType.Regsiter);
            }
            catch (Exception ex)
            {
                //Handle database not found exception
                Global.WriteLog("ConsumeAPI :  ctor :"+ ex.InnerException.Message);
            }
        }
        /// <summary>
        /// Creates #ServiceLog with RegisterID, Timeinterval and a LastUpdated column that defaults
        /// to the current server time. The IF NOT EXISTS guard makes a repeat call a no-op instead
        /// of a create error.
        /// </summary>
        private static void createTempTable()
        {
            using (SqlConnection cnn = new SqlConnection(config.Database.ConnectionString))
            {
                SqlCommand command = new SqlCommand();
                command.Connection = cnn;
                cnn.Open();
                // The guard runs the CREATE TABLE only when no user table matching the name is
                // found.
                command.CommandText = @"IF Not EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[#ServiceLog]')
                                        AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                        CREATE TABLE #ServiceLog (RegisterID int,Timeinterval int,LastUpdated datetime Not Null Default GetDate())";
                command.ExecuteNonQuery();
            }

        }
        /// <summary>
        /// Returns the stored TimeInterval, or 0 when config is null, the table is missing or it
        /// has no rows.
        /// </summary>
        public static int SelectTimeInterval()
        {
            int iTimeInterval = 0;
            if (config == null)
            {
                return iTimeInterval;
            }
            using (SqlConnection cnn = new SqlConnection(config.Database.ConnectionString))
            {
                SqlCommand command = new SqlCommand();
                command.Connection = cnn;
                cnn.Open();
                // When the guard fails, SQL Server returns no result set, HasRows is false and the
                // default 0 comes back.
                command.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[#ServiceLog]')
                                        AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                        Select Top 1 TimeInterval From #ServiceLog";
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // A NULL TimeInterval makes Convert.ToInt32 throw. This method has no
                        // catch, so that exception reaches the caller.
                        iTimeInterval = Convert.ToInt32(reader[0]);
                    }
                    reader.Close();
                }
            }
            return iTimeInterval;
        }

        /// <summary>
        /// Returns the RegisterID values stored under the fixed ID in the query, in reader order
        /// and with duplicates kept. The list is empty when config is null, the table is missing or
        /// nothing matches.
        /// </summary>
        public static List<int> ALLRegister()
        {
            List<int> registerid = new List<int>();
            if (config == null)
            {
                return registerid;
            }
            using (SqlConnection cnn = new SqlConnection(config.Database.ConnectionString))
            {
                SqlCommand command = new SqlCommand();
                command.Connection = cnn;
                cnn.Open();
                command.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[RR_AppTerminal]')
                                        AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                        Select RegisterID From RR_AppTerminal where ID = 30425";
                // A NULL RegisterID would make Convert.ToInt32 throw out of this method, since
                // there is no catch here.
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        registerid.Add(Convert.ToInt32(reader[0]));
                    }
                    reader.Close();
                }
            }
            return registerid;
        }
        /// <summary>
        /// Replaces Global.ApplicationSession with a new Session bound to the given connection
        /// string and initializes it. GetPaymentTerminalLicenseDetails relies on this before it
        /// calls Global.ApplicationSession.Database.CheckSingleTable.
        /// VerifyAvailablityAndAutoReLicense relies on it before writing ProductNumber and
        /// ProductName.
        /// </summary>
        internal static void BuildSession(string strconnection)
        {
            Session session = null;
            session = Session.Create();
            Global.ApplicationSession = session;

            Global.ApplicationSession.Database.ConnectionString = strconnection;
            session.Database.ConnectionString = strconnection;

            // Initialize runs only after the connection string is set, so the session starts
            // against the given database.
            session.Initialize();
        }
        /// <summary>
        /// Returns an empty string when the validation endpoint replies with StatusCode.Success,
        /// and a message otherwise. GetEP and VerifyAvailablityAndAutoReLicense treat any non-empty
        /// return as a connectivity failure and stop with status 2. Only WebException is caught
        /// here, so decryption or JSON errors propagate to the caller's catch.
        /// </summary>
        public static string IsInternetConnected(string url = "")
        {
            // Set again here because this method is public and may be called on its own.
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            string strResults = string.Empty;
            // An empty or null url falls back to the server-connection validation endpoint.
            if (string.IsNullOrEmpty(url)) url = string.Format("{0}/api/v2/license_tokens/validate_server_connection", meldadexLicenseURL); ;
            bool pingable = true;
            WebRequest webRequest = WebRequest.Create(url);
            webRequest.ContentType = "application/json";
            webRequest.Method = "GET";
            WebExceptionStatus code = WebExceptionStatus.Success;
            Encoding encoding = Encoding.ASCII;
            try
            {
                string responseText;
                // Get response  
                using (WebResponse response = webRequest.GetResponse())
                {
                    // Open the stream using a StreamReader for easy access. 
                    StreamReader reader = new StreamReader(response.GetResponseStream());

                    // Read the content.   
                    responseText = reader.ReadToEnd().Trim();
                }
                // Stays null when the response body is empty; the envelope is decoded only when
                // there is text.
                DeactivateReturn result = null;
                if (!string.IsNullOrEmpty(responseText))
                {
                    var json = new System.Web.Script.Serialization.JavaScriptSerializer();
                    Commanresponse resultdata = json.Deserialize<Commanresponse>(responseText);
                    // The envelope's Data is decrypted with a key tied to its Date, parsed with
                    // DateTime.Parse under the current culture. The plaintext is then deserialized
                    // as DeactivateReturn.
                    responseText = AesCrypto.Decrypt(resultdata.Data, DateTime.Parse(resultdata.Date));
                    result = json.Deserialize<DeactivateReturn>(responseText);
                }
                // On success strResults stays empty, which callers read as connected. Otherwise
                // the server's message becomes the return value.
                if (result.status == StatusCode.Success)
                    pingable = true;
                else
                {
                    pingable = false;
                    strResults = result.message;
                }
            }
            catch (WebException webEx)
            {
                // Any WebException counts as not connected, and a message is always returned from
                // this branch.
                code = webEx.Status;
                var msg="";
                pingable = false;
                // Maps the failure kind to a user message. A DNS failure asks the user to check
                // the connection. A send failure or an HTTP error status (ProtocolError) asks them
                // to contact their account manager. Anything else returns the exception's own
                // text.
                switch (webEx.Status)
                {
                    case WebExceptionStatus.NameResolutionFailure:
                        msg = "Please check your connection, we are unable to connect licensing server.";
                        break;
                    case WebExceptionStatus.SendFailure:
                    case WebExceptionStatus.ProtocolError:
                        msg = "Please contact to partner account manager. We are unable to reach licensing server.";
                        break;
                    default:
                        msg = webEx.Message;
                        break;

                }
                strResults = msg;
                return strResults;
            }
            return strResults;
        }

        /// <summary>
        /// Finds a stored license key and asks the server whether it is currently valid, returning
        /// the decrypted EPResult. Status 2 means no configuration or no server connection. Status
        /// 1 means no key, a failed post or an exception. On success the server's own EPResult
        /// replaces the local one.
        /// </summary>
        public static EPResult GetEP()
        {
            string results;
            string serviceParameters = string.Empty;
            string url = string.Empty;
            LicenseKeyParam registerDetails = null;
            // A fresh Result is assigned before anything else because HttpPostRequest writes
            // errors into this field. That way a failed post is recorded in the object this method
            // returns.
            Result = new EPResult();
            try
            {
                registerDetails = new LicenseKeyParam();
                // Missing configuration is reported as status 2, the same code used for
                // connectivity failures just below.
                if(config == null)
                {
                    Result.ErrorMessage = "MELDADEX database connection not found.";
                    Result.status = 2;
                    return Result;
                }
                // Checks the server before any database work; a non-empty message ends the call
                // with status 2.
                string result = IsInternetConnected("");
                if (!string.IsNullOrEmpty(result))
                {
                    Result.ErrorMessage = result;
                    Result.status = 2;
                    return Result;
                }
                // A single connection and command serve all the key lookups; only CommandText
                // changes between them.
                using (SqlConnection cnn = new SqlConnection(config.Database.ConnectionString))
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = cnn;
                    cnn.Open();
                    command.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[RR_AppKey]')
                                        AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                        Select Top 1 Code From RR_AppKey where ID>0";
                    SqlDataReader reader = command.ExecuteReader();
                    // When the IF guard skips the SELECT, Read returns false and license_key stays
                    // unset.
                    if (reader.Read())
                    {
                        if (reader.HasRows) registerDetails.license_key = reader[0].ToString();
                    }
                    // Each reader is closed before the command runs again, because a connection
                    // without multiple active result sets allows one open reader at a time.
                    reader.Close();
                    // Key sources are tried in order, RR_AppKey, MELDADEX_SUBSCRIPTION,
                    // MLM_AppKey, MLM_SUBSCRIPTION, and the first non-empty Code is used. A
                    // missing table returns no result set through the IF guard, so Read is false
                    // and the next source is tried.
                    if (string.IsNullOrEmpty(registerDetails.license_key))
                    {
                        command.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[MELDADEX_SUBSCRIPTION]')
                                        AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                        SELECT  Top 1 Code From MELDADEX_SUBSCRIPTION where PRODUCT_ID>0";
                        reader = command.ExecuteReader();
                        if (reader.HasRows)
                        {
                            if (reader.Read())
                            {
                                // GetString throws on a NULL Code. The outer catch turns that into
                                // status 1 with the exception's message.
                                registerDetails.license_key = reader.GetString(0);
                            }
                        }
                        reader.Close();
                    }
                    if (string.IsNullOrEmpty(registerDetails.license_key))
                    {
                        command.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[MLM_AppKey]')
                                          AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                          Select Top 1 Code From MLM_AppKey where ID>0";
                        reader = command.ExecuteReader();
                        if (reader.Read())
                        {
                            registerDetails.license_key = reader.GetString(0);
                        }
                        reader.Close();
                    }
                    if (string.IsNullOrEmpty(registerDetails.license_key))
                    {
                        command.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[MLM_SUBSCRIPTION]')
                                          AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                          SELECT Top 1 Code From MLM_SUBSCRIPTION where PRODUCT_ID>0";
                        reader = command.ExecuteReader();
                        if (reader.Read())
                        {
                            registerDetails.license_key = reader.GetString(0);
                        }
                        reader.Close();
                    }
                }
                // Reached with no key when none of the sources has a row. That case is reported as
                // status 1 and the server is not called.
                if (string.IsNullOrEmpty(registerDetails.license_key))
                {
                    Result.ErrorMessage = "The license is not activated.";
                    Result.status = 1;
                    return Result;
                }

                // Must be set before the post below, since HttpPostRequest reads licensekey for
                // the X-License-Key header when isheader is true.
                licensekey = registerDetails.license_key;
                
                url = string.Format("{0}/api/v2/multi_license_managers/check_ep_current_validate", meldadexLicenseURL);
                Global.WriteLog("The URL is :" + url);
                // Serializes the LicenseKeyParam; only license_key was filled in above.
                serviceParameters = CreateJason(registerDetails);
                // isheader is true, so the key also travels in the header, not just in the body.
                results = HttpPostRequest(url, serviceParameters, true);
                // A null result means HttpPostRequest failed and has already put its error message
                // and status 1 into Result.
                if (results != null)
                {
                    var json = new System.Web.Script.Serialization.JavaScriptSerializer();
                    var data = new StringBuilder().Append(results);
                    Commanresponse resultdata = json.Deserialize<Commanresponse>(data.ToString());
                    // Same envelope handling as in IsInternetConnected: decrypt Data with the
                    // envelope's Date, then deserialize.
                    data = new StringBuilder().Append(AesCrypto.Decrypt(resultdata.Data, DateTime.Parse(resultdata.Date)));
                    // Replaces Result entirely with the server's answer, so nothing set locally
                    // before this point survives.
                    Result = json.Deserialize<EPResult>(data.ToString());
                }
            }

            catch (Exception ex)
            {
                // Database and parsing exceptions end up here as status 1 with the exception text.
                Result.ErrorMessage = ex.Message.ToString();
                Result.status = 1;
            }
            return Result;
        }

        /// <summary>
        /// Builds one Register entry per license and register pair, combining license data, the
        /// register's payment-terminal details and the cached store and database keys. It posts the
        /// list to the sync endpoint and returns the decrypted EPResult. A null config, an empty
        /// connection string or no license found gives status 1.
        /// </summary>
        public static EPResult GetPaymentTerminalLicenseDetails()
        {
            string results;
            string serviceParameters = string.Empty;
            string url = string.Empty;

            Register registerDetails = null;
            ALLLicenseKeys registerDetailslicense = null;
            List<Register> lstregisterDetails = new List<Register>();
            List<ALLLicenseKeys> lstregisterDetailslicense = new List<ALLLicenseKeys>();
            // Reset for the same reason as in GetEP: HttpPostRequest reports failures through this
            // field.
            Result = new EPResult();
            try
            {
                
                registerDetails = new Register();
                // Unlike GetEP and VerifyAvailablityAndAutoReLicense, missing configuration is
                // status 1 here, not 2.
                if (config == null)
                {
                    Result.ErrorMessage = "MELDADEX database connection not found.";
                    Result.status = 1;                    
                    return Result;
                }
                // An empty connection string is rejected before SqlConnection is constructed with
                // it.
                if (string.IsNullOrEmpty(config.Database.ConnectionString))
                {
                    Result.ErrorMessage = "MELDADEX database connection not found.";
                    Result.status = 1;
                    return Result;
                }
                using (SqlConnection cnn = new SqlConnection(config.Database.ConnectionString))
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = cnn;
                    cnn.Open();
                    // The session must exist before the per-register loop, which calls
                    // Global.ApplicationSession.Database.CheckSingleTable.
                    BuildSession(config.Database.ConnectionString);
                    // Reads every key row with one of the two fixed IDs. The third column becomes
                    // product_number and is later used as @AppId when matching terminals.
                    command.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[RR_AppKey]')
                                        AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                        Select Code, ExpDate,ID From RR_AppKey where ID in (30425,30426)";
                    Global.WriteLog(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + "In License details");
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        registerDetailslicense = new ALLLicenseKeys();
                        if (reader.HasRows)
                        {

                            while (reader.Read())
                            {
                                //Check the license is exist MELDADEX or MLM
                                registerDetailslicense = new ALLLicenseKeys();
                                registerDetailslicense.license_key = reader[0].ToString();
                                // An ExpDate with a time part is reduced to its yyyy-MM-dd date,
                                // and a NULL ExpDate becomes an empty string. DBNull's ToString is
                                // empty, so the Parse call is skipped for it.
                                registerDetailslicense.expiry = string.IsNullOrEmpty(reader[1].ToString()) ? "" : DateTime.Parse(reader[1].ToString()).ToString("yyyy-MM-dd");
                                registerDetailslicense.product_number = reader[2].ToString();
                                registerDetailslicense.license_type = 1;
                                lstregisterDetailslicense.Add(registerDetailslicense);
                            }
                            // Set true only when this table returned rows; the global product flag
                            // is read elsewhere in the service.
                            Global.IsMELDADEXProduct = true;
                        }
                    }

                    // Sources are tried in a fixed order and the first one that yields rows wins:
                    // RR_AppKey, MELDADEX_SUBSCRIPTION, MLM_AppKey, MLM_SUBSCRIPTION. AppKey rows
                    // get license_type 1, subscription rows 2; that value later chooses which
                    // terminal table is checked.
                    if (lstregisterDetailslicense.Count == 0)
                    {
                        command.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[MELDADEX_SUBSCRIPTION]')
                                        AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                        SELECT  Code , ExpDate,Product_ID From MELDADEX_SUBSCRIPTION where PRODUCT_ID in (30425,30426)";
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    //Check the license is exist MELDADEX or MLM
                                    registerDetailslicense = new ALLLicenseKeys();
                                    registerDetailslicense.license_key = reader[0].ToString();
                                    registerDetailslicense.expiry = string.IsNullOrEmpty(reader[1].ToString()) ? "" : DateTime.Parse(reader[1].ToString()).ToString("yyyy-MM-dd");
                                    registerDetailslicense.product_number = reader[2].ToString();
                                    registerDetailslicense.license_type = 2;
                                    lstregisterDetailslicense.Add(registerDetailslicense);
                                }
                                Global.IsMELDADEXProduct = true;
                            }
                        }
                    }
                    if (lstregisterDetailslicense.Count == 0)
                    {
                        command.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[MLM_AppKey]')
                                          AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                          Select  Code , ExpDate,ID From MLM_AppKey where ID in (30425,30426)";
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                //Check the license is exist MELDADEX or MLM
                                registerDetailslicense = new ALLLicenseKeys();
                                registerDetailslicense.license_key = reader[0].ToString();
                                registerDetailslicense.expiry = string.IsNullOrEmpty(reader[1].ToString()) ? "" : DateTime.Parse(reader[1].ToString()).ToString("yyyy-MM-dd");
                                registerDetailslicense.product_number = reader[2].ToString();
                                registerDetailslicense.license_type = 1;
                                lstregisterDetailslicense.Add(registerDetailslicense);
                            }
                            // Set false even when this query read no rows, so reaching this branch
                            // with nothing found still leaves the flag false.
                            Global.IsMELDADEXProduct = false;
                        }
                    }
                    if (lstregisterDetailslicense.Count == 0)
                    {
                        command.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[MLM_SUBSCRIPTION]')
                                          AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                          SELECT Code, ExpDate,Product_ID From MLM_SUBSCRIPTION where PRODUCT_ID in (30425,30426)";                        
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                //Check the license is exist MELDADEX or MLM
                                registerDetailslicense = new ALLLicenseKeys();
                                registerDetailslicense.license_key = reader[0].ToString();
                                registerDetailslicense.expiry = string.IsNullOrEmpty(reader[1].ToString()) ? "" : DateTime.Parse(reader[1].ToString()).ToString("yyyy-MM-dd");
                                registerDetailslicense.product_number = reader[2].ToString();
                                registerDetailslicense.license_type = 2;
                                lstregisterDetailslicense.Add(registerDetailslicense);
                            }
                            Global.IsMELDADEXProduct = false;
                        }

                    }
                }

                // No key in any source ends the call with status 1 before the server is contacted.
                if (lstregisterDetailslicense.Count == 0)
                {
                    Result.ErrorMessage = "The license is not activated.";
                    Result.status = 1;
                    return Result;
                }

                using (SqlConnection cnn = new SqlConnection(config.Database.ConnectionString))
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = cnn;
                    cnn.Open();
                    
                    // Computed once per call and copied into every Register entry built below.
                    _storeKey = GenerateKey.StoreKey(cnn);
                    _dbKey = GenerateKey.DatabaseKey(cnn);
                    string sql = string.Empty;
                    // Only RegisterID, register_number and Description are read from this result.
                    // The other constant columns are placeholders in the dataset.
                    sql = @"SELECT DIstinct  Reg.ID as RegisterID,Reg.Number as register_number, Reg.Description,  '' as processor_type, '' as merchant_id,0 as terminal_in_use ,'' as store_key, '' as account_key ,'' as license_key ,1 as license_type, '' as expiry FROM Register AS Reg";                    
                    SqlDataAdapter da = new SqlDataAdapter(sql, cnn);
                    DataSet ds = new DataSet();
                    da.Fill(ds, "Register");

                    // Every license is paired with every register. For example, 2 licenses and 3
                    // registers give up to 6 entries, with each register appearing once per
                    // license.
                    foreach (var licenseDetails in lstregisterDetailslicense)
                    {
                        if (ds != null)
                        {
                            if (ds.Tables["Register"].Rows.Count > 0)
                            {
                                foreach (DataRow dr in ds.Tables["Register"].Rows)
                                {
                                    registerDetails = new Register();
                                    // The command is reused for every pair, so its parameters are
                                    // cleared before being added again; adding @RegisterId a
                                    // second time would clash with the previous one.
                                    command.Parameters.Clear();
                                    command.Parameters.AddWithValue("@RegisterId", Convert.ToInt32(dr["RegisterID"]));
                                    // product_number holds the key row's ID or Product_ID as text.
                                    // It identifies the app in the terminal tables, and a null
                                    // becomes DBNull.
                                    command.Parameters.AddWithValue("@AppId", (object)licenseDetails.product_number ?? DBNull.Value);
                                    //Added terminal_in_use 
                                    if (licenseDetails.license_type == 1)
                                    {
                                        // For key-table licenses (type 1), terminal_in_use becomes
                                        // true when a terminal row exists for this register and
                                        // app with a RegisterId above 0. With no row it keeps the
                                        // new Register's default.
                                        command.CommandText = "IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[RR_AppTerminal]') " +
                                            "AND OBJECTPROPERTY(ID, N'IsUserTable')= 1) " +
                                            "SELECT        ISNULL(RegisterId, 0) AS ID FROM RR_AppTerminal WHERE(RegisterId = @RegisterId  AND AppId = @AppId) ";
                                        SqlDataReader terminalreader = command.ExecuteReader();
                                            if (terminalreader.Read())
                                            {
                                            registerDetails.terminal_in_use = Convert.ToInt32(terminalreader["ID"]) > 0 ? true : false;
                                            }
                                        // Closed before the payment-terminal query below, which
                                        // runs on the same connection.
                                        terminalreader.Close();
                                    }
                                    else if(licenseDetails.license_type == 2)
                                    {
                                        // Subscription licenses (type 2) are checked against the
                                        // subscription terminal table, using the same rule as
                                        // above.
                                        command.CommandText = "IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[MELDADEX_SubscriptionTerminal]') " +
                                            "AND OBJECTPROPERTY(ID, N'IsUserTable')= 1) " +
                                            "SELECT        ISNULL(RegisterId, 0) AS ID FROM MELDADEX_SubscriptionTerminal WHERE(RegisterId = @RegisterId  AND AppId = @AppId) ";
                                        SqlDataReader terminalreader = command.ExecuteReader();
                                        if (terminalreader.Read())
                                        {
                                            registerDetails.terminal_in_use = Convert.ToInt32(terminalreader["ID"]) > 0 ? true : false;
                                        }
                                        terminalreader.Close();
                                    }

                                    // When the wallet terminal table is absent, only the regular
                                    // terminal table is queried. Otherwise UNION ALL adds the
                                    // wallet terminals linked to the same register.
                                    if (!Global.ApplicationSession.Database.CheckSingleTable(cnn, "PSTERMINALWALLETTABLE") )
                                    {
                                        command.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[PSTERMINALTABLE]') AND OBJECTPROPERTY(ID, N'IsUserTable')= 1) SELECT       PSTERMINALTABLE.ID, PSTERMINALTABLE.TERMINALID, PSTERMINALTABLE.EFTTERMINALNUM, PSEFTPROFILE.PROCESSORTYPE, PSEFTPROFILE.MERCHANTID , (select Isnull(count(*),0) as TransactionCount from PSAUTHTRANSACTION where PROCESSORTYPE= PSEFTPROFILE.PROCESSORTYPE) as TransactionCount FROM            PSTERMINALTABLE INNER JOIN PSEFTPROFILE ON PSTERMINALTABLE.EFTPROFILERECID = PSEFTPROFILE.ID where PSEFTPROFILE.PROCESSORTYPE>0 AND PSTERMINALTABLE.TERMINALID=@RegisterId";
                                    }
                                    else
                                    {
                                        // TransactionCount counts authorization rows for the
                                        // profile's processor type across the whole table, not
                                        // just this terminal's transactions.
                                        command.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[PSTERMINALTABLE]') AND OBJECTPROPERTY(ID, N'IsUserTable')= 1) SELECT       PSTERMINALTABLE.ID, PSTERMINALTABLE.TERMINALID, PSTERMINALTABLE.EFTTERMINALNUM, PSEFTPROFILE.PROCESSORTYPE, PSEFTPROFILE.MERCHANTID , (select Isnull(count(*),0) as TransactionCount from PSAUTHTRANSACTION where PROCESSORTYPE= PSEFTPROFILE.PROCESSORTYPE) as TransactionCount FROM            PSTERMINALTABLE INNER JOIN PSEFTPROFILE ON PSTERMINALTABLE.EFTPROFILERECID = PSEFTPROFILE.ID where PSEFTPROFILE.PROCESSORTYPE>0 AND PSTERMINALTABLE.TERMINALID= @RegisterId UNION ALL SELECT       PSTERMINALWALLETTABLE.ID, PSTERMINALWALLETTABLE.TERMINALID, PSTERMINALWALLETTABLE.EFTTERMINALNUM, PSEFTPROFILE.PROCESSORTYPE, PSEFTPROFILE.MERCHANTID , (select Isnull(count(*),0) as TransactionCount from PSAUTHTRANSACTION where PROCESSORTYPE= PSEFTPROFILE.PROCESSORTYPE) as TransactionCount FROM            PSTERMINALWALLETTABLE INNER JOIN PSEFTPROFILE ON PSTERMINALWALLETTABLE.EFTPROFILERECID = PSEFTPROFILE.ID where PSEFTPROFILE.PROCESSORTYPE>0 AND PSTERMINALWALLETTABLE.TERMINALID= @RegisterId";
                                    }
                                    using (SqlDataReader reader = command.ExecuteReader())
                                    {
                                        // When a register has several terminal rows, each row
                                        // overwrites the fields, so the last row read wins. For
                                        // example, rows with processor codes 1 and then 21 leave
                                        // the name for 21.
                                        while (reader.Read())
                                        {
                                            // register_number and description are set only inside
                                            // this loop, so a register with no terminal rows keeps
                                            // the new Register's defaults for them.
                                            registerDetails.processor_type = GetprocessorTypename(Convert.ToInt32(reader["PROCESSORTYPE"]));
                                            registerDetails.register_number = Convert.ToString(dr["register_number"]);
                                            registerDetails.description = Convert.ToString(dr["Description"]);
                                            registerDetails.transaction_total_count = Convert.ToInt32(reader["TransactionCount"]);
                                            registerDetails.merchant_id = Convert.ToString(reader["MERCHANTID"]);
                                        }
                                        // License and key fields are filled in whether or not a
                                        // terminal row was read.
                                        registerDetails.license_key = licenseDetails.license_key;
                                        registerDetails.license_type = licenseDetails.license_type;
                                        registerDetails.store_key = _storeKey;
                                        registerDetails.account_key = _dbKey;
                                        // The expiry was already normalized to yyyy-MM-dd above.
                                        // ParseExact with the invariant culture round-trips it
                                        // unchanged, and an empty value stays empty.
                                        registerDetails.expiry = string.IsNullOrEmpty(licenseDetails.expiry.ToString()) ? "" : DateTime.ParseExact(licenseDetails.expiry.ToString(), "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");                                        
                                        registerDetails.product_number = licenseDetails.product_number;
                                        // The check below drops a register whose processor_type is
                                        // null or empty. A code outside 0 to 36, such as 40, maps
                                        // to an empty string and so is dropped.
                                        registerDetails.meldadex_version = Global.GetVersion();
                                        //Check procesor type is none then reject
                                        if (!string.IsNullOrEmpty(registerDetails.processor_type))
                                            lstregisterDetails.Add(registerDetails);
                                    }
                                }
                            }
                        }
                    }
                }
                
                // Sent without the license header; each register entry already carries its own
                // license_key.
                url = string.Format("{0}/api/v2/multi_license_managers/register_details_syncup", meldadexLicenseURL);

                serviceParameters = CreateJason(lstregisterDetails);
                Global.WriteLog(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + "In License details 1");              
                // Wraps the serialized list under a "register" property. An empty list still posts
                // as {"register":  []}.
                StringBuilder builder = new StringBuilder("{\"register\":  " + serviceParameters + "}");
                serviceParameters = builder.ToString();                
                results = HttpPostRequest(url, serviceParameters, false);
                Global.WriteLog(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + "In License details 2");
                // As in GetEP, a null result leaves HttpPostRequest's error and status 1 in
                // Result.
                if (results != null)
                {
                    var json = new System.Web.Script.Serialization.JavaScriptSerializer();
                    var data = new StringBuilder().Append(results);
                    Commanresponse resultdata = json.Deserialize<Commanresponse>(data.ToString());
                    data = new StringBuilder().Append(AesCrypto.Decrypt(resultdata.Data, DateTime.Parse(resultdata.Date)));
                    Result = json.Deserialize<EPResult>(data.ToString());
                }
            }
            catch (Exception ex)
            {
                // Any database, parse or decrypt exception becomes status 1 with the exception's
                // message.
                Result.status = 1;
                Result.ErrorMessage = ex.Message.ToString();
            }
            return Result;
        }
        /// <summary>
        /// Maps a stored processor code to the name sent to the server. Codes 0 through 36 have
        /// names; any other value matches no case and returns an empty string.
        /// </summary>
        private static string GetprocessorTypename(int ptype)
        {
            string processorTypename = string.Empty;
            switch (ptype)
            {
                case 0:
                    processorTypename = "None";
                    break;
                case 1:
                    processorTypename = "Shift4";
                    break;
                case 2:
                    processorTypename = "VeriFone";
                    break;
                case 3:
                    processorTypename = "PceftPos";
                    break;
                case 4:
                    processorTypename = "Mercury";
                    break;
                case 5:
                    processorTypename = "Tyro";
                    break;
                case 6:
                    processorTypename = "Banctek";
                    break;
                case 7:
                    processorTypename = "Synergy";
                    break;
                case 8:
                    processorTypename = "AusSecurePay";
                    break;
                case 9:
                    processorTypename = "Mexico";
                    break;
                case 10:
                    processorTypename = "WorldPay";
                    break;
                case 11:
                    processorTypename = "Cayan";
                    break;
                case 12:
                    processorTypename = "TranServices";
                    break;
                case 13:
                    processorTypename = "Heartland";
                    break;
                case 14:
                    processorTypename = "Optomany";
                    break;
                case 15:
                    processorTypename = "PayGuardian";
                    break;
                case 16:
                    processorTypename = "Index";
                    break;
                case 17:
                    processorTypename = "triPOS";
                    break;
                case 18:
                    processorTypename = "sterling";
                    break;
                case 19:
                    processorTypename = "SoundPayment";
                    break;
                case 20:
                    processorTypename = "TDMS";
                    break;
                case 21:
                    processorTypename = "Adyen";
                    break;
                case 22:
                    processorTypename = "Elavon";
                    break;
                case 23:
                    processorTypename = "AssemblyPayment";
                    break;
                case 24:
                    processorTypename = "CardConnect";
                    break;
                case 25:
                    processorTypename = "Network";
                    break;
                case 26:
                    processorTypename = "Moneris";
                    break;
                case 27:
                    processorTypename = "PaymentLogistics";
                    break;
                case 28:
                    processorTypename = "WorldPayUK";
                    break;
                case 29:
                    processorTypename = "Clover";
                    break;
                case 30:
                    processorTypename = "SmartPayCA";
                    break;
                case 31:
                    processorTypename = "Yuansfer";
                    break;
                case 32:
                    processorTypename = "Givex";
                    break;
                case 33:
                    processorTypename = "Citcon";
                    break;
                case 34:
                    processorTypename = "ZipPay";
                    break;
                case 35:
                    processorTypename = "BitPay";
                    break;
                case 36:
                    processorTypename = "VerifoneSCA";
                    break;

            }
            return processorTypename;
        }
        /// <summary>
        /// For each subscription whose ExpDate falls in the current calendar month, asks the server
        /// whether the license is available. When the server returns status 0, it runs the
        /// automatic renewal with the returned token. Status 2 means missing configuration or no
        /// connection, and status 1 covers the other failures. The returned VResult reflects the
        /// last license processed.
        /// </summary>
        public static VerifyAvailablityResult VerifyAvailablityAndAutoReLicense()
        {
            // The session is rebuilt first because the renewal loop writes ProductNumber and
            // ProductName into Global.ApplicationSession.
            if (config != null)
            {
                if (config.Database != null) BuildSession(config.Database.ConnectionString);
                else
                {
                    Global.WriteLog("Database not found." + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
                }
            }
            string results;
            StoreDetails storeDetails=new StoreDetails();
            DatStore storekeydocdata = null;
            string serviceParameters = string.Empty;
            string url = string.Empty;
            bool isStoreKeyUpdate = false;
            Store store = null;
            List<Store> lstLicense = new List<Store>();
            // Reset because VResult is static and would otherwise carry the previous call's
            // outcome.
            VResult = new VerifyAvailablityResult();
            try
            {
                store = new Store();
                // Missing configuration, an empty connection string and a failed connectivity
                // check all return status 2 before any query runs.
                if(config==null)
                { 
                    VResult.ErrorMessage = "MELDADEX database connection not found.";
                    VResult.status = 2;
                    return VResult;
                }
                if (string.IsNullOrEmpty(config.Database.ConnectionString))
                {
                    VResult.ErrorMessage = "VerifyAvailablityAndAutoReLicense - MELDADEX database connection not found.";
                    VResult.status = 2;
                    return VResult;
                }
                string result = IsInternetConnected("");
                if (!string.IsNullOrEmpty(result))
                {
                    VResult.ErrorMessage = result;
                    VResult.status = 2;
                    return VResult;
                }
                using (SqlConnection cnn = new SqlConnection(config.Database.ConnectionString))
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = cnn;
                    cnn.Open();

                    // Matches subscriptions whose ExpDate has the same month and year as the
                    // server's GETDATE, whether that day has passed or not. For example, an
                    // ExpDate on the first of the month still matches on the last day of that
                    // month.
                    command.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[MELDADEX_SUBSCRIPTION]')
                                                AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                                SELECT DISTINCT R.Code,R.Product_ID,R.Name FROM MELDADEX_SUBSCRIPTION R Where R.Product_ID>0 AND (Month(R.ExpDate) = Month((getdate())) AND (Year(R.ExpDate) = Year((getdate()))))";
                    SqlDataReader reader = command.ExecuteReader();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            store = new Store();
                            store.license_key = reader[0].ToString();
                            // A NULL Product_ID makes Convert.ToInt32 throw, which the outer catch
                            // reports as status 1.
                            store.product_number = Convert.ToInt32(reader[1]);
                            store.product_name = reader[2].ToString();
                            Global.IsMELDADEXProduct = true;
                            lstLicense.Add(store);
                        }
                    }
                    reader.Close();
                    
                    if (lstLicense != null)
                    {
                        command.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[MLM_SUBSCRIPTION]')
                                                  AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                                  SELECT DISTINCT R.Code,R.Product_ID ,R.Name FROM MLM_SUBSCRIPTION R Where R.Product_ID>0 AND (Month(R.ExpDate) = Month((getdate())) AND (Year(R.ExpDate) = Year((getdate()))))";
                        // Reads at most one MLM row; when one is found the product flag ends as
                        // false, since this runs after the MELDADEX rows.
                        reader = command.ExecuteReader();
                        if (reader.Read())
                        {
                            store.license_key = reader.GetString(0);
                            store.product_number = Convert.ToInt32(reader[1]);
                            store.product_name = reader[2].ToString();
                            Global.IsMELDADEXProduct = false;
                            lstLicense.Add(store);
                        }
                        reader.Close();

                    }

                    if (lstLicense != null)
                    {
                        Global.WriteLog("Licnese count: "+ lstLicense.Count() +" " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
                        // True when either subscription table exists. GetDetailsForStoreKey
                        // receives the negation of that.
                        bool isRMHtable = CheckSingleTable(cnn, "MELDADEX_SUBSCRIPTION");
                        if (!isRMHtable) isRMHtable = CheckSingleTable(cnn, "MLM_SUBSCRIPTION");
                        storekeydocdata = docDataKey.GetDetailsForStoreKey(cnn, !isRMHtable);                    
                        // The database key is tried in order: DatabaseKey, then DatabaseMLMKey,
                        // then InitAppKeyDatabase followed by DatabaseKey again. An empty result
                        // at each step moves on to the next.
                        _dbKey = GenerateKey.DatabaseKey(cnn);
                        if (string.IsNullOrEmpty(_dbKey))
                        {
                            _dbKey = GenerateKey.DatabaseMLMKey(cnn);
                            if (string.IsNullOrEmpty(_dbKey))
                            {
                                docDataKey.InitAppKeyDatabase();
                                _dbKey = GenerateKey.DatabaseKey(cnn);
                                isStoreKeyUpdate = true;
                            }
                        }

                        string strLicenseCount = "";
                        SqlCommand storekeycmd = null;
                        Boolean flgResult = true;
                        try
                        {

                            // With no license expiring this month, the call ends with status 1 and
                            // a message saying so.
                            if (lstLicense.Count() > 0)
                            {
                                Global.WriteLog("lstLicense count: " + lstLicense.Count());
                                // VResult is overwritten on each pass. For example, if two
                                // licenses are processed and the first renews but the second gets
                                // status 1, the caller sees status 1. Earlier renewals appear only
                                // in the log.
                                foreach (Store licenseDetails in lstLicense)
                                {
                                    store = new Store();
                                    // The store key is recomputed on each pass, and the same value
                                    // goes into both the request body and the renewal details.
                                    _storeKey = GenerateKey.StoreKey(cnn);
                                    storeDetails = BuildRequest.StoreDetails();
                                    storeDetails.account_key = _dbKey;
                                    storeDetails.store_key = _storeKey;
                                    storeDetails.product_number = licenseDetails.product_number.ToString();
                                    // The session's product fields are set for this license before
                                    // the renewal call below.
                                    Global.ApplicationSession.ProductNumber = licenseDetails.product_number;
                                    Global.ApplicationSession.ProductName = licenseDetails.product_name;

                                    store.account_key = _dbKey;
                                    store.store_key = _storeKey;
                                    store.license_key = licenseDetails.license_key;
                                    store.product_number = licenseDetails.product_number;
                                    store.product_name = licenseDetails.product_name;

                                    licensekey = licenseDetails.license_key;
                                    storeDetails.license_key = licenseDetails.license_key;

                                    // Posted without the license header; the key goes in the store
                                    // body instead.
                                    url = string.Format("{0}/api/v2/license_tokens/verify_availability", meldadexLicenseURL);
                                    Global.WriteLog("The URL is :" + url);
                                    serviceParameters = CreateJason(store);
                                    // Wraps the serialized Store under a "store" property.
                                    StringBuilder builder = new StringBuilder("{\"store\":  " + serviceParameters + "}");
                                    serviceParameters = builder.ToString();                                
                                    // If the post fails, HttpPostRequest writes its error into
                                    // Result, not VResult, and returns null. The else branch below
                                    // then sets the fixed message.
                                    results = HttpPostRequest(url, serviceParameters, false);
                                    if (!string.IsNullOrEmpty(results))
                                    {
                                        var json = new System.Web.Script.Serialization.JavaScriptSerializer();
                                        var data = new StringBuilder().Append(results);
                                        Commanresponse resultdata = json.Deserialize<Commanresponse>(data.ToString());
                                        // Same envelope decoding as elsewhere: decrypt Data with
                                        // the envelope's Date, then deserialize, here as
                                        // VerifyAvailablityResult.
                                        data = new StringBuilder().Append(AesCrypto.Decrypt(resultdata.Data, DateTime.Parse(resultdata.Date)));
                                        VResult = json.Deserialize<VerifyAvailablityResult>(data.ToString());
                                        // Status 0 carries a token. It is stored on storeDetails
                                        // and in Global.Token, and the renewal's returned text
                                        // becomes VResult.message.
                                        if (VResult.status == 0)
                                        {
                                            storeDetails.token = VResult.token;
                                            Global.Token = VResult.token;
                                            string strResult = Global.PerformAutoRenewLicenseservice(storeDetails, true);
                                            VResult.message = strResult;
                                            Global.WriteLog("Perform Auto renew license of product: " + licenseDetails.product_name + " - " + strResult);
                                        }
                                        else if(VResult.status==1)
                                        {
                                            // Status 1 from the server is replaced by a fresh
                                            // result with a fixed message. Any other status is
                                            // kept as the server sent it.
                                            VResult = new VerifyAvailablityResult();
                                            VResult.status = 1;
                                            VResult.ErrorMessage = "No record found";
                                        }
                                        
                                    }
                                    else
                                    {
                                        // A null or empty reply is reported as status 1.
                                        VResult = new VerifyAvailablityResult();
                                        VResult.status = 1;
                                        VResult.ErrorMessage = "Response Null:No record found";
                                    }

                                }
                                
                            }
                            else
                            {
                                Global.WriteLog("Licnese count else condition: " + lstLicense.Count() + " " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
                                VResult = new VerifyAvailablityResult();
                                VResult.status = 1;
                                VResult.ErrorMessage = "No any license expired in this month.";
                            }

                        }
                        catch (Exception ex)
                        {
                            // An exception stops the loop, so later licenses are not processed.
                            // The message goes into the current VResult with status 1.
                            VResult.ErrorMessage = ex.Message.ToString();
                            VResult.status = 1;
                        }
                        
                    }
                    else
                    {
                        VResult = new VerifyAvailablityResult();
                        VResult.status = 1;
                        VResult.ErrorMessage = "In VerifyAvailablityAndAutoReLicense: No subscription license found - " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions outside the renewal loop, for example from the queries, get an
                // "Exception: " prefix.
                VResult.status = 1;
                VResult.ErrorMessage = "Exception: "+ ex.Message.ToString();
            }
            return VResult;
        }
       
        /// <summary>
        /// Posts the JSON body and returns the trimmed response text, or null on failure. When
        /// isheader is true, the current licensekey is sent as X-License-Key. Opening and writing
        /// the request stream happens before the try, so a connection failure there throws to the
        /// caller instead of returning null.
        /// </summary>
        private static string HttpPostRequest(string uri, string parameters, bool isheader,bool silent = false)
        {
            WebRequest webRequest = WebRequest.Create(uri);
            webRequest.ContentType = "application/json";
            webRequest.Method = "POST";
            if (isheader)
            {
                webRequest.Headers.Add("X-License-Key", licensekey);
            }
            using (Stream stream = webRequest.GetRequestStream())
            {
                // The body is sent as UTF-8 and its length is counted in bytes, not characters.
                // For example, ten ASCII characters plus one é make 12 bytes.
                stream.Write(Encoding.UTF8.GetBytes(parameters), 0, Encoding.UTF8.GetByteCount(parameters));
            }
            try
            {
                string strResults = string.Empty;
                Encoding encoding = Encoding.ASCII;
                using (WebResponse response = webRequest.GetResponse())
                {
                    StreamReader responseStream = new StreamReader(response.GetResponseStream());
                    return responseStream.ReadToEnd().Trim();
                }
            }
            catch (WebException ex)
            {
                // With silent false a fixed contact message is stored, and with silent true the
                // exception's own message. Either is replaced below when the server sent an error
                // body.
                if(!silent)
                {
                    Result.ErrorMessage = "Could not reach licensing server!Please contact your account partner!";
                }
                else
                { 
                    Result.ErrorMessage= ex.Message ;
                }
                string strResults = null;
                // Response is present when the server answered with an error status. Its body is
                // read as plain text and is not decrypted.
                if(ex.Response!=null)
                {
                    strResults = new StreamReader(ex.Response.GetResponseStream()).ReadToEnd().ToString();
                }
                // A server-supplied error body takes precedence over both messages set above.
                if (strResults != null)
                {
                    Result.ErrorMessage = strResults;
                }
                Result.status = 1;
            }
            catch (Exception) { }
            // Reached after any failure, including other exception types that are swallowed
            // without touching Result, so callers should treat null as failure.
            return null;
        }
        /// <summary>
        /// Serializes with JavaScriptSerializer, which writes an object's public properties under
        /// their own names, for example license_key.
        /// </summary>
        private static string CreateJason(object obj)
        {
            var json = new System.Web.Script.Serialization.JavaScriptSerializer();
            var data= new StringBuilder().Append(json.Serialize(obj));
            return data.ToString();

        }

        #region Log file methods
        /// <summary>
        /// Creates the ServiceLog table when it is missing. There is no null check on config here,
        /// so it must have loaded.
        /// </summary>
        public static void CreateServiceLogTable()
        {
            using (SqlConnection cnn = new SqlConnection(config.Database.ConnectionString))
            {
                SqlCommand command = new SqlCommand();
                command.Connection = cnn;
                cnn.Open();
                // IsServiceRun holds the run marker, and LastUpdated defaults to the server's
                // current time when a row is inserted.
                command.CommandText = @"IF Not EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[ServiceLog]')
                                        AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                        CREATE TABLE ServiceLog (IsServiceRun int,LastUpdated datetime Not Null Default GetDate())";
                command.ExecuteNonQuery();
            }

        }
        /// <summary>
        /// Returns IsServiceRun from a ServiceLog row written on the same day as lstDate, or 0 when
        /// config is null, the table is missing or no row matches. Only the date counts: a row
        /// logged at 14:05 matches a lstDate of 08:00 on that day.
        /// </summary>
        public static int SelectTimeLog(DateTime lstDate)
        {
            int setExecuted = 0;
            if (config == null)
            {
                return 0;
            }
            using (SqlConnection cnn = new SqlConnection(config.Database.ConnectionString))
            {
                SqlCommand command = new SqlCommand();
                command.Connection = cnn;
                cnn.Open();
                // Both sides are compared as dd-MMM-yyyy text. SQL FORMAT uses the session
                // language and .NET ToString uses the current culture, so the month abbreviations
                // must agree for a row to match.
                command.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[ServiceLog]')
                                        AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                        Select Top 1 IsServiceRun From ServiceLog WHERE (Format(Lastupdated,'dd-MMM-yyyy') = @LogDate) ";
                command.Parameters.AddWithValue("@LogDate", lstDate.ToString("dd-MMM-yyyy"));
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // GetInt32 throws on a NULL IsServiceRun; rows written by InsertTimeLog
                        // hold 1.
                        setExecuted = reader.GetInt32(0);
                    }
                    reader.Close();
                }
            }
            return setExecuted;
        }

        /// <summary>
        /// Adds a ServiceLog row with IsServiceRun 1 and today's server time. The IF guard makes
        /// this a no-op when the table is missing, and the return value is 0 in both cases.
        /// </summary>
        public static int InsertTimeLog()
        {
            int iserrorexecute = 0;
            if (config == null)
            {
                return 0;
            }
            using (SqlConnection cnn = new SqlConnection(config.Database.ConnectionString))
            {
                SqlCommand command = new SqlCommand();
                command.Connection = cnn;
                cnn.Open();
                command.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[ServiceLog]')
                                        AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                        Insert into ServiceLog (IsServiceRun) values (1)";
                command.ExecuteNonQuery();                
            }
            // Nothing changes this value, so a return of 0 does not indicate whether a row was
            // inserted.
            return iserrorexecute;

        }
        #endregion

        #region Log file methods
        /// <summary>
        /// Creates ServiceLogdtls, a second per-day marker table with the same shape as ServiceLog,
        /// so the two markers are tracked independently.
        /// </summary>
        public static void CreateServiceLogdtlsTable()
        {
            using (SqlConnection cnn = new SqlConnection(config.Database.ConnectionString))
            {
                SqlCommand command = new SqlCommand();
                command.Connection = cnn;
                cnn.Open();
                command.CommandText = @"IF Not EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[ServiceLogdtls]')
                                        AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                        CREATE TABLE ServiceLogdtls (IsServiceRun int,LastUpdated datetime Not Null Default GetDate())";
                command.ExecuteNonQuery();
            }

        }
        /// <summary>
        /// Same date-text match as SelectTimeLog, against ServiceLogdtls; it returns 0 when config
        /// is null or no row matches.
        /// </summary>
        public static int SelectTimeLogdtls(DateTime lstDate)
        {
            int setExecuted = 0;
            if (config == null)
            {
                return 0;
            }
            using (SqlConnection cnn = new SqlConnection(config.Database.ConnectionString))
            {
                SqlCommand command = new SqlCommand();
                command.Connection = cnn;
                cnn.Open();
                // The dd-MMM-yyyy comparison depends on the SQL session language and the .NET
                // culture producing the same month abbreviation.
                command.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[ServiceLogdtls]')
                                        AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                        Select Top 1 IsServiceRun From ServiceLogdtls WHERE (Format(Lastupdated,'dd-MMM-yyyy') = @LogDate) ";
                command.Parameters.AddWithValue("@LogDate", lstDate.ToString("dd-MMM-yyyy"));
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        setExecuted = reader.GetInt32(0);
                    }
                    reader.Close();
                }
            }
            return setExecuted;
        }

        /// <summary>
        /// Inserts a marker row into ServiceLogdtls. It is a no-op when the table is missing and
        /// returns 0 either way.
        /// </summary>
        public static int InsertTimeLogdtls()
        {
            int iserrorexecute = 0;
            if (config == null)
            {
                return 0;
            }
            using (SqlConnection cnn = new SqlConnection(config.Database.ConnectionString))
            {
                SqlCommand command = new SqlCommand();
                command.Connection = cnn;
                cnn.Open();
                command.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[ServiceLogdtls]')
                                        AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                        Insert into ServiceLogdtls (IsServiceRun) values (1)";
                command.ExecuteNonQuery();
            }
            return iserrorexecute;

        }
        #endregion
        /// <summary>
        /// Returns true when a user table with this name exists in the dbo schema on the given open
        /// connection.
        /// </summary>
        public static bool CheckSingleTable(SqlConnection con, string strTableName)
        {
            SqlCommand cmd = new SqlCommand("SELECT * FROM dbo.sysobjects WHERE id = object_id(N'[dbo].[' + @TableName + N']') AND OBJECTPROPERTY(id, N'IsUserTable') = 1", con);
            // The name is bound as a parameter. A null name becomes an empty string, which matches
            // no table and gives false.
            cmd.Parameters.AddWithValue("@TableName", (object)strTableName ?? string.Empty);
            SqlDataReader rdr = cmd.ExecuteReader();
            // The reader is closed on both paths so the caller can run its next command on the
            // same connection.
            if (!rdr.HasRows) { rdr.Close(); return false; }
            rdr.Close();
            return true;
        }
    }
}
