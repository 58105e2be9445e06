/*
 * Talks to a remote licensing web API to request and check one-time passwords, fetch license data
 * and update store details, and reads license keys from a local SQL Server database. Public
 * instance methods build small request objects, pass them to static helpers that send them to a
 * path under meldadexLicenseURL and hand back the raw response. Callers read the body as a
 * Commanresponse envelope, pass its Data and parsed Date to AesCrypto.Decrypt, strip a few
 * characters with ReplaceBadWords, and deserialize what remains into a model. Most public methods
 * catch exceptions, show a MessageBox and return null. Shared state is the static base URL, the
 * injected connection string factory and values read from Global.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELDADEX.Central.Manager.Services.Extensions;
using CYVANO.MultiLicensingManager.Interfaces;
using CYVANO.MultiLicensingManager.Interfaces.MultiLicense;
using CYVANO.MultiLicensingManager.Models.Item;
using Newtonsoft.Json;
using MELDADEX.ProdLicense.Rules;
using System.IO;
using System.Net;
using System.Text;

namespace CYVANO.MultiLicensingManager.Services
{
    /// <summary>
    /// Instance methods need the injected connection string factory for database work. The HTTP
    /// helpers are static and read only the static base URL, their arguments and Global values.
    /// </summary>
    public sealed class MultiLicenseQueries : IMultiLicenseQueries
    {
        private static bool blnInclude = false;
        private static bool blnIsNegate = false;
        private static int intbatchId = 0;
        private static bool blnIsParent = false;
        private static bool blnIsdiscrepancy = false;
        private static bool OptionInactive = false;
        private static string hhitemStatus;
        private static string AdvanceFilter = "";
        /// <summary>
        /// Checks four tables in a fixed order (RR_AppKey, MLM_AppKey, MELDADEX_Subscription,
        /// MLM_Subscription) and reads ID,code rows with ID&gt;0 from the first one that exists as
        /// a user table. If none exists, the last branch returns an empty set with the same two
        /// columns (WHERE 1=2), so the mapper gets zero rows rather than an error. Only the first
        /// existing table is read, even when it has no matching rows.
        /// </summary>
        private const string SqlSelectLicenseKey = @"IF EXISTS(select * from dbo.sysobjects where id = object_id(N'[dbo].[RR_AppKey]') and OBJECTPROPERTY(id, N'IsUserTable') = 1 ) 
                                            Select ID,code from RR_AppKey WHERE (ID>0) else
                                            IF EXISTS(select * from dbo.sysobjects where id = object_id(N'[dbo].[MLM_AppKey]') and OBJECTPROPERTY(id, N'IsUserTable') = 1 ) 
                                            Select ID,code from MLM_AppKey WHERE (ID>0) else
                                            IF EXISTS(select * from dbo.sysobjects where id = object_id(N'[dbo].[MELDADEX_Subscription]') and OBJECTPROPERTY(id, N'IsUserTable') = 1 ) 
                                            Select ID,code from MELDADEX_Subscription WHERE (ID>0) else
                                            IF EXISTS(select * from dbo.sysobjects where id = object_id(N'[dbo].[MLM_Subscription]') and OBJECTPROPERTY(id, N'IsUserTable') = 1 ) 
                                            Select ID,code from MLM_Subscription WHERE (ID>0) else
                                            Select 0 as ID,'' as code WHERE 1=2 ";

        /// <summary>
        /// Reads only MLM_AppKey. A missing table yields an empty ID,code set instead of an error.
        /// </summary>
        private const string SqlSelectMLMLicenseKey = @"IF EXISTS(select * from dbo.sysobjects where id = object_id(N'[dbo].[MLM_AppKey]') and OBJECTPROPERTY(id, N'IsUserTable') = 1 ) 
                                            Select ID,code from MLM_AppKey WHERE (ID>0) else
                                            Select 0 as ID,'' as code WHERE 1=2 ";
        /// <summary>
        /// Unlike the combined query, this one filters on Product_ID&gt;0 rather than ID&gt;0.
        /// </summary>
        private const string SqlSelectMELDADEXSubLicenseKey = @"IF EXISTS(select * from dbo.sysobjects where id = object_id(N'[dbo].[MELDADEX_Subscription]') and OBJECTPROPERTY(id, N'IsUserTable') = 1 ) 
                                            Select ID,code from MELDADEX_Subscription WHERE (Product_ID>0) else
                                            Select 0 as ID,'' as code WHERE 1=2 ";
        /// <summary>
        /// Same shape as the MELDADEX_Subscription query, for MLM_Subscription, also filtering on
        /// Product_ID&gt;0.
        /// </summary>
        private const string SqlSelectMLMSubLicenseKey = @"IF EXISTS(select * from dbo.sysobjects where id = object_id(N'[dbo].[MLM_Subscription]') and OBJECTPROPERTY(id, N'IsUserTable') = 1 ) 
                                            Select ID,code from MLM_Subscription WHERE (Product_ID>0) else
                                            Select 0 as ID,'' as code WHERE 1=2 ";

        /// <summary>
        /// GetLicenseKeyAsync and VerifyOTPAsync open their connections through this factory.
        /// GetOTPEmailsAsync takes its connection string from Global.ApplicationSession instead.
        /// </summary>
        private readonly IConnectionStringFactory _csf;
        public MultiLicenseQueries(IConnectionStringFactory csf)
        {
            this._csf = csf;
        }
        /// <summary>
        /// Every request helper builds its URL by formatting this value with an
        /// "/api/v2/multi_license_managers/..." suffix. The field is static and not readonly, so a
        /// change affects all later requests from every instance.
        /// </summary>
        private static string meldadexLicenseURL = "https://licensing.example";
        private const string meldadexLicenseLiveURL = "https://licensing.example";

        #region Licensing

        /// <summary>
        /// Sends Global.OTP together with license key, customer number and distributor number
        /// headers to the OTP-validate endpoint. A decoded payload containing "message" is treated
        /// as an error: the box is shown only while Global.IsMessageDisplay is false, and null is
        /// returned either way. Any other payload becomes a MultiLicenseModel. Network, JSON or
        /// date-parse exceptions show ex.Message and return null.
        /// </summary>
        public async Task<MultiLicenseModel> GetMultiicenseLicenseAsync(string LicenseKey, string CustomerNo, string DistributorNumber)
        {
            try
            {
                MultiLicenseModel MLI = new MultiLicenseModel();

                var MLQuery = new HttpResponseMessage();
                var _License = new LicenseByCustomerNO()
                {
                    otp = Global.OTP.ToString(),
                };

                // With four arguments this binds to the overload taking LicenseByCustomerNO and
                // three strings, not the one with the optional bool. C# prefers a candidate that
                // needs no default values. The helper has already waited for the response, so only
                // reading the body is awaited here.
                MLQuery = ClientPostRequest(_License, LicenseKey, CustomerNo, DistributorNumber);
                string results;
                results = await MLQuery.Content.ReadAsStringAsync();
                if (results != null)
                {
                    // The body must be a Commanresponse envelope. If its Date does not parse with
                    // DateTime.Parse, a FormatException is raised and handled by the catch below.
                    var response = JsonConvert.DeserializeObject<Commanresponse>(results);
                    results = AesCrypto.Decrypt(response.Data, DateTime.Parse(response.Date));


                    // Characters are stripped before the "message" test and before deserializing,
                    // so both see the cleaned text.
                    results = ReplaceBadWords(results);
                    // This is a plain substring test. A successful payload that contains the text
                    // "message" anywhere, even inside a field value, also takes the error path.
                    if (results.Contains("message"))
                    {
                        var objitemError = JsonConvert.DeserializeObject<MultiLicenseItemError>(results);
                        if (objitemError != null)
                        {
                            // The flag is set before the box is shown. While it stays true, later
                            // errors skip the box, fall out of this branch and reach the final
                            // return null.
                            if (!Global.IsMessageDisplay)
                            {
                                Global.IsMessageDisplay = true;
                                MessageBox.Show(objitemError.message.ToString(), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return null;
                            }
                        }
                    }
                    else
                    {
                        return JsonConvert.DeserializeObject<MultiLicenseModel>(results);
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return null;
            }
        }

        /// <summary>
        /// Request body with a single license_key field. Property names are sent as JSON keys
        /// exactly as spelled, so renaming a property changes what the server receives; the same
        /// holds for the classes below.
        /// </summary>
        public class License
        {
            public string license_key { get; set; }
        }

        /// <summary>
        /// Body for the OTP-validate requests. The customer, license and distributor values travel
        /// as headers, not in this object.
        /// </summary>
        public class LicenseByCustomerNO
        {
            public string otp { get; set; }
        }

        /// <summary>
        /// Posted to the change_store_detail_OTP_request endpoint by the HttpClient overload.
        /// ClientPostRequest1 reads only license_key from it.
        /// </summary>
        public class StoreChangeOTP
        {
            public int customer_number { get; set; }
            public string license_key { get; set; }
        }

        public class LoginMLMOTP
        {
            public int customer_number { get; set; }
        }

        public class LoginMLMOTPByLicenseKey
        {
            public string license_key { get; set; }
        }

        public class LoginMLMOTPByReseller
        {
            public string reseller_number { get; set; }
            public string customer_number { get; set; }
        }

        /// <summary>
        /// Used by GetLoginMLMOTPEmailsAsync. customer_number may be sent as an empty string when
        /// the partner is the current customer.
        /// </summary>
        public class LoginMLMOTPByPatner
        {
            public string partner_number { get; set; }
            public string license_key { get; set; }
            public string email { get; set; }
            public string customer_number { get; set; }
        }

        public class LoginMLMOTPByDistributor
        {
            public string partner_number { get; set; }
            public string license_key { get; set; }
            public string  distributor_number { get; set; }
        }

        public class VerifyOTP
        {
            public string otp { get; set; }
        }

        /// <summary>
        /// Store details plus a list of license keys, posted to update_store_details by the
        /// StoreLicense overload of ClientPostRequest.
        /// </summary>
        public class StoreLicense
        {
            public string name { get; set; }
            public string address { get; set; }
            public string city { get; set; }
            public string state { get; set; }
            public string country { get; set; }
            public string postal_code { get; set; }
            public string phone { get; set; }
            public string email { get; set; }
            public string mobile { get; set; }
            public string fax { get; set; }
            public string account_key { get; set; }
            public string store_key { get; set; }
            public List<string> license_key { get; set; }
        }

        /// <summary>
        /// Filled from the decoded payload of the login OTP requests. status and message carry the
        /// server's outcome, and customer fields may arrive flat or nested under CustomerDetails.
        /// </summary>
        public class LoginOTPCustDetails
        {
            public string emails { get; set; }
            public string name { get; set; }
            public string address { get; set; }
            public string city { get; set; }
            public string state { get; set; }
            public string postal_code { get; set; }
            public string country_name { get; set; }
            public string telephone_number { get; set; }
            public int customer_number { get; set; }
            public string status { get; set; }
            public string message { get; set; }
            public CustomerDetails CustomerDetails { get; set; }

        }

        public class CustomerDetails
        {
            public string name { get; set; }
            public string address { get; set; }
            public string city { get; set; }
            public string state { get; set; }
            public string postal_code { get; set; }
            public string country_name { get; set; }
            public string telephone_number { get; set; }
            public int customer_number { get; set; }

        }

        /// <summary>
        /// Each call creates its own HttpClient with a JSON Accept header. Because the post uses
        /// the full absolute URL, BaseAddress does not change the target. .Result blocks the
        /// calling thread until the response arrives, and the response is returned with its body
        /// still unread.
        /// </summary>
        public static HttpResponseMessage ClientPostRequest(License Lic)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(string.Format("{0}/api/v2/multi_license_managers/", meldadexLicenseURL));
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            var custm = Lic;
            HttpResponseMessage response = client.PostAsJsonAsync(string.Format("{0}/api/v2/multi_license_managers/", meldadexLicenseURL), custm).Result;
            var Result = response.Content.ReadAsStringAsync();
            return response;
        }

        /// <summary>
        /// Sends X-Customer-Number, X-Email and an X-License-Key header that is always empty.
        /// X-Number is added only when Number is non-empty. custno must not be null, because
        /// ToString is called on it.
        /// </summary>
        public static HttpResponseMessage ClientPostRequest(LicenseByCustomerNO Lic, string custno, string email, string Number, bool bln = true)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(string.Format("{0}/api/v2/multi_license_managers/multi_license_OTP_validate_version_4_2/", meldadexLicenseURL));
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Add("X-Customer-Number", custno.ToString());
            client.DefaultRequestHeaders.Add("X-License-Key", "");
            client.DefaultRequestHeaders.Add("X-Email", email);
            if (!string.IsNullOrEmpty(Number))
            {
                client.DefaultRequestHeaders.Add("X-Number", Number);
            }
       
            var custm = Lic;
            HttpResponseMessage response = client.PostAsJsonAsync(string.Format("{0}/api/v2/multi_license_managers/multi_license_OTP_validate_version_4_2/", meldadexLicenseURL), custm).Result;
            var Result = response.Content.ReadAsStringAsync();
            return response;
        }

        /// <summary>
        /// Adds all three headers unconditionally, then posts the OTP body to the same OTP-validate
        /// endpoint as the email overload.
        /// </summary>
        public static HttpResponseMessage ClientPostRequest(LicenseByCustomerNO Lic, string LicenseKey, string CustomerNo, string DistributorNumber)
        {
           
            var client = new HttpClient();
            client.BaseAddress = new Uri(string.Format("{0}/api/v2/multi_license_managers/multi_license_OTP_validate_version_4_2/", meldadexLicenseURL));
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Add("X-Customer-Number", CustomerNo);
            client.DefaultRequestHeaders.Add("X-License-Key", LicenseKey);
            client.DefaultRequestHeaders.Add("X-Distributor-Number", DistributorNumber);
       
            var custm = Lic;
            HttpResponseMessage response = client.PostAsJsonAsync(string.Format("{0}/api/v2/multi_license_managers/multi_license_OTP_validate_version_4_2/", meldadexLicenseURL), custm).Result;
            var Result = response.Content.ReadAsStringAsync();
            return response;
        }

        /// <summary>
        /// Posts the StoreChangeOTP body as JSON to change_store_detail_OTP_request and returns the
        /// raw response.
        /// </summary>
        public static HttpResponseMessage ClientPostRequest(StoreChangeOTP Lic)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(string.Format("{0}/api/v2/multi_license_managers/change_store_detail_OTP_request/", meldadexLicenseURL));
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            var custm = Lic;
            HttpResponseMessage response = client.PostAsJsonAsync(string.Format("{0}/api/v2/multi_license_managers/change_store_detail_OTP_request/", meldadexLicenseURL), custm).Result;
            var Result = response.Content.ReadAsStringAsync();
            return response;
        }

        /// <summary>
        /// Calls the same path as the HttpClient overload but as a GET with no body. Only
        /// license_key is sent, as a header, and the customer number comes from Global.CustomerNo.
        /// WebRequest raises non-success statuses and connection failures as WebException, which is
        /// caught here, so the method returns an empty string in those cases.
        /// </summary>
        public static string ClientPostRequest1(MultiLicenseQueries.StoreChangeOTP Lic)
        {
            var request = WebRequest.Create(string.Format("{0}/api/v2/multi_license_managers/change_store_detail_OTP_request/", meldadexLicenseURL));
            request.ContentType = "application/json";
            request.Headers.Set("X-License-Key", Lic.license_key);
            request.Headers.Set("X-Customer-Number", Global.CustomerNo);
            request.Method = "GET";
            var encoding = new ASCIIEncoding();
            string response = "";

            try
            {
                encoding = new ASCIIEncoding();
                var result = string.Empty;
                // The whole response stream is read and trimmed before it is returned.
                using (var s = request.GetResponse())
                {
                    response = new StreamReader(s.GetResponseStream()).ReadToEnd().Trim();
                }
            }
            catch (WebException)
            {
            }

            return response;

        }

        /// <summary>
        /// GET with only the customer number header. A WebException of any kind yields an empty
        /// string, while other exceptions go up to the caller.
        /// </summary>
        public static string ClientGetValidateSessionRequest(string CustomerNumber)
        {
            var request = WebRequest.Create(string.Format("{0}/api/v2/multi_license_managers/validate_mlm_session/", meldadexLicenseURL));
            request.ContentType = "application/json";
            request.Headers.Set("X-Customer-Number", CustomerNumber);
            request.Method = "GET";
            var encoding = new ASCIIEncoding();
            string response = "";

            try
            {
                encoding = new ASCIIEncoding();
                var result = string.Empty;
                using (var s = request.GetResponse())
                {
                    response = new StreamReader(s.GetResponseStream()).ReadToEnd().Trim();
                }
            }
            catch (WebException)
            {

            }

            return response;

        }

        /// <summary>
        /// This and the four following helpers differ only in body type. All post to the same base
        /// path, so the JSON keys present are the only difference in what they send.
        /// </summary>
        public static HttpResponseMessage ClientLoginMLMPostRequest1(LoginMLMOTP Lic)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(string.Format("{0}/api/v2/multi_license_managers/", meldadexLicenseURL));
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            var custm = Lic;
            HttpResponseMessage response = client.PostAsJsonAsync(string.Format("{0}/api/v2/multi_license_managers/", meldadexLicenseURL), custm).Result;
            var Result = response.Content.ReadAsStringAsync();
            return response;
        }

        public static HttpResponseMessage ClientLoginMLMPostRequest11(LoginMLMOTPByLicenseKey Lic)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(string.Format("{0}/api/v2/multi_license_managers/", meldadexLicenseURL));
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            var custm = Lic;
            HttpResponseMessage response = client.PostAsJsonAsync(string.Format("{0}/api/v2/multi_license_managers/", meldadexLicenseURL), custm).Result;
            var Result = response.Content.ReadAsStringAsync();
            return response;
        }

        /// <summary>
        /// Sends reseller_number and customer_number as strings.
        /// </summary>
        public static HttpResponseMessage ClientLoginMLMResellerPostRequest(LoginMLMOTPByReseller Lic)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(string.Format("{0}/api/v2/multi_license_managers/", meldadexLicenseURL));
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            var custm = Lic;
            HttpResponseMessage response = client.PostAsJsonAsync(string.Format("{0}/api/v2/multi_license_managers/", meldadexLicenseURL), custm).Result;
            var Result = response.Content.ReadAsStringAsync();
            return response;
        }

        /// <summary>
        /// Sends partner_number, license_key, email and customer_number.
        /// </summary>
        public static HttpResponseMessage ClientLoginMLMResellerPostRequest1(LoginMLMOTPByPatner Lic)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(string.Format("{0}/api/v2/multi_license_managers/", meldadexLicenseURL));
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            var custm = Lic;
            HttpResponseMessage response = client.PostAsJsonAsync(string.Format("{0}/api/v2/multi_license_managers/", meldadexLicenseURL), custm).Result;
            var Result = response.Content.ReadAsStringAsync();
            return response;
        }

        /// <summary>
        /// Sends partner_number, license_key and distributor_number; no email or customer number is
        /// included.
        /// </summary>
        public static HttpResponseMessage ClientLoginMLMDistributorPostRequest1(LoginMLMOTPByDistributor Lic)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(string.Format("{0}/api/v2/multi_license_managers/", meldadexLicenseURL));
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            var custm = Lic;
            HttpResponseMessage response = client.PostAsJsonAsync(string.Format("{0}/api/v2/multi_license_managers/", meldadexLicenseURL), custm).Result;
            var Result = response.Content.ReadAsStringAsync();
            return response;
        }

        /// <summary>
        /// Posts the OTP as JSON with the license key and Global.CustomerNo as headers. The body is
        /// written before GetResponse, because a WebRequest body must be complete before the
        /// response is requested. Opening the request stream sits outside the try, so a connection
        /// failure there goes up to the caller. On a WebException from the response, the method
        /// shows an error box and logs the message and any server body. It then returns e.Message
        /// in place of a body, so callers get a string either way.
        /// </summary>
        public static string ClientPostRequest11(VerifyOTP _VerifyOTP, string LKey)
        {
            var request = WebRequest.Create(string.Format("{0}/api/v2/multi_license_managers/change_store_detail_OTP_validate/", meldadexLicenseURL));
            request.ContentType = "application/json";
            request.Headers.Set("X-License-Key", LKey);
            request.Headers.Set("X-Customer-Number", Global.CustomerNo);
            request.Method = "POST";
            var encoding = new ASCIIEncoding();
            string response = "";

            var jsonfeeditems = JsonConvert.SerializeObject(_VerifyOTP);

            if (!string.IsNullOrEmpty(jsonfeeditems))
            {
                using (var stream = request.GetRequestStream())
                {
                    // GetByteCount gives the same length as the GetBytes array, so the whole UTF-8
                    // payload is written.
                    stream.Write(Encoding.UTF8.GetBytes(jsonfeeditems), 0, Encoding.UTF8.GetByteCount(jsonfeeditems));
                }
            }

            try
            {
                var result = string.Empty;
                encoding = new ASCIIEncoding();
                using (var s = request.GetResponse())
                {
                    response = new StreamReader(s.GetResponseStream()).ReadToEnd().Trim();
                }
            }
            catch (WebException e)
            {
                MessageBox.Show("Could not reach licensing server! Please contact your account partner!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                TraceLogger.Instance.Error(e.Message);
                string message = null;
                if (e.Response != null)
                {
                    message = new StreamReader(e.Response.GetResponseStream()).ReadToEnd().ToString();
                }

                if (message != null)
                {
                    TraceLogger.Instance.Error(message);
                }
                return e.Message;
            }

            return response;
        }

        /// <summary>
        /// Posts store details to update_store_details; the response body is read by
        /// GetAllLicenseAsync.
        /// </summary>
        public static HttpResponseMessage ClientPostRequest(StoreLicense StoreLic)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(string.Format("{0}/api/v2/multi_license_managers/update_store_details/", meldadexLicenseURL));
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            var custm = StoreLic;
            HttpResponseMessage response = client.PostAsJsonAsync(string.Format("{0}/api/v2/multi_license_managers/update_store_details/", meldadexLicenseURL), custm).Result;
            var Result = response.Content.ReadAsStringAsync();
            return response;
        }
        /// <summary>
        /// Runs the four key queries in order and returns the first result that has rows; each SQL
        /// text goes through Args with ProductNumber first. The last query's result is returned
        /// even when empty. Example: if RR_AppKey exists but has no ID&gt;0 rows, the combined
        /// query reads only that table and returns nothing. The MLM_AppKey query then returns that
        /// table's rows.
        /// </summary>
        public async Task<IEnumerable<MultiLicenseItemModel>> GetLicenseKeyAsync(int ProductNumber)
        {
            IEnumerable<MultiLicenseItemModel> list;
            using (var sql = new SqlConnection(this._csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                list = await sql.QueryAsync<MultiLicenseItemModel>(SqlSelectLicenseKey.Args(ProductNumber));
                if (list.Count() == 0)
                {
                    list = await sql.QueryAsync<MultiLicenseItemModel>(SqlSelectMLMLicenseKey.Args(ProductNumber));
                    if (list.Count() == 0)
                    {
                        list = await sql.QueryAsync<MultiLicenseItemModel>(SqlSelectMELDADEXSubLicenseKey.Args(ProductNumber));
                        if (list.Count() == 0)
                        {
                            list = await sql.QueryAsync<MultiLicenseItemModel>(SqlSelectMLMSubLicenseKey.Args(ProductNumber));
                            return list;
                        }
                        else
                        {
                            return list;
                        }
                    }
                    else
                    {
                        return list;
                    }
                }
                else
                {
                    return list;
                }
            }
        }

        /// <summary>
        /// Posts the store details, decodes and strips the reply, and expects a JSON array of
        /// licenses. There is no "message" check: an error object that is not an array makes
        /// deserialization throw, so the catch shows a box and returns null.
        /// </summary>
        public async Task<IEnumerable<AllStoreLicenseModel>> GetAllLicenseAsync(StoreLicense StoreLIC)
        {
            try
            {
                AllStoreLicenseModel MLI = new AllStoreLicenseModel();
                var MLQuery = new HttpResponseMessage();
                string results;
                MLQuery = ClientPostRequest(StoreLIC);
                results = await MLQuery.Content.ReadAsStringAsync();
                var response = JsonConvert.DeserializeObject<Commanresponse>(results);
                results = ReplaceBadWords(AesCrypto.Decrypt(response.Data, DateTime.Parse(response.Date)));
                var Licenselist = JsonConvert.DeserializeObject<List<AllStoreLicenseModel>>(results);
                return Licenselist;
            }
            catch (Exception)
            {
                MessageBox.Show("");
                return null;
            }
        }

        /// <summary>
        /// Runs synchronously. It reads the product key from the database through
        /// Global.GetProductKey. If the key is null, no request is sent and an empty string is
        /// returned; otherwise it returns the text of the GET reply, or an empty string on a web
        /// error.
        /// </summary>
        public string GetOTPEmailsAsync(int CustomerNumber, string Licenskey)
        {
            string key = "";
            try
            {
                OTPSendMailsModel MLI = new OTPSendMailsModel();
                MultiLicenseQueries.StoreChangeOTP _License = new MultiLicenseQueries.StoreChangeOTP();
                string results;

                using (SqlConnection myConnection = new SqlConnection(Global.ApplicationSession.Database.ConnectionString))
                {
                    myConnection.Open();
                    key = Global.GetProductKey(myConnection);
                }
                _License.customer_number = CustomerNumber;
                results = "";
                // customer_number is set above, but ClientPostRequest1 sends Global.CustomerNo as
                // the header, so the request carries that value instead.
                if (key != null)
                {
                    _License.license_key = key;
                    results = ClientPostRequest1(_License);
                }
                return results;
            }
            catch (Exception)
            {
                MessageBox.Show("");
                return null;
            }
        }

        /// <summary>
        /// Gets the product key through the injected factory and, if it is not null, posts the OTP
        /// with it. The result is the server body, the exception message from ClientPostRequest11,
        /// or an empty string when the key is null. A null OTP throws on ToString and ends in the
        /// catch, which returns null.
        /// </summary>
        public string VerifyOTPAsync(string OTP)
        {
            string key = "";
            try
            {
                OTPSendMailsModel MLI = new OTPSendMailsModel();
                MultiLicenseQueries.VerifyOTP _VerifyOTP = new MultiLicenseQueries.VerifyOTP();
                string results;
                
                using (SqlConnection myConnection = new SqlConnection(_csf.GetConnectionString()))
                {
                    myConnection.Open();
                    key = Global.GetProductKey(myConnection);
                }

                _VerifyOTP.otp = OTP.ToString();
                results = "";
                if (key != null)
                {
                    results = ClientPostRequest11(_VerifyOTP, key);
                }

                return results;
            }
            catch (Exception)
            {
                MessageBox.Show("");
                return null;
            }
        }

        /// <summary>
        /// Sends the caller's number as partner_number, with the license key and email, and decodes
        /// the reply into LoginOTPCustDetails. No characters are stripped before deserializing,
        /// unlike the distributor variant.
        /// </summary>
        public async Task<LoginOTPCustDetails> GetLoginMLMOTPEmailsAsync(string CustomerNumber, string LicenseKey, string email)
        {
            try
            {
                OTPSendMailsModel MLI = new OTPSendMailsModel();
                LoginMLMOTPByPatner _LoginMLMOTPByPatner = new LoginMLMOTPByPatner();
                var Query = new HttpResponseMessage();
                string results;

                _LoginMLMOTPByPatner.license_key = LicenseKey;
                _LoginMLMOTPByPatner.partner_number = CustomerNumber.ToString();
                _LoginMLMOTPByPatner.email = email;

                // Ordinal string comparison. Example: with Global.CustomerNo "1001", an argument
                // of "1001" sends customer_number as empty. An argument of "2002" sends
                // partner_number "2002" and customer_number "1001".
                if (CustomerNumber == Global.CustomerNo)
                {
                    _LoginMLMOTPByPatner.customer_number = string.Empty;
                }
                else
                {
                    _LoginMLMOTPByPatner.customer_number = Global.CustomerNo;
                }

                Query = ClientLoginMLMResellerPostRequest1(_LoginMLMOTPByPatner);
                results = await Query.Content.ReadAsStringAsync();
                var response = JsonConvert.DeserializeObject<Commanresponse>(results);
                var message = JsonConvert.DeserializeObject<LoginOTPCustDetails>(AesCrypto.Decrypt(response.Data, DateTime.Parse(response.Date)));

                return message;
            }
            catch (Exception)
            {
                MessageBox.Show("");
                return null;
            }
        }


        /// <summary>
        /// Sends partner, license key and distributor number with no email or customer number. The
        /// decoded reply is stripped and then deserialized into LoginOTPCustDetails.
        /// </summary>
        public async Task<LoginOTPCustDetails> GetLoginMLMOTPEmailsAsyncByDistributor(string CustomerNumber, string LicenseKey , string distributorNo)
        {
            try
            {
                OTPSendMailsModel MLI = new OTPSendMailsModel();
                LoginMLMOTPByDistributor _LoginMLMOTPByDistributor = new LoginMLMOTPByDistributor();
                var Query = new HttpResponseMessage();
                string results;

                _LoginMLMOTPByDistributor.license_key = LicenseKey;
                _LoginMLMOTPByDistributor.partner_number = CustomerNumber.ToString();
                _LoginMLMOTPByDistributor.distributor_number = distributorNo;

                Query = ClientLoginMLMDistributorPostRequest1(_LoginMLMOTPByDistributor);
                results = await Query.Content.ReadAsStringAsync();
                var response = JsonConvert.DeserializeObject<Commanresponse>(results);
                results = ReplaceBadWords(AesCrypto.Decrypt(response.Data, DateTime.Parse(response.Date)));
                var message = JsonConvert.DeserializeObject<LoginOTPCustDetails>(results);

                return message;
            }
            catch (Exception)
            {
                MessageBox.Show("");
                return null;
            }
        }

        /// <summary>
        /// Posts the caller's OTP and returns the license model decoded from the reply. Unlike
        /// GetMultiicenseLicenseAsync, the error box is shown every time. When Global.IsLoginVerify
        /// is false it also calls Application.Exit, which asks the message loops to close and does
        /// not stop this method, so null is still returned.
        /// </summary>
        public async Task<MultiLicenseModel> GetMultiicenseLicenseBycustomerNoAsync(string CustomerNo,string otp,string email)
        {
            try
            {
                MultiLicenseModel MLI = new MultiLicenseModel();

                var MLQuery = new HttpResponseMessage();
                var _License = new LicenseByCustomerNO()
                {
                    otp =otp.ToString()
                };

                MLQuery = ClientPostRequest(_License, CustomerNo, email, Global.CustNumber);
                string results;
                results = await MLQuery.Content.ReadAsStringAsync();
                if (results != null)
                {
                    var response = JsonConvert.DeserializeObject<Commanresponse>(results);
                    results = AesCrypto.Decrypt(response.Data, DateTime.Parse(response.Date));


                    results = ReplaceBadWords( results);
                    if (results.Contains("message"))
                    {
                        var objitemError = JsonConvert.DeserializeObject<MultiLicenseItemError>(results);
                        if (objitemError != null)
                        {
                            MessageBox.Show(objitemError.message.ToString(), Application.ProductName, MessageBoxButtons.OK,MessageBoxIcon.Information);
                            if(!Global.IsLoginVerify)
                            {
                                Application.Exit();
                            }
                            return null;
                        }
                    }
                    else
                    {
                        return JsonConvert.DeserializeObject<MultiLicenseModel>(results);
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                // Exceptions get a fixed first line ahead of the exception text, which separates
                // this failure from other boxes.
                MessageBox.Show("Requested for all license token."+Environment.NewLine+ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return null;
            }
        }

        private static string ReplaceBadWords(string input)
        {
            var badWords = new[] {
            "\u0007",
            "\u0010",
            "\u0003",
            "\u0006"};
            StringBuilder sb = new StringBuilder(input);
            badWords.ToList().ForEach(b =>
            {
                if (b != "")
                    sb = sb.Replace(b, string.Empty);
            });
            return sb.ToString();
        }

        /// <summary>
        /// Returns the validate-session reply text. An empty string means the web request failed,
        /// and null means some other exception, which also shows an empty box.
        /// </summary>
        public string SessionValidate(string CustomerNumber)
        {
            try
            {
                MultiLicenseQueries.VerifyOTP _VerifyOTP = new MultiLicenseQueries.VerifyOTP();
                string results;

                results = ClientGetValidateSessionRequest(CustomerNumber);

                return results;
            
            }
            catch (Exception)
            {
                MessageBox.Show("");
                return null;
            }
        }

        #endregion



      
    }
}
