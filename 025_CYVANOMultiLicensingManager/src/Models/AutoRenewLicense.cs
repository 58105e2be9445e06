/*
 * Finds license keys in a SQL Server database, checks them with a licensing server over HTTPS, and
 * hands renewable subscriptions to Global.PerformAutoRenewLicenseservice. Init must run first,
 * because GetEP, VerifyAvailablityAndAutoReLicense, createTempTable and SelectTimeInterval open
 * their connections from the string it stores. Both public workflows call IsInternetConnected
 * first and then post JSON through HttpPostRequest. Each server reply is a wrapper whose Data is
 * decrypted by AesCrypto, using the wrapper's Date, and then deserialized. Results live in static
 * fields (Result, VResult, licensekey) shared across calls: HttpPostRequest reports failures by
 * writing into Result and sends licensekey as a header. The service-log methods use config's
 * connection string instead.
 */
using MELDADEX.APP.Admin.Core;
using MELDADEX.MLMWinService.MELDADEX_MultiModuleLicense;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using MELDADEX.ProdLicense.Rules;
using System.Web.Script.Serialization;
using System.Security.Permissions;
using System.Data;

namespace CYVANO.MultiLicensingManager.Models
{
    public static class AutoRenewLicense
    {

        /// <summary>
        /// Base address of the licensing server. meldadexLicenseURL is initialised from it, and
        /// every endpoint URL below is built from that copy.
        /// </summary>
        private const string rmhposLicenseURL = "https://licensing.example";
        static string LicenseKey = string.Empty;
        /// <summary>
        /// Connection settings for the ServiceLog and ServiceLogdtls methods. SelectTimeInterval,
        /// SelectTimeLog, InsertTimeLog and their dtls counterparts return 0 while it is null.
        /// </summary>
        private static rrappConfiguration config = null;
        private static rrappConfiguration configRegsiter = null;

        /// <summary>
        /// Key of the license being checked, set by GetEP and by each pass of the renewal loop.
        /// HttpPostRequest sends it as the X-License-Key header when asked to.
        /// </summary>
        static string licensekey = string.Empty;
        /// <summary>
        /// Result of the latest GetEP call. HttpPostRequest writes network errors here rather than
        /// into its caller's own result, so GetEP creates a fresh one before posting.
        /// </summary>
        static EPResult Result = null;
        /// <summary>
        /// Result of the latest VerifyAvailablityAndAutoReLicense call. After the loop it holds
        /// only the last store's outcome.
        /// </summary>
        static VerifyAvailablityResult VResult = null;

        /// <summary>
        /// Account key from GenerateKey, sent as account_key for every store.
        /// </summary>
        static string _dbKey = string.Empty;

        /// <summary>
        /// Store key, regenerated from the connection on each pass of the renewal loop.
        /// </summary>
        static string _storeKey = string.Empty;
        static string strDisplayMesg = string.Empty;
        static int licenseType = 0;
        static string _expiry = String.Empty;
        /// <summary>
        /// Folder under the machine-wide application data directory, built from a fixed subfolder
        /// name and the entry assembly's name.
        /// </summary>
        private static string folderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelneRia", Assembly.GetEntryAssembly().GetName().Name);
        static string strConnection = string.Empty;
        static string meldadexLicenseURL = rmhposLicenseURL;

        /// <summary>
        /// Stores the SQL connection string. Call it before GetEP or
        /// VerifyAvailablityAndAutoReLicense; the latter returns status 2 while the string is still
        /// empty.
        /// </summary>
        public static void Init(string _strconnection)
        {
            strConnection = _strconnection;
        }

        /// <summary>
        /// Runs once before any member is used, so the first request already goes out over TLS 1.2.
        /// ServicePointManager's protocol setting is process-wide and also affects other web
        /// requests.
        /// </summary>
        static AutoRenewLicense()
        {
            System.Net.ServicePointManager.SecurityProtocol= System.Net.SecurityProtocolType.Tls12;
        }


