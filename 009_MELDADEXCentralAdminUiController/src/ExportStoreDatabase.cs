/*
 * Creates and fills a new store database from a template database and the central database.
 * BackupTemplateDataAsync loads the template-sourced tables into memory and rewrites their
 * Configuration and Register rows for the destination store. InitializeNewDatabaseAsync scripts
 * the template schema, triggers and SyncGuid defaults into the store database. The worker's
 * OnDoWork then walks the exportable tables one by one: it empties each store table and copies
 * central rows (or the in-memory template rows) in identity-keyed batches, merging SupplierList by
 * SyncGuid instead. OnDoWork reads _dataFromTemplateDatabase without a null check, so
 * BackupTemplateDataAsync must finish before the worker starts. Per-table failures go into
 * _errorsInExporting and the run moves on to the next table.
 */
using Dapper;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using MELDADEX.Central.Admin.UiControllers.Helpers;
using MELDADEX.Central.Admin.UiControllers.Models;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Services.Data;
using MELDADEX.Central.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.APP.Common.Helper;

namespace MELDADEX.Central.Admin.UiControllers
{
    /// <summary>
    /// Represents a background worker for creating new store and copying table records from Central to Store DB
    /// </summary>
    public class ExportStoreDatabase : BackgroundWorker
    {
        #region Fields
        /// <summary>
        /// Suffix handed to SafeLeft, always with a limit of 30, when store name, address and city
        /// text is cut down for the Configuration row, whose matching columns are nvarchar(30) in
        /// GetConfigurationTableScript.
        /// </summary>
        private const string CONTINUATION_STRING = "...";
        /// <summary>
        /// Keyed by table name and rebuilt by each BackupTemplateDataAsync call. A table present
        /// here is bulk-copied from memory in CopyToStoreDb instead of from the central query
        /// result, and its progress reports use the Copy statuses instead of the Export statuses.
        /// </summary>
        private Dictionary<string, DataTable> _dataFromTemplateDatabase;

        /// <summary>
        /// Collects the errors that occurred while exporting the tables
        /// </summary>
        public StringBuilder _errorsInExporting = new StringBuilder();
        /// <summary>
        /// Rows per paging window in OnDoWork and per SqlBulkCopy batch. A window counts as full
        /// when exactly this many rows are found, and only a full window makes the copy loop run
        /// again.
        /// </summary>
        private int _batchSize = 5000;
        /// <summary>
        /// Connect timeout in seconds, written into both connection strings by
        /// GenerateConnectionString before OnDoWork opens them.
        /// </summary>
        private int _connectTimeout = 60;
        /// <summary>
        /// Filled by BackupTemplateDataAsync with the Configuration columns it sets from the Store
        /// row, with SyncGuid appended when that column exists.
        /// </summary>
        private Dictionary<string, IEnumerable<string>> _explicitColumnMappings = new Dictionary<string, IEnumerable<string>>();

        /// <summary>
        /// Takes the temp table name as {0}. The UPDATE turns the central SyncGuids held in
        /// FR_ItemID and FR_SupplierID into the store's own Item and Supplier IDs. The INSERT then
        /// adds only rows whose SyncGuid is not already in SupplierList, so a row seen in an
        /// earlier batch is not inserted twice.
        /// </summary>
        private string SqlInsertSupplierListToStore = @"
                            UPDATE {0} SET ItemID = (SELECT TOP (1) [ID] FROM [Item] WITH (NOLOCK) WHERE [Item].SyncGuid = [{0}].FR_ItemID), SupplierID = (SELECT TOP (1) [ID] FROM [Supplier] WITH (NOLOCK) WHERE [Supplier].SyncGuid = [{0}].FR_SupplierID)

                            INSERT INTO SupplierList(MinimumOrder, ItemID, SupplierID, Cost, ReorderNumber, MasterPackQuantity, TaxRate, SyncGuid)
                            SELECT MinimumOrder, ItemID, SupplierID, Cost, ReorderNumber, MasterPackQuantity, TaxRate, SyncGuid FROM {0} AS TEMP WHERE TEMP.SyncGuid NOT IN(SELECT SyncGuid FROM SupplierList)";

        /// <summary>
        /// Drops any leftover table of the same name, then SELECT TOP 0 ... INTO creates an empty
        /// table with SupplierList's columns plus FR_ItemID and FR_SupplierID. These two columns
        /// are typed like SyncGuid and hold the foreign SyncGuids read from central.
        /// </summary>
        private string SqlPrepareInsertSupplierItem = @"IF OBJECT_ID('tempdb..{0}') IS NOT NULL
                            DROP TABLE {0};
                            SELECT TOP 0 *, SyncGuid AS FR_ItemID, SyncGuid AS FR_SupplierID INTO {0} FROM SupplierList";
        #endregion

        #region Ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportStoreDatabase"/> class
        /// </summary>
        public ExportStoreDatabase()
        {
            // BackgroundWorker.ReportProgress throws InvalidOperationException unless this flag is
            // set, and OnDoWork reports after every table and batch.
            this.WorkerReportsProgress = true;
            // Needed so a caller can use CancelAsync. OnDoWork checks CancellationPending only
            // between tables, never inside a table's batches.
            this.WorkerSupportsCancellation = true;
        }
        #endregion

        #region Events
        /// <summary>
        /// Event for reporting the progress for preparing central database for new store creation
        /// </summary>
        public event Action<ExportStoreProgressReport> PrepareDatabaseProgressEvent;
        #endregion
        /// <summary>
        /// Backup  Template Database Values
        /// </summary>
        /// <param name="templateStoreDatabaseConnectionString">Store DB connection string</param>
        /// <param name="centralDBConnectionString">central DB connection string</param>
        /// <param name="destinationStoreID">running store id</param>
        /// <returns>the task object</returns>
        public async Task BackupTemplateDataAsync(string templateStoreDatabaseConnectionString, string centralDBConnectionString, int destinationStoreID)
        {

            // A fresh dictionary each call, so tables loaded by an earlier backup do not carry
            // into this export.
            _dataFromTemplateDatabase = new Dictionary<string, DataTable>();
            using (SqlConnection con = new SqlConnection(templateStoreDatabaseConnectionString))
            {
                await con.OpenAsync();
                // Whole tables are read with SELECT *, only for the entries that ExportTableInfos
                // flags as template-sourced. Each DataTable is named after its table.
                foreach (var table in TableHelper.ExportTableInfos.Where(t => t.IsTableFromTemplateDatabase))
                {
                    var da = new SqlDataAdapter(new SqlCommand($"SELECT * FROM [{table.Table}]", con));
                    var dt = new DataTable(table.Table);
                    da.Fill(dt);
                    _dataFromTemplateDatabase[table.Table] = dt;

                }
                // The template's Configuration data gets rewritten so the new store database
                // describes the destination store instead of the template store.
                if (_dataFromTemplateDatabase.ContainsKey("Configuration"))
                {
                    var configTable = _dataFromTemplateDatabase["Configuration"];
                    using (var conCentral = new SqlConnection(centralDBConnectionString))
                    {
                        await conCentral.OpenAsync();
                        // When the template has no Configuration row, the central database's rows
                        // for this store are loaded instead. DataTable.Load appends those rows and
                        // merges in any columns the table lacks.
                        if (configTable.Rows.Count == 0)
                        {
                            var results = await conCentral.ExecuteReaderAsync(String.Format("SELECT * FROM [Configuration] Where StoreId={0}", destinationStoreID));
                            configTable.Load(results);
                            results.Close();
                        }
                        // Aliases the Store columns to the Configuration column names so each
                        // value can be copied across by name below.
                        var sqlCTransView = $@"SELECT TOP 1 [ID] AS [StoreID], [NAME] AS StoreName,[Address1] AS StoreAddress1,
                                [Address2] AS StoreAddress2,[City] as StoreCity,
                                [Zip] AS StoreZip,[PhoneNumber] AS StorePhone,[FaxNumber] AS StoreFax,[Country] as [StoreCountry],[State] AS [StoreState] FROM Store WHERE [ID] ={destinationStoreID}";
                        var configResult = await conCentral.ExecuteReaderAsync(sqlCTransView);
                        var resultTable = new DataTable();
                        resultTable.Load(configResult);
                        configResult.Close();

                        // Still empty after both sources, so a new row is built for the
                        // destination store.
                        if (configTable.Rows.Count == 0)
                        {
                            var newRow = configTable.NewRow();
                            // Name, address lines and city are cut to 30 characters with the
                            // continuation suffix. Zip, phone, fax, country and state are copied
                            // as they are, and these land in nvarchar(14) to nvarchar(20) columns.
                            if (resultTable.Rows.Count > 0)
                            {
                                newRow["StoreID"] = resultTable.Rows[0]["StoreID"];
                                newRow["StoreName"] = resultTable.Rows[0]["StoreName"].ToString().SafeLeft(30, CONTINUATION_STRING);
                                newRow["StoreAddress1"] = resultTable.Rows[0]["StoreAddress1"].ToString().SafeLeft(30, CONTINUATION_STRING);
                                newRow["StoreAddress2"] = resultTable.Rows[0]["StoreAddress2"].ToString().SafeLeft(30, CONTINUATION_STRING);
                                newRow["StoreCity"] = resultTable.Rows[0]["StoreCity"].ToString().SafeLeft(30, CONTINUATION_STRING);
                                newRow["StoreZip"] = resultTable.Rows[0]["StoreZip"];
                                newRow["StorePhone"] = resultTable.Rows[0]["StorePhone"];
                                newRow["StoreFax"] = resultTable.Rows[0]["StoreFax"];
                                newRow["StoreCountry"] = resultTable.Rows[0]["StoreCountry"];
                                newRow["StoreState"] = resultTable.Rows[0]["StoreState"];
                                _explicitColumnMappings["Configuration"] = new string[] { "StoreID", "StoreName", "StoreAddress1", "StoreAddress2", "StoreCity", "StoreZip", "StorePhone", "StoreFax", "StoreCountry", "StoreState" };
                                // Only set when the column exists, because the DataRow indexer
                                // throws ArgumentException for an unknown column name. The
                                // generated value comes from SyncGuidHelpers for the destination
                                // store.
                                if (configTable.Columns.Contains("SyncGuid"))
                                {
                                    newRow["SyncGuid"] = SyncGuidHelpers.GenerateSyncGuid(destinationStoreID);
                                    _explicitColumnMappings["Configuration"] = _explicitColumnMappings["Configuration"].Concat(new string[] { "SyncGuid" });
                                }


                            }
                            else
                            {
                                // With no Store row, only StoreID is set and the other columns
                                // stay DBNull. CopyToStoreDb later swaps DBNull in non-nullable
                                // columns for type defaults.
                                newRow["StoreID"] = destinationStoreID;
                            }

                            configTable.Rows.Add(newRow);
                        }
                        else
                        {
                            // Only the first existing row is updated. A Store row for the
                            // destination ID must exist here, since the first result row is read
                            // without a row-count check.
                            configTable.Rows[0]["StoreID"] = resultTable.Rows[0]["StoreID"];
                            configTable.Rows[0]["StoreName"] = resultTable.Rows[0]["StoreName"].ToString().SafeLeft(30, CONTINUATION_STRING);
                            configTable.Rows[0]["StoreAddress1"] = resultTable.Rows[0]["StoreAddress1"].ToString().SafeLeft(30, CONTINUATION_STRING);
                            configTable.Rows[0]["StoreAddress2"] = resultTable.Rows[0]["StoreAddress2"].ToString().SafeLeft(30, CONTINUATION_STRING);
                            configTable.Rows[0]["StoreCity"] = resultTable.Rows[0]["StoreCity"].ToString().SafeLeft(30, CONTINUATION_STRING);
                            configTable.Rows[0]["StoreZip"] = resultTable.Rows[0]["StoreZip"];
                            configTable.Rows[0]["StorePhone"] = resultTable.Rows[0]["StorePhone"];
                            configTable.Rows[0]["StoreFax"] = resultTable.Rows[0]["StoreFax"];
                            configTable.Rows[0]["StoreCountry"] = resultTable.Rows[0]["StoreCountry"];
                            configTable.Rows[0]["StoreState"] = resultTable.Rows[0]["StoreState"];
                        }
                    }
                }
                // Each template register is handed to the new store with its own new SyncGuid, so
                // the copied registers share no SyncGuid with the template's registers.
                if (this._dataFromTemplateDatabase.ContainsKey("Register"))
                {
                    foreach (DataRow row in this._dataFromTemplateDatabase["Register"].Rows)
                    {
                        row["SyncGuid"] = SyncGuidHelpers.GenerateSyncGuid(destinationStoreID);
                        row["StoreID"] = destinationStoreID;
                    }
                }
            }
        }

