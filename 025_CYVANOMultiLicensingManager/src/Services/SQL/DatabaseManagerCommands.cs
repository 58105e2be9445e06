/*
 * Brings a SQL Server database up to the schema defined by the SQL scripts embedded in this
 * assembly. Both upgrade paths read the latest MELDADEX_VERSIONHISTORY row first. They then open a
 * second connection, run the matching resources through SMO, and upsert one history row holding
 * the highest script version and the compressed list of all script names.
 * ExecuteUpgradeDatabaseAsync skips scripts already named in that stored list unless forced.
 * ExecuteForceInstallTables first runs the DatabasePreparationQueries batches and then runs every
 * script. CompressString and DecompressString define the stored list's format, so they must keep
 * the same byte layout.
 */
using Dapper;
using Microsoft.SqlServer.Management.Common;
using CYVANO.MultiLicensingManager.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace CYVANO.MultiLicensingManager.Services.SQL
{
    /// <summary>
    /// Upgrades a store database by running the embedded SQL scripts and recording the reached
    /// version plus the list of applied script names in MELDADEX_VERSIONHISTORY.
    /// </summary>
    public sealed class DatabaseManagerCommands : IDatabaseManagerCommands
    {
        /// <summary>
        /// Supplies the connection string for the parameterless upgrade overload.
        /// </summary>
        private readonly IConnectionStringFactory _csf;
        private readonly IDataProvider _data;

        public DatabaseManagerCommands(IConnectionStringFactory csf, IDataProvider data)
        {
            _data = data;
            _csf = csf;
        }

        /// <summary>
        /// Idempotent T-SQL batches run by ExecuteForceInstallTables, in a fixed order, before the
        /// embedded scripts. Each one checks for existing objects, columns or defaults, so repeated
        /// runs leave the schema unchanged.
        /// </summary>
        public static class DatabasePreparationQueries
        {
            /// <summary>
            /// NEWID cannot be called directly inside a SQL Server user-defined function, so this
            /// view exposes a fresh GUID that GenerateSyncGuid can select. It must therefore exist
            /// before that function is created.
            /// </summary>
            public const string CreateGetSyncGuidView =
                "IF OBJECT_ID('dbo.GetSyncGuidView') IS NULL\r\n" +
                "\u00A0\u00A0\u00A0\u00A0EXEC sp_executesql N'CREATE VIEW [dbo].[GetSyncGuidView] WITH SCHEMABINDING as select newid() as new_id';";

            /// <summary>
            /// Produces a GUID whose first three hex characters are forced to zero. For example,
            /// 'ABCDEF01-...' becomes '000DEF01-...' by keeping the string from position 4 and
            /// prefixing '000'. The doubled quotes are escapes inside the sp_executesql literal.
            /// </summary>
            public const string CreateGenerateSyncGuidFunction =
                "IF OBJECT_ID('dbo.GenerateSyncGuid') IS NULL\r\n" +
                "\u00A0\u00A0\u00A0EXEC sp_executesql\r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0N'CREATE FUNCTION GenerateSyncGuid()\r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0RETURNS uniqueidentifier\r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0WITH SCHEMABINDING AS\r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0BEGIN\r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0DECLARE @result as uniqueidentifier;\r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0DECLARE @originalGuid as UNIQUEIDENTIFIER = (select new_id from [dbo].[GetSyncGuidView]);\r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0DECLARE @guidString as nvarchar(MAX);\r\n" +
                "\u00A0\u00A0\u00A0\u00A0\r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0SET @guidString =''000'' + SUBSTRING(CAST(@originalGuid AS nvarchar(36)),4 , 34 ); \r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0SET @result = CAST(@guidString as uniqueidentifier) ;\u00A0\u00A0 \r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0RETURN @result;\u00A0 \r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0END';";

            /// <summary>
            /// For every user table that already has a SyncGuid column without a default, adds
            /// GenerateSyncGuid as the default. It runs before AddSyncGuidColumns, so columns that
            /// batch creates already carry a default and are not matched here.
            /// </summary>
            public const string UpdateSyncGuidColumnDefault = "EXEC sp_msforeachtable\r\n" +
                                                              "\u00A0\u00A0\u00A0\u00A0\u00A0'IF EXISTS(select * from information_schema.columns where table_name = PARSENAME(''?'', 1) and table_schema = PARSENAME(''?'', 2)\r\n" +
                                                              "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0and column_name = ''SyncGuid'' \r\n" +
                                                              "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0and column_default is NULL)\r\n" +
                                                              "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0BEGIN\r\n" +
                                                              "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0ALTER TABLE ? ADD DEFAULT (dbo.[GenerateSyncGuid]()) FOR [SyncGuid];\r\n" +
                                                              "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0END'";

            /// <summary>
            /// Adds a non-null SyncGuid column, defaulting to GenerateSyncGuid, to every existing
            /// user table that lacks one. The default fills the column for existing rows as it is
            /// added.
            /// </summary>
            public const string AddSyncGuidColumns =
                "EXEC sp_msforeachtable\r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0'IF COL_LENGTH(''?'', ''SyncGuid'') IS NULL BEGIN ALTER TABLE ? ADD SyncGuid UNIQUEIDENTIFIER DEFAULT(dbo.[GenerateSyncGuid]()) NOT NULL END';";

            /// <summary>
            /// Backfills any SyncGuid that is still NULL, for example in pre-existing nullable
            /// SyncGuid columns.
            /// </summary>
            public const string UpdateSyncGuidColumnsOnEmpty =
                "exec sp_msforeachtable 'UPDATE ? SET [SyncGuid] = dbo.GenerateSyncGuid() WHERE SyncGuid is null'";

            /// <summary>
            /// The sp_msforeachtable batches run earlier only see tables that exist at that moment,
            /// so this table and the two after it are not altered by them during the same run.
            /// </summary>
            public const string CreateCentralRequestsHolderClient =
                "IF NOT EXISTS (select * from sysobjects where name='CentralRequestsHolderClient' and xtype='U')\r\n" +
                "\u00A0\u00A0\u00A0\u00A0CREATE TABLE [dbo].[CentralRequestsHolderClient](\r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0[SyncGuid] [uniqueidentifier] NOT NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0[Date] [datetime] NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0[ActionVerb] [nvarchar](100) NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0[Job] [nvarchar](max) NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0[JobResponse] [nvarchar](max) NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0[PriorityLevel] [int] NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0[Acknowledged] [bit] NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0[AcknowledgedDate] [datetime] NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0[CheckQueueServer] [bit] NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0[CheckQueueServerDate] [datetime] NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0[AuthorizedToPushToServer] [bit] NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0[AuthorizedToPushToServerDate] [datetime] NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0[AuthorizedToPushToServerAcknowledged] [bit] NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0[AuthorizedToPushToServerAcknowledgedDate] [datetime] NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0[ProcessingError] [nvarchar](max) NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0[StoreId] [nvarchar](50) NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0[PrerequisitesMissing] [nvarchar](max) NULL\r\n" +
                "\u00A0\u00A0\u00A0\u00A0) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY];";

            /// <summary>
            /// Unlike the other two tables, SyncGuid here is nullable and has no default in this
            /// definition.
            /// </summary>
            public const string CreateCentralHolderUpstream =
                "IF NOT EXISTS (select * from sysobjects where name='CentralHolderUpstream' and xtype='U')\r\n" +
                "CREATE TABLE [dbo].[CentralHolderUpstream](\r\n" +
                "\u00A0\u00A0\u00A0\u00A0[StoreID] [int] NOT NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0[Date] [datetime] NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0[Job] [nvarchar](max) NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0[NotifiedClient] [bit] NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0[NotifiedClientDate] [datetime] NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0[Acknowledged] [bit] NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0[AcknowledgedDate] [datetime] NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0[DownloadedByClient] [bit] NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0[DownloadedByClientDate] [datetime] NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0[DownloadedByClientAcknowledged] [bit] NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0[DownloadedByClientAcknowledgedDate] [datetime] NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0[ProcessedByClient] [bit] NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0[ProcessedByClientDate] [datetime] NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0[SyncGuid] [uniqueidentifier] NULL\r\n" +
                ") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY];";

            /// <summary>
            /// The CreatedOn default is added inside the same BEGIN block, so it is only attempted
            /// when the table is newly created and the constraint name cannot collide on reruns.
            /// </summary>
            public const string CreateGlobalCatalog =
                "IF NOT EXISTS (select * from sysobjects where name='GlobalCatalog' and xtype='U')\r\n" +
                "BEGIN\r\n" +
                "CREATE TABLE [dbo].[GlobalCatalog](\r\n" +
                "\u00A0\u00A0\u00A0\u00A0[SyncGuid] [uniqueidentifier] NOT NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0[StoreId] [int] NOT NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0[TableName] [nvarchar](50) NOT NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0[CreatedOn] [datetime] NOT NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0[UpdatedOn] [datetime] NULL,\r\n" +
                "\u00A0\u00A0\u00A0\u00A0[IsActive] [bit] NULL\r\n" +
                ") ON [PRIMARY];\r\n" +
                "\u00A0\r\n" +
                "ALTER TABLE dbo.GlobalCatalog ADD\u00A0 CONSTRAINT DF_GlobalCatalog_CreatedOn\u00A0 DEFAULT (getdate()) FOR CreatedOn;\r\n" +
                "END";
        }

        /// <summary>
        /// Uses the factory's connection string and otherwise behaves exactly like the overload
        /// below.
        /// </summary>
        public async Task ExecuteUpgradeDatabaseAsync(bool forceInstallAll = false) => 
            await ExecuteUpgradeDatabaseAsync(_csf.GetConnectionString(), forceInstallAll);

        /// <summary>
        /// A database without MELDADEX_VERSIONHISTORY reports version 0 and a NULL cache, so every
        /// script is treated as not yet applied.
        /// </summary>
        private const string sqlGetCurrentDBVersion = @"IF NOT EXISTS(select * from dbo.sysobjects where id = object_id(N'[dbo].[MELDADEX_VERSIONHISTORY]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)
        SELECT 0 AS VERSION,NULL AS SCRIPTCACHE
        ELSE
        BEGIN
            SELECT * FROM MELDADEX_VERSIONHISTORY WHERE [VERSION]=(SELECT MAX(VERSION) FROM MELDADEX_VERSIONHISTORY)
        END";

        /// <summary>
        /// Upserts keyed on Version: rerunning with the same highest script version overwrites that
        /// row's description and cache instead of adding a second row.
        /// </summary>
        private const string sqlUpdateVersionEntry = @"IF(Exists(SELECT ID FROM MELDADEX_VERSIONHISTORY WHERE VERSION=@Version))
                UPDATE MELDADEX_VERSIONHISTORY SET Description=@Description,ScriptCache=@ScriptCache where Version=@Version
            Else
                Insert Into MELDADEX_VERSIONHISTORY(Version,Description,ScriptCache)Values(@Version,@Description,@ScriptCache)";

        /// <summary>
        /// Reads the applied-script cache, runs every embedded create/fix script not listed in it,
        /// and records the result. Setting forceInstallAll to true ignores the cache and runs all
        /// scripts again.
        /// </summary>
        public async Task ExecuteUpgradeDatabaseAsync(string connectionString, bool forceInstallAll = false)
        {
            double dbVersion = 0.0;

            // Highest version parsed from any matching script name, including scripts skipped as
            // already applied, so the recorded version reflects the whole embedded set.
            double appMaxVersion = 0.0;
            // Stays null when no cache is stored, which makes every script run.
            string[] scriptCache = null;

            using (var sql = new SqlConnection(connectionString))
            {
                await sql.OpenAsync();
                // FirstOrDefault yields null when the history table exists but has no rows,
                // because MAX(VERSION) is then NULL and matches nothing.
                var currentDbVersion = (await sql.QueryAsync(sqlGetCurrentDBVersion)).FirstOrDefault();
                // Dapper rows expose their columns through IDictionary, so the column's presence
                // is checked case-insensitively before the dynamic ScriptCache member is read.
                if ((IDictionary<string, object>)currentDbVersion != null &&
                    ((IDictionary<string, object>)currentDbVersion).Keys.FirstOrDefault(key => key.Equals("scriptcache", StringComparison.InvariantCultureIgnoreCase)) != null
                    && !string.IsNullOrEmpty(currentDbVersion.ScriptCache))
                {
                    // The cache holds script display names joined by ';', in the format built from
                    // scriptsDisplayNames below.
                    scriptCache = DecompressString(currentDbVersion.ScriptCache).Split(';');
                }

                // A missing row or an unparsable value leaves dbVersion at 0.
                double.TryParse(currentDbVersion == null ? "0" : Convert.ToString(currentDbVersion.VERSION), out dbVersion);
            }

            var asm = Assembly.GetExecutingAssembly();
            // Selects resources whose names contain create or fix followed by any character and
            // 'sql', ignoring case. They run in the order the assembly lists them; nothing sorts
            // them by version.
            string[] scripts = asm.GetManifestResourceNames().Where(res => Regex.Match(res, @".*(create|fix).sql", RegexOptions.IgnoreCase).Success).ToArray();
            // Aggregate below throws on an empty sequence, so an assembly without scripts returns
            // here with no database change.
            if (scripts.Length == 0)
                return;

            // Keeps the part after '.SQL.', so 'X.SQL.V1.20_create.sql' becomes
            // 'V1.20_create.sql'. A name without '.SQL.' gets IndexOf -1 and is cut after its
            // first four characters.
            var scriptsDisplayNames =
                scripts.Select(s => s.Substring(s.IndexOf(".SQL.") + 5)).ToArray();

            // The cache lists all embedded scripts, not only those run now, so a later run skips
            // every one of them.
            string cacheScriptNames = CompressString(scriptsDisplayNames.Aggregate((a, b) => a + ";" + b));

            using (var sql = new SqlConnection(connectionString))
            {
                await sql.OpenAsync();

                // SMO's ServerConnection runs the script text, which lets a script contain several
                // batches separated by GO. It uses its own Microsoft.Data.SqlClient connection
                // built from the same connection string.
                var server = new Microsoft.SqlServer.Management.Smo.Server(new ServerConnection(new Microsoft.Data.SqlClient.SqlConnection(sql.ConnectionString)));
                string scriptSql = string.Empty;

                int executedScriptsCount = 0;
                foreach (string scriptResName in scripts)
                {
                    try
                    {
                        double scriptVersion;
                        // For 'X.SQL.V1.20_create.sql' the version group captures '1.20', which
                        // parses to 1.2. Underscores are removed before parsing, and a name that
                        // does not match leaves scriptVersion at 0.
                        double.TryParse(Regex.Match(scriptResName, @".*V?(?<version>(?<!\d)\d+\._?.\d*).?(create|fix).sql", RegexOptions.IgnoreCase).Groups["version"]?.Value.Replace("_",string.Empty),
                            out scriptVersion);

                        if (scriptVersion > appMaxVersion)
                            appMaxVersion = scriptVersion;

                        // Compares against the same display-name form stored in the cache.
                        if (!forceInstallAll && scriptCache != null && scriptCache.Contains(scriptResName.Substring(scriptResName.IndexOf(".SQL.") + 5)))
                            continue;

                        using (var rdr = new StreamReader(asm.GetManifestResourceStream(scriptResName)))
                        {
                            scriptSql = await rdr.ReadToEndAsync(); 
                            server.ConnectionContext.ExecuteNonQuery(scriptSql);
                            executedScriptsCount++;
                        }
                    }
                    catch (Exception e)
                    {
                        // Rethrowing stops the loop at the first failing script, and no history
                        // row is written. Scripts that already ran stay applied but are absent
                        // from the cache, so the next run executes them again.
                        Console.WriteLine(e);
                        throw;
                    }
                }

                // When every script was skipped, the existing history row is left untouched.
                if (executedScriptsCount > 0)
                {
                    // Description records the assembly version that performed the upgrade.
                    await sql.ExecuteAsync(sqlUpdateVersionEntry,
                        new { Version = appMaxVersion, Description = "Build V:" + asm.GetName().Version, ScriptCache = cacheScriptNames });
                }
            }
        }

        public async Task ExecuteUpgradeStockTakeTable()
        {
        }

        /// <summary>
        /// Runs the DatabasePreparationQueries batches in list order, then executes every embedded
        /// create/fix script without consulting the cache, and records the version and full script
        /// list as ExecuteUpgradeDatabaseAsync does.
        /// </summary>
        public async Task ExecuteForceInstallTables(string connectionString)
        {
            double dbVersion = 0.0;

            double appMaxVersion = 0.0;

            using (var sql = new SqlConnection(connectionString))
            {
                await sql.OpenAsync();
                var currentDbVersion = (await sql.QueryAsync(sqlGetCurrentDBVersion)).FirstOrDefault();
                if (currentDbVersion?.SCRIPTCACHE != null)
                {
                    DecompressString(currentDbVersion.SCRIPTCACHE).Split(';');
                }

                double.TryParse(currentDbVersion == null ? "0" : Convert.ToString(currentDbVersion.VERSION), out dbVersion);
            }

            var asm = Assembly.GetExecutingAssembly();
            string[] scripts = asm.GetManifestResourceNames().Where(res => Regex.Match(res, @".*(create|fix).sql", RegexOptions.IgnoreCase).Success).ToArray();
            if (scripts.Length == 0)
                return;

            var scriptsDisplayNames =
                scripts.Select(s => s.Substring(s.IndexOf(".SQL.") + 5)).ToArray();

            string cacheScriptNames = CompressString(scriptsDisplayNames.Aggregate((a, b) => a + ";" + b));

            using (var sql = new SqlConnection(connectionString))
            {
                await sql.OpenAsync();

                var server = new Microsoft.SqlServer.Management.Smo.Server(new ServerConnection(new Microsoft.Data.SqlClient.SqlConnection(sql.ConnectionString)));
                string scriptSql = string.Empty;

                // Order matters: the view must precede the function that reads it, and the
                // function must exist before any default or UPDATE references it.
                var prerequisites = new List<string>();
                prerequisites.Add(DatabasePreparationQueries.CreateGetSyncGuidView);
                prerequisites.Add(DatabasePreparationQueries.CreateGenerateSyncGuidFunction);
                prerequisites.Add(DatabasePreparationQueries.UpdateSyncGuidColumnDefault);
                prerequisites.Add(DatabasePreparationQueries.AddSyncGuidColumns);
                prerequisites.Add(DatabasePreparationQueries.UpdateSyncGuidColumnsOnEmpty);
                prerequisites.Add(DatabasePreparationQueries.CreateCentralRequestsHolderClient);
                prerequisites.Add(DatabasePreparationQueries.CreateCentralHolderUpstream);
                prerequisites.Add(DatabasePreparationQueries.CreateGlobalCatalog);
                foreach (string prerequisite in prerequisites)
                {
                    try
                    {
                        // A failing prerequisite is logged and rethrown, so no embedded script
                        // runs after it.
                        server.ConnectionContext.ExecuteNonQuery(prerequisite);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e);
                        throw;
                    }
                }

                int executedScriptsCount = 0;
                // Same version tracking and execution as in ExecuteUpgradeDatabaseAsync, but with
                // no cache check, so already-applied scripts run again and must tolerate
                // rerunning.
                foreach (string scriptResName in scripts)
                {
                    try
                    {
                        double scriptVersion;
                        double.TryParse(Regex.Match(scriptResName, @".*V?(?<version>(?<!\d)\d+\._?.\d*).?(create|fix).sql", RegexOptions.IgnoreCase).Groups["version"]?.Value.Replace("_", string.Empty),
                            out scriptVersion);

                        if (scriptVersion > appMaxVersion)
                            appMaxVersion = scriptVersion;

                        using (var rdr = new StreamReader(asm.GetManifestResourceStream(scriptResName)))
                        {
                            scriptSql = await rdr.ReadToEndAsync();
                            server.ConnectionContext.ExecuteNonQuery(scriptSql);
                            executedScriptsCount++;
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e);
                        throw;
                    }
                }

                if (executedScriptsCount > 0)
                {
                    await sql.ExecuteAsync(sqlUpdateVersionEntry,
                        new { Version = appMaxVersion, Description = "Build V:" + asm.GetName().Version, ScriptCache = cacheScriptNames });
                }
            }
        }

        /// <summary>
        /// Produces Base64 of a 4-byte uncompressed-length prefix followed by the GZip stream.
        /// DecompressString relies on this layout.
        /// </summary>
        public static string CompressString(string text)
        {
            // The prefix records this UTF-8 byte count, not the character count, so multi-byte
            // characters are measured correctly.
            byte[] buffer = Encoding.UTF8.GetBytes(text);
            var ms = new MemoryStream();
            // leaveOpen is true because disposing the GZipStream flushes its final block, and the
            // MemoryStream must remain readable afterwards.
            using (var zip = new GZipStream(ms, CompressionMode.Compress, true))
            {
                zip.Write(buffer, 0, buffer.Length);
            }

            ms.Position = 0;
            var compressed = new byte[ms.Length];
            ms.Read(compressed, 0, compressed.Length);

            var gzBuffer = new byte[compressed.Length + 4];
            Buffer.BlockCopy(compressed, 0, gzBuffer, 4, compressed.Length);
            // BitConverter writes the length in machine byte order, so "a;b" (3 bytes) gets the
            // prefix 03 00 00 00 on little-endian hardware.
            Buffer.BlockCopy(BitConverter.GetBytes(buffer.Length), 0, gzBuffer, 0, 4);
            return Convert.ToBase64String(gzBuffer);
        }

        /// <summary>
        /// Reverses CompressString: splits off the 4-byte length, inflates the rest, and decodes it
        /// as UTF-8.
        /// </summary>
        public static string DecompressString(string compressedText)
        {
            byte[] gzBuffer = Convert.FromBase64String(compressedText);
            using (var ms = new MemoryStream())
            {
                int msgLength = BitConverter.ToInt32(gzBuffer, 0);
                // Skips the length prefix so the stream begins at the GZip header.
                ms.Write(gzBuffer, 4, gzBuffer.Length - 4);

                // The output buffer is sized from the stored prefix rather than discovered from
                // the stream.
                var buffer = new byte[msgLength];

                ms.Position = 0;
                using (var zip = new GZipStream(ms, CompressionMode.Decompress))
                {
                    int read = 0, n;
                    // GZipStream.Read may return fewer bytes than requested, so reading repeats
                    // until the buffer is full or the stream returns 0.
                    while (read < buffer.Length && (n = zip.Read(buffer, read, buffer.Length - read)) > 0)
                        read += n;
                }

                return Encoding.UTF8.GetString(buffer);
            }
        }
    }
}
