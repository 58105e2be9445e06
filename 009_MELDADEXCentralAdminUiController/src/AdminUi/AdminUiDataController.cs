/*
 * Holds the admin UI's configuration as plain property bags for the database, file paths, SMTP and
 * culture, and builds them from outside sources. Database settings go both ways through
 * SqlConnectionStringBuilder. A connection string is parsed into an AdminConfigDatabase, and the
 * ConnectionString property rebuilds one from the current properties each time it is read. Static
 * helpers make variants for the master database or another named database on the same server. They
 * also copy path, SMTP and culture values from an IRHSettings instance into their own small
 * classes.
 */
using MELDADEX.Central.Manager.Services.Legacy;
using System;

namespace MELDADEX.Central.Admin.UiControllers.AdminUi
{

    /// <summary>
    /// Groups the four sections. No code here fills it; each section comes from one of the static
    /// helpers on AdminConfigDatabase.
    /// </summary>
    public class AdminConfig
    {
        public AdminConfigDatabase Database { get; set; }
        public AdminConfigFilePath Path { get; set; }
        public AdminConfigSmtp Smtp { get; set; }
        public AdminSettings Settings { get; set; }
    }
    public class AdminConfigDatabase
    {

        #region "Fields"
        string _connectionString;
        #endregion
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public int Timeout { get; set; }
        public bool IsWinAuth { get; set; }
        public bool IsSqlAuth { get; set; }
        public short TimeOut { get; set; }
        /// <summary>
        /// Each read rebuilds the string from ServerName, DatabaseName, the credentials, Timeout
        /// and IsWinAuth and stores it in _connectionString, so a string set through the setter is
        /// replaced on the next read.
        /// </summary>
        public string ConnectionString { get { _connectionString = GetConnectionString(this); return _connectionString; } set { _connectionString = value; } }

        /// <summary>
        /// Keys missing from the input come back as the builder's defaults. For example, "Data
        /// Source=srv;Initial Catalog=db;Integrated Security=true" gives empty Username and
        /// Password, Timeout 15 and IsWinAuth true. IsSqlAuth is always the opposite of IsWinAuth,
        /// and TimeOut is not set.
        /// </summary>
        public static AdminConfigDatabase GetAdminConfigDatabase(string connectionString)
        {
            System.Data.SqlClient.SqlConnectionStringBuilder sb = new System.Data.SqlClient.SqlConnectionStringBuilder(connectionString);
            return new AdminConfigDatabase()
            {
                Password = sb.Password,
                Username = sb.UserID,
                Timeout = sb.ConnectTimeout,
                ServerName = sb.DataSource,
                DatabaseName = sb.InitialCatalog,
                IsSqlAuth = !sb.IntegratedSecurity,
                IsWinAuth = sb.IntegratedSecurity
            };
        }

        /// <summary>
        /// Null credentials become empty strings because the builder's setters reject null. Only
        /// IsWinAuth decides IntegratedSecurity; IsSqlAuth is not read.
        /// </summary>
        public static string GetConnectionString(AdminConfigDatabase c)
        {
            System.Data.SqlClient.SqlConnectionStringBuilder _sb = new System.Data.SqlClient.SqlConnectionStringBuilder()
            {
                Password = c.Password ?? string.Empty,
                UserID = c.Username ?? string.Empty,
                ConnectTimeout = c.Timeout,
                InitialCatalog = c.DatabaseName,
                DataSource = c.ServerName,
                IntegratedSecurity = c.IsWinAuth
            };
            return _sb.ConnectionString;
        }

        /// <summary>
        /// Get master connection string from dbDetails object
        /// </summary>
        /// <param name="_dbDetails">Need to have ServerName property</param>
        /// <returns>Connection string</returns>
        public static string GetMasterConnectionString(AdminConfigDatabase _dbDetails)
        {
            System.Data.SqlClient.SqlConnectionStringBuilder sqlbuilder =
                new System.Data.SqlClient.SqlConnectionStringBuilder();

            sqlbuilder.DataSource = _dbDetails.ServerName;
            // The catalog is fixed, so the check below only returns null when ServerName is null
            // or empty.
            sqlbuilder.InitialCatalog = "master";


            if (string.IsNullOrEmpty(sqlbuilder.DataSource) || string.IsNullOrEmpty(sqlbuilder.InitialCatalog))
            {
                return null;
            }

            // Always uses Windows authentication; the username, password and timeout of _dbDetails
            // are not carried over.
            sqlbuilder.IntegratedSecurity = true;

            return sqlbuilder.ConnectionString;
        }

        /// <summary>
        /// Get custom database connection string from dbDetails object
        /// </summary>
        /// <param name="_dbDetails">Need to have ServerName property</param>
        /// <param name="dbName">Database Name</param>
        /// <returns>Connection string</returns>
        public static string GetCustomDBConnectionString(AdminConfigDatabase _dbDetails, string dbName)
        {
            // Starts from the full ConnectionString, so credentials, timeout and authentication
            // mode are kept and only the catalog changes. For example, server "srv" with database
            // "a" and dbName "b" gives a string for srv with Initial Catalog b.
            System.Data.SqlClient.SqlConnectionStringBuilder sqlbuilder =
                new System.Data.SqlClient.SqlConnectionStringBuilder(_dbDetails.ConnectionString);

            sqlbuilder.InitialCatalog = dbName;

            // Returns null when ServerName or dbName is null or empty.
            if (string.IsNullOrEmpty(sqlbuilder.DataSource) || string.IsNullOrEmpty(sqlbuilder.InitialCatalog))
            {
                return null;
            }

            return sqlbuilder.ConnectionString;
        }

        public static AdminConfigFilePath GetAdminConfigPath(IRHSettings settings)
        {
            // Copies the three paths as they are, with no check that they exist.
            return new AdminConfigFilePath
            {
                Reports = settings.Reports,
                ActiveReports = settings.ActiveReports,
                Pictures = settings.Pictures
            };
        }

        public static AdminConfigSmtp GetAdminSmtp(IRHSettings settings)
        {

            return new AdminConfigSmtp
            {
                SmtpHost = settings.SmtpHost,
                EmailFrom = settings.EmailFrom,
                EmailSubject = settings.EmailSubject,
                Password = settings.SmtpPassword,
                SmtpAuth = (int)settings.SmtpAuth,
                SmtpPort = settings.SmtpPort,
                UserName = settings.SmtpUserName,
                RequireSecureConnection = settings.IsRequireSecureConnection
            };
        }

        public static AdminSettings GetAdminSettings(IRHSettings settings)
        {
            return new AdminSettings
            {
                Culture = settings.Culture
            };
        }
    }
    public class AdminConfigFilePath
    {
        public string Pictures { get; set; }
        public string Reports { get; set; }
        public string ActiveReports { get; set; }
    }

    /// <summary>
    /// XmlRoot makes XmlSerializer name the root element Connection instead of the class name; the
    /// public fields become child elements.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("Connection")]
    public class AdminSmtpConnectionXml
    {
        public string Host;
        public Int32 Port;
        public string EMail;
        public MELDADEX.Central.Models.SmtpAuthentication Authentication;
        public string Credential;
    }

    public class AdminConfigSmtp
    {
        public string SmtpHost { get; set; }
        public int SmtpPort { get; set; }
        public string UserName { get; set; }
        public string EmailSubject { get; set; }
        public string EmailFrom { get; set; }
        public string Password { get; set; }
        public int SmtpAuth { get; set; }
        public bool RequireSecureConnection { get; set; }
    }

    public class AdminSettings
    {
        public string Culture { get; set; }
    }
}
