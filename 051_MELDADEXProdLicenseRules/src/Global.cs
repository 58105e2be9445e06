/*
 * Holds the licensing state for the whole process as static members and talks to the licence
 * server with JSON over HTTP. The registration and renewal dialogs are opened from here, and their
 * outcome is read back through the shared status field. The private Request overloads choose an
 * endpoint by action and wrap the serialized details in a "store" or "Licenses" object. They then
 * post or get through the HTTP helpers and deserialize the reply into LicenseResponse or
 * DeactivateReturn. ApplicationSession and Token must be assigned before the calls that read them.
 * The key cache is cleared after a successful registration, any deactivation reply, a service
 * renewal or a reset. The application mode is probed once from the database and then cached.
 */
using System;
using System.Collections.Generic;

using System.Text;

using System.Net;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using MELDADEX.ProdLicense.Rules.Forms;
using System.Windows.Forms;
using System.Linq;
using System.Web.Script.Serialization;
using System.Net.NetworkInformation;


namespace MELDADEX.ProdLicense.Rules
{
    public partial class Global
    {
        #region Lincense Server
        private const string apiBaseUrl = "https://order.licensing-vendor.example";

        private const string testApiBaseUrl = "https://order.store-vendor.example";

        /// <summary>
        /// Base address that the Request overloads, the service methods, GetCustomerNumber and the
        /// default connection check build their addresses from.
        /// </summary>
        private static string _apiBaseUrl = "https://testing.licensing-vendor.example";
        #endregion  

        /// <summary>
        /// Shared session that supplies the product number and name, the key kind, the database
        /// connection and the command helpers. Many methods below use it without a null check, so
        /// it has to be assigned before they run.
        /// </summary>
        public static Session ApplicationSession { get; set; }
        /// <summary>
        /// Sent as the X-Token-Key header by HttpPostRequest. The service methods overwrite it with
        /// the token or key they are handling before each post.
        /// </summary>
        public static string Token { get; set; }
        /// <summary>
        /// Sent as the X-Customer-Number header on every HttpGETRequest call.
        /// </summary>
        public static string CustomerNo { get; set; }
        public static bool mRegistered { get; set; }
        public const string CONST_APP_KEY = "APP_KEY_PLACEHOLDER";

        /// <summary>
        /// Checked by OpenRegisterLicense and OpenRenewLicense only after their dialog has closed
        /// with OK.
        /// </summary>
        public static StatusCode status { get; set; }

        /// <summary>
        /// Assigned by OpenRegisterLicense just before the registration form is created, so it
        /// holds the row count passed for that registration.
        /// </summary>
        public static int selectedTerminals { get; set; } = 0;
        /// <summary>
        /// Null until ApplicationMode has probed the database. Once it holds a value, later calls
        /// return that value without opening a connection.
        /// </summary>
        public static EnumApplicationMode? AppMode;
        public static EnumLicenseType LicenseType { get; set; }

        /// <summary>
        /// Perpetual, and any type other than Subscription, map to RR_APPKEY. Only Subscription
        /// selects the subscription table.
        /// </summary>
        public static string GetLicenseTableName()
        {
            var licenseTable = "RR_APPKEY";

            if (LicenseType == EnumLicenseType.Perpetual)
                licenseTable = "RR_APPKEY";

            if (LicenseType == EnumLicenseType.Subscription)
                licenseTable = "MELDADEX_SUBSCRIPTION";

            return licenseTable;
        }

        /// <summary>
        /// Forwards to the two-argument overload with renew set to false.
        /// </summary>
        public static bool OpenRegisterLicense(int rowCount)
        {
            return OpenRegisterLicense(rowCount, false);
        }