        /// <summary>
        /// Creates #ServiceLog only when OBJECT_ID finds no such user table. The # prefix makes it
        /// a SQL Server local temporary table bound to this connection's session.
        /// </summary>
        private static void createTempTable()
        {
            using (SqlConnection cn = new SqlConnection(strConnection))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;

                cn.Open();
                cmd.CommandText = @"IF Not EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[#ServiceLog]')
                                        AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                        CREATE TABLE #ServiceLog (RegisterID int,Timeinterval int,LastUpdated datetime Not Null Default GetDate())";

                cmd.ExecuteNonQuery();
            }

        }
        /// <summary>
        /// Returns 0 while config is null. Otherwise it queries #ServiceLog over strConnection and
        /// returns the TimeInterval it reads, or 0 when the table isn't found or has no rows.
        /// </summary>
        public static int SelectTimeInterval()
        {
            int val = 0;

            if (config == null) return val;
            using (SqlConnection cn = new SqlConnection(strConnection))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cn.Open();

                cmd.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[#ServiceLog]')
                                        AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                        Select Top 1 TimeInterval From #ServiceLog";

                SqlDataReader dr = cmd.ExecuteReader();

                if (dr.HasRows == true)
                {
                    while (dr.Read())
                    {
                        val = Convert.ToInt32(dr[0]);
                    }
                    dr.Close();
                }
            }

            return val;

        }
        /// <summary>
        /// Returns an empty string when the licensing server answers with activation_success, and
        /// otherwise a message for the caller to show: either the server's own message or a text
        /// chosen from the WebException status. A blank url means the default server-connection
        /// check endpoint. Exceptions other than WebException, such as a failed decrypt, are not
        /// caught here and reach the caller.
        /// </summary>
        public static string IsInternetConnected(string url = "")
        {
            ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            string ret = string.Empty;
            if (string.IsNullOrEmpty(url))
            {
                url = $"{meldadexLicenseURL}/api/v2/license_tokens/validate_server_connection";

            }

            WebRequest request = WebRequest.Create(url);
            request.ContentType = "application/json";
            request.Method = "GET";
            try
            {
                string strJusonResponse = string.Empty;
                using (WebResponse response = request.GetResponse())
                {
                    using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                    {
                        strJusonResponse = sr.ReadToEnd().Trim();
                    }
                }
                DeactivateReturn deactivateReturn = null;
                if (!string.IsNullOrEmpty(strJusonResponse))
                {

                    var ser = new JavaScriptSerializer();
                    var commanresponse = ser.Deserialize<Commanresponse>(strJusonResponse);
                    // The wrapper's Date string is parsed and passed with Data to
                    // AesCrypto.Decrypt, and the plain text is then read as a DeactivateReturn.
                    strJusonResponse = AesCrypto.Decrypt(commanresponse.Data, DateTime.Parse(commanresponse.Date));

                    deactivateReturn = ser.Deserialize<DeactivateReturn>(strJusonResponse);

                }
                // Any status other than activation_success becomes a non-empty return, which GetEP
                // and VerifyAvailablityAndAutoReLicense treat as failure with status 2.
                if (deactivateReturn.status != StatusCode.activation_success)
                {
                    ret = deactivateReturn.message;

                }
            }
            catch (WebException we)
            {
                string strError = "";
                // A DNS failure gets a check-your-connection message. Send and protocol errors,
                // such as an HTTP error status, get a contact-your-partner message. Every other
                // status gets the exception's own text.
                switch (we.Status)
                {
                    case System.Net.WebExceptionStatus.NameResolutionFailure:

                        strError = "Please check your connection, we are unable to connect licensing server.";
                        break;

                    case System.Net.WebExceptionStatus.SendFailure:
                    case System.Net.WebExceptionStatus.ProtocolError:

                        strError = "Please contact to partner account manager. We are unable to reach licensing server.";
                        break;

                    default:

                        strError = we.Message;
                        break;
                }

                ret = strError;
                return ret;
            }
            return ret;
        }


