/*
 * Copies a store database into the central database in one background pass, then handles per-store
 * queued data and blank-database setup. OnDoWork lists the tables on both sides, walks
 * ImportTables in order, empties each listed central table and bulk-copies the store rows for
 * tables flagged for import. It maps only the columns both schemas share. Progress and per-table
 * results go out through ReportProgress, and failures collect in ErrorsInfor. After the loop it
 * fills missing SyncGuid values and remaps AR_AccountLink. The async helpers work on their own
 * connections and do not depend on the worker's state.
 */
using Dapper;
using MELDADEX.APP.Common.Helper;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.Central.Manager.Interfaces.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace MELDADEX.Central.Admin.UiControllers
{
    /// <summary>
    /// Runs the import on a BackgroundWorker thread. Start it with RunWorkerAsync and pass a
    /// Tuple&lt;string, string&gt; holding the central connection string first and the store
    /// connection string second. Handlers receive a userState of Tuple&lt;string, Int16&gt;. The
    /// code is 0 when a table starts, 1 after an imported table (even after a failure), 2 on
    /// failure, 3 for a table not flagged for import, and 99 for a free-text message.
    /// </summary>
    public class ImportStoreDatabase : BackgroundWorker
    {
        /// <summary>
        /// In seconds. It is used both as the connect timeout of each connection and as the
        /// SqlBulkCopy timeout, so one slow table can block for up to 15 minutes.
        /// </summary>
        private const int IMPORT_CONNECTION_TIMEOUT = 900;


        /// <summary>
        /// sp_msforeachtable replaces each ? with a table name and runs the batch once per table of
        /// the central database, not only the imported ones. Triggers are turned off around the
        /// UPDATE so filling SyncGuid does not fire them, and turned back on afterwards.
        /// </summary>
        public const string UpdateSyncGuidColumnsOnEmpty = "exec sp_msforeachtable 'DISABLE TRIGGER ALL ON ?;UPDATE ? SET [SyncGuid] = dbo.GenerateSyncGuid() WHERE SyncGuid is null;ENABLE TRIGGER ALL ON ?'";

        // Update Customer Account Link for Accounts into AutoID
        public const string Update_AR_AccountLink = "UPDATE AR_AccountLink SET LinkID=c.autoID FROM Customer c INNER JOIN AR_AccountLink ar ON c.id=ar.LinkID;";

        // Output information which cause import failures.
        public StringBuilder ErrorsInfor = new StringBuilder();

        private Dictionary<string, DataTable> _dataFromTemplateDatabase;

        /// <summary>
        /// Processed strictly in list order. Every entry that exists in the central database is
        /// emptied, whatever its flag, but rows are copied only where the second argument is true.
        /// Name matching against the database table lists is exact and case-sensitive. Extra
        /// arguments name columns that keep their central default instead of the store value.
        /// </summary>
        public List<ImportTable> ImportTables = new List<ImportTable>
        {
            new ImportTable("Accounting",false),
            new ImportTable("AccountReceivable",false),
            new ImportTable("AccountReceivableHistory",false),
            new ImportTable("AccountType",true),
            new ImportTable("Alias",true),
            new ImportTable("Batch",false),
            new ImportTable("CalendarEvent", false),
            new ImportTable("Cashier",false),
            new ImportTable("Category",true),
            new ImportTable("Configuration", false),
            new ImportTable("Currency",true),
            new ImportTable("CustomButtons",true),
            new ImportTable("CustomCaption",true),
            new ImportTable("Customer",true),
            new ImportTable("DailySales",false),
            new ImportTable("Department",true),
            new ImportTable("Dimension",true),
            new ImportTable("DimensionAttribute",true),
            new ImportTable("DropPayout",false),
            new ImportTable("Exchange",false),
            new ImportTable("HQEventLog", false),
            new ImportTable("HQMessage",false),
            new ImportTable("HQRecordDeletedLog", false),
            new ImportTable("InventoryOffline",false),
            new ImportTable("InventoryTransferLog",false),
            new ImportTable("Item",true),
            new ImportTable("ItemClass",true),
            new ImportTable("ItemClassComponent",true),
            new ImportTable("ItemDynamic",false),
            new ImportTable("ItemCustomProperty",true),
            new ImportTable("ItemExt",true),
            new ImportTable("ItemMessage",true),
            new ImportTable("ItemTax",true),
            new ImportTable("Journal",false),
            new ImportTable("Kit",true),
            new ImportTable("LimitEntry",false),
            new ImportTable("MacroEvent",false),
            new ImportTable("MatrixAttributeDisplayOrder",true),
            new ImportTable("Message",false),
            new ImportTable("NetDisplayChannel",true),
            new ImportTable("NetDisplayURL",true),
            new ImportTable("NonTenderTransaction",false),
            new ImportTable("OldJournal",false),
            new ImportTable("Order",false),
            new ImportTable("OrderEntry",false),
            new ImportTable("OrderHistory",false),
            new ImportTable("Payment",false),
            new ImportTable("PoleDisplayMessage",false),
            new ImportTable("PriceRounding",false),
            new ImportTable("PurchaseOrder",false),
            new ImportTable("PurchaseOrderEntry",false),
            new ImportTable("PurchaseOrderEntryDetail",false),
            new ImportTable("QuantityDiscount",true),
            new ImportTable("ReasonCode", true),
            new ImportTable("Receipt",false),
            new ImportTable("RecordDeletedLog", false),
            new ImportTable("Register",false),
            new ImportTable("Report",false),
            new ImportTable("SalesRep",false),
            new ImportTable("Schedule",true),
            new ImportTable("ScheduleSegment",true),
            new ImportTable("Security",false),
            new ImportTable("Serial",false),
            new ImportTable("Shipping",false),
            new ImportTable("ShippingCarrier",true),
            new ImportTable("ShippingService",true),
            new ImportTable("ShippingWebPair",true),
            new ImportTable("ShipTo",false),
            new ImportTable("Store",false),
            new ImportTable("Substitute",false),
            new ImportTable("Supplier",true),
            new ImportTable("SupplierList",true),
            new ImportTable("Tax",true),
            new ImportTable("Taskpad",true),
            new ImportTable("TaskpadLayout",true),
            new ImportTable("TaskpadButtons",true),
            new ImportTable("TaxEntry",false),
            new ImportTable("TaxTotals",false),
            new ImportTable("Tender",true),
            new ImportTable("TenderDenominations",false),
            new ImportTable("TenderEntry",false),
            new ImportTable("TenderTotals",false),
            new ImportTable("TimeCard",false),
            new ImportTable("TimeClock",false),
            new ImportTable("TouchScreenKeyboard",false),
            new ImportTable("TouchScreenKeyboardEntry",false),
            new ImportTable("Transaction",false),
            new ImportTable("TransactionEntry",false),
            new ImportTable("TransactionHold",false),
            new ImportTable("TransactionHoldEntry",false),
            new ImportTable("UploadedFile",false),
            new ImportTable("VersionHistory",false),
            new ImportTable("VisaNetAuthorization",false),
            new ImportTable("VisaNetBatch",false),
            new ImportTable("Voucher",false),
            new ImportTable("VoucherEntry",false),
            new ImportTable("Worksheet",false),
            new ImportTable("Worksheet_DelGlobalCustomers",false),
            new ImportTable("Worksheet_GlobalAccountAdjustment",false),
            new ImportTable("Worksheet_InventoryTransfer",false),
            new ImportTable("Worksheet_ItemCost",false),
            new ImportTable("Worksheet_ItemPrice",false),
            new ImportTable("Worksheet_ItemPriceLevel",false),
            new ImportTable("Worksheet_ItemPriceLimit",false),
            new ImportTable("Worksheet_ItemQuantity",false),
            new ImportTable("Worksheet_ItemRestock",false),
            new ImportTable("Worksheet_ItemTax",false),
            new ImportTable("Worksheet_ItemUpdate",false),
            new ImportTable("Worksheet_PurchaseOrder",false),
            new ImportTable("Worksheet_POLaterDisburse",false),
            new ImportTable("Worksheet_SalePrices",false),
            new ImportTable("Worksheet_SQL",false),
            new ImportTable("Worksheet_SupplierList",false),
            new ImportTable("Worksheet_SupplierUpdate",false),
            new ImportTable("WorksheetHeader_PurchaseOrder",false),
            new ImportTable("WorksheetHistory",false),
            new ImportTable("WorksheetStore",false),
            new ImportTable("CentralFailedDataPackage",false),
            new ImportTable("CentralHolderUpstream",false),
            new ImportTable("CentralRequestsHolderClient",false),

            //Account Receiveable
            new ImportTable("AR_Account",true,"Role"),
            new ImportTable("AR_AccountGroup",true),
            new ImportTable("AR_AccountLink",true),
            new ImportTable("AR_AccountManager",true),
            new ImportTable("AR_AuditEntry",true),
            new ImportTable("AR_FinanceCharge",true),
            new ImportTable("AR_LedgerEntry",true,"Open"),
            new ImportTable("AR_LedgerEntryDetail",true),
            new ImportTable("AR_PaymentMethod",true),
            new ImportTable("AR_PaymentProfile",true),
            new ImportTable("AR_PaymentTerms",true),
            new ImportTable("AR_ReasonCode",true),
            new ImportTable("AR_Statement",true),
            new ImportTable("AR_StatementType",true),
            new ImportTable("AR_Transaction",true)

        };

        /// <summary>
        /// Describes one table: its name, whether its rows are copied from the store, and which
        /// columns to leave out of the copy.
        /// </summary>
        public class ImportTable
        {
            /// <summary>
            /// Gets or sets the ignored column.
            /// The value of data in column will not be imported.
            ///  For instance: "Role" in the AR_Account table.
            /// </summary>
            /// <value>
            /// The ignored columns.
            /// </value>
            public string[] IgnoredColumns { get; set; }

            /// <summary>
            /// Used as-is inside square brackets in the TRUNCATE, DELETE and SELECT statements, and
            /// prefixed with "dbo." as the bulk-copy destination.
            /// </summary>
            public string TableName { get; set; }

            /// <summary>
            /// False still lets OnDoWork empty the central table. It only skips the copy and
            /// reports code 3.
            /// </summary>
            public bool IsImport { get; set; }

            /// <summary>
            /// IgnoredColumns stays null here. OnDoWork checks for null before using it.
            /// </summary>
            public ImportTable(string tableName, bool isImport)
            {
                TableName = tableName;
                IsImport = isImport;
            }

            /// <summary>
            /// For example, ("AR_Account", true, "Role") copies every shared column except Role.
            /// The comparison ignores case.
            /// </summary>
            public ImportTable(string tableName, bool isImport, params string[] ignoredColumns)
            {
                TableName = tableName;
                IsImport = isImport;
                IgnoredColumns = ignoredColumns;
            }
        }

        /// <summary>
        /// ReportProgress throws InvalidOperationException unless progress reporting is on, and
        /// CancellationPending is only honoured with cancellation enabled, so OnDoWork relies on
        /// both flags.
        /// </summary>
        public ImportStoreDatabase()
        {
            WorkerReportsProgress = true;
            WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// Uses the caller's connection, which must already be open. It returns the names of the
        /// tables and views in that connection's database, sorted by name.
        /// </summary>
        private List<string> GetListOfTableCentral(SqlConnection centralDbConnection)
        {
            DataTable table = new DataTable();
            // INFORMATION_SCHEMA.TABLES lists views as well as base tables. Restricting
            // TABLE_CATALOG to the connection's own database keeps names from other catalogs out.
            using (SqlCommand cmd = new SqlCommand("SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_CATALOG = @catalog", centralDbConnection))
            {
                cmd.Parameters.AddWithValue("@catalog", centralDbConnection.Database);
                using (SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd))
                {
                    dataAdapter.Fill(table);
                }
            }
            var checkTableCentral = new List<string>();
            if (table != null)
            {
                // Only TABLE_NAME is kept, so same-named tables in different schemas show up as
                // duplicate entries. Contains checks on this list match on exact case.
                checkTableCentral = table.AsEnumerable().Select(
                    row => row.Field<string>("TABLE_NAME")).OrderBy(x => x).ToList();
            }
            return checkTableCentral;
        }

        /// <summary>
        /// Same query as GetListOfTableCentral, but it opens and disposes its own connection from
        /// the store builder, so no store connection stays open during the loop.
        /// </summary>
        private List<string> GetListOfTableImportDB(SqlConnectionStringBuilder storeDbConnStringBuilder)
        {
            DataTable table = new DataTable();
            using (SqlConnection dbConnection = new SqlConnection(storeDbConnStringBuilder.ConnectionString))
            using (SqlCommand cmd = new SqlCommand("SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_CATALOG = @catalog", dbConnection))
            {
                cmd.Parameters.AddWithValue("@catalog", dbConnection.Database);
                // The connection opens before Fill, so the adapter uses it as it is and does not
                // open or close it itself.
                dbConnection.Open();

                using (SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd))
                {
                    dataAdapter.Fill(table);
                }
            }
            var checkTableImport = new List<string>();
            if (table != null)
            {
                checkTableImport = table.AsEnumerable().Select(
                    row => row.Field<string>("TABLE_NAME")).OrderBy(x => x).ToList();
            }
            return checkTableImport;
        }

        /// <summary>
        /// Keeps the central connection open for the whole run. Each flagged table gets a fresh
        /// store connection, so a failure on one table does not break the next. A cancel check runs
        /// before every table. Returning on cancel skips the SyncGuid and AR_AccountLink updates
        /// and leaves already-emptied tables as they are.
        /// </summary>
        protected override void OnDoWork(DoWorkEventArgs e)
        {
            // Throws InvalidCastException if RunWorkerAsync got anything other than a
            // Tuple<string, string>. The exception then reaches RunWorkerCompleted as the error.
            var argument = (Tuple<string, string>) e.Argument;

            var centralDbConnectionStringBuilder = new SqlConnectionStringBuilder(argument.Item1);
            // Overrides any timeout in the incoming string so slow servers get the same 900-second
            // allowance as the bulk copy.
            centralDbConnectionStringBuilder.ConnectTimeout = IMPORT_CONNECTION_TIMEOUT;
            using (SqlConnection centralDbConnection = new SqlConnection(centralDbConnectionStringBuilder.ConnectionString))
            {
               
                centralDbConnection.Open();
                // Read once before the loop. Tables created or dropped during the run are not
                // noticed.
                var tablesOfCentral = GetListOfTableCentral(centralDbConnection);



                int totalCount = ImportTables.Count();
                int currentCount = 0;
                var storeDbConnStringBuilder = new SqlConnectionStringBuilder(argument.Item2);
                storeDbConnStringBuilder.ConnectTimeout = IMPORT_CONNECTION_TIMEOUT;

               // Also read once. This opens a short-lived store connection even if no table ends
               // up being imported.
               var tablesOfImportDb = GetListOfTableImportDB(storeDbConnStringBuilder);


                // currentCount goes up before the cancel check, so the first table reports 1 out
                // of totalCount.
                foreach (var importTable in ImportTables)
                {
                    currentCount++;
                    // CancellationPending is checked only between tables. A bulk copy already
                    // under way runs to completion first.
                    if (CancellationPending)
                    {
                        e.Cancel = true;
                        ReportProgress(currentCount, "Cancelling..");
                        return;
                    }

                    // The percentage uses integer division. For example, with 150 entries the
                    // third table reports 3*100/150 = 2 and the last one reports 100.
                    ReportProgress((currentCount * 100) / totalCount, Tuple.Create(importTable.TableName, (Int16)0));
                    try
                    {
                        // A table missing from central is skipped entirely, with no clearing and
                        // no copy. The continue inside try still moves on to the next table.
                        if (!tablesOfCentral.Contains(importTable.TableName))
                        {
                            var message = $"Skip table {importTable.TableName} because it does not exist in the central database.";

                            ReportProgress((currentCount * 100) / totalCount, Tuple.Create(message, (Int16)99));

                            continue;
                        }
                        // TRUNCATE is refused for tables that foreign keys reference, among other
                        // cases. The catch then falls back to deleting the rows and reseeding.
                        centralDbConnection.Execute("TRUNCATE TABLE [" + importTable.TableName + "]");
                    }
                    catch
                    {
                        // DELETE keeps the identity counter, so CHECKIDENT sets it back to 0. This
                        // runs outside any try, so an error here ends the whole run and DoWork
                        // reports it as the error.
                        centralDbConnection.Execute(
                            @"
                                                    DELETE FROM [" + importTable.TableName + @"]
                                                    DBCC CHECKIDENT ([" + importTable.TableName + "], RESEED, 0)");
                    }

                    // Checked after clearing, so a table present in central but missing from the
                    // store ends up empty in central.
                    if (!tablesOfImportDb.Contains(importTable.TableName))
                    {
                        var message = $"Do not import data into table {importTable.TableName} because it does not exist in the import database.";

                        ReportProgress((currentCount * 100) / totalCount, Tuple.Create(message, (Int16)99));

                        continue;
                    }
                    // Any exception in this block is written to ErrorsInfor and the loop moves on.
                    // A failed table stays empty or partly filled in central.
                    if (importTable.IsImport)
                    {
                        try
                        {
                            using (SqlConnection storeDbConnection = new SqlConnection(storeDbConnStringBuilder.ConnectionString))
                            {
                                storeDbConnection.Open();
                                // Columns come from the central schema, so the central table
                                // decides which columns are mapped. Store-only columns are never
                                // copied.
                                var templateDatabaseColumList = GetSchemaByTableName(centralDbConnection,
                                    importTable.TableName);
                                var storeDatabaseColumList = GetSchemaByTableName(storeDbConnection, importTable.TableName);

                                var sql = "SELECT * FROM [" + importTable.TableName + "]";
                                // Dapper's ExecuteReader streams rows from the open store
                                // connection straight into WriteToServer. The connection must stay
                                // open until the copy ends, which the enclosing using ensures.
                                var dataTable = storeDbConnection.ExecuteReader(sql);
                                // KeepIdentity writes the store's identity values instead of
                                // letting central generate new ones. This keeps references between
                                // imported tables pointing at the same ids.
                                using (var bulkcopy = new SqlBulkCopy(centralDbConnection, SqlBulkCopyOptions.KeepIdentity, null))
                                {
                                    bulkcopy.BulkCopyTimeout = IMPORT_CONNECTION_TIMEOUT;
                                    // Always in the dbo schema of the central database, whatever
                                    // schema the store table belongs to.
                                    bulkcopy.DestinationTableName = "dbo." + importTable.TableName;

                                    foreach (var templateColumn in templateDatabaseColumList)
                                    {
                                        // A column named dbtimestamp, in any case, is never
                                        // mapped. Explicit values can't be inserted into such
                                        // row-version columns.
                                        if (templateColumn.ToLower() == "dbtimestamp")
                                            continue;

                                        // The lower-cased comparison lets an ignored name like
                                        // "Role" match "role" or "ROLE". Such a column then keeps
                                        // its central default.
                                        if (importTable.IgnoredColumns != null &&
                                            importTable.IgnoredColumns.Any())
                                        {
                                            if (
                                                importTable.IgnoredColumns.Select(x => x.ToLower())
                                                    .Contains(templateColumn.ToLower()))
                                                continue;
                                        }

                                        // This test is case-sensitive, unlike the ignored-column
                                        // test. A column whose name differs only in case between
                                        // the two databases is not mapped.
                                        if (storeDatabaseColumList.Contains(templateColumn))
                                        {
                                            bulkcopy.ColumnMappings.Add(Convert.ToString(templateColumn),
                                                Convert.ToString(templateColumn));
                                        }
                                    }
                                    // Once any mapping has been added, only the mapped columns are
                                    // copied. With no mappings at all, SqlBulkCopy falls back to
                                    // matching columns by position.
                                    bulkcopy.WriteToServer(dataTable);
                                    bulkcopy.Close();
                                }
                            }
                        }
                        catch (AggregateException ex)
                        {
                            string inforException = string.Empty;
                            // Joins every inner message on its own line, so a single report can
                            // list several underlying failures.
                            foreach (var item in ex.InnerExceptions)
                            {
                                inforException = inforException + item.Message + "\r\n";
                            }
                            // Reports code 2 first. The finally block then still sends code 1 for
                            // the same table.
                            ReportProgress((currentCount * 100) / totalCount, Tuple.Create(importTable.TableName, (Int16)2));
                            ErrorsInfor.AppendLine();
                            ErrorsInfor.AppendFormat("Error while {1} {0}", importTable.TableName, "Importing");
                            ErrorsInfor.AppendLine();
                            ErrorsInfor.Append(inforException);
                            ErrorsInfor.Append("....");
                        }
                        catch (Exception ex)
                        {
                            // ToString keeps the exception type and stack trace, which is more
                            // detail than the AggregateException branch records.
                            var InforException = ex.ToString();
                            ReportProgress((currentCount * 100) / totalCount, Tuple.Create(importTable.TableName, (Int16)2));
                            ErrorsInfor.AppendLine();
                            ErrorsInfor.AppendFormat("Error while {1} {0}", importTable.TableName, "Importing");
                            ErrorsInfor.AppendLine();
                            ErrorsInfor.Append(InforException);
                            ErrorsInfor.Append("....");
                        }
                        finally
                        {
                            // Runs on success and on failure, so handlers that want to tell them
                            // apart must watch for code 2 before this 1.
                            ReportProgress((currentCount * 100) / totalCount,
                                Tuple.Create(importTable.TableName, (Int16) 1));
                        }
                    }
                    else
                    {
                        // Code 3 marks a table that was emptied but, by configuration, not filled.
                        ReportProgress((currentCount * 100) / totalCount,
                            Tuple.Create(importTable.TableName, (Int16) 3));
                    }
                }

                // Runs even when some tables failed. Failures here are not caught, so they end the
                // run with an error.
                centralDbConnection.Execute(UpdateSyncGuidColumnsOnEmpty);
                ReportProgress((currentCount * 100) / totalCount,
                            Tuple.Create("Update empty SyncGuid...", (Int16)99));

                // Runs after every listed table has been processed, which is the ordering
                // Update_AR_AccountLink depends on.
                centralDbConnection.Execute(Update_AR_AccountLink);
                ReportProgress((currentCount * 100) / totalCount,
                            Tuple.Create("Update AR_AccountLink to autoID...", (Int16)99));
            }
        }
        /// <summary>
        /// The restrictions array is catalog, owner, table. Only the table is fixed, so columns
        /// come from every same-named table the connection can see. An unknown table gives an empty
        /// list.
        /// </summary>
        private List<string> GetSchemaByTableName(SqlConnection conn, string tableName)
        {
            var templateDtSchema = conn.GetSchema("Columns", new[] {null, null, tableName});
            var templateDatabaseColumList = GetColumnList(templateDtSchema);
            return templateDatabaseColumList;
        }

        /// <summary>
        /// Returns COLUMN_NAME values in the order the schema rows arrive, with duplicates kept.
        /// </summary>
        private List<string> GetColumnList(DataTable table)
        {
            List<string> columns = new List<string>();
            foreach (DataRow dr in table.Rows)
            {
                columns.Add(dr["COLUMN_NAME"].ToString());
            }
            return columns;
        }

        /// <summary>
        /// Deletes the dependents before their parents. Once the CentralHolderUpstream rows are
        /// gone, the join could no longer find which DependentsHolder rows belonged to the store.
        /// Both statements go in one batch on one connection.
        /// </summary>
        public async Task RemoveQueuedJobsAsync(string centralDbConnectionString, int destinationStoreID)
        {
            using (var con = new SqlConnection(centralDbConnectionString))
            {
                await con.OpenAsync();
                // destinationStoreID is an int, so interpolating it yields only a number. For
                // example, store 5 turns into "[StoreID] = 5".
                await con.ExecuteAsync($@"
                        DELETE [DependentsHolder] FROM [DependentsHolder], [CentralHolderUpstream] WHERE [DependentsHolder].OriginalParentSyncGuid = [CentralHolderUpstream].SyncGuid AND [CentralHolderUpstream].[StoreID] = {destinationStoreID};
                        DELETE [CentralHolderUpstream] WHERE [StoreID]={destinationStoreID};");
            }
        }

        /// <summary>
        /// Empties every table except Configuration around a temporary removal of schema-bound
        /// views. It then runs the create-table scripts through dbManager and empties Configuration
        /// last.
        /// </summary>
        public async Task InitializeNewDatabaseAsync(string connectionString, int destinaationStoreID, IDatabaseManagerCommands dbManager)
        {
            using (var con = new SqlConnection(connectionString))
            {
                await con.OpenAsync();

                // Item1 holds the view's full CREATE text and Item2 its name. Dapper buffers the
                // result by default, so the list can be walked again in the finally block.
                var views = await con.QueryAsync<Tuple<string, string>>(@"select definition as Item1 ,
                        OBJECT_NAME (o.object_id) Item2 from sys.objects o
                        join sys.sql_modules m on m.object_id = o.object_id
                        where o.type = 'V' AND [definition] LIKE '%WITH SCHEMABINDING%'");

                foreach (var item in views)
                {
                    try
                    {
                        // Doubling any ] keeps a view name intact inside the brackets. Drop
                        // failures are ignored, and such a view stays in place.
                        await con.ExecuteAsync($"DROP VIEW [{item.Item2?.Replace("]", "]]")}]");
                    }
                    catch
                    {
                    }
                }

                try
                {
                    // sp_MSForEachTable replaces ? with each table name. Configuration is compared
                    // by object id and skipped. ISNULL with 0 keeps the NOT IN check working when
                    // that table does not exist.
                    await con.ExecuteAsync(@"EXEC sp_MSForEachTable 'IF OBJECT_ID(''?'') 
                NOT IN(ISNULL(OBJECT_ID(''[dbo].[Configuration]''), 0))  TRUNCATE TABLE ?'");
                }
                finally
                {
                    // Rebuilds each view from its saved definition, even if the truncation threw.
                    // Errors are ignored, so a view that fails to rebuild stays missing.
                    foreach (var item in views)
                    {
                        try
                        {
                            await con.ExecuteAsync(item.Item1);
                        }
                        catch { }
                    }
                }

                // The scripts come from DatabaseHelper and run on a separate connection opened by
                // dbManager from the same connection string.
                var scripts = DatabaseHelper.GetCreateTableScripts();

                await dbManager.ExecuteScriptsOnDatababse(connectionString, scripts);

                // Configuration is cleared only here, after the scripts have run, and only if a
                // user table with that name exists.
                await con.ExecuteAsync($@"IF exists(Select * from Sys.tables where name='configuration' and type='u') TRUNCATE TABLE [CONFIGURATION]");
            }
        }

        /// <summary>
        /// Builds a comma-separated SELECT list that takes MAX of every column in a
        /// GetSchemaTable-style schema, with row-version columns left out. bit, image, ntext and
        /// xml are converted first because MAX does not take them. For example, a non-null int Qty
        /// in Item becomes "Max(Isnull([Item].[Qty],0)) As 'Qty'".
        /// </summary>
        private string GetSelectableFields(DataTable tableSchema, string tableName)
        {
            List<string> columns = new List<string>();

            string columnName = string.Empty;

            string realTableName = string.Empty;

            foreach (DataRow dr in tableSchema.Rows)
            {
                // Only this type check ignores case. The checks below need the lower-case type
                // names that the schema reports.
                if (Convert.ToString(dr["DataTypeName"]).ToLower() == "timestamp")
                    continue;

                columnName = Convert.ToString(dr["ColumnName"]);

                realTableName = tableName;


                if (Convert.ToString(dr["DataTypeName"]).ToString() == "bit")
                {
                    columnName = "Convert(int,[" + realTableName + "].[" + columnName + "])";
                }
                else if (Convert.ToString(dr["DataTypeName"]).ToString() == "image")
                {
                    columnName = "Convert(varbinary,[" + realTableName + "].[" + columnName + "])";
                }
                else if (Convert.ToString(dr["DataTypeName"]).ToString() == "ntext" || Convert.ToString(dr["DataTypeName"]).ToString() == "xml" )
                {
                    columnName = "Convert(varchar(Max),[" + realTableName + "].[" + columnName + "])";
                }
                else
                {
                    columnName = "[" + realTableName + "].[" + columnName + "]";
                }

                string columnAliasName = Convert.ToString(dr["ColumnName"]);

                // Non-null columns get a type-based fallback inside Isnull. Nullable columns pass
                // through MAX unchanged.
                if (!Convert.ToBoolean(dr["AllowDBNull"]))
                {
                    columns.Add(string.Format("Max(Isnull({0},{1})) As '{2}'", columnName, GetDefaultValueForNonNullableColumn(Convert.ToString(dr["DataTypeName"])), columnAliasName));
                }
                else
                {
                    columns.Add("Max(" + columnName + ") AS '" + columnAliasName + "'");
                }

            }
            // An empty schema gives an empty string.
            return string.Join(",", columns);
        }

        /// <summary>
        /// Returns a .NET value, unlike GetDefaultValueForNonNullableColumn, which returns SQL
        /// literal text. Numeric and bit types give a boxed 0. "string" and any unknown name give
        /// an empty string.
        /// </summary>
        private object GetDefaultValue(string dataTypeName)
        {
            switch (dataTypeName)
            {
                case "decimal":
                case "money":
                case "int":
                case "bit":
                    return 0;
                case "string":
                    return string.Empty;
                case "uniqueidentifier":
                    // Builds a SyncGuid with 0 passed to SyncGuidHelpers, then returns it as text.
                    return SyncGuidHelpers.GenerateSyncGuid(0).ToString();
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns text ready to paste into SQL. Numbers come back unquoted, while everything else,
        /// including the generated guid, comes back inside single quotes. Any unlisted name, such
        /// as nvarchar or datetime, gives ''.
        /// </summary>
        private string GetDefaultValueForNonNullableColumn(string dataTypeName, int destinationStoreID = default(int))
        {
            switch (dataTypeName)
            {
                case "decimal":
                case "money":
                case "int":
                case "bit":
                    return "0";
                case "string":
                    return "''";
                case "uniqueidentifier":
                    // destinationStoreID defaults to 0. GetSelectableFields never passes it, so
                    // its guids are always generated with 0.
                    return "'" + SyncGuidHelpers.GenerateSyncGuid(destinationStoreID)+ "'";
                default:
                    return "''";
            }
        }
    }
}
