/*
 * Serves AR operations as the exported Flash API extension named "AR". GET actions return account,
 * ledger and app-data JSON, and one POST action saves an AR account from a customer record. Each
 * dispatcher first stores a new ARInternalService, built from the base ConnectionString, in
 * arInternalService, and the handlers read their services from that field. GET handlers take an
 * "id" query value and return "{}" when the id or the record is missing. SyncGuid lookups and the
 * app-data read use ADO.NET on the same connection.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Newtonsoft.Json.Linq;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Flash.Components.BaseClasses;
using MELDADEX.Communication.Flash.Components.Services.Extensions;
using MELDADEX.Communication.Flash.Models.Utilities;
using MELDADEX.Store.Core.EntityFramework.Extensions;
using MELDADEX.Store.Core.EntityFramework.Models;
using SelneRia.POS.Core.Shared.Helpers;
using System;
using System.Collections.Generic;
using System.Composition;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Extensions.Primitives;
using Newtonsoft.Json;
using MELDADEX.Store.Core.EntityFramework.Enums;
using MELDADEX.Store.Core.EntityFramework.Services;

namespace MELDADEX.Central.Communication.Central.ApiExtension.GV
{
    [Export(typeof(IRMHFlashApiExtension))]
    public partial class ARExtensionController : MELDADEXFlashApiExtensionBase
    {
        /// <summary>
        /// Replaced at the start of every GET and POST dispatch, so the handlers need a dispatcher
        /// to have set it first.
        /// </summary>
        ARExtension.ARInternalService arInternalService;
        #region SQL Queries

        /// <summary>
        /// Reads one TEXT value from a fixed RR_APPDATA row; SaveARAccount splits it on ':' into
        /// commands.
        /// </summary>
        const string SQL_GET_RR_APPDATA = @"SELECT [TEXT] FROM RR_APPDATA WHERE ID = 101100001";
        #endregion
        public override string Name
        {
            get
            {
                return "AR";
            }
        }

        public override Guid ExtensionGuid
        {
            get { return new Guid("{3F5AB63A-ABEF-45CB-8B23-B3499C61CFFA}"); }
        }

       
        /// <summary>
        /// Returns an empty string when no row exists, when the value is NULL (DBNull prints as
        /// empty) or when the query throws inside the try. Failures to open the connection reach
        /// the caller. It never reads the request, so SaveARAccount can pass null.
        /// </summary>
        string GetRRAppData(Microsoft.AspNetCore.Http.HttpRequest request)
        {
            string appData = string.Empty;
            using (SqlConnection connection = RHSqlConnectionHelper.CreateSqlConnection(base.ConnectionString))
            {
                using (SqlCommand command = RHSqlConnectionHelper.CreateCommand(connection))
                {
                    command.CommandText = SQL_GET_RR_APPDATA;
                    connection.Open();
                    try
                    {
                        object value = command.ExecuteScalar();
                        if (value != null)
                        {
                            appData = value.ToString();
                        }
                    }
                    catch (Exception)
                    {
                    }
                    connection.Close();
                }
            }
            return appData;
        }

        /// <summary>
        /// Returns the account's open ledger entries as JSON. If several query keys match "id" in
        /// any letter case, the last one wins. A non-numeric id makes int.Parse throw, and the GET
        /// dispatcher turns that into a 500.
        /// </summary>
        string GetLedgerEntryList(Microsoft.AspNetCore.Http.HttpRequest request)
        {
            string content = "{}";
            string s = string.Empty;
            var queryNameValue = base.GetQueryNameValuePairs(request);
            foreach (KeyValuePair<string, StringValues> pair in queryNameValue)
            {
                if (pair.Key.ToLower() == "id")
                {
                    // Converting StringValues to string joins repeated values with commas, so
                    // ?id=1&id=2 gives "1,2", which then fails to parse.
                    s = (string)pair.Value;
                }
            }

            if (string.IsNullOrWhiteSpace(s))
            {
                content = "{}";
            }
            else
            {
                int id = int.Parse(s);
                var entries = arInternalService.ARService.QueryBy<ARLedgerEntryModel>(GetAccountBySpecificConditionQuery, new { f1 = id });

                var json = JsonConvert.SerializeObject(entries);
                content = json;
            }

            return content;
        }
        


        /// <summary>
        /// Here id is an AR_Account SyncGuid, resolved to the local ID first. A malformed GUID
        /// makes Guid.Parse throw. An unknown GUID resolves to 0, and that 0 is still passed to
        /// GetPaymentTermExtend.
        /// </summary>
        string GetPaymentTermExtend(Microsoft.AspNetCore.Http.HttpRequest request)
        {
            string content = "{}";
            string s = string.Empty;
            var queryNameValue = base.GetQueryNameValuePairs(request);
            foreach (KeyValuePair<string, StringValues> pair in queryNameValue)
            {
                if (pair.Key.ToLower() == "id")
                {
                    s = (string)pair.Value;
                }
            }

            if (string.IsNullOrWhiteSpace(s))
            {
                content = "{}";
            }
            else
            {
                var syncGuid = Guid.Parse(s);
                var id = GetLocalIdBySyncGuid("AR_Account", syncGuid);

                var model = arInternalService.ARService.GetPaymentTermExtend(id);
                

                var json = JsonConvert.SerializeObject(model);
                content = json;
            }

            return content;
        }

        /// <summary>
        /// Checks the id with TryParse, so a non-numeric id and an account that Get returns as null
        /// both yield "{}" rather than an error.
        /// </summary>
        string GetAccount(Microsoft.AspNetCore.Http.HttpRequest request)
        {
            string content = "{}";
            string s = string.Empty;
            int accountId = 0;
            var queryNameValue = base.GetQueryNameValuePairs(request);
            foreach (KeyValuePair<string, StringValues> pair in queryNameValue)
            {
                if (pair.Key.ToLower() == "id")
                {
                    s = (string)pair.Value;
                }
            }

            if (string.IsNullOrWhiteSpace(s) || int.TryParse(s, out accountId) == false)
            {
                return content;
            }

            var account = arInternalService.ARAccountService.Get(accountId);
            if (account == null)
            {
                return content;
            }

            var json = JsonConvert.SerializeObject(account);
            content = json;

            return content;
        }

        /// <summary>
        /// Computes BalanceDue as GetARAccountFullById does and maps the model back to
        /// ARAccountModel. It stamps LastActivity with the local time and saves, so this GET writes
        /// to the account. It returns the saved model.
        /// </summary>
        string RetrieveARAccountAndUpdateById(Microsoft.AspNetCore.Http.HttpRequest request)
        {
            string content = "{}";
            string s = string.Empty;
            var queryNameValue = base.GetQueryNameValuePairs(request);
            foreach (KeyValuePair<string, StringValues> pair in queryNameValue)
            {
                if (pair.Key.ToLower() == "id")
                {
                    s = (string)pair.Value;
                }
            }

            if (string.IsNullOrWhiteSpace(s))
            {
                content = "{}";
            }
            else
            {
                int id = int.Parse(s);
                var arAccount = arInternalService.ARService.GetAccount(id);
                var accountModel = arAccount.MapTo<ARExtension.Models.AccountModel>();
                accountModel.BalanceDue = arInternalService.ARService.GetAccountBalanceTotalAmountByDate(accountModel.ID, SqlDateTime.MinValue.Value, System.DateTime.Today);

                var saveModel = accountModel.MapTo<ARAccountModel>();
                saveModel.LastActivity = DateTime.Now;
                arInternalService.ARService.AccountSave(saveModel);

                var json = JsonConvert.SerializeObject(saveModel);
                return json;
            }


            return content;
        }

        /// <summary>
        /// DataStringHelper detects and decompresses a compressed body. Empty app data leaves
        /// commands null, while "a:b" gives ["a", "b"]. For a new account number the response is
        /// 200 with the JSON of the account from ARAccount_Get. An existing number gives 200 with
        /// "false", and any exception is logged and returns a generic 500.
        /// </summary>
        MELDADEXHttpResponse SaveARAccount(Microsoft.AspNetCore.Http.HttpRequest request, string jsonJob)
        {
            string content = string.Empty;
            try
            {
                string jobString = jsonJob;
                if (DataStringHelper.IsCompressed(jsonJob))
                {
                    jobString = DataStringHelper.Decompress(jsonJob);
                }

                var customerModel = JsonConvert.DeserializeObject<ARExtension.Models.CustomerDTO>(jobString);
                var appdata = GetRRAppData(null);
                string[] commands = null;
                if (!string.IsNullOrWhiteSpace(appdata))
                {
                     commands = appdata.Split(":");
                }
                var customer = customerModel.MapTo<CustomerModel>();
                var isExist = arInternalService.ARService.IsCreatedARAccount(customer.AccountNumber);
                if (isExist == false) 
                {
                    var account = arInternalService.ARService.ARAccount_Get(customer, commands);
                    var json = JsonConvert.SerializeObject(account);
                    return base.CreateResponse(System.Net.HttpStatusCode.OK, json);
                }
                else
                {
                    return base.CreateResponse(System.Net.HttpStatusCode.OK, "false");
                }

            }
            catch(Exception ex)
            {
                Logger.Error(ex);
                return base.CreateResponse(System.Net.HttpStatusCode.InternalServerError, "An internal error occurred.");
            }
        }

        /// <summary>
        /// Returns 0 for an empty GUID, a blank table name, no matching row or a scalar that is not
        /// an int, because TryParse leaves result at 0 when it fails.
        /// </summary>
        int GetAutoIDBySyncGuid(Guid syncGuid,string tableName)
        {
            if (syncGuid == Guid.Empty || string.IsNullOrWhiteSpace(tableName))
            {
                return 0;
            }
            var commandText = $"SELECT AutoID FROM {tableName} WHERE SyncGuid = '{syncGuid.ToString()}'";
            int result = 0;
            var t = DbHelper.ExecuteScalar(ConnectionString, commandText);

            if (t != null)
            {
                int.TryParse(t, out result);
                return result;
            }
            return result;
        }

        const string GetAccountBySpecificConditionQuery = @"
            SELECT A.SyncGuid, A.ID AS ID, A.LastUpdated, A.AccountID, A.CustomerID, A.StoreID, A.DocumentType, A.DocumentID, A.PostingDate, A.DueDate, A.LedgerType, A.Reference, 
            A.Description, A.CurrencyID, A.CurrencyFactor, A.Positive, A.ClosingDate, A.ReasonID, A.HoldReasonID, A.UndoReasonID, A.AuditEntryID, A.PayMethodID, 
            A.TransactionID, A.ExtReference, B.Amount AS Amount, B.AmountLCY AS AmountLCY, B.AmountACY AS AmountACY, C.Amount AS Balance, C.AmountLCY AS BalanceLCY, 
            C.AmountACY AS BalanceACY, AR_Account.Number AS CustomerCode, AR_Account.Name AS CustomerName , A.LinkType, A.LinkID
            FROM AR_LedgerEntry AS A 
            LEFT OUTER JOIN AR_Account ON A.CustomerID = AR_Account.ID 
            CROSS APPLY fnAR_LedgerAmount(A.ID, NULL) AS B 
            CROSS APPLY fnAR_LedgerBalance(A.ID, NULL) AS C 
            WHERE ((A.[AccountID] = @f1) 
AND (A.[ClosingDate] IS NULL)) ORDER BY A.[DueDate], A.[ID]";

        /// <summary>
        /// The GUID goes in as a parameter and the table name goes into the SQL text. It returns 0
        /// when no row matches, because localId starts at 0 and a null scalar skips the parse.
        /// </summary>
        int GetLocalIdBySyncGuid(string tableName, Guid syncGuid)
        {
            int localId = 0;
            var commandText = $"SELECT ID FROM [dbo].[{tableName}] WHERE [SyncGuid]=@syncGuid";

            using (SqlConnection sqlConnection = new SqlConnection(ConnectionString))
            {
                using (SqlCommand command = sqlConnection.CreateCommand())
                {
                    command.CommandText = commandText;
                    command.Parameters.AddWithValue("@syncGuid", syncGuid);
                    sqlConnection.Open();
                    object executionResult = command.ExecuteScalar();
                    if ((executionResult != null) && int.TryParse(executionResult.ToString(), out localId) == false)
                    {
                        localId = 0;
                    }
                    sqlConnection.Close();
                }
            }

            return localId;
        }

        /// <summary>
        /// Dispatches on an exact lowercase action name and uses the handler's string as the body.
        /// The service is built before the switch, so "ping" builds it too. Exceptions are logged
        /// and returned as a generic 500, and an unmatched action gets 404.
        /// </summary>
        protected async override Task<MELDADEXHttpResponse> OnExecuteGetAction(string action, Microsoft.AspNetCore.Http.HttpContext context)
        {
            Microsoft.AspNetCore.Http.HttpRequest request = context.Request;
            try
            {
                arInternalService = new ARExtension.ARInternalService(ConnectionString);
                switch (action)
                {
                    case "getrrappdata":
                        return base.CreateResponse(this.GetRRAppData(request));
                    case "getaraccount":
                        return base.CreateResponse(this.GetARAccount(request));
                    case "getaccount":
                        return base.CreateResponse(this.GetAccount(request));
                    case "retrieveandupdate":
                        return base.CreateResponse(this.RetrieveARAccountAndUpdateById(request));
                    case "getledgerentrylist":
                        return base.CreateResponse(this.GetLedgerEntryList(request));
                    case "ping":
                        return base.CreateResponse("pong1");
                    case "getpaymenttermextend":
                        return base.CreateResponse(this.GetPaymentTermExtend(request));
                         
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return base.CreateResponse(System.Net.HttpStatusCode.InternalServerError, "An internal error occurred.");
            }
            return base.CreateResponse(System.Net.HttpStatusCode.NotFound);
        }

        /// <summary>
        /// Reads the whole body before dispatching. Only "savearaccount" is handled, and
        /// SaveARAccount catches and logs its own errors.
        /// </summary>
        protected async override Task<MELDADEXHttpResponse> OnExecutePostAction(string action, Microsoft.AspNetCore.Http.HttpContext context)
        {
            Microsoft.AspNetCore.Http.HttpRequest request = context.Request;

            var contents = await GetBodyContent(context);

            string jobString = contents;
            arInternalService = new ARExtension.ARInternalService(ConnectionString);
            switch (action)
            {
                case "savearaccount":
                    return this.SaveARAccount(request, jobString);
                default:
                    return base.CreateResponse(System.Net.HttpStatusCode.NotFound);
            }
        }

       
    }
}
