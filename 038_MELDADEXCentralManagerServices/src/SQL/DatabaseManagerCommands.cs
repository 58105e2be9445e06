/*
 * Brings a SQL Server database schema up to date in one of two ways: by launching an external
 * ForceInstallTables.exe, or by running SQL scripts embedded as resources in this assembly. It
 * also offers helpers to check the login's role and to run caller-supplied scripts. The in-process
 * upgrade reads the newest MELDADEX_VERSIONHISTORY row to learn which script names were already
 * applied, runs the rest batch by batch after splitting on GO, then writes back the highest script
 * version and the full list of script names. Two kinds of scripts are held back and run last,
 * after a default Configuration row is ensured, and cashier privileges are repaired at the end of
 * every run. The preparation methods create a GUID generator that stamps the store ID into new
 * values; PrepareDB then uses it as the default of a SyncGuid column added to each dbo table.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Dapper;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Communication.Core.Helpers;

#endregion

namespace MELDADEX.Central.Manager.Services.SQL
{
    /// <summary>
    /// Implements IDatabaseManagerCommands; the interface-only members are reachable just through
    /// that interface, while the public members can also be called on the class.
    /// </summary>
    public sealed class DatabaseManagerCommands : IDatabaseManagerCommands
    {
        /// <summary>
        /// Yields a row with VERSION 0 and a NULL SCRIPTCACHE when the history table does not exist
        /// yet, so a new database reads as version 0 with nothing cached; otherwise it returns the
        /// row or rows holding the highest VERSION.
        /// </summary>
        private const string sqlGetCurrentDBVersion = @"IF NOT EXISTS(select * from dbo.sysobjects where id = object_id(N'[dbo].[MELDADEX_VERSIONHISTORY]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)
        SELECT 0 AS VERSION,NULL AS SCRIPTCACHE
        ELSE
        BEGIN
            SELECT * FROM MELDADEX_VERSIONHISTORY WHERE [VERSION]=(SELECT MAX(VERSION) FROM MELDADEX_VERSIONHISTORY)
        END";

        /// <summary>
        /// Upserts by Version: a rerun at the same version overwrites the description and script
        /// cache instead of adding a second row.
        /// </summary>
        private const string sqlUpdateVersionEntry = @"IF(Exists(SELECT ID FROM MELDADEX_VERSIONHISTORY WHERE VERSION=@Version))
                UPDATE MELDADEX_VERSIONHISTORY SET Description=@Description,ScriptCache=@ScriptCache where Version=@Version
            Else
                Insert Into MELDADEX_VERSIONHISTORY(Version,Description,ScriptCache)Values(@Version,@Description,@ScriptCache)";

        /// <summary>
        /// Used only by the parameterless-connection ExecuteUpgradeDatabaseAsync overload to get
        /// the connection string for the external tool.
        /// </summary>
        private readonly IConnectionStringFactory _csf;
        private readonly IDataProvider _data;

        public DatabaseManagerCommands(IConnectionStringFactory csf, IDataProvider data)
        {
            this._data = data;
            this._csf = csf;
        }

        /// <summary>
        /// Returns the IS_ROLEMEMBER result for db_owner in the connected database, which is 1 when
        /// the current user is a member and 0 when not.
        /// </summary>
        async Task<int> IDatabaseManagerCommands.ValidateRoleMember(string connectionString)
        {
            using (var sql = new SqlConnection(connectionString))
            {
                await sql.OpenAsync();
                return await sql.QueryFirstAsync<int>("SELECT IS_ROLEMEMBER('db_owner')");
            }
        }

        /// <summary>
        /// Returns the database user name that the connection maps to, as reported by CURRENT_USER.
        /// </summary>
        async Task<string> IDatabaseManagerCommands.selectCurrentUser(string connectionString)
        {
            using (var sql = new SqlConnection(connectionString))
            {
                await sql.OpenAsync();
                return await sql.QueryFirstAsync<string>("SELECT CURRENT_USER");
            }
        }

        /// <summary>
        /// Runs every stream on one shared connection, in the order given. Disposing each
        /// StreamReader also closes the stream it wraps, so the caller's streams cannot be reused
        /// afterwards.
        /// </summary>
        async Task IDatabaseManagerCommands.ExecuteScriptsOnDatababse(string connectionString, IEnumerable<Stream> scripts)
        {
            using (SqlConnection con = new SqlConnection(connectionString))
            {
                await con.OpenAsync();
                foreach (Stream item in scripts)
                {
                    using (StreamReader rdr = new StreamReader(item))
                    {
                        string script = await rdr.ReadToEndAsync();
                        await this.executeQueriesAsync(script, con);
                    }
                }
            }
        }

        /// <summary>
        /// Splits the script on GO lines. Because the separator pattern has a capture group,
        /// Regex.Split also returns the matched "GO" text as separate pieces, and the filter below
        /// drops those along with empty pieces.
        /// </summary>
        private async Task executeQueriesAsync(string script, SqlConnection conn)
        {
            var queries = Regex.Split(script, @"\b(\s*GO\s*)\b", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            foreach (var query in queries)
            {
                if (!string.IsNullOrEmpty(query) && query.Trim().ToLower() != "go")
                    await conn.ExecuteAsync(query);
            }
        }

        /// <summary>
        /// Hands the upgrade to the external tool with the factory's connection string, so no
        /// embedded script runs in this process; isSilentInstall keeps its default of true, so a
        /// failing exit code still completes the task.
        /// </summary>
        public async Task ExecuteUpgradeDatabaseAsync(bool forceInstallAll = false)
        {
            await this.RunUpgradeDatabaseAsync(this._csf.GetConnectionString(), forceInstallAll);
        }

        /// <summary>
        /// Creates the GUID view and function if missing, then adds a SyncGuid column to every dbo
        /// base table that lacks one.
        /// </summary>
        public void PrepareDB(SqlConnection connection)
        {
            // SQL Server does not allow NEWID() inside a user function, so the function reads a
            // fresh GUID through this view instead.
            connection.Execute(@"IF OBJECT_ID('dbo.GetSyncGuidView') IS NULL
            EXEC sp_executesql N'CREATE VIEW [dbo].[GetSyncGuidView] WITH SCHEMABINDING as select newid() as new_id';");
            // The function replaces the first three characters of a new GUID with the low 12 bits
            // of a StoreID in hex. For StoreID 4100: 4100 & 4095 = 4, formatted as "004", followed
            // by characters 4 to 36 of the GUID text. If Configuration has no row, @storeID is
            // NULL, so the concatenation and the result are NULL. The doubled quotes around X3 are
            // escapes inside the N'' literal.
            connection.Execute(@"IF OBJECT_ID('dbo.GenerateSyncGuid') IS NULL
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

            // Walks the dbo base tables in name order without a cursor: starting from the empty
            // string, each pass takes the smallest quoted name greater than the last, until MIN
            // returns NULL. Adding the column as NOT NULL with a default makes SQL Server fill
            // existing rows from GenerateSyncGuid.
            var alterTableQry = @"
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
    END;";
            connection.Execute(alterTableQry);
        }

        /// <summary>
        /// Starts ForceInstallTables.exe from the application base directory as "-c
        /// \"&lt;connection string&gt;\" -f True|False", escaping any double quotes inside the
        /// connection string with a backslash. The task completes only when the process exits; a
        /// nonzero exit code faults the task only when isSilentInstall is false, otherwise the code
        /// is returned as the result. An exception from Start is thrown directly to the caller, not
        /// through the task.
        /// </summary>
        public Task<int> RunUpgradeDatabaseAsync(string connectionString, bool forceInstallAll = true, bool isSilentInstall = true)
        {
            var startinfo = new ProcessStartInfo();
            startinfo.FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ForceInstallTables.exe");
            startinfo.UseShellExecute = false;
            startinfo.CreateNoWindow = true;
            string args = string.Format("-c \"{0}\" -f {1} ", connectionString?.Replace("\"", "\\\""), forceInstallAll);
            startinfo.Arguments = args;
            var tcs = new TaskCompletionSource<int>();

            // EnableRaisingEvents must be set for the Exited event to fire. Without it the
            // returned task would never complete.
            var proc = new Process
            {
                StartInfo = startinfo,
                EnableRaisingEvents = true
            };

            proc.Exited += (sender, e) =>
            {
                if (proc.ExitCode != 0 && !isSilentInstall)
                {
                    tcs.SetException(new Exception(string.Format("{0} {1}", AppResource.MSG_TABLES_UPDATED_FAILED, AppResource.MSG_REQUEST_CHECK_LOG)));
                    return;
                }
                tcs.SetResult(proc.ExitCode);
            };
            proc.Start();
            return tcs.Task;
        }

        /// <summary>
        /// Runs the embedded upgrade scripts in-process. Without forceInstallAll, any script whose
        /// name is in the stored cache is skipped. With it, every script runs again.
        /// </summary>
        public async Task ExecuteUpgradeDatabaseAsync(string connectionString, bool forceInstallAll = false)
        {
            var dbVersion = (double)0;
            var appMaxVersion = (double)0;
            string[] scriptCache = null;

            using (var sql = new SqlConnection(connectionString))
            {
                await sql.OpenAsync();

                var dbVer = (await sql.QueryAsync(sqlGetCurrentDBVersion)).FirstOrDefault();
                var dbmVer = (IDictionary<string, object>)dbVer;
                // The key check is case-insensitive because the column comes back as SCRIPTCACHE
                // from one branch of the query and as the table's own casing from the other.
                if (dbmVer?.Keys.FirstOrDefault(key => key.Equals("scriptcache", StringComparison.InvariantCultureIgnoreCase)) != null && !string.IsNullOrEmpty(dbVer.ScriptCache))
                    scriptCache = DataStringHelper.Decompress(dbVer.ScriptCache).Split(';');

                // A missing row or an unparsable VERSION leaves dbVersion at 0.
                double.TryParse(Convert.ToString(dbVer?.VERSION), out dbVersion);
            }

            var asm = Assembly.GetExecutingAssembly();

            // Because the group is optional and '.' matches any character, any resource name
            // containing a character followed by "sql", case-insensitive, is selected. For
            // example, both "X.SQL.V1.2_create.sql" and "X.SQL.readme.sql" pass.
            var scripts = asm.GetManifestResourceNames()
                .Where(res =>
                {
                    return Regex.Match(res, @".*(create|fix)?.sql", RegexOptions.IgnoreCase).Success;
                })
                .ToArray();

            if (scripts.Length == 0)
                return;

            var installScripts = scripts.Select(s => s.Substring(s.IndexOf(".SQL.") + 5)).ToArray();
            // The cache written later lists every selected script, including ones skipped this
            // run. Names are joined with ';', and the read side splits on the same character.
            var cacheScriptNames = DataStringHelper.Compress(installScripts.Aggregate((a, b) => a + ';' + b));
            // ConnectTimeout 0 makes opening this second connection wait without limit. Each batch
            // below likewise passes a command timeout of 0.
            var connBuilder = new SqlConnectionStringBuilder(connectionString)
            {
                ConnectTimeout = 0
            };

            // When the entry assembly's name contains "Admin", every batch runs, including ones
            // marked --FORCE_INSTALL_ONLY.
            bool isAdminAppLoaded = Assembly.GetEntryAssembly().FullName.Contains("Admin");

            using (var sql = new SqlConnection(connBuilder.ToString()))
            {
                await sql.OpenAsync();
                var tmpSql = string.Empty;
                var executedScriptsCount = 0;
                string qryPrepareCentral = null;
                string qryCreateDeleteTrigger = null;

                Func<string, string[]> getQueries = raw => Regex.Split(raw, @"\b(\s*GO\s*)\b", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                foreach (var sqlScript in scripts)
                {
                    // Trace for "A.SQL.V1._5create.sql": the version group captures "1._5", and
                    // removing "_" gives 1.5. A name without a match leaves the group empty, so
                    // TryParse fails and scriptVer is 0. appMaxVersion tracks the highest version
                    // over all selected scripts, whether skipped or run.
                    var matchVer = Regex.Match(sqlScript, @".*V?(?<version>\d+\._?.\d*).?(create|fix).sql", RegexOptions.IgnoreCase);
                    double.TryParse(matchVer?.Groups["version"]?.Value.Replace("_", string.Empty), out var scriptVer);
                    if (scriptVer > appMaxVersion)
                        appMaxVersion = scriptVer;

                    if (!forceInstallAll)
                    {
                        if (scriptCache != null && scriptCache.Contains(sqlScript.Substring(sqlScript.IndexOf(".SQL.") + 5)))
                            continue;
                    }

                    using (var rdr = new StreamReader(asm.GetManifestResourceStream(sqlScript)))
                    {
                        tmpSql = await rdr.ReadToEndAsync();
                        // The delete-trigger script and the prepare-central script are held back
                        // to run after all others. If several scripts qualify, only the last one
                        // read is kept. They are still subject to the cache check above.
                        if (sqlScript.Contains("Trigger_Create.sql"))
                        {
                            qryCreateDeleteTrigger = tmpSql;
                            continue;
                        }

                        if (Regex.IsMatch(tmpSql, @"\s*--\s*<PREPARECENTRALDB>"))
                        {
                            qryPrepareCentral = tmpSql;
                            continue;
                        }

                        foreach (var q in getQueries(tmpSql))
                        {
                            if (!string.IsNullOrEmpty(q) && q.Trim().ToLower() != "go")
                            {
                                if (isAdminAppLoaded)
                                    await sql.ExecuteAsync(q, null, null, 0);
                                else
                                {
                                    // Outside the admin app, a batch beginning with
                                    // --FORCE_INSTALL_ONLY runs only when forceInstallAll is set.
                                    if (!q.Trim().StartsWith("--FORCE_INSTALL_ONLY"))
                                        await sql.ExecuteAsync(q, null, null, 0);
                                    else if (forceInstallAll)
                                        await sql.ExecuteAsync(q, null, null, 0);
                                }
                            }
                        }
                        // Counts scripts, not batches. One count is enough to make the version row
                        // be written.
                        executedScriptsCount++;
                    }
                }

                // The store 0 configuration row goes into the Configuration table the scripts
                // make (an empty database has none before them).
                this.PrepareForBlankDB(sql);

                if (!string.IsNullOrEmpty(qryPrepareCentral))
                {
                    // Unlike the other loops, this one never runs --FORCE_INSTALL_ONLY batches
                    // outside the admin app, even with forceInstallAll.
                    foreach (var q in getQueries(qryPrepareCentral))
                    {
                        if (!string.IsNullOrEmpty(q) && q.Trim().ToLower() != "go")
                        {
                            if (isAdminAppLoaded)
                                await sql.ExecuteAsync(q, null, null, 0);
                            else
                            {
                                if (!q.Trim().StartsWith("--FORCE_INSTALL_ONLY"))
                                    await sql.ExecuteAsync(q, null, null, 0);
                            }
                        }
                    }
                    executedScriptsCount++;
                }

                if (!string.IsNullOrEmpty(qryCreateDeleteTrigger))
                {
                    // The trigger script runs last, after the Configuration row and the
                    // prepare-central batches are in place.
                    foreach (var q in getQueries(qryCreateDeleteTrigger))
                    {
                        if (!string.IsNullOrEmpty(q) && q.Trim().ToLower() != "go")
                        {
                            if (isAdminAppLoaded)
                                await sql.ExecuteAsync(q, null, null, 0);
                            else
                            {
                                if (!q.Trim().StartsWith("--FORCE_INSTALL_ONLY"))
                                    await sql.ExecuteAsync(q, null, null, 0);
                                else if (forceInstallAll)
                                    await sql.ExecuteAsync(q, null, null, 0);
                            }

                        }
                    }
                    executedScriptsCount++;
                }

                // When every script was skipped by the cache, the version row is left untouched.
                // The version is stored as the text of the highest parsed script version.
                if (executedScriptsCount > 0)
                {
                    await sql.ExecuteAsync(sqlUpdateVersionEntry, new
                    {
                        Version = appMaxVersion.ToString(),
                        Description = "Build V:" + asm.GetName().Version?.ToString(),
                        ScriptCache = cacheScriptNames
                    });
                }

                // Runs on every upgrade, whether or not any script was executed, on the same open
                // connection.
                var repairResolvers = new LegacyCashierPrivilegesResovler();
                //force repairing all cashier privileges
                repairResolvers.RepairAllCashierPrivileges(sql);

            }
        }

        /// <summary>
        /// Always forces a full install through the external tool; isSilentInstall decides whether
        /// a nonzero exit code faults the task.
        /// </summary>
        public async Task ExecuteForceInstallTables(string connectionString, bool isSilentInstall)
        {
            await this.RunUpgradeDatabaseAsync(connectionString, true, isSilentInstall);
        }

        public async Task ExecuteUpgradeCentralTable()
        {
        }

        /// <summary>
        /// Makes sure Configuration holds a row before the GUID function is created, since the
        /// function reads its StoreID from that table.
        /// </summary>
        public void PrepareForBlankDB(SqlConnection connection)
        {
            // Fills an empty Configuration table with a default row whose StoreID is 0.
            var qryCheckConfig = @"
                IF NOT EXISTS (SELECT 1 FROM [Configuration])
                BEGIN
	                INSERT [dbo].[Configuration] ([AccountDefaultID], [AccountMonthlyClosingDay], [CostUpdateMethod], [HQCreationDate], [LastBackupMessage], [LastUpdated], [LayawayDeposit], [LimitItem], [LimitPurchase], [LimitTimeFrame], [LimitType], [SerialNumber], [StoreCountry], [StoreID], [StoreState], [SyncID], [TaxSystem], [VATRegistrationNumber], [ID], [StoreName], [StoreAddress1], [StoreAddress2], [StoreCity], [StoreZip], [StorePhone], [StoreFax], [QuoteExpirationDays], [BackOrderExpirationDays], [LayawayExpirationDays], [WorkOrderDueDays], [LayawayFee], [ReceiptCount], [ReceiptCount2], [EDCTimeout], [WorkOrderDeposit], [PriceCalculationRule], [Options], [StoreEmail], [TaxBasis], [TaxField], [ItemTaxID], [DefaultTenderID], [Options2], [VoucherExpirationDays], [EnableGlobalCustomers], [DefaultGlobalCustomer], [SoftwareValidation1], [SoftwareValidation2], [SoftwareValidation3], [SoftwareValidation4], [SoftwareValidation5], [VATDetailID], [Options3], [Options4], [NextAutoAccountNumber], [AccountingInterface], [BillPostingAccount], [AccountingFilename], [AccountingCompany], [PasswordExpireCheck], [PasswordWillExpire], [ReminderPeriod], [KeepPasswordHistory], [AccountLockedCheck], [LockOutAttempts], [LockOutPeriod], [ComplexityRequired], [PasswordLength], [NoOfUpperCase], [NoOfNumeric], [NoOfSpecialChar], [DefaultDistributionMethod], [UseLandedCost], [BackorderDeposit], [NumberFormat], [NextNumber], [useAutonumberConfig]) VALUES (0, 15, 0, NULL, NULL, CAST(N'2003-06-13T11:37:20.890' AS DateTime), 0, 0, 0.0000, 0, 0, NULL, N'', 0, N'', 0, 1, N'', 0, N'', N'', N'', N'', N'', N'', N'', 0, 0, 0, 0, 0.0000, 1, 0, 120, 0.1, 0, 0, N'', 0, 0, 0, 0, 0, 0, 0, 0, NULL, NULL, NULL, NULL, NULL, N'', 0, 0, 0, 0, N'', N'', N'', 0, 2, 1, 0, 0, 5, 30, 0, 4, 0, 0, 0, 0, 0, 0, N'', N'0', 0)
	            END";

            connection.Execute(qryCheckConfig);
            // Adds the StoreID 0 row when the table has rows but none for store 0. Right after the
            // insert above, this finds that row and inserts nothing.
            var qryCheckConfigStore = @"
                IF NOT EXISTS (SELECT 1 FROM [Configuration] WHERE [StoreID] = 0)
                BEGIN
	                INSERT [dbo].[Configuration] ([AccountDefaultID], [AccountMonthlyClosingDay], [CostUpdateMethod], [HQCreationDate], [LastBackupMessage], [LastUpdated], [LayawayDeposit], [LimitItem], [LimitPurchase], [LimitTimeFrame], [LimitType], [SerialNumber], [StoreCountry], [StoreID], [StoreState], [SyncID], [TaxSystem], [VATRegistrationNumber], [ID], [StoreName], [StoreAddress1], [StoreAddress2], [StoreCity], [StoreZip], [StorePhone], [StoreFax], [QuoteExpirationDays], [BackOrderExpirationDays], [LayawayExpirationDays], [WorkOrderDueDays], [LayawayFee], [ReceiptCount], [ReceiptCount2], [EDCTimeout], [WorkOrderDeposit], [PriceCalculationRule], [Options], [StoreEmail], [TaxBasis], [TaxField], [ItemTaxID], [DefaultTenderID], [Options2], [VoucherExpirationDays], [EnableGlobalCustomers], [DefaultGlobalCustomer], [SoftwareValidation1], [SoftwareValidation2], [SoftwareValidation3], [SoftwareValidation4], [SoftwareValidation5], [VATDetailID], [Options3], [Options4], [NextAutoAccountNumber], [AccountingInterface], [BillPostingAccount], [AccountingFilename], [AccountingCompany], [PasswordExpireCheck], [PasswordWillExpire], [ReminderPeriod], [KeepPasswordHistory], [AccountLockedCheck], [LockOutAttempts], [LockOutPeriod], [ComplexityRequired], [PasswordLength], [NoOfUpperCase], [NoOfNumeric], [NoOfSpecialChar], [DefaultDistributionMethod], [UseLandedCost], [BackorderDeposit], [NumberFormat], [NextNumber], [useAutonumberConfig]) VALUES (0, 15, 0, NULL, NULL, CAST(N'2003-06-13T11:37:20.890' AS DateTime), 0, 0, 0.0000, 0, 0, NULL, N'', 0, N'', 0, 1, N'', 0, N'', N'', N'', N'', N'', N'', N'', 0, 0, 0, 0, 0.0000, 1, 0, 120, 0.1, 0, 0, N'', 0, 0, 0, 0, 0, 0, 0, 0, NULL, NULL, NULL, NULL, NULL, N'', 0, 0, 0, 0, N'', N'', N'', 0, 2, 1, 0, 0, 5, 30, 0, 4, 0, 0, 0, 0, 0, 0, N'', N'0', 0)
                END";

            connection.Execute(qryCheckConfigStore);

            // Same view and function definitions as in PrepareDB, each created only if missing, so
            // either method can run first.
            connection.Execute(@"IF OBJECT_ID('dbo.GetSyncGuidView') IS NULL
            EXEC sp_executesql N'CREATE VIEW [dbo].[GetSyncGuidView] WITH SCHEMABINDING as select newid() as new_id';");

            connection.Execute(@"IF OBJECT_ID('dbo.GenerateSyncGuid') IS NULL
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
        }
    }
}
