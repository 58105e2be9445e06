/*
 * Runs a database wizard against SQL Server: it lists databases, reads server details from master,
 * creates a database from the settings in _dbSize and _dbGrowth, and restores a backup under a
 * chosen name. Each public wrapper opens its own SqlConnection on ConnectionString and calls a
 * matching overload, which builds T-SQL text and runs it. The wrapper then reports any exception
 * through Dialog.HandleError and returns null, 0 or nothing. The lookups chain: a filegroup name
 * from GetPrimaryString narrows GetDBName and GetMDFFileName, a log name from GetDBLogName narrows
 * GetLDFFileName, and their results fit RestoreDatabase's parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using MELDADEX.Central.Admin.WinUI.Helpers;

namespace MELDADEX.Central.Admin.WinUI.Views {
    public class boCreateDbWzd {
        public List<string> _dbList = new List<string>();
        /// <summary>
        /// Holds the target name and initial size. DatabaseName is also the database that
        /// GetPrimaryString and GetDBName switch to, so it must be set before those calls.
        /// </summary>
        public boDatabaseSize _dbSize;
        public boDatabaseGrowth _dbGrowth;
        /// <summary>
        /// Null or empty makes ConnectionString fall back to the global connection string.
        /// </summary>
        private string _destinationConnectionString;
        private string _createdDatabseConnString;
        /// <summary>
        /// Chains to the parameterless constructor so that _dbSize and _dbGrowth exist before the
        /// caller fills them.
        /// </summary>
        public boCreateDbWzd(string destinationConnectionString) : this() {
            _destinationConnectionString = destinationConnectionString;
        }

        public boCreateDbWzd() {
            _dbSize = new boDatabaseSize();
            _dbGrowth = new boDatabaseGrowth();
        }

        /// <summary>
        /// Evaluated on every call, so with no destination string each operation uses the global
        /// string as it is at that moment.
        /// </summary>
        private string ConnectionString {
            get {
                if (!string.IsNullOrEmpty(_destinationConnectionString)) {
                    return _destinationConnectionString;
                }
                return GlobalMELDADEXCentral.ConnectionString;
            }
        }

        /// <summary>
        /// Stays null until PrepareNewDatabaseConnectionString runs, normally after a successful
        /// restore.
        /// </summary>
        public string NewlyCreatedDatabaseConnectionString => _createdDatabseConnString;

        /// <summary>
        /// Open sits outside the try, so a failed connect throws to the caller instead of showing
        /// the dialog. The finally disposes the connection on success and on error, and a failed
        /// listing returns null after the dialog.
        /// </summary>
        public List<string> LoadAllDatabases() {

            var __SQLConn = new SqlConnection(ConnectionString);
            __SQLConn.Open();
            try {
                var list = GlobalMELDADEXCentral.GetAllDatabse(__SQLConn);
                return list;
            } catch (Exception ex) {
                Dialog.HandleError(ex.Message);
                return null;
            } finally {
                __SQLConn.Dispose();
            }
        }

        /// <summary>
        /// Copies the rows of the first result table into one MasterDbDetails. With several rows
        /// the last row's values remain; with no rows the object keeps its defaults (null strings,
        /// false, 0). If the query or a conversion fails, it returns null after showing the error.
        /// </summary>
        public MasterDbDetails GetMasterDetails() {
            var __dtMasterDetails = new MasterDbDetails();
            var ds = new DataSet();
            var __SQLConn = new SqlConnection(ConnectionString);
            __SQLConn.Open();
            try {
                ds = GlobalMELDADEXCentral.MasterDBDetails(__SQLConn);
                // Closing here is possible because the rows are read from the filled DataSet, not
                // from the server.
                __SQLConn.Close();
                foreach (DataRow dr in ds.Tables[0].Rows) {
                    __dtMasterDetails.ErrorLogPath = dr["ErrorLogPath"].ToString();
                    __dtMasterDetails.RootDirectory = dr["RootDirectory"].ToString();
                    // Any nonzero value counts as case sensitive, while IsFullTextInstalled below
                    // needs exactly 1. A stored 2 therefore gives IsCaseSensitive true but
                    // IsFullTextInstalled false.
                    __dtMasterDetails.IsCaseSensitive = Convert.ToInt32(dr["IsCaseSensitive"]) == 0 ? false : true;
                    __dtMasterDetails.MaxPrecisionb = Convert.ToInt32(dr["MaxPrecision"]);
                    __dtMasterDetails.IsFullTextInstalled = Convert.ToInt32(dr["IsFullTextInstalled"]) == 1 ? true : false;
                    __dtMasterDetails.MasterDBLogPath = dr["MasterDBLogPath"].ToString();
                    __dtMasterDetails.MasterDBPath = dr["MAsterDBPath"].ToString();
                    __dtMasterDetails.Collation = dr["Collation"].ToString();
                }
                return __dtMasterDetails;
            } catch (Exception ex) {
                Dialog.HandleError(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Treats master's MasterDBPath as the folder for the new files. The three size texts go
        /// under the exact keys the overload looks up; any other key name would make that lookup
        /// throw KeyNotFoundException.
        /// </summary>
        public void CreateDatabase() {
            var __dtMasterDetails = new MasterDbDetails();
            __dtMasterDetails = GetMasterDetails();
            var sizeSettings = new Dictionary<string, string>();
            sizeSettings.Add("InitialSize", _dbSize.InitialDbSize);
            sizeSettings.Add("FileGrowth", _dbGrowth.FileGrowthSize);
            sizeSettings.Add("MaxSize", _dbGrowth.MaxFileSize);

            var __SQLConn = new SqlConnection(ConnectionString);
            __SQLConn.Open();
            try {
                CreateDatabase(__SQLConn,_dbSize.DatabaseName, __dtMasterDetails.MasterDBPath, sizeSettings);
                __SQLConn.Close();
            } catch (Exception ex) {
                Dialog.HandleError(ex.Message);
            }
        }

        public string GetPrimaryString() {
            var __SQLConn = new SqlConnection(ConnectionString);
            __SQLConn.Open();
            try {
                var SortOn = GetPrimary(__SQLConn,_dbSize.DatabaseName);
                __SQLConn.Close();
                return SortOn;
            } catch (Exception ex) {
                Dialog.HandleError(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Searches the database in _dbSize.DatabaseName for a logical data file in filegroup
        /// primString. It returns an empty string when nothing matches and null after an error
        /// dialog.
        /// </summary>
        public string GetDBName(string primString) {
            var __SQLConn = new SqlConnection(ConnectionString);
            __SQLConn.Open();
            try {
                var db = GetDBName(__SQLConn,_dbSize.DatabaseName,primString);
                __SQLConn.Close();
                return db;
            } catch (Exception ex) {
                Dialog.HandleError(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Unlike GetDBName, this takes the database to inspect as a parameter instead of reading
        /// _dbSize.
        /// </summary>
        public string GetDBLogName(string DBName) {
            var __SQLConn = new SqlConnection(ConnectionString);
            __SQLConn.Open();
            try {
                var db = GetDBlogName(__SQLConn, DBName);
                __SQLConn.Close();
                return db;
            }
            catch (Exception ex) {
                Dialog.HandleError(ex.Message);
                return null;
            }
        }

        public string GetMDFFileName(string DBName,string primString) {
            var __SQLConn = new SqlConnection(ConnectionString);
            __SQLConn.Open();
            try {
                var db = GetDBmdfFileName(__SQLConn, DBName,primString);
                __SQLConn.Close();
                return db;
            } catch (Exception ex) {
                Dialog.HandleError(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns the physical path of log file logName inside database DBName: empty if there is
        /// no such file, null after an error dialog.
        /// </summary>
        public string GetLDFFileName(string DBName, string logName) {
            var __SQLConn = new SqlConnection(ConnectionString);
            if (__SQLConn.State == ConnectionState.Open) {
                __SQLConn.Close();
            }
            __SQLConn.Open();
            try {
                var db = GetDBldfFileName(__SQLConn, DBName,logName);
                __SQLConn.Close();
                return db;
            }
            catch (Exception ex) {
                Dialog.HandleError(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// PrepareNewDatabaseConnectionString runs only if the restore returns without throwing, so
        /// a failed restore leaves NewlyCreatedDatabaseConnectionString unchanged and returns 0.
        /// </summary>
        public int RestoreDatabase(string backupFile, string DBName, string logName, string mdfFileName, string ldfFileName) {
            var __SQLConn = new SqlConnection(ConnectionString);
            __SQLConn.Open();
            try {
                var db = RestoreDatabase(__SQLConn, backupFile , DBName,logName,mdfFileName ,ldfFileName );
                PrepareNewDatabaseConnectionString(DBName);
                __SQLConn.Close();
                return db;
            } catch (Exception ex) {
                Dialog.HandleError(ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Keeps every setting of the current connection string and replaces only Initial Catalog.
        /// A string pointing at master, given Sales, comes back with Initial Catalog=Sales and the
        /// same server and login settings.
        /// </summary>
        public void PrepareNewDatabaseConnectionString(string databaseName) {
            var csb = new SqlConnectionStringBuilder(ConnectionString);
            csb.InitialCatalog = databaseName;
            _createdDatabseConnString = csb.ConnectionString;
        }

        public void AlterDatabase(string backupFile, string DBName, string logName, string mdfFileName, string ldfFileName) {
            var cnn = new SqlConnection(ConnectionString);
            cnn.Open();
        }

        /// <summary>
        /// Wraps an identifier in brackets and doubles each closing bracket, so a]b becomes [a]]b];
        /// null gives [].
        /// </summary>
        private static string QuoteName(string name) {
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Wraps text in single quotes and doubles each embedded quote, so it's becomes 'it''s';
        /// null gives ''.
        /// </summary>
        private static string QuoteLiteral(string value) {
            return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
        }

        /// <summary>
        /// Keeps only letters, digits, dots and percent signs, so "10 MB" becomes 10MB and "10%" is
        /// unchanged. Null input, or input with nothing left, gives an empty string, which leaves
        /// the SIZE, MAXSIZE or FILEGROWTH clause with no value.
        /// </summary>
        private static string SizeValue(string value) {
            return new string((value ?? string.Empty).Where(c => char.IsLetterOrDigit(c) || c == '.' || c == '%').ToArray());
        }

        /// <summary>
        /// Builds one batch that switches to master and creates DBName with one data file and one
        /// log file under Path. Both files get the same SIZE and FILEGROWTH, and MAXSIZE applies
        /// only to the data file. For Path C:\Data and DBName Sales, the data file is
        /// C:\Data\Sales.mdf and its logical name is Sales.
        /// </summary>
        public int CreateDatabase(SqlConnection con,string DBName,string Path,Dictionary<string,string> dictionary) {
            var __initSize = SizeValue(dictionary["InitialSize"]);
            var __FileGrowth = SizeValue(dictionary["FileGrowth"]);
            var __MaxSize = SizeValue(dictionary["MaxSize"]);
            var physicalDatabaseName= DBName;
            var physicalLogName = QuoteName(DBName + "_log");
            var physicalDatabaseFile = Path + "\\" + physicalDatabaseName + ".mdf";
            var physicalLogFile = Path + "\\" + physicalLogName + ".ldf";

            var createDB = new StringBuilder("USE MASTER\n");
            createDB.Append("CREATE DATABASE " + QuoteName(DBName) + "\n");
            createDB.Append("ON\n");
            createDB.Append("( NAME = " + QuoteName(DBName) + ",\n");
            createDB.Append("FILENAME = " + QuoteLiteral(physicalDatabaseFile) + ",\n");
            createDB.Append("SIZE = " + __initSize + ",\n");
            createDB.Append("MAXSIZE = " + __MaxSize + ",\n");
            createDB.Append("FILEGROWTH = "+ __FileGrowth + ")\n");
            createDB.Append("LOG ON\n");
            createDB.Append("( NAME = "+ physicalLogName + ",\n");
            createDB.Append("FILENAME = " + QuoteLiteral(physicalLogFile) + ",\n");
            createDB.Append("SIZE = " + __initSize + ",\n");
            createDB.Append("FILEGROWTH = "+ __FileGrowth + ")\n");

            int exec = new SqlCommand(createDB.ToString(), con).ExecuteNonQuery();
            return exec;
        }

        /// <summary>
        /// Returns the first filegroup name of DBName in ascending order, or an empty string when
        /// no row comes back.
        /// </summary>
        public string GetPrimary(SqlConnection con, string DBName) {
            var primary = string.Empty;
            var primaryName = new StringBuilder("USE " + QuoteName(DBName) + " ");
            primaryName.Append(" SELECT CAST(cast(g.name as varbinary(256)) AS sysname) AS [Name] FROM sys.filegroups AS g ORDER BY [Name] ASC");
            var cmd = new SqlCommand(primaryName.ToString(), con);
            var rd = cmd.ExecuteReader();
            if (rd.Read()) {
                primary = rd["Name"].ToString();
            }
            return primary;
        }

        public string GetDBName(SqlConnection con, string DBName,string primary) {

            var physicalDBName= string.Empty;
            var physicalDBmdfName = new StringBuilder("USE " + QuoteName(DBName) + " ");
            // File types 0 and 2 are rows data and FILESTREAM files, and drop_lsn IS NULL leaves
            // out dropped files. It returns the first logical name, in ascending order, among the
            // files in filegroup primary.
            physicalDBmdfName.Append(" SELECT s.name AS [Name] FROM sys.filegroups AS g INNER JOIN sys.database_files AS s ON ((s.type = 2 or s.type = 0) and (s.drop_lsn IS NULL)) AND (s.data_space_id=g.data_space_id) ");
            physicalDBmdfName.Append(" WHERE (CAST(cast(g.name as varbinary(256)) AS sysname)="+ QuoteLiteral(primary) + ") ORDER BY [Name] ASC");
            var cmd= new SqlCommand(physicalDBmdfName.ToString(),con);
            var Data = cmd.ExecuteReader();
            if (Data.Read()) {
                physicalDBName = Data["Name"].ToString();
            }
            return physicalDBName;
        }

        public string GetDBlogName(SqlConnection con, string DBName) {
            var physicalDBName = string.Empty;
            var physicalDBLogName = new StringBuilder("USE " + QuoteName(DBName) + " ");
            // Type 1 selects log files; when there are several, the first logical name in
            // ascending order is returned.
            physicalDBLogName.Append(" SELECT s.name AS [Name] FROM sys.database_files AS s WHERE (s.type = 1) ORDER BY [Name] ASC");
            var cmd = new SqlCommand(physicalDBLogName.ToString(), con);
            var Data = cmd.ExecuteReader();
            if (Data.Read()) {
                physicalDBName = Data["Name"].ToString();
            }
            return physicalDBName;
        }

        /// <summary>
        /// DBName is both the database to switch to and the logical file name to match. A row
        /// appears only when the data file's logical name equals the database name, as
        /// CreateDatabase sets it. Of the selected columns, only FileName (physical_name) is read.
        /// </summary>
        public string GetDBmdfFileName(SqlConnection con, string DBName,string primary) {
            var DBmdfFileName = string.Empty;
            var dbFileName = new StringBuilder("USE " + QuoteName(DBName) + " ");
            dbFileName.Append(" SELECT s.name AS [Name],s.file_id AS [ID],s.file_id AS [ID],CASE when s.max_size=-1 then -1 else s.max_size * CONVERT(float,8) END AS [MaxSize],");
            dbFileName.Append(" CAST(CASE s.is_percent_growth WHEN 1 THEN s.growth ELSE s.growth*8 END AS float) AS [Growth],s.is_media_read_only AS [IsReadOnlyMedia],s.is_read_only AS [IsReadOnly], ");
            dbFileName.Append(" CAST(case s.state when 6 then 1 else 0 end AS bit) AS [IsOffline],s.is_sparse AS [IsSparse],s.physical_name AS [FileName], s.size * CONVERT(float,8) AS [Size],");
            dbFileName.Append(" CAST(CASE when s.growth=0 THEN (CASE WHEN s.type = 2 THEN 0 ELSE 99 END) ELSE s.is_percent_growth END AS int) AS [GrowthType], ");
            dbFileName.Append(" CAST(CASE s.file_id WHEN 1 THEN 1 ELSE 0 END AS bit) AS [IsPrimaryFile] ");
            dbFileName.Append(" FROM sys.filegroups AS g INNER JOIN sys.database_files AS s ON ((s.type = 2 or s.type = 0) and (s.drop_lsn IS NULL)) AND (s.data_space_id=g.data_space_id)");
            dbFileName.Append("WHERE (s.name=" + QuoteLiteral(DBName) + ")and((CAST(cast(g.name as varbinary(256)) AS sysname)="+ QuoteLiteral(primary) + "))");
            var cmd = new SqlCommand(dbFileName.ToString(), con);
            var rd = cmd.ExecuteReader();
            if (rd.Read()) {
                DBmdfFileName = rd["FileName"].ToString();
            }
            return DBmdfFileName;
        }

        /// <summary>
        /// Only FileName is read from the row, and the result is empty when DBName has no log file
        /// named logName.
        /// </summary>
        public string GetDBldfFileName(SqlConnection con, string DBName,string logName) {
            var DBldfFileName = string.Empty;
            var dbFileName = new StringBuilder("USE " + QuoteName(DBName) + " ");
            dbFileName.Append(" SELECT s.name AS [Name],s.file_id AS [ID], ");
            dbFileName.Append(" CASE when s.max_size=-1 then -1 else s.max_size * CONVERT(float,8) END AS [MaxSize], ");
            dbFileName.Append(" s.is_media_read_only AS [IsReadOnlyMedia],s.is_read_only AS [IsReadOnly], ");
            dbFileName.Append(" CAST(case s.state when 6 then 1 else 0 end AS bit) AS [IsOffline],");
            dbFileName.Append(" s.is_sparse AS [IsSparse],s.physical_name AS [FileName],s.size * CONVERT(float,8) AS [Size], ");
            dbFileName.Append(" CAST(CASE when s.growth=0 THEN (CASE WHEN s.type = 2 THEN 0 ELSE 99 END) ELSE s.is_percent_growth END AS int) AS [GrowthType] ");
            dbFileName.Append(" FROM sys.database_files AS s WHERE (s.type = 1) and (s.name="+QuoteLiteral(logName)+")");
            var cmd = new SqlCommand(dbFileName.ToString(), con);
            var rd = cmd.ExecuteReader();
            if (rd.Read()) {
                DBldfFileName = rd["FileName"].ToString();
            }
            return DBldfFileName;
        }

        /// <summary>
        /// The SET lines fix the session options before the restore. FILE = 1 takes the first
        /// backup set in the disk file. The first MOVE needs a data file whose logical name equals
        /// DBName, and the second moves logName; each goes to the given physical path. REPLACE
        /// overwrites an existing database of that name, STATS = 1 reports progress at every
        /// percent, and CommandTimeout 0 removes the client time limit.
        /// </summary>
        public int RestoreDatabase(SqlConnection con, string backupFile, string DBName, string logName, string mdfFileName, string ldfFileName) {
            var exec = new StringBuilder(" set quoted_identifier on ");
            exec.Append(" set arithabort off");
            exec.Append(" set numeric_roundabort off");
            exec.Append(" set ansi_warnings on");
            exec.Append(" set ansi_padding on");
            exec.Append(" set ansi_nulls on");
            exec.Append(" set concat_null_yields_null on");
            exec.Append(" set cursor_close_on_commit off");
            exec.Append(" set implicit_transactions off");
            exec.Append(" set language us_english");
            exec.Append(" set dateformat mdy");
            exec.Append(" set datefirst 7");
            exec.Append(" set transaction isolation level read committed");
            exec.Append(" RESTORE DATABASE " + QuoteName(DBName) + " ");
            exec.Append(" FROM  DISK = " + QuoteLiteral(backupFile) + " WITH  FILE = 1,  MOVE " + QuoteLiteral(DBName) + " TO " + QuoteLiteral(mdfFileName) + ",MOVE " + QuoteLiteral(logName) + " TO " + QuoteLiteral(ldfFileName) + ", NOUNLOAD,  REPLACE,  STATS = 1  ");
            return new SqlCommand(exec.ToString(), con) { CommandTimeout = 0 }.ExecuteNonQuery();
        }
    }
}
