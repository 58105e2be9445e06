/*
 * Serves as a plugin for the Flash API that receives consistency-check requests as JSON and
 * answers them from the central SQL Server database. OnExecutePostAction reads the body once and
 * routes on the action name to one of four handlers. Three handlers look up stored rows for a
 * store or table, serialize the model back to JSON and return it compressed. PostJob instead turns
 * a posted business object into SQL commands and runs them in one transaction. The only shared
 * state is the static lock that serializes those transactions.
 */
using System.Collections.Generic;
using System.Composition;
using System.Net;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using MELDADEX.Central.Communication.Generators;
using MELDADEX.Central.Tool.ConsistencyChecker.Common.Helpers;
using MELDADEX.Central.Tool.ConsistencyChecker.Common.Models;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Flash.Components.BaseClasses;
using MELDADEX.Communication.Flash.Components.Services.Extensions;
using MELDADEX.Communication.Flash.Models.Utilities;
using MELDADEX.Framework.Helpers;
using System;
using System.Data;
using System.Data.SqlClient;

namespace MELDADEX.Central.Tool.ConsistencyChecker.CentralExtension
{
    /// <summary>
    /// The MEF export under IRMHFlashApiExtension lets the host discover this class as an extension
    /// without a direct reference.
    /// </summary>
    [Export(typeof(IRMHFlashApiExtension))]
    public class ConsistencyCheckerExtension : MELDADEXFlashApiExtensionBase
    {
        #region Sql
        /// <summary>
        /// Gaps-and-islands query: within a consecutive run, the column minus its row number is
        /// constant, so grouping on that difference yields one row per run. For numbers 1,2,3,7,8
        /// the differences are 0,0,0,2,2, giving runs (1,3) and (7,8). The CROSS APPLY then returns
        /// each run's min and max as separate rows: 1,3,7,8. A single-value run returns its value
        /// twice. {0} is the table, {1} the numbered column and {2} the date column.
        /// </summary>
        private const string GetMissingByNumber = @"
            SELECT X.[Number] FROM
                (SELECT MIN([{1}]) AS [MinNumber], MAX([{1}]) AS [MaxNumber]	FROM
	                (SELECT [{1}], ([{1}] - ROW_NUMBER() OVER (ORDER BY [{1}])) AS [Different]
		                FROM [{0}]
		                WHERE [StoreID] = @storeId AND [{2}] >= @fromDate AND [{2}] <= @toDate) AS diffTable
            GROUP BY [Different]) AS T
            CROSS APPLY (SELECT * FROM (VALUES ([MinNumber]), ([MaxNumber])) AS T([Number])) X";

        /// <summary>
        /// Same run-boundary query as GetMissingByNumber, but filtered on a TransactionNumber range
        /// instead of dates. Placeholder {2} does not appear here, so the time column passed by the
        /// caller has no effect.
        /// </summary>
        private const string GetMissingTransEntityByNumber = @"
            SELECT X.[Number] FROM
                (SELECT MIN([{1}]) AS [MinNumber], MAX([{1}]) AS [MaxNumber]	FROM
	                (SELECT [{1}], ([{1}] - ROW_NUMBER() OVER (ORDER BY [{1}])) AS [Different]
		                FROM [{0}]
		                WHERE [StoreID] = @storeId AND [TransactionNumber] >= @fromTrans AND [TransactionNumber] <= @toTrans) AS diffTable
            GROUP BY [Different]) AS T
            CROSS APPLY (SELECT * FROM (VALUES ([MinNumber]), ([MaxNumber])) AS T([Number])) X";
        #endregion

        /// <summary>
        /// Static, so one lock is shared by every instance and all PostJob transactions in the
        /// process run one at a time.
        /// </summary>
        private static readonly object TransLocker = new();

        public override string Name => "ConsistencyChecker";
        /// <summary>
        /// A new Guid is built on each access, but it always has the same value.
        /// </summary>
        public override Guid ExtensionGuid => new ("{9BDE0156-5B66-4A3B-9966-B4044C33CA11}");