        /// <summary>
        /// Returns status 2 with the server check's message when the server can't be reached, and
        /// status 1 when no license key is found or an exception occurs. Otherwise it returns the
        /// EPResult the server sends for the key. When HttpPostRequest fails it returns null,
        /// having already put its error and status 1 into Result, so that object is what comes
        /// back.
        /// </summary>
        public static EPResult GetEP()
        {

            string strResult = string.Empty;
            LicenseKeyParam licenceKeyParam = null;
            // Must be a fresh object before HttpPostRequest runs, since that method writes its
            // errors into this field.
            Result = new EPResult();
            try
            {
                licenceKeyParam = new LicenseKeyParam();
                string _licensecheck = IsInternetConnected("");
                if (!string.IsNullOrEmpty(_licensecheck))
                {
                    Result.ErrorMessage = _licensecheck;
                    Result.status = 2;
                    return Result;
                }
                using (SqlConnection cn = new SqlConnection(strConnection))
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = cn;

                    cn.Open();
                    // The key is looked up in RR_AppKey, MELDADEX_SUBSCRIPTION, MLM_AppKey and
                    // MLM_SUBSCRIPTION in that order, and the first non-empty Code wins. The IF
                    // EXISTS guard makes a missing table yield no rows instead of a SQL error.
                    cmd.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[RR_AppKey]')
                                        AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                        Select Top 1 Code From RR_AppKey where ID>0";




                    SqlDataReader dr = cmd.ExecuteReader();

                    if (dr.Read() && dr.HasRows == true)
                    {
                        licenceKeyParam.license_key = dr[0].ToString();
                    }
                    dr.Close();
                    if (string.IsNullOrEmpty(licenceKeyParam.license_key))
                    {
                        cmd.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[MELDADEX_SUBSCRIPTION]')
                                        AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                        SELECT  Top 1 Code From MELDADEX_SUBSCRIPTION where PRODUCT_ID>0";
                        dr = cmd.ExecuteReader();

                        if (dr.HasRows == true && dr.Read())
                        {
                            licenceKeyParam.license_key = dr.GetString(0);
                        }
                        dr.Close();

                    }
                    if (string.IsNullOrEmpty(licenceKeyParam.license_key))
                    {
                        cmd.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[MLM_AppKey]')
                                          AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                          Select Top 1 Code From MLM_AppKey where ID>0";

                        dr = cmd.ExecuteReader();

                        if (dr.Read())
                        {
                            licenceKeyParam.license_key = dr.GetString(0);
                        }
                        dr.Close();
                    }
                    if (string.IsNullOrEmpty(licenceKeyParam.license_key))
                    {
                        cmd.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[MLM_SUBSCRIPTION]')
                                          AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                          SELECT Top 1 Code From MLM_SUBSCRIPTION where PRODUCT_ID>0";
                        dr = cmd.ExecuteReader();

                        if (dr.Read())
                        {
                            licenceKeyParam.license_key = dr.GetString(0);
                        }
                        dr.Close();
                    }
                }

                // None of the four tables gave a key, so there is nothing to send.
                if (string.IsNullOrEmpty(licenceKeyParam.license_key))
                {
                    Result.ErrorMessage="The license is not activated.";
                    Result.status =1;
                    return Result;
                }
                // Kept in the static field because this post passes isheader true, and
                // HttpPostRequest reads the X-License-Key header value from here.
                licensekey = licenceKeyParam.license_key;
                string strURL = $"{meldadexLicenseURL}/api/v2/multi_license_managers/check_ep_current_validate";
                Global.WriteLog("The URL is :" + strURL);


                // The body is licenceKeyParam serialized as JSON, carrying license_key.
                string strnc = CreateJason(licenceKeyParam);

                strResult = HttpPostRequest(strURL, strnc, true);

                if (strResult != null)
                {
                    System.Web.Script.Serialization.JavaScriptSerializer ser = new System.Web.Script.Serialization.JavaScriptSerializer();
                    string data = new StringBuilder().Append(strResult).ToString();
                    var res = ser.Deserialize<Commanresponse>(data);
                    data = AesCrypto.Decrypt(res.Data, DateTime.Parse(res.Date));
                    // The decrypted server reply replaces Result entirely, including any error
                    // fields set earlier in this call.
                    Result = ser.Deserialize<EPResult>(data);
                }
            }
            catch (Exception err)
            {
                // Any failure, whether in opening, querying, decrypting or deserializing, is
                // reported as status 1 with the exception text.
                Result.ErrorMessage = err.Message.ToString();
                Result.status = 1;
            }
            return Result;

        }

        /// <summary>
        /// Collects subscriptions expiring this month, makes sure account and store keys exist,
        /// asks the server about each subscription, and starts an automated renewal where the
        /// server reports one. Status 2 means there is no connection string or the server can't be
        /// reached. Status 1 means no rows, an empty reply or an exception. The returned VResult
        /// reflects only the last store handled.
        /// </summary>
        public static VerifyAvailablityResult VerifyAvailablityAndAutoReLicense()
        {
            StoreDetails request = new StoreDetails();
            string strVal = String.Empty;
            string strResult = String.Empty;
            Store store = null;
            System.Collections.Generic.List<Store> lstSources = new List<Store>();
            VResult = new VerifyAvailablityResult();
            try
            {
                store = new Store();
                if (string.IsNullOrEmpty(strConnection))
                {
                    VResult.ErrorMessage="VerifyAvailablityAndAutoReLicense - MELDADEX database connection not found." ;
                    VResult.status=2;
                    return VResult;
                }
                string _licensecheck = AutoRenewLicense.IsInternetConnected("");
                if (!string.IsNullOrEmpty(_licensecheck))
                {
                    VResult.ErrorMessage = _licensecheck;
                    VResult.status = 2;
                    return VResult;
                }
                using (SqlConnection cn = new SqlConnection(strConnection))
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = cn;

                    cn.Open();
                    // A row qualifies when ExpDate falls in the same month and year as the
                    // server's getdate(). A date earlier or later in the current month matches;
                    // the same month of another year, or next month, does not.
                    cmd.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[MELDADEX_SUBSCRIPTION]')
                                        AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                        SELECT DISTINCT R.Code,R.Product_ID,R.Name FROM MELDADEX_SUBSCRIPTION R Where R.Product_ID>0 AND (Month(R.ExpDate) = Month((getdate())) AND (Year(R.ExpDate) = Year((getdate()))))";


                    SqlDataReader dr = cmd.ExecuteReader();
                    if (dr.HasRows == true)
                    {
                        while (dr.Read())
                        {
                            store = new Store();
                            store.license_key = dr[0].ToString();
                            store.product_number = Convert.ToInt32(dr[1]);
                            store.product_name = dr[2].ToString();
                            // After both queries, IsMELDADEXProduct reflects the table the last row
                            // came from.
                            Global.IsMELDADEXProduct = true;
                            lstSources.Add(store);
                        }
                    }
                    dr.Close();
                    if (lstSources != null)
                    {
                        cmd.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[MLM_SUBSCRIPTION]')
                                          AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                          SELECT DISTINCT R.Code,R.Product_ID ,R.Name FROM MLM_SUBSCRIPTION R Where R.Product_ID>0 AND (Month(R.ExpDate) = Month((getdate())) AND (Year(R.ExpDate) = Year((getdate()))))";

                        dr = cmd.ExecuteReader();

                        // Only one row is read from this table, so at most one MLM_SUBSCRIPTION
                        // entry joins the list.
                        if (dr.Read())
                        {
                            store = new Store();
                            store.license_key = dr.GetString(0);
                            store.product_number = Convert.ToInt32(dr[1]);
                            store.product_name = dr[2].ToString();
                            Global.IsMELDADEXProduct = false;
                            lstSources.Add(store);
                        }
                        dr.Close();
                    }
                    if (lstSources != null)
                    {

                        // MELDADEX_SUBSCRIPTION is checked first, and MLM_SUBSCRIPTION only when it is
                        // absent. The store-key lookup is told whether either exists.
                        bool hasSubscriptionTable = CheckSingleTable(cn, "MELDADEX_SUBSCRIPTION");
                        if (!hasSubscriptionTable)
                        {
                            hasSubscriptionTable = CheckSingleTable(cn, "MLM_SUBSCRIPTION");
                        }
                        docDataKey.GetDetailsForStoreKey(cn, !hasSubscriptionTable);
                        // The account key comes from GenerateKey.DatabaseKey, then from
                        // DatabaseMLMKey. When both are empty, docDataKey.InitAppKeyDatabase runs
                        // and DatabaseKey is read again.
                        _dbKey = GenerateKey.DatabaseKey(cn);
                        if (string.IsNullOrEmpty(_dbKey))
                        {
                            _dbKey = GenerateKey.DatabaseMLMKey(cn);
                            if (string.IsNullOrEmpty(_dbKey))
                            {
                                docDataKey.InitAppKeyDatabase();
                                _dbKey = GenerateKey.DatabaseKey(cn);
                            }
                        }
                        try
                        {
                            if (lstSources.Count>0)
                            {
                                foreach (Store value in lstSources)
                                {
                                    // Each pass builds a fresh store and request. The product
                                    // number and name go into Global.ApplicationSession, so after
                                    // the loop it holds the last store's values.
                                    store = new Store();
                                    _storeKey = GenerateKey.StoreKey(cn);
                                    request = BuildRequest.StoreDetails();
                                    request.account_key = _dbKey;
                                    request.store_key = _storeKey;
                                    request.product_number = value.product_number.ToString();
                                    Global.ApplicationSession.ProductNumber = value.product_number;
                                    Global.ApplicationSession.ProductName = value.product_name;
                                    store.account_key = _dbKey;
                                    store.store_key = _storeKey;
                                    store.license_key = value.license_key;
                                    store.product_number = value.product_number;
                                    store.product_name = value.product_name;
                                    // licensekey follows the current store, but this post passes
                                    // isheader false, so no X-License-Key header is sent.
                                    licensekey = value.license_key;
                                    request.license_key = value.license_key;


                                    string strURL = $"{meldadexLicenseURL}/api/v2/license_tokens/verify_availability";
                                    Global.WriteLog("The URL is :" + strURL);


                                    strVal = CreateJason(store);

                                    // Wraps the serialized store under a store property, giving a
                                    // body of the form {"store": {...}} with the fields set above.
                                    strVal = new StringBuilder("{\"store\":  "+ strVal + "}").ToString();

                                    
                                    strResult = HttpPostRequest(strURL, strVal, false);

                                    if (!string.IsNullOrEmpty(strResult))
                                    {
                                        System.Web.Script.Serialization.JavaScriptSerializer ser = new System.Web.Script.Serialization.JavaScriptSerializer();
                                        string data = new StringBuilder().Append(strResult).ToString();
                                        var res = ser.Deserialize<Commanresponse>(data);
                                        data = AesCrypto.Decrypt(res.Data,DateTime.Parse(res.Date));
                                        VResult = ser.Deserialize<VerifyAvailablityResult>(data);
                                        // Renewal runs only when status is 0 and automated_order
                                        // is true. With no automated order only a log line is
                                        // written, and a non-zero status with an automated order
                                        // writes nothing.
                                        if (VResult.status == 0 && VResult.automated_order)
                                        {

                                            Global.WriteLog("automated  order found Token=" + VResult.token);

                                            // The token goes into both the request and
                                            // Global.Token before the renewal call.
                                            request.token = VResult.token;
                                            Global.Token = VResult.token;
                                         // The text PerformAutoRenewLicenseservice returns becomes
                                         // VResult.message and is logged with the product name.
                                         string strdata=   Global.PerformAutoRenewLicenseservice(request,false);
                                            VResult.message = strdata;
                                            Global.WriteLog("Perform Auto renew license of product: " + value.product_name +" - "+ strdata);

                                        }
                                        else if (!VResult.automated_order)
                                            Global.WriteLog("automated  order not found Token=" + VResult.token);
                                    }


                                    else
                                    {
                                        // An empty reply marks status 1, but the loop continues,
                                        // so a later store's reply replaces this result.
                                        VResult = new VerifyAvailablityResult();
                                        VResult.status = 1;
                                        VResult.ErrorMessage = "No record found";
                                    }
                                }
                            }

                            else
                            {
                                // Neither subscription table had a qualifying row.
                                VResult = new VerifyAvailablityResult();
                                VResult.status = 1;
                                VResult.ErrorMessage = "No record found";
                            }

                        }
                        catch (Exception er)
                        {
                            // An exception for any store ends the loop, and the remaining stores
                            // are not checked.
                            VResult.ErrorMessage = er.Message.ToString();
                            VResult.status = 1;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                VResult.status = 1;
                VResult.ErrorMessage = "Exception: " + err.Message.ToString();

            }
            return VResult;
        }

        /// <summary>
        /// Posts parameters as UTF-8 JSON to uri and returns the trimmed response body, or null on
        /// failure. The body is written before the try, so a failure to open the request stream
        /// reaches the caller. A WebException is recorded in the static Result with status 1: the
        /// generic message is used, or the exception text when silent is true, and the server's
        /// error body replaces either one when the failed response has it. Any other exception is
        /// swallowed and also yields null.
        /// </summary>
        private static string HttpPostRequest(string uri, string parameters, bool isheader, bool silent = false)
        {

            WebRequest request = WebRequest.Create(uri);
            request.ContentType = "application/json";
            request.Method = "POST";
            if (isheader)
            {
                // Only GetEP asks for the header, and the value is whatever licensekey holds at
                // call time.
                request.Headers.Add("X-License-Key", licensekey);
            }

            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(Encoding.UTF8.GetBytes(parameters), 0, Encoding.UTF8.GetByteCount(parameters));
            }

            try
            {

                string strJusonResponse = string.Empty;


                using (WebResponse response = request.GetResponse())
                {
                    using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                    {
                        strJusonResponse = sr.ReadToEnd().Trim();
                        return strJusonResponse;
                    }
                }
            }

            catch (WebException er)
            {

                if (!silent)
                {
                    Result.ErrorMessage = "Could not reach licensing server!Please contact your account partner!";
                }
                else
                {
                    Result.ErrorMessage = er.Message;
                }
                string err = null;
                if (er.Response != null)
                {
                    err = new StreamReader(er.Response.GetResponseStream()).ReadToEnd().ToString();
                }
                if (err != null)
                {
                    Result.ErrorMessage = err;
                }
                Result.status = 1;
            }

            catch (Exception)
            {



            }


            return null;
        }

        /// <summary>
        /// Serializes obj with JavaScriptSerializer, so its public members become JSON members
        /// under their own names. The StringBuilder only copies the string.
        /// </summary>
        private static string CreateJason(object obj)
        {
            var m = new JavaScriptSerializer();
            return new StringBuilder().Append(m.Serialize(obj)).ToString();

        }

        /// <summary>
        /// Creates the permanent ServiceLog table if it is missing, using config's connection
        /// string, so config must be set first. LastUpdated defaults to the server's current time.
        /// </summary>
        public static void CreateServiceLogTable()
        {
            using (SqlConnection cn = new SqlConnection(config.Database.ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;

                cn.Open();
                cmd.CommandText = @"IF Not EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[ServiceLog]')
                                        AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                        CREATE TABLE ServiceLog (IsServiceRun int,LastUpdated datetime Not Null Default GetDate())";

                cmd.ExecuteNonQuery();
            }

        }

        /// <summary>
        /// Returns IsServiceRun of a ServiceLog row whose LastUpdated falls on the same calendar
        /// day as lstDate. It returns 0 when config is null, the table is missing or no row
        /// matches. Both sides are formatted as dd-MMM-yyyy strings, so time of day is ignored:
        /// after InsertTimeLog runs, SelectTimeLog(DateTime.Now) returns 1 for the rest of that
        /// day.
        /// </summary>
        public static int SelectTimeLog(DateTime lstDate)
        {
            int val = 0;

            if (config == null) return 0;
            using (SqlConnection cn = new SqlConnection(config.Database.ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cn.Open();

                cmd.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[ServiceLog]')
                                        AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                        Select Top 1 IsServiceRun From ServiceLog WHERE (Format(Lastupdated,'dd-MMM-yyyy') = @lstDate) ";
                cmd.Parameters.AddWithValue("@lstDate", lstDate.ToString("dd-MMM-yyyy"));

                SqlDataReader dr = cmd.ExecuteReader();

                if (dr.HasRows == true)
                {
                    while (dr.Read())
                    {

                        val = dr.GetInt32(0);
                    }
                    dr.Close();
                }
            }

            return val;

        }

        /// <summary>
        /// Adds a row with IsServiceRun 1 and a server-set LastUpdated, and does nothing when the
        /// table is missing. The return value is 0 in every case.
        /// </summary>
        public static int InsertTimeLog()
        {
            int val = 0;

            if (config == null) return 0;
            using (SqlConnection cn = new SqlConnection(config.Database.ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cn.Open();

                cmd.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[ServiceLog]')
                                        AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                        Insert into ServiceLog (IsServiceRun) values (1)";

                cmd.ExecuteNonQuery();
            }


            return val;

        }



        /// <summary>
        /// Same as CreateServiceLogTable, but for the ServiceLogdtls table.
        /// </summary>
        public static void CreateServiceLogdtlsTable()
        {
            using (SqlConnection cn = new SqlConnection(config.Database.ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;

                cn.Open();
                cmd.CommandText = @"IF Not EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[ServiceLogdtls]')
                                        AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                        CREATE TABLE ServiceLogdtls (IsServiceRun int,LastUpdated datetime Not Null Default GetDate())";

                cmd.ExecuteNonQuery();
            }

        }

        /// <summary>
        /// Same day-matching lookup as SelectTimeLog, run against ServiceLogdtls.
        /// </summary>
        public static int SelectTimeLogdtls(DateTime lstDate)
        {
            int val = 0;

            if (config == null) return 0;
            using (SqlConnection cn = new SqlConnection(config.Database.ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cn.Open();

                cmd.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[ServiceLogdtls]')
                                        AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                        Select Top 1 IsServiceRun From ServiceLogdtls WHERE (Format(Lastupdated,'dd-MMM-yyyy') = @lstDate) ";
                cmd.Parameters.AddWithValue("@lstDate", lstDate.ToString("dd-MMM-yyyy"));

                SqlDataReader dr = cmd.ExecuteReader();

                if (dr.HasRows == true)
                {
                    while (dr.Read())
                    {
                        val = dr.GetInt32(0);
                    }
                    dr.Close();
                }
            }

            return val;

        }

        /// <summary>
        /// Same as InsertTimeLog, but for ServiceLogdtls; it returns 0 in every case.
        /// </summary>
        public static int InsertTimeLogdtls()
        {
            int val = 0;

            if (config == null) return 0;
            using (SqlConnection cn = new SqlConnection(config.Database.ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cn.Open();

                cmd.CommandText = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[ServiceLogdtls]')
                                        AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                                        Insert into ServiceLogdtls (IsServiceRun) values (1)";

                cmd.ExecuteNonQuery();
            }


            return val;

        }

        /// <summary>
        /// Reports whether strTableName exists as a user table in the dbo schema, using the
        /// caller's already open connection. The name is wrapped as [dbo].[name], so
        /// MLM_SUBSCRIPTION is looked up as [dbo].[MLM_SUBSCRIPTION]. The reader is closed on both
        /// paths, which leaves the connection free for the caller's next command.
        /// </summary>
        public static bool CheckSingleTable(SqlConnection con, string strTableName)
        {
            SqlCommand cmd = new SqlCommand(@"SELECT * FROM dbo.sysobjects WHERE id = object_id(@tableName) AND OBJECTPROPERTY(id, N'IsUserTable') = 1", con);
            cmd.Parameters.AddWithValue("@tableName", "[dbo].[" + strTableName + "]");
            SqlDataReader dr = cmd.ExecuteReader();
            if (!dr.HasRows)
            {
                dr.Close();
                return false;
            }
            dr.Close();
            return true;
        }



    }
}
