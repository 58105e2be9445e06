/*
 * Answers three POST actions of an initial sync between a store and the central database. Each
 * request body is read whole, decompressed if the helper detects compression, and routed by action
 * name to a wrapper that deserializes the JSON and calls a typed overload. The typed overloads
 * build SQL from the table descriptions in TableHelper.TableInfos and return JSON compressed
 * through Respone. TablesSummary turns row counts into page counts, SyncTable bulk-copies a store
 * page into a session temp table and returns the central rows that join to it, and SendFeedBack
 * loads rows into a named table and merges them into GlobalCatalog. PageSize, read from settings
 * at construction, sets both page counts and paging queries.
 */
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using MELDADEX.Central.Communication.Central.Components;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.Central.Tool.InitialSync.Common.DTO;
using MELDADEX.Central.Tool.InitialSync.Common.Helpers;
using MELDADEX.Central.Tool.InitialSync.Common.Models;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Flash.Components.BaseClasses;
using MELDADEX.Communication.Flash.Components.Services.Extensions;
using MELDADEX.Communication.Flash.Models.Utilities;
using MELDADEX.Framework.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace MELDADEX.Central.Tool.InitialSync.ServerExtension
{
    /// <summary>
    /// The MEF export lets the host discover this class as an IRMHFlashApiExtension.
    /// </summary>
    [System.Composition.Export(typeof(IRMHFlashApiExtension))]
    public class InitialSyncExtension : MELDADEXFlashApiExtensionBase
    {
        /// <summary>
        /// Value in seconds for SqlCommand.CommandTimeout, so the summary query may run up to 900
        /// seconds.
        /// </summary>
        public const int PREPAREDB_TIMEOUT = 15 * 60;
        /// <summary>
        /// Rows per page; it divides row counts in TablesSummary and sizes OFFSET/FETCH in the
        /// paging queries.
        /// </summary>
        private int PageSize = 5000;

        public InitialSyncExtension()
        {
            PageSize = MELDEZOCentralSetting.Instance.InitSyncPageSize;
        }

        public override string Name => "InitialSync";
        public override Guid ExtensionGuid => new Guid("{CC930EB1-6710-401B-A718-5BEFF1D6703C}");

        /// <summary>
        /// Starts as 404, so an action name not matched by the switch returns NotFound; the async
        /// handlers are waited on synchronously.
        /// </summary>
        protected override Task<MELDADEXHttpResponse> OnExecutePostAction(string action, HttpContext context)
        {
            MELDADEXHttpResponse result = new MELDADEXHttpResponse();
            result.HttpStatusCode = (int)HttpStatusCode.NotFound;
            HttpResponseMessage httpResponseMessage = new HttpResponseMessage(HttpStatusCode.NotFound);

            var bodyContent = string.Empty;
            // Rewinds so the whole body is read even if it was consumed upstream; this needs a
            // seekable request stream.
            context.Request.Body.Seek(0, SeekOrigin.Begin);
            using (StreamReader stream = new StreamReader(context.Request.Body))
            {
                bodyContent = stream.ReadToEnd();
            }

            if (DataStringHelper.IsCompressed(bodyContent))
            {
                bodyContent = DataStringHelper.Decompress(bodyContent);
            }

            switch (action)
            {
                case "TablesSummary":
                    httpResponseMessage = TablesSummary(bodyContent).GetAwaiter().GetResult();
                    break;
                case "SyncTable":
                    httpResponseMessage = SyncTable(bodyContent).GetAwaiter().GetResult();
                    break;
                case "SendFeedBack":
                    httpResponseMessage = SendFeedBack(bodyContent).GetAwaiter().GetResult();
                    break;
            }

            // Success content is already compressed by Respone, while Error content is plain text,
            // so clients see both forms.
            result.HttpStatusCode = (int)httpResponseMessage.StatusCode;
            result.Result = httpResponseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            return Task.FromResult(result);
        }

        private async Task<HttpResponseMessage> TablesSummary(string bodyContent)
        {
            // A body that deserializes to null gets a 406 with a plain message instead of reaching
            // the query code.
            var request = JsonConvert.DeserializeObject<TablesSummaryRequest>(bodyContent);
            if (request != null)
            {
                var result = await TablesSummary(request);
                return result;
            }

            return Error("Incorrect parameters.");
        }

        private async Task<HttpResponseMessage> TablesSummary(TablesSummaryRequest dto)
        {
            var query = new StringBuilder();
            // Builds one SELECT per table whose VersionNumber is at least the requested Version,
            // joined by UNION, so a single round trip returns one count row per table.
            foreach (var tableInfo in TableHelper.TableInfos.Values.Where(x => x.VersionNumber >= dto.Version))
            {
                if (query.Length > 0)
                {
                    query.AppendLine("UNION");
                }

                // The row count is stored under PageCount for now and turned into pages after the
                // query returns.
                query.Append($"SELECT '{tableInfo.TableName}' AS 'TableName', COUNT(1) AS 'PageCount' FROM [dbo].[{tableInfo.TableName}] WITH (NOLOCK)");
                if (tableInfo.HasStoreId)
                {
                    query.Append($" WHERE StoreID={dto.StoreID}");
                }

                query.AppendLine();
            }

            var tableCounts = await DataHelpers.Map<TablePage>(ConnectionString, new System.Data.SqlClient.SqlCommand(query.ToString()) { CommandTimeout = PREPAREDB_TIMEOUT });
            foreach (var tableCount in tableCounts)
            {
                // Rounds up to whole pages, e.g. 12001 rows with PageSize 5000 gives 2.4002, so 3
                // pages; 0 rows gives 0 pages.
                tableCount.PageCount = (int)Math.Ceiling((double)tableCount.PageCount / PageSize);
            }

            var response = new TablesSummaryResponse()
            {
                TablesInfo = tableCounts,
                PageSize = PageSize
            };

            return Respone(response);
        }

        private async Task<HttpResponseMessage> SyncTable(string bodyContent)
        {
            var request = JsonConvert.DeserializeObject<SyncTableRequest>(bodyContent);
            if (request != null)
            {
                var result = await SyncTable(request);
                return result;
            }

            return Error("Incorrect parameters.");
        }

        private async Task<HttpResponseMessage> SyncTable(SyncTableRequest request)
        {
            // An unknown table name returns 404 before any connection is opened.
            if (!TableHelper.TableInfos.ContainsKey(request.TableName))
            {
                return new HttpResponseMessage(HttpStatusCode.NotFound);
            }

            // The # prefix makes a local temp table visible only to this connection; table Items,
            // page 3 gives #tempInitSyncItemsPage3.
            var tempTableName = $"#tempInitSync{request.TableName}Page{request.Page}";
            // The temp table lives only as long as this connection, so creating, filling, joining
            // and dropping must all use it.
            await using (var connection = RHSqlConnectionHelper.CreateSqlConnection(ConnectionString))
            {
                await connection.OpenAsync();
                try
                {
                    using (var requestDatatable = request.DataTable)
                    {
                        // The temp table must be filled before GetCentralDataTable joins against
                        // it.
                        await SaveStoreDataTable(connection, tempTableName, requestDatatable);

                        // Counts all central rows for the store in this table, not just those
                        // matching the page.
                        var total = CountSyncedRecords(connection, request.TableName, request.StoreID);

                        using (var centralDataTable = await GetCentralDataTable(connection, request.TableName, requestDatatable, request.StoreID, tempTableName))
                        {
                            // Respone serializes at once, so the table is written to the response
                            // before the using block disposes it.
                            return Respone(new SyncTableResponse()
                            {
                                DataTable = centralDataTable,
                                TotalRecords = total
                            });
                        }
                    }
                }
                finally
                {
                    request = null;

                    // Runs on success and failure alike, so the page's temp table does not stay on
                    // the connection.
                    await connection.ExecuteNonQueryAsync("DROP TABLE " + tempTableName);

                    GC.Collect();
                }
            }
        }

        private async Task SaveStoreDataTable(SqlConnection connection, string tempTable, DataTable dataTable)
        {
            // The temp table mirrors the DataTable's columns plus StrongSyncGuid; with no column
            // mappings SqlBulkCopy maps by position, so that trailing column gets no values.
            var createTable = BuildCreateTableQuery(tempTable, dataTable);
            await connection.ExecuteNonQueryAsync(createTable);

            using (var bulkcopy = new SqlBulkCopy(connection))
            {
                bulkcopy.DestinationTableName = tempTable;

                await bulkcopy.WriteToServerAsync(dataTable);
                bulkcopy.Close();
            }
        }

        private string BuildCreateTableQuery(string tableName, DataTable dataTable)
        {
            var columns = new List<string>();
            foreach (DataColumn dataColumn in dataTable.Columns)
            {
                var sqlDataType = dataColumn.DataType.GetSqlDbType();
                // Doubling ] keeps names valid inside brackets, e.g. a]b becomes [a]]b].
                var columnName = dataColumn.ColumnName.Replace("]", "]]");
                // Bare NVARCHAR means length 1, so strings get MAX. Decimals keep the largest scale
                // found in the column. Other types use the enum name, for example Int becomes INT.
                var columnType = sqlDataType == SqlDbType.NVarChar
                    ? $"[{columnName}] NVARCHAR(MAX)"
                    : sqlDataType == SqlDbType.Decimal
                        ? $"[{columnName}] DECIMAL(38, {GetDecimalScale(dataColumn)})"
                        : $"[{columnName}] {sqlDataType.ToString().ToUpper()}";
                columns.Add(columnType);
            }

            columns.Add("[StrongSyncGuid] UNIQUEIDENTIFIER");

            return "CREATE TABLE " + tableName + " (" + string.Join(",", columns) + ")";
        }

        /// <summary>
        /// Finds the largest scale among the column's decimal values; non-decimal cells such as
        /// DBNull are skipped and an empty column yields 0, so DECIMAL(38, 0).
        /// </summary>
        private static int GetDecimalScale(DataColumn dataColumn)
        {
            var scale = 0;
            foreach (DataRow row in dataColumn.Table.Rows)
            {
                if (row[dataColumn] is decimal value)
                {
                    // Bits 16 to 23 of the flags word hold the scale; 12.345m has flags
                    // 0x00030000, giving 3.
                    scale = Math.Max(scale, (decimal.GetBits(value)[3] >> 16) & 0xFF);
                }
            }

            return scale;
        }

        private int CountSyncedRecords(SqlConnection connection, string tableName, int storeId)
        {
            var tableInfo = TableHelper.TableInfos[tableName];
            var whereStore = tableInfo.HasStoreId ? $"WHERE StoreID={storeId}" : string.Empty;
            string query = "SELECT Count(*) FROM [dbo].[" + tableName + "] " + whereStore;
            // A timeout of 0 lets the count run without a time limit.
            var result = (int)connection.ExecuteScalar(new System.Data.SqlClient.SqlCommand(query) { CommandTimeout = 0 });
            return result;
        }

        private async Task<DataTable> GetCentralDataTable(SqlConnection connection, string tableName, DataTable storeDataTable, int storeId, string tempTableName)
        {
            var query = string.Empty;
            var tableInfo = TableHelper.TableInfos[tableName];
            // SyncGuid is left out, matched case-insensitively, because central rows are matched
            // on their other columns and A.[SyncGuid] is selected separately.
            var columns = storeDataTable.Columns.Cast<DataColumn>().Where(o => o.ColumnName.ToLower() != "syncguid").ToList();
            // By default a central row matches when every other column equals the store row's;
            // under SQL equality a NULL in any of them never matches. A JoinQuery from TableInfo
            // replaces this condition.
            var innerJoin = string.IsNullOrWhiteSpace(tableInfo.JoinQuery) ?
                string.Join(" AND ", columns.Select(o => $"A.[{o.ToString().Replace("]", "]]")}] = T.[{o.ToString().Replace("]", "]]")}]")) :
                tableInfo.JoinQuery;
            var innerJoinQuery = $"INNER JOIN {tempTableName} T ON {innerJoin}";

            // A custom GetQuery runs with @storeId replaced by the number as text; the temp-table
            // join is not added to it.
            if (!string.IsNullOrWhiteSpace(tableInfo.GetQuery))
            {
                query = tableInfo.GetQuery.Replace("@storeId", storeId.ToString());
            }
            else
            {
                var whereStore = string.Empty;
                if (tableInfo.HasStoreId)
                {
                    // With IncludeDefaultStoreID, rows of store 0 are returned too, e.g. store 7
                    // gives WHERE StoreID in (7, 0).
                    whereStore = tableInfo.IncludeDefaultStoreID ? $"WHERE StoreID in ({storeId}, 0)" : $"WHERE StoreID={storeId}";
                }

                var queryColumns = string.Join(",", columns.Select(o => $"A.[{o.ToString().Replace("]", "]]")}]"));
                query = "SELECT " + queryColumns + ",A.[SyncGuid] FROM [dbo].[" + tableInfo.TableName + "] A WITH (NOLOCK) " + innerJoinQuery + " " + whereStore;
            }

            await using (var command = RHSqlConnectionHelper.CreateSqlCommand(connection, query))
            {
                await using (var reader = await command.ExecuteReaderAsync())
                {
                    var result = new DataTable();
                    // Load reads every row the query returns into memory before the reader is
                    // disposed.
                    result.Load(reader);

                    return result;
                }
            }
        }

        private async Task<HttpResponseMessage> SendFeedBack(string bodyContent)
        {
            var request = JsonConvert.DeserializeObject<SendFeedbackRequest>(bodyContent);
            if (request != null)
            {
                var result = await SendFeedBack(request);
                return result;
            }

            return Error("Incorrect parameters.");
        }

        private async Task<HttpResponseMessage> SendFeedBack(SendFeedbackRequest request)
        {
            using (var requestDatatable = request.DataTable)
            {
                // An empty page returns an empty response without opening a connection.
                if (requestDatatable.Rows.Count == 0)
                {
                    return Respone(new SendFeedbackResponse());
                }

                using (var connection = RHSqlConnectionHelper.CreateSqlConnection(ConnectionString))
                {
                    await connection.OpenAsync();

                    // Without the # prefix this is an ordinary table visible to other connections,
                    // and the name depends only on the table name, so every store's feedback for
                    // that table uses the same name.
                    var tempTableName = "tempInitSync" + request.TableName;
                    var tableInfo = TableHelper.TableInfos[request.TableName];
                    var lockObjectName = $"Feedback{tempTableName}";
                    // Create, fill, merge and drop run inside a lock from LockHelper for a name
                    // derived from the table; await is not allowed in a lock body, hence the
                    // GetAwaiter().GetResult() calls.
                    lock (LockHelper.Lock(lockObjectName))
                    {
                        try
                        {
                            // Every column is created as NVARCHAR(255), whatever its type in the
                            // DataTable.
                            string createTable = "CREATE TABLE " + tempTableName + " (" + string.Join(",", requestDatatable.Columns.Cast<DataColumn>().Select(o => "[" + o.ColumnName.Replace("]", "]]") + "] NVARCHAR(255)")) + ")";
                            connection.ExecuteNonQueryAsync(createTable).GetAwaiter().GetResult();

                            using (var bulkcopy = new SqlBulkCopy(connection))
                            {
                                bulkcopy.DestinationTableName = tempTableName;
                                bulkcopy.WriteToServer(requestDatatable);
                                bulkcopy.Close();
                            }

                            if (!string.IsNullOrWhiteSpace(tableInfo.FeedBackUpdateQuery))
                            {
                                using (var command = RHSqlConnectionHelper.CreateCommand(connection))
                                {
                                    command.CommandText = tableInfo.FeedBackUpdateQuery;
                                    // A FeedBackUpdateQuery can refer to the store through this
                                    // storeId parameter.
                                    command.Parameters.Add(new SqlParameter("storeId", request.StoreID));

                                    connection.ExecuteNonQueryAsync(command).GetAwaiter().GetResult();
                                }
                            }

                            using (var cmd = RHSqlConnectionHelper.CreateCommand(connection))
                            {
                                // Rows match on SyncGuid, store and table name; matches are
                                // reactivated with a new UpdatedOn, and unmatched rows are
                                // inserted as active. The loaded table must therefore have a
                                // SyncGuid column, and catalog rows absent from it stay unchanged.
                                cmd.CommandText = $@"
                                MERGE [dbo].[GlobalCatalog] AS TARGET
                                    USING {tempTableName} AS SOURCE
                                    ON TARGET.[SyncGuid] = SOURCE.[SyncGuid] AND TARGET.[StoreId] = {request.StoreID} AND TARGET.[TableName] = '{request.TableName}'

                                    WHEN MATCHED THEN
                                        UPDATE SET [UpdatedOn] = GETDATE(), [IsActive] = 1

                                    WHEN NOT MATCHED BY TARGET THEN
                                        INSERT ([SyncGuid], [StoreId], [TableName], [CreatedOn], [IsActive]) VALUES ([SyncGuid], {request.StoreID}, '{request.TableName}', GETDATE(), 1);";

                                connection.ExecuteNonQueryAsync(cmd).GetAwaiter().GetResult();
                            }
                        }
                        finally
                        {
                            request = null;
                            // The drop runs inside the lock even after a failure, so the next
                            // request for this table can create the table again.
                            connection.ExecuteNonQueryAsync("DROP TABLE " + tempTableName).GetAwaiter().GetResult();

                            GC.Collect();
                        }
                    }
                }

                return Respone(new SendFeedbackResponse());
            }
        }

        /// <summary>
        /// Pages start at 1: page 3 with PageSize 5000 gives offset 10000, and page 0 or below
        /// clamps to 0. Ordering by SyncGuid keeps page boundaries stable between calls.
        /// </summary>
        private string GetTableQuery(TableInfo table, int storeId, int page)
        {
            var tableName = table.TableName;
            var offset = Math.Max((page - 1) * PageSize, 0);

            if (!string.IsNullOrWhiteSpace(table.GetQuery))
            {
                return GetSpecialTableQuery(table, storeId, page);
            }

            var whereStore = table.HasStoreId ? $"WHERE StoreID={storeId}" : string.Empty;
            var columns = string.Join(",", table.CompareColumns.Select(o => "[" + o + "]"));
            return $"SELECT {columns},[SyncGuid] FROM [dbo].[{tableName}] WITH (NOLOCK) {whereStore} ORDER BY [dbo].[{table.TableName}].[SyncGuid] OFFSET {offset} ROWS FETCH NEXT {PageSize} ROWS ONLY";
        }

        private string GetSpecialTableQuery(TableInfo table, int storeId, int page)
        {
            var offset = Math.Max((page - 1) * PageSize, 0);
            var query = table.GetQuery.Replace("@storeId", storeId.ToString());
            return query + $" ORDER BY [dbo].[{table.TableName}].[SyncGuid] OFFSET {offset} ROWS FETCH NEXT {PageSize} ROWS ONLY";
        }

        private HttpResponseMessage Respone(object content)
        {
            return Respone(JsonConvert.SerializeObject(content));
        }

        /// <summary>
        /// Leaves the default 200 status and sends the compressed JSON as UTF-8 text/html.
        /// </summary>
        private HttpResponseMessage Respone(string content)
        {
            HttpResponseMessage response = new HttpResponseMessage();
            response.Content = new StringContent(DataStringHelper.Compress(content), Encoding.UTF8, "text/html");
            return response;
        }

        /// <summary>
        /// Errors use 406 with the message uncompressed, unlike Respone.
        /// </summary>
        private HttpResponseMessage Error(string message)
        {
            return new HttpResponseMessage()
            {
                StatusCode = HttpStatusCode.NotAcceptable,
                Content = new StringContent(message)
            };
        }
    }
}