        protected override async Task<MELDADEXHttpResponse> OnExecutePostAction(string action, HttpContext context)
        {
            var request = context.Request;
            // The body is read once before dispatch, so each handler receives it as a string
            // rather than reading the request stream again.
            var bodyContent = await GetBodyContent(context);

            switch (action)
            {
                case "CompareMissingNumber":
                    return await CompareMissingNumber(request, bodyContent);
                case "CompareMissingTransEntity":
                    return await CompareMissingTransEntity(request, bodyContent);
                case "CompareMissingGuid":
                    return await CompareMissingGuid(request, bodyContent);
                case "PostJob":
                    return await PostJob(request, bodyContent);
                default:
                    // Any action name not matched above gets 404.
                    return CreateResponse(HttpStatusCode.NotFound);
            }
        }


        /// <summary>
        /// Compare Sync Guid
        /// </summary>
        private async Task<MELDADEXHttpResponse> CompareMissingGuid(HttpRequest request, string bodyContent)
        {
            var checkerModel = JsonConvert.DeserializeObject<SyncGuidCheckerModel>(bodyContent);

            // A body that deserializes to null is answered with 500, not 400.
            if (checkerModel == null)
                return CreateResponse(HttpStatusCode.InternalServerError);

            var result = new SyncGuidCheckerModel
            {
                IdCollection = new List<Guid>()
            };
            
            // With an empty IdCollection no query is run, and the response carries an empty list.
            if (checkerModel.IdCollection.Count > 0)
            {
                // Tạo câu truy vấn kiểm tra
                var sqlString = @"
                        DECLARE @MissingGuids TABLE(MissingGuid UNIQUEIDENTIFIER)";

                foreach (var guid in checkerModel.IdCollection)
                {
                    // Guid.ToString() yields only hex digits and hyphens, so formatting each id
                    // straight into the batch keeps the literal well formed. The batch grows by
                    // one INSERT per id.
                    sqlString += string.Format(@"
                        INSERT INTO @MissingGuids (MissingGuid) VALUES ('{0}')", guid);
                };

                // Doubling "]" keeps the table name inside one bracketed identifier. The DELETE
                // removes every guid already present in that table's SyncGuid column, so the final
                // SELECT returns only the ids the table lacks.
                sqlString +=
                    @"
                        DELETE FROM @MissingGuids WHERE EXISTS(SELECT 1 FROM [" + checkerModel.TableName?.Replace("]", "]]") + @"] WHERE [SyncGuid] = [MissingGuid]);
                        SELECT * FROM @MissingGuids;";

                // Lấy danh sách bị thiếu
                result.IdCollection =
                    await DataHelpers.QueryAsync<Guid>(ConnectionString, sqlString);
            }
           