        /// <summary>
        /// Initialize Store DB
        /// </summary>
        /// <param name="templateDBConnectionString">Template DB connection string</param>
        /// <param name="connectionString">Store DB connection string</param>
        /// <param name="destinationStoreID">destination store id</param>
        /// <param name="dbManager">IDatabaseManagerCommands</param>
        /// <returns>the task object</returns>
        public async Task InitializeNewDatabaseAsync(string templateDBConnectionString, string connectionString, int destinationStoreID,
            IDatabaseManagerCommands dbManager)
        {
            // Maps a parent table name to the full CREATE TRIGGER texts of its triggers in the
            // template database. The triggers are replayed after the table itself is created.
            Dictionary<string, List<string>> triggersList = new Dictionary<string, List<string>>();
            using (SqlConnection conTemplate = new SqlConnection(templateDBConnectionString))
            {
                await conTemplate.OpenAsync();
                // Objects of type 'TR' joined to sql_modules give each trigger's parent table name
                // and definition text. Dapper binds the Item1 and Item2 aliases to the tuple's
                // constructor.
                var triggers = await conTemplate.QueryAsync<Tuple<string, string>>(@"SELECT OBJECT_NAME(o.parent_object_id) as Item1,
                [definition] as Item2 from sys.objects o join sys.sql_modules m on m.object_id = o.object_id where o.type='TR'");
                foreach (var t in triggers)
                {
                    if (triggersList.ContainsKey(t.Item1))
                    {
                        triggersList[t.Item1].Add(t.Item2);
                    }
                    else
                    {
                        triggersList[t.Item1] = new List<string>(new string[] { t.Item2 });
                    }
                }
            }
            // Despite its name, this connection is opened on connectionString, the new store
            // database, and every script below runs there. Only the SMO server connects to the
            // template.
            using (SqlConnection conTemplate = new SqlConnection(connectionString))
            {
                await conTemplate.OpenAsync();
                // SMO reaches the template server with the template string's data source. It uses
                // Windows authentication when IntegratedSecurity is set, otherwise the string's
                // user ID and password.
                var builder = new System.Data.SqlClient.SqlConnectionStringBuilder(templateDBConnectionString);
                ServerConnection con = null;
                if (builder.IntegratedSecurity)
                {
                    con = new ServerConnection(builder.DataSource);
                }
                else
                {

                    con = new ServerConnection(builder.DataSource, builder.UserID, builder.Password);
                }
                con.Connect();
                Microsoft.SqlServer.Management.Smo.Server server = new Microsoft.SqlServer.Management.Smo.Server(con);
                Database databse = server.Databases[builder.InitialCatalog];
                // ScriptDrops off gives CREATE scripts. DriAllConstraints adds keys, checks and
                // defaults to each table script.
                var scripter = new Scripter(server);
                scripter.Options.ScriptDrops = false;
                scripter.Options.DriAllConstraints = true;
                StringBuilder stringBuilderQueries = new StringBuilder();
                // A one-slot URN array reused for every Script call, so each call scripts just the
                // current table.
                Urn[] smoObjects = new Urn[1];

                // Configuration comes from the fixed script rather than the template, and before
                // GenerateSyncGuid. That function is schema-bound and reads Configuration, so the
                // table must exist first. The CREATE has no existence check and throws outside any
                // try block if the store database already has Configuration.
                await conTemplate.ExecuteAsync(GetConfigurationTableScript());
                // Seeds a Configuration row for the destination store unless one exists. The
                // SyncGuid variant runs through sp_executesql because a plain statement naming a
                // missing column would fail to compile the whole batch.
                await conTemplate.ExecuteAsync(String.Format(@"IF NOT EXISTS(SELECT [StoreID] FROM [Configuration] WHERE STOREID={0})
                            BEGIN
                            IF EXISTS(SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS WHERE [TABLE_NAME]='Configuration' AND COLUMN_NAME='SYNCGUID')
                                EXEC sp_executeSql N'INSERT INTO [Configuration]([StoreID],[SyncGuid])Values({1},newID())'
                            ELSE
                                INSERT INTO [Configuration]([StoreID])Values({2})
                            END", destinationStoreID, destinationStoreID, destinationStoreID));

                // SQL Server does not allow NEWID() inside a user-defined function, so the
                // function reads a fresh GUID through this view. CREATE VIEW must be alone in its
                // batch, which is why it runs through sp_executesql.
                await conTemplate.ExecuteAsync(@"IF OBJECT_ID('dbo.GetSyncGuidView') IS NULL
    EXEC sp_executesql N'CREATE VIEW [dbo].[GetSyncGuidView] WITH SCHEMABINDING as select newid() as new_id';");

                // Builds a GUID whose first three hex characters are the low 12 bits of the first
                // Configuration row's StoreID. For example, StoreID 4100 & 4095 = 4 gives '004',
                // and a random 'abcdef12-…' becomes '004def12-…': SUBSTRING from position 4 keeps
                // the other 33 characters.
                await conTemplate.ExecuteAsync(@"IF OBJECT_ID('dbo.GenerateSyncGuid') IS NULL
   EXEC sp_executesql
        N'CREATE FUNCTION GenerateSyncGuid()
          RETURNS uniqueidentifier
          WITH SCHEMABINDING AS
          BEGIN
            DECLARE @result as uniqueidentifier;
            DECLARE @originalGuid as UNIQUEIDENTIFIER = (select new_id from [dbo].[GetSyncGuidView]);
            DECLARE @storeID AS INT = (SELECT TOP(1) [StoreID] FROM [dbo].[Configuration]);
            DECLARE @firstBits as nvarchar(3)=FORMAT(@storeID & 4095,''X3'');
            DECLARE @guidString as nvarchar(MAX);
    
            SET @guidString = @firstBits + SUBSTRING(CAST(@originalGuid AS nvarchar(36)),4 , 34 ); 
            SET @result = CAST(@guidString as uniqueidentifier) ;
    
            RETURN @result;  
          END';");

                // RecordDeletedLog is created on its own before the table loop, which skips it.
                // The loop also skips Configuration, which already exists.
                stringBuilderQueries.Clear();
                Table t = databse.Tables["RecordDeletedLog"];
                smoObjects[0] = t.Urn;
                foreach (string query in scripter.Script(smoObjects))
                {
                    stringBuilderQueries.AppendLine(query);
                }
                await conTemplate.ExecuteAsync(stringBuilderQueries.ToString());

                int tCount = databse.Tables.Count;
                foreach (Table t1 in databse.Tables)
                {
                    // A failing table is logged to _errorsInExporting and the loop goes on, so one
                    // bad table does not stop the rest of the schema from being created.
                    try
                    {
                        if (t1.Name == "Configuration" || t1.Name == "RecordDeletedLog")
                            continue;
                        tCount++;

                        // Raised directly on the calling thread rather than through
                        // ReportProgress, once per table and before its script runs.
                        if (this.PrepareDatabaseProgressEvent != null)
                            this.PrepareDatabaseProgressEvent(new ExportStoreProgressReport((short)FixedProgressStatus.StatusPrepareDatabase, t1.Name));
                        stringBuilderQueries.Clear();

                        smoObjects[0] = t1.Urn;
                        // System tables are never scripted.
                        if (t1.IsSystemObject == false)
                        {
                            foreach (string query in scripter.Script(smoObjects))
                            {
                                stringBuilderQueries.AppendLine(query);
                            }
                            string scriptQuery = stringBuilderQueries.ToString();
                            await conTemplate.ExecuteAsync(scriptQuery);
                            // Triggers are created right after their table so they attach to it.
                            // They run without a prior existence check.
                            if (triggersList.ContainsKey(t1.Name))
                            {
                                foreach (var trigQuery in triggersList[t1.Name])
                                {
                                    await conTemplate.ExecuteAsync(trigQuery);
                                }
                            }
                            // Adds GenerateSyncGuid as the default where a SyncGuid column has
                            // none. The table name is concatenated into the ALTER because DDL
                            // cannot take a parameter. @tableName is used only in the lookup.
                            await conTemplate.ExecuteAsync(
                        @"IF EXISTS(select * from information_schema.columns where table_name = @tableName 
                        and column_name = 'SyncGuid' and column_default is NULL)
                        BEGIN ALTER TABLE [" + t1.Name + "] ADD DEFAULT(dbo.[GenerateSyncGuid]()) FOR[SyncGuid];END",
                        new { tableName = t1.Name });
                            // Tables with no SyncGuid column get a NOT NULL one whose default is
                            // GenerateSyncGuid, so later inserts that omit it still receive a
                            // store-tagged value.
                            await conTemplate.ExecuteAsync(
                        @"IF COL_LENGTH(@tableName, 'SyncGuid') IS NULL 
                        BEGIN ALTER TABLE [" + t1.Name + "] ADD SyncGuid UNIQUEIDENTIFIER DEFAULT(dbo.[GenerateSyncGuid]()) NOT NULL END;",
                        new { tableName = t1.Name });
                        }
                    }
                    catch (Exception ex)
                    {
                        // Entry format: blank line, "Error while creating <table>", then the full
                        // exception text.
                        _errorsInExporting.AppendLine();
                        _errorsInExporting.AppendFormat("Error while creating {0}", t1.Name);
                        _errorsInExporting.AppendLine();
                        _errorsInExporting.Append(ex.ToString());

                    }
                }

                // Runs the extra create-table scripts from DatabaseHelper against the store
                // database. The two sweeps below then give SyncGuid handling to these tables too,
                // since the SMO loop never saw them.
                var sqlScripts = DatabaseHelper.GetCreateTableScripts();
                await dbManager.ExecuteScriptsOnDatababse(connectionString, sqlScripts);

                // Walks every dbo base table in name order by taking the smallest quoted name
                // above the previous one. When none is left, MIN yields NULL and the loop ends.
                // Each table whose SyncGuid column lacks a default gets GenerateSyncGuid as its
                // default.
                await conTemplate.ExecuteAsync(@"
DECLARE @TableName NVARCHAR(256);
DECLARE @sql NVARCHAR(2000)= '';
SET @TableName = '';

WHILE @TableName IS NOT NULL
    BEGIN
        SET @TableName =
        (SELECT MIN(QUOTENAME(TABLE_SCHEMA) + '.' + QUOTENAME(TABLE_NAME))           
FROM INFORMATION_SCHEMA.TABLES           
WHERE TABLE_TYPE = 'BASE TABLE'                 
AND TABLE_SCHEMA = 'dbo'                 
AND QUOTENAME(TABLE_SCHEMA) + '.' + QUOTENAME(TABLE_NAME) > @TableName);

        IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
        WHERE QUOTENAME(TABLE_SCHEMA) + '.' + QUOTENAME(TABLE_NAME) = @TableName
        AND COLUMN_NAME = 'SyncGuid'
        AND COLUMN_DEFAULT IS NULL)
           BEGIN
            SET @sql = 'ALTER TABLE ' + @Tablename + ' ADD DEFAULT (dbo.[GenerateSyncGuid]()) FOR [SyncGuid];';  

EXEC Sp_executesql @sql;
        END;
    END;");
                // A second walk in the same name order adds a NOT NULL SyncGuid column with the
                // GenerateSyncGuid default to each dbo table that has none.
                await conTemplate.ExecuteAsync(@"
DECLARE @TableName NVARCHAR(256);
        DECLARE @sql NVARCHAR(2000)= '';
SET @TableName = '';

        WHILE @TableName IS NOT NULL
            BEGIN
        SET @TableName =
        (SELECT MIN(QUOTENAME(TABLE_SCHEMA) + '.' + QUOTENAME(TABLE_NAME))
FROM INFORMATION_SCHEMA.TABLES
WHERE TABLE_TYPE = 'BASE TABLE'
AND TABLE_SCHEMA = 'dbo'
AND QUOTENAME(TABLE_SCHEMA) + '.' + QUOTENAME(TABLE_NAME) > @TableName);

        IF COL_LENGTH(@TableName, 'SyncGuid') IS NULL
BEGIN
SET @sql = 'ALTER TABLE ' + @Tablename + ' ADD SyncGuid
UNIQUEIDENTIFIER DEFAULT(dbo.[GenerateSyncGuid]()) NOT NULL;';  

EXEC Sp_executesql @sql;
        END;
    END;");
            }

        }

        /// <summary>
        /// Removes the Jobs(if any) assigned to destination store
        /// </summary>
        /// <param name="centralDbConnectionString">Central DB Connection String</param>
        /// <param name="destinationStoreID">ID of destitionation ID</param>
        /// <returns>Task</returns>
        public async Task RemoveQueuedJobsAsync(string centralDbConnectionString, int destinationStoreID)
        {
            // Dependents are deleted first because they are found through a join to the store's
            // upstream rows, which the second statement then removes. In the other order, those
            // dependents would no longer match.
            using (SqlConnection con = new SqlConnection(centralDbConnectionString))
            {
                await con.OpenAsync();
                await con.ExecuteAsync(string.Format(@"
                        DELETE [DependentsHolder] FROM [DependentsHolder], [CentralHolderUpstream] WHERE [DependentsHolder].OriginalParentSyncGuid = [CentralHolderUpstream].SyncGuid AND [CentralHolderUpstream].[StoreID] = {0};
                        DELETE [CentralHolderUpstream] WHERE [StoreID]={1};", 
                        destinationStoreID,destinationStoreID)
                    );
            }
        }
        #region Method Overrides

        /// <summary>
        /// Called when the <see cref="ExportStoreDatabase" /> background worker starts execution of <see cref="DoWork" /> event
        /// </summary>
        /// <param name="e">The event parameters like connection strings of source and destination databases, destination store id</param>
        protected override void OnDoWork(DoWorkEventArgs e)
        {
            // The argument must be an ExportStoreDBParams, otherwise the cast throws
            // InvalidCastException before any connection opens.
            var inputParams = (ExportStoreDBParams)e.Argument;
            var centralDBConnectionString = GenerateConnectionString(inputParams.CentralDatabaseConnectionString, this._connectTimeout);
            var exportedDBConnectionString = GenerateConnectionString(inputParams.ExportedDatabaseConnectionString, this._connectTimeout);

            // Both connections stay open for the whole export. Every table and batch runs on them
            // in turn, and temp tables created on them last for this session.
            using (var centralDBConnection = new SqlConnection(centralDBConnectionString))
            {
                centralDBConnection.Open();
                using (var exportedDBConnection = new SqlConnection(exportedDBConnectionString))
                {
                    exportedDBConnection.Open();

                    int fieldsExportCounter = 0;
                    // Essential tables from ExportTableInfos that exist in the central database,
                    // sorted by name. This count is the denominator of the overall percentage.
                    var tables = this.GetTablesForProcessing(centralDBConnection);

                    // Tables listed here are merged by SyncGuid through GenerateAtStoreDb instead
                    // of being bulk-copied with their central IDs.
                    var tablesToBeCompared = new List<string> { "SupplierList" };
                    var totalCount = tables.Count();
                    foreach (string table in tables)
                    {
                        // check if the user requested a cancellation
                        if (this.CancellationPending)
                        {
                            // report the cancellation and exit the method
                            e.Cancel = true;
                            // With e.Cancel set, RunWorkerCompleted reports Cancelled. Returning
                            // here also skips PrepareStoreLogin.
                            this.ReportProgress(fieldsExportCounter, "Cancelling..");
                            return;
                        }

                        // Tables missing from central are skipped and not counted in
                        // fieldsExportCounter.
                        if (this.CheckTableExistence(centralDBConnection, table))
                        {
                            fieldsExportCounter++;
                            var isTableFromTemplateDatabase = this._dataFromTemplateDatabase.ContainsKey(table);
                            // For flagged tables, central GlobalCatalog entries (and ItemDynamic
                            // rows for Item) are added for the new store before anything is read.
                            // The store-filtered queries then see those records.
                            if (TableHelper.ExportTableInfos.Any(t => t.ShouldCreateGCRecordedInCentral && t.Table.Equals(table, StringComparison.OrdinalIgnoreCase)))
                            {
                                PrepareCentralForNewStore(centralDBConnection, inputParams.DestinationStoreID, table);
                            }
                            // Overall percentage counts started tables: the 3rd of 12 tables
                            // reports 3 * 100 / 12 = 25.
                            this.ReportProgress(fieldsExportCounter * 100 / totalCount, new ExportStoreProgressReport(isTableFromTemplateDatabase ? (short)FixedProgressStatus.StatusCopyTables : (short)FixedProgressStatus.StatusExportTables, table));

                            string queryForCentralDb = string.Empty;
                            try
                            {
                                // The store schema supplies the identity column, the StoreID
                                // filter, the bulk-copy mappings and the target nullability. The
                                // central schema drives the select list.
                                var tableStoreDbSchema = this.GetSchemaTable(exportedDBConnection, table); //Store Database
                                var tableCentralDBSchema = this.GetSchemaTable(centralDBConnection, table); //Central Database
                                var storeFilter = this.BuildStoreFilter(tableStoreDbSchema, table, inputParams.DestinationStoreID);
                                var idColumn = this.GetIdColumn(tableStoreDbSchema, table);
                                // Duplicate detection needs an identity column. When duplicates
                                // exist, the select is grouped by ID and every column is wrapped
                                // in Max().
                                var hasDuplicates = !string.IsNullOrEmpty(idColumn) && this.CheckForDuplicates(centralDBConnection, table, idColumn, storeFilter, inputParams.DestinationStoreID);
                                var selectableColumns = this.GetSelectableFields(centralDBConnection, tableCentralDBSchema, table, hasDuplicates);
                                string queryFormatStatementCordinalQuery = this.BuildCommonSelectQuery(selectableColumns, table, inputParams.DestinationStoreID, storeFilter);
                                // Triggers are off while the table is emptied and refilled, so
                                // neither the delete nor the bulk inserts fire them. They are
                                // enabled again after the last batch.
                                this.DisableAllTriggers(exportedDBConnection, table);
                                // The store table is emptied first, so after a successful copy it
                                // holds only the rows selected from central or the template.
                                this.DeleteAllTablesRecords(exportedDBConnection, table);
                                bool hasMorerecordsToProcess = false;
                                int numOfRecordsForProcessing = 0;
                                int currentMaxRecId = 0;
                                int currentCopyStatus = 0;
                                // Only used for the progress text. It ignores the batch windows
                                // and counts every row that matches the store filter.
                                int totalNoOfRecords = this.GetTotalNumOfRecordsForProcessing(centralDBConnection, table, storeFilter, inputParams.DestinationStoreID);
                                // A do-while, so a table with no identity column still gets one
                                // pass. Its query has no TOP or ID filter and copies everything at
                                // once.
                                do
                                {
                                    // The query is built from the previous window's upper ID
                                    // before currentMaxRecId moves forward, so this batch reads
                                    // IDs above the old bound and the next one starts past this
                                    // window.
                                    queryForCentralDb = this.BuildBatchSelectQuery(queryFormatStatementCordinalQuery, idColumn, currentMaxRecId, hasDuplicates, table);
                                    if (!string.IsNullOrEmpty(idColumn))
                                    {
                                        // Count and upper ID are taken for the same window: the
                                        // next _batchSize IDs above the bound, in ID order. For
                                        // example, with 12000 rows and batch 5000 the bounds go 0
                                        // → 5000 → 10000, and the third window counts 2000, which
                                        // ends the loop.
                                        numOfRecordsForProcessing = this.GetNumOfRecordsForProcessing(centralDBConnection, table, storeFilter, idColumn, currentMaxRecId, inputParams.DestinationStoreID);
                                        currentMaxRecId = this.GetMaxRecordId(centralDBConnection, table, storeFilter, idColumn, currentMaxRecId, hasDuplicates, inputParams.DestinationStoreID);
                                        // Only a full window continues. With exactly 10000 rows, a
                                        // third pass counts 0 rows and ends the loop.
                                        hasMorerecordsToProcess = numOfRecordsForProcessing == this._batchSize;
                                    }
                                    if (tablesToBeCompared.Contains(table))
                                    {
                                        if (string.Equals(table, "supplierlist", StringComparison.OrdinalIgnoreCase))
                                        {
                                            // The placeholder that BuildCommonSelectQuery appended
                                            // to SupplierList's select list becomes two
                                            // subqueries. They return the central Item and
                                            // Supplier SyncGuids as FR_ItemID and FR_SupplierID,
                                            // the columns the temp table expects.
                                            queryForCentralDb = queryForCentralDb.Replace("%FOREIGNKEY%",
                                            ", (SELECT TOP (1) [SyncGuid] FROM [Item] WHERE [Item].ID = [" + table + "].ItemID) AS 'FR_ItemID', (SELECT TOP (1) [SyncGuid] FROM [Supplier] WITH (NOLOCK) WHERE [Supplier].ID = [" + table + "].[SupplierID]) AS 'FR_SupplierID'");
                                        }
                                        this.GenerateAtStoreDb(centralDBConnection, exportedDBConnection, tableStoreDbSchema, table, queryForCentralDb, inputParams.DestinationStoreID, selectableColumns);
                                    }
                                    else
                                    {
                                        this.CopyToStoreDb(centralDBConnection, exportedDBConnection, tableStoreDbSchema, table, queryForCentralDb, inputParams.DestinationStoreID, selectableColumns);
                                    }
                                    currentCopyStatus += numOfRecordsForProcessing;
                                    // Per-table percentage: after two full windows of a 12000-row
                                    // table, 100 * 10000 / 12000 rounds to 83. Tables without an
                                    // identity column never add to currentCopyStatus, so they show
                                    // 0 unless their total is 0, which shows 100.
                                    var percentage = totalNoOfRecords != 0 ? (int)Math.Round((double)(100 * (currentCopyStatus)) / totalNoOfRecords) : 100;
                                    this.ReportProgress(fieldsExportCounter * 100 / totalCount, new ExportStoreProgressReport((short)(isTableFromTemplateDatabase ? FixedProgressStatus.StatusInProcessCopy : FixedProgressStatus.StatusInProcessExport), table, $"({currentCopyStatus}/{totalNoOfRecords}) ({percentage}%)"));
                                } while (hasMorerecordsToProcess);
                                this.EnableAllTriggers(exportedDBConnection, table);
                                this.ReportProgress(fieldsExportCounter * 100 / totalCount, new ExportStoreProgressReport(isTableFromTemplateDatabase ? (short)FixedProgressStatus.StatusFinishedCopy : (short)FixedProgressStatus.StatusFinishedExport, table));
                            }
                            catch (Exception ex)
                            {
                                var errorMessage = ex.ToString();

                                // Each inner exception's full text is appended to the message on a
                                // new line.
                                while (ex.InnerException != null)
                                {
                                    ex = ex.InnerException;
                                    errorMessage = errorMessage + "\r\n" + ex.ToString();
                                }
                                // The failed table gets an error status, then its entry is logged
                                // and the loop moves to the next table. Its triggers are not
                                // re-enabled here.
                                this.ReportProgress(fieldsExportCounter * 100 / totalCount, new ExportStoreProgressReport(isTableFromTemplateDatabase ? (short)FixedProgressStatus.StatusErrorCopy : (short)FixedProgressStatus.StatusErrorExport, table));
                                _errorsInExporting.AppendLine();
                                _errorsInExporting.AppendFormat("Error while {1} {0}", table, _dataFromTemplateDatabase.ContainsKey(table) ? "Copying" : "Exporting");
                                _errorsInExporting.AppendLine();
                                _errorsInExporting.Append(errorMessage);
                                _errorsInExporting.Append("....");
                            }
                        }
                    }
                    // Runs after all tables, unless cancelled, so the new store database has at
                    // least one cashier.
                    this.PrepareStoreLogin(exportedDBConnection);
                }
            }
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Fills in the %BATCHSIZE% placeholder and adds the window filter. Example: "SELECT
        /// DISTINCT TOP 5000 [Tax].[ID], … FROM [Tax] WHERE [Tax].STOREID=7 AND [Tax].[ID] &gt;
        /// 5000 ORDER BY [Tax].[ID]". The raw ID column is selected first, alongside the aliased
        /// list.
        /// </summary>
        private string BuildBatchSelectQuery(string selectQry, string idColumn, int currentMaxRecId, bool hasDuplicates, string table)
        {
            // Without an identity column the placeholder is dropped and the whole filtered table
            // comes back in one query.
            if (string.IsNullOrEmpty(idColumn))
            {
                return selectQry.Replace("%BATCHSIZE%", string.Empty);
            }

            string replaceQry = selectQry.Replace("%BATCHSIZE%", string.Format("TOP {0} {1}, ", this._batchSize, idColumn));
            // A plain substring test for "WHERE" decides whether the ID bound extends the store
            // filter or starts a new clause. The Item query has only a JOIN condition, so it gets
            // a fresh WHERE.
            string whereClause = selectQry.Contains("WHERE") ? string.Format(" AND {0} > {1}", idColumn, currentMaxRecId) : string.Format(" WHERE {0} >{1}", idColumn, currentMaxRecId);
            string groupBy = hasDuplicates ? " GROUP BY " + idColumn : string.Empty;
            string orderBy = " ORDER BY " + idColumn;

            if (string.Equals(table, "supplierlist", StringComparison.OrdinalIgnoreCase))
            {
                // SupplierList rows are only selected when both their Item and Supplier SyncGuids
                // resolve in central, so every copied row can be re-keyed in the store.
                whereClause += " AND (SELECT TOP(1)[SyncGuid] FROM[Item] WHERE[Item].ID = [" + table + "].ItemID) IS NOT NULL AND (SELECT TOP(1)[SyncGuid] FROM[Supplier] WITH(NOLOCK) WHERE[Supplier].ID = [" + table + "].[SupplierID]) IS NOT NULL";
            }
            return string.Concat(replaceQry, " ", whereClause, " ", groupBy, " ", orderBy);
        }

        /// <summary>
        /// Build Cordinal Query like 'Select ID,Deleted,ModifiedOn,Createdon,SyncGuid From Table'
        /// </summary>
        /// <param name="selectableColumns"></param>
        /// <param name="table"></param>
        /// <param name="storeId"></param>
        /// <param name="storeFilter"></param>
        /// <returns></returns>
        private string BuildCommonSelectQuery(string selectableColumns, string table, int storeId, string storeFilter)
        {
            // Item is joined to this store's ItemDynamic row and takes no StoreID filter. Linked
            // columns chosen in GetSelectableFields can read from the joined table.
            if (string.Equals(table, "item", StringComparison.OrdinalIgnoreCase))
            {
                return String.Format(@"Select DISTINCT %BATCHSIZE%  {0}  FROM [ITEM] LEFT OUTER JOIN [ITEMDYNAMIC] ON
                                                 [ITEM].[ID]=[ITEMDYNAMIC].[ITEMID] AND [ITEMDYNAMIC].[STOREID]={1}", selectableColumns, storeId);
            }
            else if (string.Equals(table, "supplierlist", StringComparison.OrdinalIgnoreCase))
            {
                // Placeholder later replaced in OnDoWork by the two foreign SyncGuid subqueries.
                // SupplierList then takes the generic query below.
                selectableColumns += "%FOREIGNKEY%";
            }
            else if (string.Equals(table, "ar_ledgerentrydetail".ToLower(), StringComparison.OrdinalIgnoreCase))
            {
                // AR_LedgerEntryDetail is limited to this store through its parent AR_LedgerEntry
                // rows rather than a StoreID column of its own.
                string joinClause = string.Format(" JOIN [AR_LedgerEntry] ON [AR_LedgerEntryDetail].LedgerEntryID = [AR_LedgerEntry].ID AND [AR_LedgerEntry].StoreID = {0}", storeId);
                return "SELECT DISTINCT %BATCHSIZE%  " + selectableColumns + " FROM [" + table + "] " + joinClause + " " + storeFilter + " ";
            }
            return "SELECT DISTINCT %BATCHSIZE%  " + selectableColumns + " FROM [" + table + "] " + storeFilter + " ";
        }

        /// <summary>
        /// Build Store table also In same Database like 'WHERE StoreId IN (101010,1001010) OR StoreId =0'
        /// </summary>
        /// <param name="dtTableScheman"></param>
        /// <param name="table"></param>
        /// <param name="storeId"></param>
        /// <returns></returns>
        private string BuildStoreFilter(DataTable dtTableScheman, string table, int storeId)
        {
            // A table without a StoreID column gets no filter, so all its rows are copied.
            if (!dtTableScheman.AsEnumerable().Any(fld => fld.Field<string>("ColumnName").Equals("StoreID", StringComparison.OrdinalIgnoreCase)))
            {
                return string.Empty;
            }

            // The table info is dereferenced below, so a table with a StoreID column needs an
            // ExportTableInfos entry. Example for store 7: "WHERE [Tax].STOREID IN (7, 0)" when
            // default-store rows are included, else "WHERE [Tax].STOREID=7".
            var tableInfo = TableHelper.ExportTableInfos.FirstOrDefault(t => t.Table.Equals(table, StringComparison.OrdinalIgnoreCase));
            //If table has field storeID and need to copy default, store then copy for given store and default store 
            if (table != null && tableInfo.IncludeDefaultStoreID)
            {
                return string.Format("WHERE [{0}].STOREID IN ({1}, 0)", table, storeId);
            }
            return string.Format("WHERE [{0}].STOREID={1}", table, storeId);
        }

        /// <summary>
        /// Checks for duplicates entries and group them by the given column
        /// </summary>
        /// <param name="connection">Database connection</param>
        /// <param name="table">Table name</param>
        /// <param name="idColumn">The column by which the method will group by</param>
        /// <param name="storeFilter">Store filter with where clause</param>
        /// <returns>True or False</returns>
        private bool CheckForDuplicates(SqlConnection connection, string table, string idColumn, string storeFilter)
        {
            // Returns one row per repeated ID with its count. ExecuteScalar reads the first cell,
            // and with no repeats there is no row, which Dapper turns into 0, giving false. A
            // command timeout of 0 means no time limit.
            var query = "SELECT COUNT(" + idColumn + ") FROM [" + table + "] " + storeFilter + " GROUP BY " + idColumn + " HAVING COUNT(" + idColumn + ") > 1";
            return connection.ExecuteScalar<int>(query, commandTimeout: 0) > 0;
        }

        /// <summary>
        /// Checks for duplicates entries and group them by the given column
        /// </summary>
        /// <param name="connection">Database connection</param>
        /// <param name="table">Table name</param>
        /// <param name="idColumn">The column by which the method will group by</param>
        /// <param name="storeFilter">Store filter with where clause</param>
        /// <param name="storeId">Store ID</param>
        /// <returns>True or False</returns>
        private bool CheckForDuplicates(SqlConnection connection, string table, string idColumn, string storeFilter, int storeId)
        {
            var query = string.Empty;
            if (string.Equals(table, "ar_ledgerentrydetail".ToLower(), StringComparison.OrdinalIgnoreCase))
            {
                // AR_LedgerEntryDetail uses the parent-table join instead of the store filter,
                // matching the query that will page over it.
                string joinClause = string.Format(" JOIN [AR_LedgerEntry] ON [AR_LedgerEntryDetail].LedgerEntryID = [AR_LedgerEntry].ID AND [AR_LedgerEntry].StoreID = {0}", storeId);
                query = "SELECT COUNT(" + idColumn + ") FROM [" + table + "] " + joinClause + " GROUP BY " + idColumn + " HAVING COUNT(" + idColumn + ") > 1";
            }
            else
            {
                query = "SELECT COUNT(" + idColumn + ") FROM [" + table + "] " + storeFilter + " GROUP BY " + idColumn + " HAVING COUNT(" + idColumn + ") > 1";
            }

            return connection.ExecuteScalar<int>(query, commandTimeout: 0) > 0;
        }

        /// <summary>
        /// Checks for table existence in database
        /// </summary>
        /// <param name="connection">Database connection</param>
        /// <param name="table">Table name</param>
        /// <returns>True or False</returns>
        private bool CheckTableExistence(SqlConnection connection, string table)
        {
            // Parameterized check against INFORMATION_SCHEMA.TABLES in any schema of the current
            // database.
            var query = "select COUNT(TABLE_NAME) from information_Schema.tables where TABLE_NAME=@table";
            return connection.ExecuteScalar<int>(query, new { table }, commandTimeout: 0) > 0;
        }

        /// <summary>
        /// Copies one batch into the store table inside a store-side transaction, from either the
        /// in-memory template table or the central query. The central query result is read fully
        /// into memory so DBNull values can be replaced before writing.
        /// </summary>
        private void CopyToStoreDb(SqlConnection centralConnection, SqlConnection storeConnection, DataTable dtTableSchemaStoreDb, string table, string querySelectCentral, int storeId, string selectableColumns)
        {
            // Declared outside the try so the finally can turn IDENTITY_INSERT off even after a
            // rollback.
            bool didWeEnableIdentityInsert = false;

            try
            {
                // The transaction covers the bulk write. On any failure it is rolled back and the
                // exception rethrown, so OnDoWork logs the table as failed.
                using (SqlTransaction tran = storeConnection.BeginTransaction())
                {
                    // we use a transaction so that if some error occur, we won't override old data
                    try
                    {
                        IDataReader reader = centralConnection.ExecuteReader(querySelectCentral, commandTimeout: 0);
                        try
                        {
                            // An exact, case-sensitive name match. Tables flagged
                            // ShouldCreateNewIdentity let the store assign new identity values,
                            // while all others keep the central IDs.
                            var tableInfo = TableHelper.ExportTableInfos.FirstOrDefault(t => t.Table == table);
                            SqlBulkCopyOptions options = tableInfo != null && tableInfo.ShouldCreateNewIdentity ? SqlBulkCopyOptions.Default : SqlBulkCopyOptions.KeepIdentity;

                            bool hasIdentityColumn = dtTableSchemaStoreDb.AsEnumerable().Any(fld => fld.Field<bool>("IsIdentity"));
                            // if we keep the identity values and have an identity column, we need prior to insert to SET IDENTITY_INSERT ON
                            if (options == SqlBulkCopyOptions.KeepIdentity && hasIdentityColumn)
                            {
                                // Runs inside the transaction. A failure is only logged as a
                                // warning and the copy continues.
                                try
                                {
                                    storeConnection.Execute("SET IDENTITY_INSERT [" + table + "] ON", transaction: tran);
                                    didWeEnableIdentityInsert = true;
                                }
                                catch (Exception enableException)
                                {
                                    _errorsInExporting.AppendLine("Warning: Could not enable IDENTITY_INSERT for table '" + table + "': " + enableException.Message);
                                }
                            }

                            using (SqlBulkCopy bulkCopy = new SqlBulkCopy(storeConnection, options, tran))
                            {
                                //sets the size of 1 batch. The whole blob of data will be split in batches for optimization
                                bulkCopy.BatchSize = _batchSize;

                                //The write should be stopped after 16,67 minutes
                                bulkCopy.BulkCopyTimeout = 1000;

                                //Sets our destination table
                                bulkCopy.DestinationTableName = "[" + table + "]";

                                // Template-sourced tables are written from memory, not from the
                                // central reader.
                                if (this._dataFromTemplateDatabase.ContainsKey(table))
                                {
                                    // add the columns of the store database missing from the template data
                                    foreach (var newCol in dtTableSchemaStoreDb.AsEnumerable().Select(fld => fld.Field<string>("ColumnName")).Where(c => !this._dataFromTemplateDatabase[table].Columns.Contains(c)))
                                    {
                                        var sourceColumn = dtTableSchemaStoreDb.AsEnumerable().FirstOrDefault(rw => rw.Field<string>("ColumnName") == newCol);
                                        var colType = sourceColumn.Field<Type>("DataType");
                                        var dataColumn = new DataColumn(newCol, colType);
                                        this._dataFromTemplateDatabase[table].Columns.Add(dataColumn);
                                        this._dataFromTemplateDatabase[table].AsEnumerable().ToList().ForEach(dr => dr[newCol] = GetDefaultValue(sourceColumn.Field<string>("DataTypeName"), storeId));
                                    }

                                    // set all DBNull values of non nullable columns to a default value based on their type
                                    foreach (DataRow row in this._dataFromTemplateDatabase[table].Rows)
                                    {
                                        // Type names here are lowercase .NET names such as "int32"
                                        // or "string", which GetDefaultValue maps to 0 and the
                                        // empty string.
                                        foreach (DataColumn column in this._dataFromTemplateDatabase[table].Columns)
                                        {
                                            if (!column.AllowDBNull)
                                            {
                                                if (row.IsNull(column))
                                                {
                                                    row[column] = GetDefaultValue(column.DataType.Name.ToLower(), storeId);
                                                }
                                            }
                                        }
                                    }
                                    // writes the copying data
                                    bulkCopy.WriteToServer(this._dataFromTemplateDatabase[table]);
                                }
                                else
                                {
                                    // Maps by name each store column whose name appears in the
                                    // select list. The test is a substring match on the joined
                                    // select text, not an exact column match.
                                    foreach (DataRow schemaRow in dtTableSchemaStoreDb.Rows)
                                    {
                                        if (selectableColumns.Contains(Convert.ToString(schemaRow["ColumnName"])))
                                        {
                                            bulkCopy.ColumnMappings.Add(Convert.ToString(schemaRow["ColumnName"]), Convert.ToString(schemaRow["ColumnName"]));
                                        }
                                    }

                                    // The batch is loaded whole, up to _batchSize rows when paged
                                    // and the full table otherwise, so nulls can be patched before
                                    // writing.
                                    var centralData = new DataTable();
                                    centralData.Load(reader);

                                    // nullability of the columns in the store database
                                    var storeColumnsAllowDbNull = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
                                    foreach (DataRow schemaRow in dtTableSchemaStoreDb.Rows)
                                    {
                                        var columnName = schemaRow.Field<string>("ColumnName");
                                        var allowDbNull = schemaRow.Field<bool>("AllowDBNull");
                                        storeColumnsAllowDbNull[columnName] = allowDbNull;
                                    }

                                    foreach (DataRow row in centralData.Rows)
                                    {
                                        foreach (DataColumn column in centralData.Columns)
                                        {
                                            // Central non-nullable columns were already wrapped in
                                            // ISNULL. The second check catches columns that are
                                            // nullable in central but NOT NULL in the store, using
                                            // the case-insensitive dictionary built above.
                                            if (!column.AllowDBNull && row.IsNull(column))
                                            {
                                                row[column] = GetDefaultValue(column.DataType.Name.ToLower(), storeId);
                                            }
                                            bool storeAllowsDbNull;
                                            if (storeColumnsAllowDbNull.TryGetValue(column.ColumnName, out storeAllowsDbNull) && !storeAllowsDbNull && row.IsNull(column))
                                            {
                                                row[column] = GetDefaultValue(column.DataType.Name.ToLower(), storeId);
                                            }
                                        }
                                    }
                                    bulkCopy.WriteToServer(centralData);
                                }
                                bulkCopy.Close();
                            }
                            reader.Close();
                        }
                        finally
                        {
                            if (reader != null)
                            {
                                reader.Dispose();
                            }
                        }
                        // Commits only after the write succeeds, so a failed batch leaves none of
                        // its rows in the store table.
                        tran.Commit();
                    }
                    catch (Exception)
                    {
                        tran.Rollback();
                        throw;
                    }
                }
            }
            finally
            {
                // we must turn off identity insert if we've turned it on before any further actions
                
                if (didWeEnableIdentityInsert)
                {
                    // SQL Server allows IDENTITY_INSERT ON for only one table per session, and a
                    // rollback does not undo SET options. Leaving it on would make the next
                    // table's SET fail, so it is switched off here in a separate transaction.
                    try
                    {
                        using (SqlTransaction tran = storeConnection.BeginTransaction())
                        {
                            storeConnection.Execute("SET IDENTITY_INSERT [" + table + "] OFF", transaction: tran);
                            tran.Commit();
                        }
                    }
                    catch (Exception disableException)
                    {
                        _errorsInExporting.AppendLine("Warning: Failed to turn off IDENTITY_INSERT for table '" + table + "': " + disableException.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Merges SupplierList rows into the store by SyncGuid. Central rows are bulk-copied into a
        /// session temp table, their foreign keys are resolved to store IDs, and only missing rows
        /// are inserted. No transaction wraps these steps.
        /// </summary>
        private void GenerateAtStoreDb(SqlConnection centralConnection, SqlConnection storeConnection, DataTable dtTableSchemaStoreDb, string table, string querySelectCentral, int storeId, string selectableColumns)
        {
            try
            {
                //We need this table to avoid adding duplicate records
                //It holds the supplier list columns plus two columns with the SyncGuids of the item and the supplier,
                //used to resolve the foreign keys in the store database.
                var tempTableName = "#tempEssentialTables" + Guid.NewGuid().ToString("N");
                // A new GUID suffix gives each batch its own temp table. A table from an earlier
                // batch stays on the open store session.
                Console.WriteLine(tempTableName);
                using (SqlCommand cmdCreateTempTable = new SqlCommand(string.Format(SqlPrepareInsertSupplierItem, tempTableName), storeConnection))
                {
                    cmdCreateTempTable.ExecuteNonQuery();
                }

                //We query the central database for the supplier list and copy it into the temporary table of the store database
                using (SqlCommand getCtx = new SqlCommand(querySelectCentral, centralConnection))
                {
                    using (SqlDataReader ctx = getCtx.ExecuteReader())
                    {
                        using (SqlBulkCopy bulkCopy = new SqlBulkCopy(storeConnection))
                        {
                            //sets the size of 1 batch. The whole blob of data will be split in batches for optimization
                            bulkCopy.BatchSize = this._batchSize;

                            //The bulk copy could take long, we don't care
                            bulkCopy.BulkCopyTimeout = 1000;

                            bulkCopy.DestinationTableName = "[" + tempTableName + "]";

                            //Declaring mappings
                            foreach (DataRow dr in dtTableSchemaStoreDb.Rows)
                            {
                                if (selectableColumns.Contains(Convert.ToString(dr["ColumnName"])))
                                {
                                    bulkCopy.ColumnMappings.Add(Convert.ToString(dr["ColumnName"]), Convert.ToString(dr["ColumnName"]));
                                }
                            }
                            
                            // The two SyncGuid columns are not in the store schema, so they need
                            // explicit mappings.
                            bulkCopy.ColumnMappings.Add("FR_ItemID", "FR_ItemID");
                            bulkCopy.ColumnMappings.Add("FR_SupplierID", "FR_SupplierID");
                            bulkCopy.WriteToServer(ctx);
                        }
                    }
                }

                //Resolves the foreign keys in the temporary table and inserts the missing records into the supplier list
                using (SqlCommand cmdUpdateData = new SqlCommand(string.Format(SqlInsertSupplierListToStore, tempTableName), storeConnection))
                {
                    // Must run after the bulk copy: it reads the temp table's FR columns to set
                    // ItemID and SupplierID before inserting.
                    cmdUpdateData.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void DeleteAllTablesRecords(SqlConnection connection, string table)
        {
            connection.Execute("DELETE FROM [" + table + "]");
        }

        private void DisableAllTriggers(SqlConnection connection, string table)
        {
            connection.Execute("DISABLE TRIGGER ALL ON [" + table + "];");
        }

        private void EnableAllTriggers(SqlConnection connection, string table)
        {
            connection.Execute("ENABLE TRIGGER ALL ON [" + table + "] ");
        }

        private string GenerateConnectionString(string connectionString, int timeout)
        {
            // Keeps every other setting of the given string and overrides only Connect Timeout. A
            // malformed string throws ArgumentException from the builder.
            System.Data.SqlClient.SqlConnectionStringBuilder sBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(connectionString);
            sBuilder.ConnectTimeout = timeout;
            return sBuilder.ToString();
        }

        private IList<string> GetComputedColumns(SqlConnection connection, string table)
        {
            // OBJECT_ID resolves the name in the default schema. The computed column names
            // returned are left out of the select list because computed values cannot be inserted.
            var query = @"SELECT name AS [Computed Column]
                            FROM sys.computed_columns
                            WHERE object_id = OBJECT_ID(@table)";

            return connection.Query<string>(query, new { table }).ToList();
        }

        private string GetConfigurationTableScript()
        {
            // Fixed schema for the store's Configuration table, with a nonclustered primary key on
            // the identity ID. The text columns the Store data fills are 14 to 30 characters wide,
            // which is why BackupTemplateDataAsync shortens some of them.
            return @"CREATE TABLE [dbo].[Configuration](
                [AccountDefaultID][int] NOT NULL CONSTRAINT[DF_Configuration_AccountDefaultID]  DEFAULT(0),
                [AccountMonthlyClosingDay] [smallint] NOT NULL CONSTRAINT[DF_Configuration_AccountMonthlyClosingDay] DEFAULT(15),
	            [CostUpdateMethod] [int] NOT NULL CONSTRAINT[DF_Configuration_CostUpdateMethod] DEFAULT(0),
	            [HQCreationDate] [datetime] NULL,
	            [LastBackupMessage] [datetime] NULL,
	            [LastUpdated] [datetime] NOT NULL CONSTRAINT[DF_Configuration_LastUpdated] DEFAULT(getdate()),
	            [LayawayDeposit] [real] NOT NULL CONSTRAINT[DF_Configuration_LayawayDeposit] DEFAULT(0),
	            [LimitItem] [float] NOT NULL CONSTRAINT[DF_Configuration_LimitItem] DEFAULT(0),
	            [LimitPurchase] [money] NOT NULL CONSTRAINT[DF_Configuration_LimitPurchase] DEFAULT(0),
	            [LimitTimeFrame] [int] NOT NULL CONSTRAINT[DF_Configuration_LimitTimeFrame] DEFAULT(0),
	            [LimitType] [int] NOT NULL CONSTRAINT[DF_Configuration_LimitType] DEFAULT(0),
	            [SerialNumber] [varchar] (50)  NULL,
	            [StoreCountry] [nvarchar] (20) NOT NULL CONSTRAINT[DF_Configuration_StoreCountry] DEFAULT(''),
	            [StoreID] [int] NOT NULL CONSTRAINT[DF_Configuration_StoreID] DEFAULT(0),
	            [StoreState] [nvarchar] (20) NOT NULL CONSTRAINT[DF_Configuration_StoreState] DEFAULT(''),
	            [SyncID] [int] NOT NULL CONSTRAINT[DF_Configuration_SyncID] DEFAULT(0),
	            [TaxSystem] [int] NOT NULL CONSTRAINT[DF_Configuration_TaxSystem] DEFAULT(1),
	            [VATRegistrationNumber] [nvarchar] (20)  NOT NULL CONSTRAINT[DF_Configuration_VATRegistrationNumber] DEFAULT(''),
	            [ID] [int] IDENTITY(1,1) NOT NULL,
                [StoreName] [nvarchar] (30) NOT NULL CONSTRAINT[DF_Configuration_StoreName] DEFAULT(''),
	            [StoreAddress1] [nvarchar] (30) NOT NULL CONSTRAINT[DF_Configuration_StoreAddress1] DEFAULT(''),
	            [StoreAddress2] [nvarchar] (30) NOT NULL CONSTRAINT[DF_Configuration_StoreAddress2] DEFAULT(''),
	            [StoreCity] [nvarchar] (30) NOT NULL CONSTRAINT[DF_Configuration_StoreCity] DEFAULT(''),
	            [StoreZip] [nvarchar] (15)  NOT NULL CONSTRAINT[DF_Configuration_StoreZip] DEFAULT(''),
	            [StorePhone] [nvarchar] (14)  NOT NULL CONSTRAINT[DF_Configuration_StorePhone] DEFAULT(''),
	            [StoreFax] [nvarchar] (14) NOT NULL CONSTRAINT[DF_Configuration_StoreFax] DEFAULT(''),
	            [QuoteExpirationDays] [smallint] NOT NULL CONSTRAINT[DF_Configuration_QuoteExpirationDays] DEFAULT(0),
	            [BackOrderExpirationDays] [smallint] NOT NULL CONSTRAINT[DF_Configuration_BackOrderExpirationDays] DEFAULT(0),
	            [LayawayExpirationDays] [smallint] NOT NULL CONSTRAINT[DF_Configuration_LayawayExpirationDays] DEFAULT(0),
	            [WorkOrderDueDays] [smallint] NOT NULL CONSTRAINT[DF_Configuration_WorkOrderDueDays] DEFAULT(0),
	            [LayawayFee] [money] NOT NULL CONSTRAINT[DF_Configuration_LayawayFee] DEFAULT(0),
	            [ReceiptCount] [int] NOT NULL CONSTRAINT[DF_Configuration_ReceiptCount] DEFAULT(1),
	            [ReceiptCount2] [int] NOT NULL CONSTRAINT[DF_Configuration_ReceiptCount2] DEFAULT(0),
	            [EDCTimeout] [int] NOT NULL CONSTRAINT[DF_Configuration_EDCTimeout] DEFAULT(120),
	            [WorkOrderDeposit] [float] NOT NULL CONSTRAINT[DF_Configuration_WorkOrderDeposit] DEFAULT(0.1),
	            [PriceCalculationRule] [int] NOT NULL CONSTRAINT[DF_Configuration_PriceCalculationRule] DEFAULT(0),
	            [Options] [int] NOT NULL CONSTRAINT[DF_Configuration_Options] DEFAULT(0),
	            [StoreEmail] [nvarchar] (255) NOT NULL CONSTRAINT[DF_Configuration_StoreEmail] DEFAULT(''),
	            [TaxBasis] [int] NOT NULL CONSTRAINT[DF_Configuration_TaxBasis] DEFAULT(0),
	            [TaxField] [int] NOT NULL CONSTRAINT[DF_Configuration_TaxField] DEFAULT(0),
	            [ItemTaxID] [int] NOT NULL CONSTRAINT[DF_Configuration_ItemTaxID] DEFAULT(0),
	            [DBTimeStamp] [timestamp] NULL,
	            [DefaultTenderID] [int] NOT NULL CONSTRAINT[DF_Configuration_DefaultTenderID] DEFAULT(0),
	            [Options2] [int] NOT NULL CONSTRAINT[DF_Configuration_Options2] DEFAULT(0),
	            [VoucherExpirationDays] [int] NOT NULL CONSTRAINT[DF_Configuration_VoucherExpirationDays] DEFAULT(0),
	            [EnableGlobalCustomers] [bit] NOT NULL CONSTRAINT[DF__Configura__Enabl__033C6B35] DEFAULT(0),
	            [DefaultGlobalCustomer] [bit] NOT NULL CONSTRAINT[DF__Configura__Defau__04308F6E] DEFAULT(0),
	            [SoftwareValidation1] [varchar] (128)  NULL,
	            [SoftwareValidation2] [varchar] (128)  NULL,
	            [SoftwareValidation3] [varchar] (128)  NULL,
	            [SoftwareValidation4] [varchar] (128)  NULL,
	            [SoftwareValidation5] [varchar] (128)  NULL,
	            [VATDetailID] [nvarchar] (50)  NOT NULL CONSTRAINT[DF_Configuration_VATDetailID] DEFAULT(''),
	            [Options3] [int] NOT NULL CONSTRAINT[Df_Configuration_Options3] DEFAULT(0),
	            [Options4] [int] NOT NULL CONSTRAINT[Df_Configuration_Options4] DEFAULT(0),
	            [NextAutoAccountNumber] [int] NOT NULL CONSTRAINT[DF_Configuration_NextAutoAccountNumber] DEFAULT(0),
	            [AccountingInterface] [int] NOT NULL CONSTRAINT[DF_Configuration_AccountingInterface] DEFAULT(0),
	            [BillPostingAccount] [nvarchar] (100)  NOT NULL CONSTRAINT[DF_Configuration_BillPostingAccount] DEFAULT(''),
	            [AccountingFilename] [nvarchar] (150)  NOT NULL CONSTRAINT[DF_Configuration_AccountingFilename] DEFAULT(''),
	            [AccountingCompany] [nvarchar] (100)  NOT NULL CONSTRAINT[DF_Configuration_AccountingCompany] DEFAULT(''),
	            [PasswordExpireCheck] [bit] NOT NULL CONSTRAINT[DF_PasswordExpireCheck] DEFAULT((0)),
	            [PasswordWillExpire] [int] NOT NULL CONSTRAINT[DF_PasswordWillExpire] DEFAULT((0)),
	            [ReminderPeriod] [int] NOT NULL CONSTRAINT[DF_ReminderPeriod] DEFAULT((0)),
	            [KeepPasswordHistory] [int] NOT NULL CONSTRAINT[DF_KeepPasswordHistory] DEFAULT((0)),
	            [AccountLockedCheck] [bit] NOT NULL CONSTRAINT[DF_AccountLockedCheck] DEFAULT((0)),
	            [LockOutAttempts] [int] NOT NULL CONSTRAINT[DF_LockOutAttempts] DEFAULT((0)),
	            [LockOutPeriod] [int] NOT NULL CONSTRAINT[DF_LockOutPeriod] DEFAULT((0)),
	            [ComplexityRequired] [bit] NOT NULL CONSTRAINT[DF_ComplexityRequired] DEFAULT((0)),
	            [PasswordLength] [int] NOT NULL CONSTRAINT[DF_PasswordLength] DEFAULT((0)),
	            [NoOfUpperCase] [int] NOT NULL CONSTRAINT[DF_NoOfUpperCase] DEFAULT((0)),
	            [NoOfNumeric] [int] NOT NULL CONSTRAINT[DF_NoOfNumeric] DEFAULT((0)),
	            [NoOfSpecialChar] [int] NOT NULL CONSTRAINT[DF_NoOfSpecialChar] DEFAULT((0)),
	            [DefaultDistributionMethod] [int] NOT NULL CONSTRAINT[DF_Configuration_DefaultDistributionMethod] DEFAULT((0)),
	            [UseLandedCost] [bit] NOT NULL CONSTRAINT[DF_UseLandedCost] DEFAULT((0)),
	            [BackorderDeposit] [float] NOT NULL CONSTRAINT[DF_Configuration_BackorderDeposit] DEFAULT((0)),
	            [NumberFormat] [nvarchar] (25) NOT NULL CONSTRAINT[DF_Configuration_Numberformat] DEFAULT(''),
	            [NextNumber] [nvarchar] (25) NOT NULL CONSTRAINT[DF_Configuration_NextNumber] DEFAULT((0)),
	            [useAutonumberConfig] [bit] NOT NULL CONSTRAINT[DF_Configuration_useAutonumberConfig] DEFAULT((0)),
             CONSTRAINT[PK_Configuration] PRIMARY KEY NONCLUSTERED
            (
               [ID] ASC
            )WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]
            ) ON[PRIMARY]";
        }

        /// <summary>
        /// Accepts both SQL type names from schema tables ("money", "bit") and lowercase .NET names
        /// ("int32", "string"). Numeric and bit names give a boxed int 0, and "uniqueidentifier"
        /// gives a new store SyncGuid as a string. Every other name, including date types, falls to
        /// the empty string.
        /// </summary>
        private object GetDefaultValue(string dataTypeName, int destinationStoreID)
        {
            switch (dataTypeName)
            {
                case "decimal":
                case "money":
                case "int":
                case "int32":
                case "int64":
                case "bit":
                    return 0;
                case "string":
                    return string.Empty;
                case "uniqueidentifier":
                    return SyncGuidHelpers.GenerateSyncGuid(destinationStoreID).ToString();
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// For adding existing column to new created Table
        /// </summary>
        /// <param name="dataTypeName"></param>
        /// <param name="destinationStoreID"></param>
        /// <returns></returns>
        private string GetDefaultValueForNonNullableColumn(string dataTypeName, int destinationStoreID = 0)
        {
            // Returns SQL literal text used as the ISNULL fallback in GetSelectableFields. That
            // call passes no store ID, so 0 is used, and one GUID literal is generated per select
            // list: every null row in a batch gets that same value. For example, "bigint" gives
            // "0" and "nvarchar" gives "''".
            switch (dataTypeName)
            {
                case "decimal":
                case "money":
                case "int":
                case "bit":
                case "bigint":
                    return "0";
                case "string":
                    return "''";
                case "uniqueidentifier":
                    return "CAST('" + SyncGuidHelpers.GenerateSyncGuid(destinationStoreID).ToString() + "' AS uniqueidentifier)";
                default:
                    return "''";
            }
        }

        /// <summary>
        /// It will return IdentityColumn of table for Quering OrderBY
        /// </summary>
        /// <param name="dtTableScheman"></param>
        /// <param name="table"></param>
        /// <returns></returns>
        private string GetIdColumn(DataTable dtTableScheman, string table)
        {
            // SQL Server allows only one identity column per table, so SingleOrDefault finds at
            // most one. Returns a qualified name such as "[Tax].[ID]" for use in WHERE, GROUP BY
            // and ORDER BY, or the empty string when there is none.
            DataRow dr = dtTableScheman.AsEnumerable().SingleOrDefault(fld => fld.Field<bool>("IsIdentity"));
            if (dr == null)
            {
                return string.Empty;
            }
            var columnName = Convert.ToString(dr["ColumnName"]);
            var idColumn = "[" + table + "].[" + columnName + "]";
            return idColumn;
        }

        /// <summary>
        /// Set limits on central database quering and return max id of enumerable generated
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="table"></param>
        /// <param name="storeFilter"></param>
        /// <param name="idColumn"></param>
        /// <param name="currentMaxRecId"></param>
        /// <param name="hasDuplicates"></param>
        /// <returns>total max id</returns>
        private int GetMaxRecordId(SqlConnection connection, string table, string storeFilter, string idColumn, int currentMaxRecId, bool hasDuplicates)
        {
            // The inner query takes the next window of up to _batchSize IDs above the bound in ID
            // order, and the outer MAX gives its last ID, which becomes the next lower bound. With
            // duplicates, grouping makes each ID a single row.
            var selectTopRecId = hasDuplicates ? string.Format("SELECT TOP {0} MAX({1}) AS RecID", this._batchSize, idColumn) : string.Format("SELECT TOP {0} {1} AS RecID", this._batchSize, idColumn);
            var whereClause = !string.IsNullOrEmpty(storeFilter) ? string.Format("{0} AND {1}>{2}", storeFilter, idColumn, currentMaxRecId) : string.Format(" WHERE {0}>{1}", idColumn, currentMaxRecId);
            var groupBy = hasDuplicates ? "GROUP BY " + idColumn : string.Empty;
            var query = "Select Max(A.RecID) FROM(" + selectTopRecId + " FROM [" + table + "] " + whereClause + " " + groupBy + " ORDER BY " + idColumn + ")A";
            return connection.ExecuteScalar<int>(query, commandTimeout: 0);
        }

        /// <summary>
        /// Set limits on central database quering and return max id of enumerable generated
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="table"></param>
        /// <param name="storeFilter"></param>
        /// <param name="idColumn"></param>
        /// <param name="currentMaxRecId"></param>
        /// <param name="hasDuplicates"></param>
        /// <param name="storeId"></param>
        /// <returns>total max id</returns>
        private int GetMaxRecordId(SqlConnection connection, string table, string storeFilter, string idColumn, int currentMaxRecId, bool hasDuplicates, int storeId)
        {
            var selectTopRecId = hasDuplicates ? string.Format("SELECT TOP {0} MAX({1}) AS RecID", this._batchSize, idColumn) : string.Format("SELECT TOP {0} {1} AS RecID", this._batchSize, idColumn);
            var whereClause = !string.IsNullOrEmpty(storeFilter) ? string.Format("{0} AND {1}>{2}", storeFilter, idColumn, currentMaxRecId) : string.Format(" WHERE {0}>{1}", idColumn, currentMaxRecId);
            var groupBy = hasDuplicates ? "GROUP BY " + idColumn : string.Empty;
            var query = string.Empty;
            // AR_LedgerEntryDetail adds the parent join ahead of the window filter so the window
            // matches the rows its batch query reads.
            if (string.Equals(table, "ar_ledgerentrydetail".ToLower(), StringComparison.OrdinalIgnoreCase))
            {
                string joinClause = string.Format(" JOIN [AR_LedgerEntry] ON [AR_LedgerEntryDetail].LedgerEntryID = [AR_LedgerEntry].ID AND [AR_LedgerEntry].StoreID = {0}", storeId);
                query = "Select Max(A.RecID) FROM(" + selectTopRecId + " FROM [" + table + "] " + joinClause + " " + whereClause + " " + groupBy + " ORDER BY " + idColumn + ") A";
            }
            else
            {
                query = "Select Max(A.RecID) FROM(" + selectTopRecId + " FROM [" + table + "] " + whereClause + " " + groupBy + " ORDER BY " + idColumn + ") A";
            }
            return connection.ExecuteScalar<int>(query, commandTimeout: 0);
        }

        /// <summary>
        /// Gets the number of records for processing.
        /// </summary>
        /// <param name="connection">Database connection</param>
        /// <param name="table">Table name</param>
        /// <param name="storeFilter">Store filter clause</param>
        /// <param name="idColumn">The column to order by</param>
        /// <param name="currentMaxRecId">ID of the cuurently processing record</param>
        /// <returns>Total records</returns>
        private int GetNumOfRecordsForProcessing(SqlConnection connection, string table, string storeFilter, string idColumn, int currentMaxRecId)
        {
            // Counts the rows in the same window GetMaxRecordId measures. A count below _batchSize
            // marks the last window.
            string whereClause = string.IsNullOrEmpty(storeFilter) ? string.Format(" WHERE {0}>{1}", idColumn, currentMaxRecId) : string.Format("{0} AND {1}>{2}", storeFilter, idColumn, currentMaxRecId);
            return connection.ExecuteScalar<int>(string.Format("Select Count(A.RecID) FROM(SELECT TOP {0} {1} AS RecID FROM [{2}] {3} ORDER BY {4})A", _batchSize, idColumn, table, whereClause, idColumn), commandTimeout: 0);
        }

        /// <summary>
        /// Gets the number of records for processing.
        /// </summary>
        /// <param name="connection">Database connection</param>
        /// <param name="table">Table name</param>
        /// <param name="storeFilter">Store filter clause</param>
        /// <param name="idColumn">The column to order by</param>
        /// <param name="currentMaxRecId">ID of the cuurently processing record</param>
        /// <param name="storeId">Store ID</param>
        /// <returns>Total records</returns>
        private int GetNumOfRecordsForProcessing(SqlConnection connection, string table, string storeFilter, string idColumn, int currentMaxRecId, int storeId)
        {
            // Example for store filter "WHERE [Tax].STOREID=7" and bound 5000: "Select
            // Count(A.RecID) FROM(SELECT TOP 5000 [Tax].[ID] AS RecID FROM [Tax] WHERE
            // [Tax].STOREID=7 AND [Tax].[ID]>5000 ORDER BY [Tax].[ID])A".
            string whereClause = string.IsNullOrEmpty(storeFilter) ? string.Format(" WHERE {0}>{1}", idColumn, currentMaxRecId) : string.Format("{0} AND {1}>{2}", storeFilter, idColumn, currentMaxRecId);
            if (string.Equals(table, "ar_ledgerentrydetail".ToLower(), StringComparison.OrdinalIgnoreCase))
            {
                string joinClause = string.Format(" JOIN [AR_LedgerEntry] ON [AR_LedgerEntryDetail].LedgerEntryID = [AR_LedgerEntry].ID AND [AR_LedgerEntry].StoreID = {0}", storeId);
                return connection.ExecuteScalar<int>(string.Format("Select Count(A.RecID) FROM(SELECT TOP {0} {1} AS RecID FROM [{2}] {3} {4} ORDER BY {5})A", _batchSize, idColumn, table, joinClause, whereClause, idColumn), commandTimeout: 0);
            }
            return connection.ExecuteScalar<int>(string.Format("Select Count(A.RecID) FROM(SELECT TOP {0} {1} AS RecID FROM [{2}] {3} ORDER BY {4})A", _batchSize, idColumn, table, whereClause, idColumn), commandTimeout: 0);
        }

        /// <summary>
        /// Gets the schema table of database table object
        /// </summary>
        /// <param name="connection">Database connection</param>
        /// <param name="table">Table name</param>
        /// <returns>Reference of DataTable for given connection 
        /// with schema for only one columns with properties for accessing the value</returns>
        private DataTable GetSchemaTable(SqlConnection connection, string table)
        {
            using (var cmd = new SqlCommand(
                string.Format("Select * from [{0}]", table), connection))
            {
                // SchemaOnly returns column metadata without rows. Each schema row describes one
                // column with fields such as ColumnName, DataType, DataTypeName, ColumnSize,
                // AllowDBNull and IsIdentity, which the rest of this class reads.
                using (var dr = cmd.ExecuteReader(CommandBehavior.SchemaOnly))
                {
                    var schemaTable = dr.GetSchemaTable();
                    dr.Close();
                    return schemaTable;
                }
            }
        }

        /// <summary>
        /// Check whethwr select column exits in Central Column And give Position
        /// </summary>
        /// <param name="centralDbConnection">Central DB Connection</param>
        /// <param name="centralTableSchema">Central DB Table Schema</param>
        /// <param name="tableName">Table Name</param>
        /// <param name="hasDuplicates">duplicate value for selectable column</param>
        /// <returns>Select Columns</returns>
        private string GetSelectableFields(SqlConnection centralDbConnection, DataTable centralTableSchema, string tableName, bool hasDuplicates)
        {
            var selectColumns = new List<string>();
            string columnName = string.Empty;
            string otherTableName = string.Empty;
            // Optional link that redirects chosen columns of this table to another table's column,
            // such as the table joined in by BuildCommonSelectQuery.
            var tableLink = TableHelper.ExportTableInfos
                .FirstOrDefault(t => t.Table == tableName)?.TableLink;
            var computedColumns = this.GetComputedColumns(centralDbConnection, tableName);
            foreach (DataRow drModel in centralTableSchema.Rows)
            {
                // Timestamp columns are skipped because the server generates their values and they
                // cannot be inserted.
                if (Convert.ToString(drModel["DataTypeName"]).ToLower() == "timestamp")
                    continue;
                columnName = Convert.ToString(drModel["ColumnName"]);
                if (computedColumns.Contains(columnName))
                {
                    continue;
                }
                // The source column may be redirected to the linked table, but the alias below
                // always keeps the column name from the central schema, so the result still
                // matches the store table's column.
                otherTableName = tableName;
                if (tableLink != null)
                {
                    var columnToBeMapped = tableLink.Columns
                                        .FirstOrDefault(t => t.Item1 == columnName);
                    if (columnToBeMapped != null)
                    {
                        otherTableName = tableLink.OtherTableName;
                        columnName = columnToBeMapped.Item2;
                    }
                }
                var targetcoumnane = Convert.ToString(drModel["ColumnName"]);
                switch (Convert.ToString(drModel["DataTypeName"]))
                {
                    // Bit is converted to int, which also allows the Max() wrapper below, since
                    // MAX does not accept bit.
                    case "bit":
                        columnName = "Convert(int,[" + otherTableName + "].[" + columnName + "])";
                        break;
                    case "image":
                        columnName = "Convert(varbinary,[" + otherTableName + "].[" + columnName + "])";
                        break;
                    // An nvarchar(max) column reports a ColumnSize of 2147483647, so anything from
                    // 4000 up becomes nvarchar(max) instead of a fixed length.
                    case "nvarchar" when Convert.ToInt32(drModel["ColumnSize"]) >= 4000:
                        {
                            var colSizeMax = "max";
                            columnName = $"Convert(nvarchar({colSizeMax}),[{otherTableName}].[{columnName}])";
                            break;
                        }
                    case "nvarchar":
                        {
                            var colSize = drModel["ColumnSize"];
                            columnName = $"Convert(nvarchar({colSize}),[{otherTableName}].[{columnName}])";
                            break;
                        }
                    case "ntext":
                    case "xml":
                    case "text":
                        columnName = "Convert(varchar(Max),[" + otherTableName + "].[" + columnName + "])";
                        break;
                    default:
                        columnName = "[" + otherTableName + "].[" + columnName + "]";
                        break;
                }
                // With duplicate IDs the query is grouped by ID, so every column must be an
                // aggregate. Max() picks one value per ID.
                if (hasDuplicates)
                {
                    columnName = "Max(" + columnName + ")";
                }

                // for non nullable columns, provide default value if null
                if (Convert.ToBoolean(drModel["AllowDBNull"]) == false)
                {
                    selectColumns.Add(string.Format("Isnull({0},{1}) As '{2}'", columnName, GetDefaultValueForNonNullableColumn(Convert.ToString(drModel["DataTypeName"])), targetcoumnane));
                }
                else
                {
                    selectColumns.Add(columnName + " AS '" + targetcoumnane + "'");
                }
            }

            return string.Join(",", selectColumns);
        }

        /// <summary>
        /// Gets the list of tables that will be processed by the store database export
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        private IList<string> GetTablesForProcessing(SqlConnection connection)
        {
            // The essential table names are bulk-copied into a temp table on this same connection,
            // because # tables are visible only to their own session. They are joined to
            // INFORMATION_SCHEMA.TABLES to keep existing tables, sorted by name. The temp table is
            // dropped in the finally block whether or not the query succeeds.
            var tempTableName = "#tempEssentialTables" + Guid.NewGuid().ToString("N");
            try
            {
                //Filling up a temporary table with the names of all tables that will be exported. Those names are taken from the essential table list.
                DataTable dt = new DataTable();
                dt.Columns.Add("TableName", typeof(string));
                foreach (var table in TableHelper.ExportTableInfos.Where(t => t.IsEssentialTable))
                {
                    dt.Rows.Add(table.Table);
                }
                //Create temporary table for storing tables that are essential for exporting
                var createTable = @"CREATE TABLE " + tempTableName + " (" + string.Join(",", dt.Columns.Cast<DataColumn>().Select(o => "[" + o.ColumnName + "] NVARCHAR(255)")) + ")";
                connection.Execute(createTable);
                using (SqlBulkCopy dataTableBulkCopy = new SqlBulkCopy(connection))
                {
                    dataTableBulkCopy.DestinationTableName = tempTableName;
                    dataTableBulkCopy.WriteToServer(dt);
                    dataTableBulkCopy.Close();
                }
                string queryForTables = @"SELECT TABLE_NAME 
                            FROM INFORMATION_SCHEMA.TABLES t
                            INNER JOIN " + tempTableName + " tmp ON t.TABLE_NAME = tmp.TableName" +
                            " ORDER BY [TABLE_NAME]";
                var itemArr = connection.Query<string>(queryForTables).ToList();
                return itemArr;
            }
            finally
            {
                connection.Execute("DROP TABLE " + tempTableName);
            }
        }

        private int GetTotalNumOfRecordsForProcessing(SqlConnection connection, string table, string storeFilter)
        {
            return connection.ExecuteScalar<int>("SELECT Count(*) FROM [" + table + "] " + storeFilter, commandTimeout: 0);
        }

        /// <summary>
        /// AR_LedgerEntryDetail is counted through its parent-table join, matching the rows its
        /// batches will read.
        /// </summary>
        private int GetTotalNumOfRecordsForProcessing(SqlConnection connection, string table, string storeFilter, int storeId)
        {
            // some tables such as AR_LedgerEntryDetails does not have a StoreID column, thus we need to use extend the store filter for queries
            if (string.Equals(table, "ar_ledgerentrydetail".ToLower(), StringComparison.OrdinalIgnoreCase))
            {
                string joinClause = string.Format(" JOIN [AR_LedgerEntry] ON [AR_LedgerEntryDetail].LedgerEntryID = [AR_LedgerEntry].ID AND [AR_LedgerEntry].StoreID = {0}", storeId);
                return connection.ExecuteScalar<int>("SELECT Count(*) FROM [" + table + "] " + joinClause, commandTimeout: 0);
            }
            return connection.ExecuteScalar<int>("SELECT Count(*) FROM [" + table + "] " + storeFilter, commandTimeout: 0);
        }

        private void PrepareCentralForNewStore(SqlConnection connection, int storeId, string tableName)
        {
            // A using declaration: the transaction is disposed when the method exits, which rolls
            // back any step run before Commit.
            using var tran = connection.BeginTransaction();
            string newColumn = tableName.Equals("Item", StringComparison.InvariantCultureIgnoreCase) ? ",[" + tableName + "].[ID]" : string.Empty;

            string join = tableName.Equals("Item", StringComparison.InvariantCultureIgnoreCase) ?
                @"INNER JOIN [" + tableName + "] ON GC.[SyncGuid]=[" + tableName + "].[SyncGuid]" : string.Empty;

            // Collects the SyncGuids of active GlobalCatalog entries for this table owned by any
            // store in the destination store's group and not yet listed for the destination store.
            // For Item it also collects the central Item ID. The group lookup is a scalar
            // subquery, so the store must belong to one group only. Any #tmpGC left on the session
            // is dropped first.
            string getQuery = string.Format(@"IF OBJECT_ID('tempdb..#tmpGC') IS NOT NULL
                       BEGIN DROP TABLE #tmpGC END;
                        SELECT DISTINCT GC.[SyncGuid] {0} INTO #tmpGC FROM GlobalCatalog GC
                        {1}
                        LEFT OUTER JOIN(SELECT * FROM GlobalCatalog GC2 WHERE TableName='{2}' AND STOREID={3}) GC2
                        ON GC.SyncGuid=GC2.SyncGuid AND GC.TableName=GC2.TableName  	
                        WHERE
                        GC2.StoreId IS NULL AND
                        GC.IsActive=1 AND 
                        GC.TABLENAME='{4}'  
                        AND GC.STOREID IN (SELECT STOREID FROM MELDADEX_StoreGroupStoreList WHERE 
                        StoreGroupID=(SELECT StoreGroupID FROM MELDADEX_StoreGroupStoreList WHERE STOREID={5} ))", newColumn, join, tableName, storeId, tableName, storeId);

            tran.Connection.Execute(getQuery, transaction: tran, commandTimeout: 0);

            string insertQuery1 =
                string.Format(@"INSERT INTO [GlobalCatalog]([SyncGuid], [StoreId], [TableName], [CreatedOn], [IsActive])
                SELECT  [SyncGuid], {0}, '{1}', GETDATE(), 1 FROM #tmpGC", storeId, tableName);
            // Lists each collected record for the destination store, so later store-filtered reads
            // include it.
            tran.Connection.Execute(insertQuery1, transaction: tran, commandTimeout: 0);

            if (tableName.Equals("Item", StringComparison.InvariantCultureIgnoreCase))
            {
                // Gives each collected item without an ItemDynamic row for this store a new row.
                // Its quantities are zero and its tax, stock and price fields are copied from
                // Item.
                string insertQuery2 = string.Format(@"INSERT INTO ItemDynamic([ItemID],[StoreID],[Quantity],[QuantityCommitted],
                    TaxID,ReorderPoint,RestockLevel, Price,Cost,PriceLevelA,
                    PriceLevelB, PriceLevelC, MSRP, SalePrice,SaleStartDate,SaleEndDate,LowerBound,
                    UpperBound,BuydownPrice,BuydownQuantity)
                    SELECT [tmpTable].[ID] as ItemID,{0},0,0,
                    [item].TaxID,[item].ReorderPoint,[item].RestockLevel, [item].Price,[item].Cost,[item].PriceA,
                    [item].PriceB,[item].PriceC, [item].MSRP, [item].SalePrice,[item].SaleStartDate,[item].SaleEndDate,
                    [item].PriceLowerBound,[item].PriceUpperBound,[item].BuydownPrice,[item].BuydownQuantity                    
                    FROM #tmpGC AS [tmpTable]
                    INNER JOIN [item] ON [tmpTable].[ID]= [item].ID
                    LEFT OUTER JOIN [ItemDynamic] on [tmpTable].[ID]=[ItemDynamic].ItemID AND [item].[ID]=[itemDynamic].[ItemID]
                    AND[ItemDynamic].[StoreID]={1}
                    where ItemDynamic.ItemID is null", storeId, storeId);

                tran.Connection.Execute(insertQuery2, transaction: tran, commandTimeout: 0);
            }
            tran.Commit();
        }

        private void PrepareStoreLogin(SqlConnection storeConnTran)
        {
            // Seeds a single cashier, number '1' named Administrator, only when the CASHIER table
            // is empty.
            string query = @"IF NOT EXISTS(SELECT ID FROM CASHIER)
                    BEGIN 
                        INSERT INTO CASHIER (Number,Name,Privileges)VALUES('1','Administrator',8388607)
                    END";
            storeConnTran.Execute(query);
        }
        #endregion
    }
}
