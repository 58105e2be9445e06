/*
 * Downloads a job payload from the central server over HTTP and applies it to the local SQL
 * database in a single transaction. A lazily created shared instance fetches the central model
 * once, from the local connection string, and derives the server base URL from it.
 * GetJobFromServer builds the request URL, reads the body and decompresses it if needed, then
 * deserializes it into a BusinessObject. It turns that object into SQL commands with the generator
 * and runs them in order. A non-success response does not throw; it is shown to the user in a
 * message box.
 */
using Newtonsoft.Json;
using SelneRia.CustomExtension.Framework.Data;
using MELDADEX.Central.Communication.Generators;
using MELDADEX.Central.Data.Models;
using MELDADEX.Central.FlashBridge.Components;
using MELDADEX.Communication.Core.Base;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using System.Windows;

namespace SelneRia.Loyalty.Common.Helpers.Central
{
    public class CentralExtensionHelper
    {
        private static CentralExtensionHelper instance;

        /// <summary>
        /// Created on first access and reused for every later access.
        /// </summary>
        public static CentralExtensionHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CentralExtensionHelper();
                }
                return instance;
            }
        }

        private string centralServerUrl;

        public string CentralServerUrl
        {
            get
            {
                // An empty result is not kept as a real value: the whitespace check stays true, so
                // the lookup runs again on each access until a server URL is available.
                if (string.IsNullOrWhiteSpace(centralServerUrl))
                {
                    if (this.MeldadexCentralModel != null && !string.IsNullOrWhiteSpace(this.MeldadexCentralModel.ServerURL))
                    {
                        centralServerUrl = this.MeldadexCentralModel.ServerURL.Trim(new char[] { '/' });
                    }
                    else
                    {
                        centralServerUrl = string.Empty;
                    }
                }
                return centralServerUrl;
            }
        }

        private MELDADEXCentralModel meldadexCentralModel;

        public MELDADEXCentralModel MeldadexCentralModel
        {
            get
            {
                if (meldadexCentralModel == null)
                {
                    // The asynchronous fetch runs on a thread-pool thread and the getter blocks
                    // until it finishes. A null result leaves the field null, so the next access
                    // fetches again.
                    meldadexCentralModel = Task.Run(async () =>
                    {
                        return await MELDADEXFlashBridge.GetMELDADEXCentralModel(ModelHelper.ConnectionString);
                    }).GetAwaiter().GetResult();
                }
                return meldadexCentralModel;
            }
        }

        public async Task GetJobFromServer(string api)
        {
            string apiUrl = $"{CentralServerUrl}/api/{api}";
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    HttpResponseMessage response = await client.GetAsync(apiUrl);
                    if (response.IsSuccessStatusCode)
                    {
                        string json = await response.Content.ReadAsStringAsync();
                        // An empty body ends the call without touching the database.
                        if (string.IsNullOrWhiteSpace(json))
                        {
                            return;
                        }
                        bool isCompressed = false;
                        if (DataStringHelper.IsCompressed(json))
                        {
                            isCompressed = true;
                            json = DataStringHelper.Decompress(json);
                        }

                        var responseObject = new BusinessObject();
                        // A compressed payload is first read as a DataRootObject whose Data string
                        // holds the BusinessObject JSON.
                        if (isCompressed)
                        {
                            DataRootObject dataRootObject = JsonConvert.DeserializeObject<DataRootObject>(json);
                            if (dataRootObject.Data != null)
                            {
                                responseObject = JsonConvert.DeserializeObject<BusinessObject>(dataRootObject.Data);
                            }

                            // This check also runs when Data was null, testing the freshly
                            // constructed object. If no jobs came through, the decompressed text
                            // itself is parsed as a BusinessObject.
                            if (responseObject.Jobs == null || !responseObject.Jobs.Any())
                            {
                                responseObject = JsonConvert.DeserializeObject<BusinessObject>(json);
                            }
                        }
                        else
                        {
                            responseObject = JsonConvert.DeserializeObject<BusinessObject>(json);
                        }

                        using (MELDEZOServerSqlGenerator generator = new MELDEZOServerSqlGenerator())
                        {
                            var commands = generator.GenerateCommand(responseObject);
                            try
                            {
                                using (SqlConnection connection = new SqlConnection(ModelHelper.ConnectionString))
                                {
                                    connection.Open();
                                    // Every command shares this connection and transaction and
                                    // runs in generator order. If any command throws, Commit is
                                    // skipped and disposing the transaction rolls it back, so no
                                    // command's changes are kept.
                                    using (SqlTransaction transaction = connection.BeginTransaction())
                                    {
                                        foreach (var cmd in commands)
                                        {
                                            cmd.Connection = connection;
                                            cmd.Transaction = transaction;
                                            await cmd.ExecuteNonQueryAsync();
                                        }
                                        transaction.Commit();
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                // Rethrows unchanged, so callers see the original exception and
                                // stack.
                                throw;
                            }
                        }
                    }
                    else
                    {
                        // The method then completes normally, so the caller cannot tell from the
                        // returned task that the request failed.
                        this.HandleResponseError(response);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

        }

        private void HandleResponseError(HttpResponseMessage response)
        {
            try
            {
                // The body is first read as a Web API HttpError, with its exception message as
                // text and Message as caption. If that read or display fails, the raw body text is
                // shown instead. Both reads block synchronously.
                HttpError error = response.Content.ReadAsAsync<HttpError>().GetAwaiter().GetResult();
                MessageBox.Show(error.ExceptionMessage, error.Message);
            }
            catch (Exception)
            {
                MessageBox.Show(response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            }
        }
    }
}