            var responseContent = DataStringHelper.Compress(JsonConvert.SerializeObject(result));
            return CreateResponse(responseContent);
        }

        /// <summary>
        /// Compare missing number
        /// </summary>
        private async Task<MELDADEXHttpResponse> CompareMissingNumber(HttpRequest request, string bodyContent)
        {
            var checkerModel = JsonConvert.DeserializeObject<NumberCheckerModel>(bodyContent);

            // A store id of zero or less, or a FromDate not strictly before ToDate, is answered
            // with 500 and no query is run.
            if (checkerModel == null || checkerModel.StoreId <= 0 || checkerModel.FromDate >= checkerModel.ToDate)
                return CreateResponse(HttpStatusCode.InternalServerError);

            // The table name chooses which columns the query compares and filters on. The same
            // name is also formatted in as the table itself.
            var tableInfo = TableHelper.TableInfos[checkerModel.TableName];

            var getMissingClosureSql = new SqlCommand(string.Format(GetMissingByNumber, checkerModel.TableName,
                tableInfo.CompareColumn, tableInfo.TimeColumn))
            {
                Parameters =
                {
                    new SqlParameter("@storeId", SqlDbType.Int)
                    {
                        Value = checkerModel.StoreId
                    },
                    new SqlParameter("@fromDate", SqlDbType.DateTime2)
                    {
                        Value = checkerModel.FromDate
                    },
                    new SqlParameter("@toDate", SqlDbType.DateTime2)
                    {
                        Value = checkerModel.ToDate
                    }
                }
            };

            // Lấy danh sách thiếu
            checkerModel.IdCollection = await DataHelpers.QueryAsync<int>(ConnectionString, getMissingClosureSql);

            // The request model is sent back with IdCollection replaced by the run boundaries, so
            // the caller gets its own filter values back with the result.
            var responseContent = DataStringHelper.Compress(JsonConvert.SerializeObject(checkerModel));

            return CreateResponse(responseContent);
        }

        /// <summary>
        /// Compare missing trans entity
        /// </summary>
        private async Task<MELDADEXHttpResponse> CompareMissingTransEntity(HttpRequest request, string bodyContent)
        {
            var checkerModel = JsonConvert.DeserializeObject<TransactionEntityCheckerModel>(bodyContent);

            // This validates the date range even though the query below filters only by
            // transaction numbers.
            if (checkerModel == null || checkerModel.StoreId <= 0 || checkerModel.FromDate >= checkerModel.ToDate)
                return CreateResponse(HttpStatusCode.InternalServerError);

            var tableInfo = TableHelper.TableInfos[checkerModel.TableName];

            var getMissingClosureSql = new SqlCommand(string.Format(GetMissingTransEntityByNumber, checkerModel.TableName,
                tableInfo.CompareColumn, tableInfo.TimeColumn))
            {
                Parameters =
                {
                    new SqlParameter("@storeId", checkerModel.StoreId),
                    new SqlParameter("@fromTrans", checkerModel.FromTransactionNumber),
                    new SqlParameter("@toTrans", checkerModel.ToTransactionNumber)
                }
            };

            // Lấy danh sách thiếu
            checkerModel.IdCollection = await DataHelpers.QueryAsync<int>(ConnectionString, getMissingClosureSql);

            var responseContent = DataStringHelper.Compress(JsonConvert.SerializeObject(checkerModel));

            return CreateResponse(responseContent);
        }

        /// <summary>
        /// Post job
        /// </summary>
        private async Task<MELDADEXHttpResponse> PostJob(HttpRequest request, string bodyContent)
        {
            // The generator is disposed when the method returns, on both success and error paths.
            using var generator = new MELDEZOServerSqlGenerator();
            var businessObject = JsonConvert.DeserializeObject<BusinessObject>(bodyContent);

            if (businessObject == null)
            {
                return CreateResponse(HttpStatusCode.InternalServerError, "Business object is incorrect.");
            }

            try
            {
                // Commands are generated before the lock is taken, so only database work is
                // serialized.
                var postCommandList = generator.GenerateCommand(businessObject);

                lock (TransLocker)
                {
                    using var connection = new SqlConnection(ConnectionString);
                    // This is a synchronous open and synchronous execution: an await cannot appear
                    // inside a lock block.
                    connection.Open();

                    using var transaction = connection.BeginTransaction();
                    foreach (var command in postCommandList)
                    {
                        command.Connection = connection;
                        command.Transaction = transaction;
                        command.ExecuteNonQuery();
                    }

                    // If any command throws, Commit is never reached and disposing the transaction
                    // rolls back everything already executed, so a job is applied either fully or
                    // not at all.
                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                var erMessage = ex.Message;

                // Walks the inner-exception chain so the response carries every message, joined
                // with carriage returns, e.g. "outer\rinner".
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    erMessage += "\r" + ex.Message;
                }

                return CreateResponse(HttpStatusCode.InternalServerError, erMessage);
            }
            
            

            // Success is reported as 202 Accepted with no body.
            return CreateResponse(HttpStatusCode.Accepted);
        }
    }
}