        /// <summary>
        /// Shows the registration form modally. Returns true only when the form closes with OK and
        /// status is Success. In that case the key cache is cleared so the newly registered key is
        /// not served from stale cached data.
        /// </summary>
        public static bool OpenRegisterLicense(int rowCount, bool renew = false)
        {
            selectedTerminals = rowCount;
            frmRegisterLicense reg = new frmRegisterLicense(renew);
            if (reg.ShowDialog() == DialogResult.OK)
            {
                if (Global.status == StatusCode.Success)
                {
                    KeyDB.ClearCache();

                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Uses the same OK-and-Success rule as OpenRegisterLicense, but does not clear the key
        /// cache.
        /// </summary>
        public static bool OpenRenewLicense()
        {
            frmLicenseRenew renew = new frmLicenseRenew();

            if (renew.ShowDialog() == DialogResult.OK)
            {
                if (status == StatusCode.Success)
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// The customer number that the licence server holds for a licence key (the
        /// "customer_number" of the key's licence token), or 0 when the server gives none.
        /// </summary>
        public static int GetCustomerNumber(string licenseKey)
        {
            try
            {
                // The key is escaped so characters such as a slash or a space stay inside one path
                // segment.
                var request = WebRequest.Create(string.Format("{0}/api/v1/license_tokens/{1}", _apiBaseUrl, Uri.EscapeDataString(licenseKey)));
                request.ContentType = "application/json";
                request.Method = "GET";
                using (var response = request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    var values = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(reader.ReadToEnd());
                    // Convert.ToInt32 accepts the value whether the serializer produced a number
                    // or a numeric string, so 1042 and "1042" both give 1042. A null body, or one
                    // without customer_number, gives 0.
                    return values != null && values.TryGetValue("customer_number", out object number) ? Convert.ToInt32(number) : 0;
                }
            }
            catch (WebException)
            {
                // Failures to connect and HTTP error statuses both end here and are reported as 0,
                // the same result as a key without a customer number.
                return 0;
            }
        }

        /// <summary>
        /// Sends a GET to the licence token endpoint with storeObj.token appended. Returns null
        /// when the request fails, after showing the error in a message box.
        /// </summary>
        public static LicenseResponse ValidateToken(StoreDetails storeObj)
        {
            return Request(RequestActions.ValidateToken, storeObj);
        }

        public static LicenseResponse GenerateKey(StoreDetails storeObj)
        {
            // For machine-specific keys, this computer's machine ID is put into the details before
            // they are serialized, so the request carries it.
            if (ApplicationSession.keySpecific == KeySpecific.MachineSpecific)
                storeObj.machine_key = MachineIdentifier.GetMachineID();

            return Request(RequestActions.GenerateKey, storeObj);
        }

        /// <summary>
        /// Works in two steps. First it asks verify_availability whether a renewal is available.
        /// Only on Success does it copy the returned token into storeDetails and ask
        /// auto_license_renewal for the new key. Both posts are silent, so their failures reach
        /// only the trace log.
        /// </summary>
        public static void PerformAutoRenewLicense(StoreDetails storeDetails)
        {
            LicenseResponse checkValidatedLicResponse = Request(RequestActions.CheckForAutoRenew, storeDetails);

            if (checkValidatedLicResponse != null && checkValidatedLicResponse.status == StatusCode.Success)
            {
                // The renewal request serializes storeDetails, so the token from the availability
                // reply is sent in its body.
                storeDetails.token = checkValidatedLicResponse.token;

                LicenseResponse performAutoRenewLicResponse = Request(RequestActions.PerformAutoRenew, storeDetails);

                if (performAutoRenewLicResponse != null && performAutoRenewLicResponse.status == StatusCode.Success)
                {
                    using (SqlConnection conn = new SqlConnection(ApplicationSession.Database.ConnectionString))
                    {
                        // A separate connection is opened for the database write. If
                        // RenewSubscriptionProductKey reports 0 rows, the new key is inserted
                        // instead, with version 1 and the server's expiry date.
                        conn.Open();

                        //update
                        if (ApplicationSession.Command.RenewSubscriptionProductKey(conn, ApplicationSession.ProductNumber, storeDetails.license_key, performAutoRenewLicResponse.license_key, ApplicationSession.ProductName, 1, performAutoRenewLicResponse.expiry_date) == 0)
                            //insert new license                          

                            ApplicationSession.Command.InsertSubscriptionProductKey(conn, ApplicationSession.ProductNumber, performAutoRenewLicResponse.license_key, ApplicationSession.ProductName, 1, performAutoRenewLicResponse.expiry_date, "NULL");

                        TraceLogger.Instance.Info("process of auto renew license compelted");
                    }

                }
                else
                {
                    TraceLogger.Instance.Info("auto renew aborted:" + performAutoRenewLicResponse.message);
                }
            }
            else
                TraceLogger.Instance.Info("auto renew aborted due to server didnt respond");
        }

        /// <summary>
        /// Same as GenerateKey, but takes AutoStoreDetails and goes through the auto-licensing path
        /// of Request.
        /// </summary>
        public static LicenseResponse AutoGenerateKey(AutoStoreDetails storeObj)
        {
            if (ApplicationSession.keySpecific == KeySpecific.MachineSpecific)
                storeObj.machine_key = MachineIdentifier.GetMachineID();

            return Request(RequestActions.GenerateKey, storeObj);
        }

        /// <summary>
        /// Only GenerateKey sends anything. Its serialized details are wrapped as {"store": {...}}
        /// and posted to auto_licensing without a token header.
        /// </summary>
        private static LicenseResponse Request(RequestActions request, AutoStoreDetails autoStoreDetails)
        {
            string uri = string.Empty;
            string requestParameters = string.Empty;
            string jsonResponse = string.Empty;

            if (request == RequestActions.GenerateKey)
            {
                uri = string.Format("{0}{1}", _apiBaseUrl, "/api/v1/stores/auto_licensing");             

                requestParameters = ConvertToJson(autoStoreDetails);
                var stru = new StringBuilder($"{{\"store\":  {requestParameters}}}");

                requestParameters = stru.ToString();

                jsonResponse = HttpAutoPostRequest(uri, requestParameters);
            }


            LicenseResponse response = null;

            // HttpAutoPostRequest returns null after a WebException, so a failed call gives a null
            // response rather than an exception.
            if (jsonResponse != null)
            {
                var serializer = new JavaScriptSerializer();
                var res = new StringBuilder($"{jsonResponse}");
                response = serializer.Deserialize<LicenseResponse>(res.ToString());
            }

            return response;
        }

        // Works for License API calling
        private static LicenseResponse Request(RequestActions request, StoreDetails storeDetails)
        {
            string uri = string.Empty;
            string requestParameters = string.Empty;
            string jsonResponse = string.Empty;
            // Only the GET path fills exception. It is shown to the user when no body came back.
            Exception exception = null;

            // Registration posts the wrapped details to the stores endpoint. HttpPostRequest shows
            // its own message box if that post fails.
            if (request == RequestActions.GenerateKey)
            {
                uri = string.Format("{0}/api/v1/stores/", _apiBaseUrl);
                requestParameters = ConvertToJson(storeDetails);
                var sb = new StringBuilder($"{{\"store\":  {requestParameters}}}");

                requestParameters = sb.ToString();

                jsonResponse = HttpPostRequest(uri, requestParameters);
            }

            if (request == RequestActions.ValidateToken)
            {
                uri = string.Format("{0}/api/v1/license_tokens/", _apiBaseUrl);
                // The token is appended as given after the trailing slash, so a token abc123
                // requests .../license_tokens/abc123.
                requestParameters = string.Format("{0}", storeDetails.token);

                jsonResponse = HttpGETRequest(uri, requestParameters, out exception);
            }

            if (request == RequestActions.CheckForAutoRenew || request == RequestActions.PerformAutoRenew)
            {
                // Both auto-renew actions post with silent set to true. The check wraps the
                // details under "store" and the renewal wraps them under "Licenses".
                uri = request == RequestActions.CheckForAutoRenew ?
                    "/api/v1/license_tokens/verify_availability" :
                    "/api/v1/stores/auto_license_renewal";

                requestParameters = ConvertToJson(storeDetails);
                var wrapped = request == RequestActions.CheckForAutoRenew ?
                    $"{{\"store\":  {requestParameters}}}" :
                    $"{{\"Licenses\":  {requestParameters}}}";
                var sb = new StringBuilder(wrapped);

                requestParameters = sb.ToString();

                jsonResponse = HttpPostRequest(_apiBaseUrl + uri, requestParameters, true);
            }

            LicenseResponse response = null;

            if (jsonResponse != null)
            {
                var serializer = new JavaScriptSerializer();
                var res = new StringBuilder($"{jsonResponse}");
                response = serializer.Deserialize<LicenseResponse>(res.ToString());
            }
            else
            {
                // A failed POST has already been reported inside HttpPostRequest, so only a GET
                // failure is shown here.
                if (exception != null)
                    MessageBox.Show(exception.Message, AppResources.LblMeldadexLicensingServer,
                        MessageBoxButtons.OK, MessageBoxIcon.Error); 
            }
            return response;
        }

        // Works for de-activate license API calling
        public static DeactivateReturn DeactivateLicense(DeactivateLicenseDetails request)
        {
            return Request(request);
        }

        private static DeactivateReturn Request(DeactivateLicenseDetails request)
        {
            string uri = string.Empty;
            string requestParameters = string.Empty;
            string jsonResponse = string.Empty;            

            // Posts through HttpAutoPostRequest, so no token header is sent and a failure produces
            // no dialog.
            uri = string.Format("{0}/api/v1/license_tokens/de_activate_license", _apiBaseUrl);

            // The details are sent as they serialize, without a wrapper object.
            requestParameters = ConvertToJson(request);

            jsonResponse = HttpAutoPostRequest(uri, requestParameters);
            
            DeactivateReturn response = null;

            if (jsonResponse != null)
            {
                var serializer = new JavaScriptSerializer();
                var res = new StringBuilder($"{jsonResponse}");
                response = serializer.Deserialize<DeactivateReturn>(res.ToString());
            }

            // Any reply that parses, whether it reports success or not, clears the key cache.
            if (response != null)
            {
                KeyDB.ClearCache();
            }

            return response;
        }

        /// <summary>
        /// JavaScriptSerializer writes the public members of the object, so the member names of
        /// StoreDetails and the other request types become the JSON keys.
        /// </summary>
        private static string ConvertToJson(object o)
        {
            var objSerializer = new JavaScriptSerializer();
            var requestParameters = new StringBuilder($"{objSerializer.Serialize(o)}");
            return requestParameters.ToString();
        }

        #region "HTTP"
        //Get
        public static string HttpGETRequest(string uri, string parameters, out Exception exception)
        {
            // parameters is joined directly onto uri, so callers pass the last path segment rather
            // than a query string.
            WebRequest request = WebRequest.Create(uri + parameters);
            request.ContentType = "application/json";
            // The token header here is the literal "1", unlike HttpPostRequest, which sends the
            // shared Token.
            request.Headers.Set("X-Token-Key", "1");
            request.Headers.Set("X-Product-Number", ApplicationSession.ProductNumber.ToString());
            request.Headers.Set("X-Customer-Number", CustomerNo);
            request.Method = "GET";
            // Cleared before the request so that a successful call reports no exception.
            exception = null;

            try
            {
                using (WebResponse response = request.GetResponse())
                {
                    StreamReader reader = new StreamReader(response.GetResponseStream());
                    return reader.ReadToEnd().Trim();
                }

            }
            catch (WebException ex)
            {
                // Both HTTP error statuses and connection failures arrive as WebException. Either
                // way null is returned, and the caller decides whether to show the exception.
                exception = ex;             
            }

            return null;
        }

        /// <summary>
        /// Treats the server as reachable only when its validate_server_connection check answers
        /// with Success. An empty url selects that check, and any other url is fetched instead.
        /// Every failure shows a message box and returns false.
        /// </summary>
        public static bool IsInternetConnected(string url = "")
        {
            bool returnFlag = false;

            if (string.IsNullOrEmpty(url))
                url = _apiBaseUrl + "/api/v1/license_tokens/validate_server_connection";

            WebRequest request = WebRequest.Create(url);
            request.ContentType = "application/json";
            request.Method = "GET";

            try
            {
                string responseString = string.Empty;

                using (WebResponse response = request.GetResponse())
                {
                    StreamReader reader = new StreamReader(response.GetResponseStream());
                    responseString = reader.ReadToEnd().Trim();
                }

                DeactivateReturn response1 = null;

                // An empty reply leaves response1 null; otherwise the reply is read as a
                // DeactivateReturn for its status and message.
                if (!string.IsNullOrEmpty(responseString))
                {
                    var serializer = new JavaScriptSerializer();
                    response1 = serializer.Deserialize<DeactivateReturn>(responseString);
                }

                if(response1.status == StatusCode.Success)
                {
                    returnFlag = true;
                }
                else
                {
                    returnFlag = false;
                    MessageBox.Show(response1.message, AppResources.LblMeldadexLicensingServer,
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (WebException ex)
            {

                WebExceptionStatus status = ex.Status;
                string message = "";

                returnFlag = false;
                WebExceptionStatus webStatus = status;
                // SendFailure and ProtocolError (an HTTP error status) get the contact message,
                // and a DNS failure gets the check-your-connection message. Every other status
                // shows the framework's own text.
                switch (webStatus)
                {
                    case WebExceptionStatus.SendFailure:
                    case WebExceptionStatus.ProtocolError:
                        {
                            message = "Please contact to partner account manager. We are unable to reach licensing server.";
                            break;
                        }
                    case WebExceptionStatus.NameResolutionFailure:
                        {
                            message = "Please check your connection, we are unable to connect licensing server.";
                            break;
                        }
                    default:
                        {
                            message = ex.Message;
                            break;
                        }
                }

                MessageBox.Show(message, AppResources.LblMeldadexLicensingServer,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return returnFlag;
        }

        /// <summary>
        /// Posts JSON without token or custom headers. It swallows any WebException and returns
        /// null, so callers never see a dialog from here.
        /// </summary>
        public static string HttpAutoPostRequest(string uri, string parameters)
        {
            WebRequest req = WebRequest.Create(uri);
            req.ContentType = "application/json";
            req.Method = "POST";
            try
            {
                // With empty parameters nothing is written, and the POST is sent without a body.
                if (!string.IsNullOrEmpty(parameters))
                {
                    using (var stream = req.GetRequestStream())
                    {
                        // The length comes from the UTF-8 byte count, not the string length. A
                        // character such as é takes two bytes, so measuring the string would cut
                        // the body short.
                        stream.Write(Encoding.UTF8.GetBytes(parameters), 0, Encoding.UTF8.GetByteCount(parameters));
                    }
                }

                using (WebResponse response = req.GetResponse())
                {
                    StreamReader reader = new StreamReader(response.GetResponseStream());
                    return reader.ReadToEnd().Trim();
                }
            }
            catch (WebException)
            {
            }
            return null;
        }

        /// <summary>
        /// Posts JSON with the shared Token as X-Token-Key. On a WebException it shows a generic
        /// message unless silent is set, logs the error, and returns null.
        /// </summary>
        public static string HttpPostRequest(string uri, string parameters, bool silent = false)
        {
            WebRequest req = WebRequest.Create(uri);
            req.ContentType = "application/json";
            req.Headers.Add("X-Token-Key", Token);
            req.Method = "POST";

            try
            {
                // Writing the body connects, so a server that cannot be reached fails here too.
                if (!string.IsNullOrEmpty(parameters))
                {
                    using (var stream = req.GetRequestStream())
                    {
                        stream.Write(Encoding.UTF8.GetBytes(parameters), 0, Encoding.UTF8.GetByteCount(parameters));
                    }
                }

                using (WebResponse response = req.GetResponse())
                {
                    StreamReader reader = new StreamReader(response.GetResponseStream());
                    return reader.ReadToEnd().Trim();
                }
            }
            catch (WebException ex)
            {
                if (!silent)
                    MessageBox.Show("Could not reach licensing server! Please contact your account partner!", AppResources.LblMeldadexLicensing, MessageBoxButtons.OK, MessageBoxIcon.Error);

                string displayError = null;

                // A connection failure leaves Response null. An HTTP error status keeps the
                // server's reply, and that reply's body is logged instead of the exception
                // message.
                if (ex.Response != null)
                    displayError = new StreamReader(ex.Response.GetResponseStream()).ReadToEnd().ToString();

                if (displayError != null)
                    TraceLogger.Instance.Error(displayError);
                else
                    TraceLogger.Instance.Error(ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Sends parameters as the body whenever they encode to at least one byte. A request-stream
        /// error and a response error are each shown in their own message box. A response error
        /// returns null.
        /// </summary>
        public static string HttpPost(string uri, string parameters, bool isPost)
        {
            WebRequest req = WebRequest.Create(uri);
            req.ContentType = "application/json";
            if (isPost)
            {
                req.Method = "POST";
            }
            else
            {
                req.Method = "GET";
            }
            byte[] bytes = Encoding.UTF8.GetBytes(parameters);

            Stream os = null;
            bool flag = bytes.Count() > 0 ? true : false;
            if (flag)
            {
                try
                { 
                    // ContentLength is set from the byte count before the request stream is
                    // opened.
                    req.ContentLength = bytes.Length; 
                    using (os = req.GetRequestStream())
                    {
                        os.Write(bytes, 0, bytes.Length); 
                    }
                }
                catch (WebException ex)
                {
                    MessageBox.Show(ex.Message, "HttpPost: Request error",MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            try
            {
                WebResponse resp = req.GetResponse();
                if (resp == null)
                {
                    return null;
                }
                else
                {
                    StreamReader sr = new StreamReader(resp.GetResponseStream());
                    return sr.ReadToEnd().Trim();
                }
            }
            catch (WebException ex)
            {
                MessageBox.Show(ex.Message, "HttpPost: Response error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return null;
        }

        #endregion HTTP

        #region Store

        /// <summary>
        /// Decides from the database schema whether this installation is head office, a store or
        /// unknown. The HQRecordDeletedLog table marks head office and is checked first, so it wins
        /// over RecordDeletedLog, which marks a store.
        /// </summary>
        public static EnumApplicationMode ApplicationMode()
        {
            bool flgClose = false;
            // The session's connection is reused when it is open. Otherwise a temporary one is
            // opened, and flgClose makes the finally block close it again.
            SqlConnection conn = ApplicationSession.Database.m_objConnection;

            try
            {
                if (!AppMode.HasValue)
                {
                    if ((conn == null) || (conn.State != ConnectionState.Open))
                    {
                        flgClose = true;
                        conn = new SqlConnection(ApplicationSession.Database.ConnectionString);
                        conn.Open();
                    }
                    // Set before probing so that a probe which throws still leaves Unknown cached.
                    // A connection that fails to open leaves AppMode unset, and Unknown is returned.
                    AppMode = EnumApplicationMode.ApplicationModeUnknown;

                    if (IsStore("HQRecordDeletedLog", conn))
                    {
                        AppMode = EnumApplicationMode.ApplicationModeHQ;
                    }
                    else if (IsStore("RecordDeletedLog", conn))
                    {
                        AppMode = EnumApplicationMode.ApplicationModeStore;
                    }
                    else
                    {
                        AppMode = EnumApplicationMode.ApplicationModeUnknown;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from the probe, including a failed open, are shown to the user instead of
                // being thrown.
                MessageBox.Show(ex.Message.ToString());
            }
            finally
            {
                if (flgClose) conn.Close();
            }
            return AppMode ?? EnumApplicationMode.ApplicationModeUnknown;
        }

        /// <summary>
        /// Returns true when the SQL.CheckTable query gives any row. The reader is closed on both
        /// paths so the same connection can run the next command.
        /// </summary>
        private static bool IsStore(string tableName, SqlConnection cn)
        {
            SqlDataReader rdr = ApplicationSession.Database.GetDataReader(cn, SQL.CheckTable(tableName));
            if (!rdr.HasRows)
            {
                rdr.Close();
                return false;
            }
            else
            {
                rdr.Close();
                return true;
            }
        }

        #endregion Store


    
        #region Licence service

        /// <summary>
        /// Set by the callers from the licence they work on: true for a MELDADEX product's licence
        /// (RR_AppKey, MELDADEX_Subscription), false for the Multi Licensing Manager's own (MLM_AppKey,
        /// MLM_Subscription).
        /// </summary>
        public static bool IsMELDADEXProduct { get; set; }

        /// <summary>
        /// One line in the program's licence log (TraceLogger: LicenseLog.txt in the common
        /// application data folder, SelneRia, the program's name).
        /// </summary>
        public static void WriteLog(string message)
        {
            TraceLogger.Instance.Info(message);
        }

        /// <summary>
        /// The version of the running program, which the licence requests report.
        /// </summary>
        public static string GetVersion()
        {
            // GetEntryAssembly can be null, for example when managed code is hosted from unmanaged
            // code. This library's own version is used then.
            var assembly = System.Reflection.Assembly.GetEntryAssembly() ?? typeof(Global).Assembly;
            return assembly.GetName().Version.ToString();
        }

        /// <summary>
        /// The renewal half of PerformAutoRenewLicense, for callers that asked verify_availability
        /// themselves and put its token in storeDetails (the licence service, the Multi Licensing
        /// Manager's month-end task). The renewed key replaces the old one in MELDADEX_Subscription,
        /// or in MLM_Subscription when IsMELDADEXProduct is false, and is added when no row holds the
        /// old one. No dialog is shown from the service. Returns what happened, for the caller's log.
        /// </summary>
        public static string PerformAutoRenewLicenseservice(StoreDetails storeDetails, bool isService)
        {
            // Sets the shared Token so HttpPostRequest sends this token as X-Token-Key.
            Token = storeDetails.token;
            string requestParameters = string.Format("{{\"Licenses\":  {0}}}", ConvertToJson(storeDetails));
            // isService is passed as silent, so it decides whether HttpPostRequest shows its
            // message box on failure.
            string jsonResponse = HttpPostRequest(_apiBaseUrl + "/api/v1/stores/auto_license_renewal", requestParameters, isService);
            if (jsonResponse == null)
                return "auto renew aborted due to server didnt respond";
            var response = new JavaScriptSerializer().Deserialize<LicenseResponse>(jsonResponse);
            if (response == null || response.status != StatusCode.Success)
                return "auto renew aborted:" + (response == null ? string.Empty : response.message);

            string table = IsMELDADEXProduct ? "MELDADEX_Subscription" : "MLM_Subscription";
            using (var conn = new SqlConnection(ApplicationSession.Database.ConnectionString))
            {
                conn.Open();
                // Only the row for this product whose Code equals the old key is changed, and
                // KeyDate is set to the database server's current time.
                var cmd = new SqlCommand("UPDATE " + table + " SET Code = @NewCode, KeyDate = GETDATE(), ExpDate = @ExpDate WHERE Product_ID = @Product_ID AND Code = @OldCode", conn);
                cmd.Parameters.AddWithValue("@NewCode", response.license_key);
                // A missing expiry date is stored as DBNull, because ADO.NET does not send a null
                // parameter value as SQL NULL.
                cmd.Parameters.AddWithValue("@ExpDate", (object)response.expiry_date ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@Product_ID", ApplicationSession.ProductNumber);
                cmd.Parameters.AddWithValue("@OldCode", storeDetails.license_key);
                // Zero rows updated means no row held the old key. The same command is reused with
                // its parameters kept, the insert text, and an added @Name, and the version is
                // fixed at 1.
                if (cmd.ExecuteNonQuery() == 0)
                {
                    cmd.CommandText = "INSERT INTO " + table + " (Product_ID, Code, Name, Version, KeyDate, ExpDate) VALUES (@Product_ID, @NewCode, @Name, 1, GETDATE(), @ExpDate)";
                    cmd.Parameters.AddWithValue("@Name", ApplicationSession.ProductName);
                    cmd.ExecuteNonQuery();
                }
            }
            // Cleared after either the update or the insert, so the renewed key is not served from
            // stale cached data.
            KeyDB.ClearCache();
            return "process of auto renew license compelted";
        }

        /// <summary>
        /// The licence service's store-reset check: each licence key the database holds is sent
        /// again to the licence server with the store's account and store keys (as the store's
        /// registration sends them), and the key the server answers with replaces it, so that a
        /// store the server has reset gets its keys anew. False when there is no session or no key,
        /// or when the server gives no key back; nothing is changed then.
        /// </summary>
        public static bool CheckAndResetLicneseDB()
        {
            // Without a session there is no connection string, so nothing is checked.
            if (ApplicationSession == null)
                return false;
            bool reset = false;
            using (var conn = new SqlConnection(ApplicationSession.Database.ConnectionString))
            {
                conn.Open();
                var keys = new List<KeyValuePair<string, string>>();
                // Each entry is a table name and its id column, separated by '|'. Tables missing
                // from the database are skipped, and only rows whose id is above 0 are read.
                foreach (var source in new[] { "RR_AppKey|ID", "MELDADEX_Subscription|Product_ID", "MLM_AppKey|ID", "MLM_Subscription|Product_ID" })
                {
                    string[] tableAndId = source.Split('|');
                    if (!ApplicationSession.Database.CheckSingleTable(conn, tableAndId[0]))
                        continue;
                    // Null codes are ignored. Each key keeps the name of its table so the later
                    // update goes back to the same table.
                    using (var reader = new SqlCommand("SELECT Code FROM " + tableAndId[0] + " WHERE " + tableAndId[1] + " > 0", conn).ExecuteReader())
                        while (reader.Read())
                            if (!reader.IsDBNull(0))
                                keys.Add(new KeyValuePair<string, string>(tableAndId[0], reader.GetString(0)));
                }
                if (keys.Count == 0)
                    return false;

                var store = BuildRequest.StoreDetails();
                // The account key falls back to DatabaseMLMKey when DatabaseKey gives null. The
                // same store details are reused for every key.
                store.account_key = MELDADEX.ProdLicense.Rules.GenerateKey.DatabaseKey(conn) ?? MELDADEX.ProdLicense.Rules.GenerateKey.DatabaseMLMKey(conn);
                store.store_key = MELDADEX.ProdLicense.Rules.GenerateKey.StoreKey(conn);
                foreach (var key in keys)
                {
                    // The current key goes into token, license_key and the Token header for each
                    // post.
                    store.token = key.Value;
                    store.license_key = key.Value;
                    Token = key.Value;
                    string jsonResponse = HttpPostRequest(_apiBaseUrl + "/api/v1/stores/", string.Format("{{\"store\":  {0}}}", ConvertToJson(store)), true);
                    // A post with no reply stops the loop. Keys already replaced stay replaced,
                    // and the return value reports them.
                    if (jsonResponse == null)
                        return reset;
                    var response = new JavaScriptSerializer().Deserialize<LicenseResponse>(jsonResponse);
                    // A reply that fails, or that carries no key, skips only this key.
                    if (response == null || response.status != StatusCode.Success || string.IsNullOrEmpty(response.license_key))
                        continue;
                    // The row is found by its old code alone, in the table it came from. reset
                    // becomes true once any update changes a row.
                    var cmd = new SqlCommand("UPDATE " + key.Key + " SET Code = @NewCode, ExpDate = @ExpDate WHERE Code = @OldCode", conn);
                    cmd.Parameters.AddWithValue("@NewCode", response.license_key);
                    cmd.Parameters.AddWithValue("@ExpDate", (object)response.expiry_date ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@OldCode", key.Value);
                    reset |= cmd.ExecuteNonQuery() > 0;
                }
            }
            // The cache is cleared only when at least one key was replaced.
            if (reset)
                KeyDB.ClearCache();
            return reset;
        }

        #endregion Licence service
    }
}
