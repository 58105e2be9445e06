/*
 * Declares a settings contract that covers config file location, UI layout and extension paths,
 * email delivery, password policy, debug switches, item matrix layout, SQL Server connection
 * details for a main and an offline database, register identity, report folders, API keys and
 * heartbeat timing. Most members can be read and written. DefaultLayout, PacketSize,
 * OfflineConnectionString, AppID, CURRENCY_SYMBOL, IsAdmin, the two API keys and the four timing
 * values are read-only, so an implementation has to produce them itself. Besides its properties it
 * declares two methods, Is64BitOS and Initialize.
 */
using System;
using System.Data.SqlClient;
using System.Security.Principal;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Services.Legacy
{
    public interface IRHSettings
    {
        string ConfigFilePath { get; }
        string ConfigFolderName { get; }

        bool NetDisplay { get; set; }

        //Auth:
        string LicenseKey { get; set; }
        bool IsUseDashboard { get; set; }
        bool IsFullScreenMode { get; set; }
        string ExtensionMap { get; set; }
        string ExtensionPath { get; set; }
        string DefaultLayout { get; }
        string LayoutFolder { get; set; }
        string PanelFolder { get; set; }
        string MainLayout { get; set; }
        bool UseEReceipt { get; set; }
        string WebSevicesAddress { get; set; }
        string SmtpHost { get; set; }
        int SmtpPort { get; set; }
        string EmailFrom { get; set; }
        string EmailSubject { get; set; }
        string SmtpUserName { get; set; }
        /// <summary>
        /// Kept as a plain string setting, next to the SMTP host, port, user name and chosen
        /// authentication mode.
        /// </summary>
        string SmtpPassword { get; set; }
        SmtpAuthentication SmtpAuth { get; set; }

        //Passwords
        bool IsAcountLockout { get; set; }
        /// <summary>
        /// The policy values are ints and bools with no ranges set here, so any limits on them
        /// belong to the implementation.
        /// </summary>
        int PasswordExpiration { get; set; }
        bool IsRequireSecureConnection { get; set; }
        int LoginAttempts { get; set; }
        int PasswordHistory { get; set; }
        int PasswordLength { get; set; }
        int PasswordComplexity { get; set; }
        bool CanPasswordBeBlank { get; set; }

        bool IsARInfoSeparateTab { get; set; }

        //Debug
        bool EnableTransactionPostEventsTest { get; set; }
        bool EnableTestPaymentExtension { get; set; }
        bool EnableDebugExtension { get; set; }
        bool EnableLicenseDebug { get; set; }
        bool EnableTransactionEventsDebug { get; set; }
        bool EnableEventDebug { get; set; }
        bool EnableCustomActionEventDebug { get; set; }

        //Item Maintenance Matrix
        int ItemMatrixView_NumberColumnsInTheView { get; set; }
        int ItemMatrixView_Layout2Dimension_Row { get; set; }
        int ItemMatrixView_Layout2Dimension_Column { get; set; }
        int ItemMatrixView_Layout3Dimension_Row { get; set; }
        int ItemMatrixView_Layout3Dimension_Column { get; set; }
        int ItemMatrixView_Layout3Dimension_Selector { get; set; }
        bool ItemMatrixView_HideMatrixHeader { get; set; }

        //MSSQL Connection: General
        string ConnectionString { get; set; }

        int PacketSize { get; }

        //Offline connection
        string OfflineConnectionString { get; }
        string OfflineServerName { get; set; }
        string OfflineDatabaseName { get; set; }
        string OfflineUserName { get; set; }
        string OfflinePassword { get; set; }
        int OfflineTimeout { get; set; }
        /// <summary>
        /// Nullable, so an implementation can tell "not set" apart from an explicit false;
        /// UseTrustedConnection follows the same pattern for the main database.
        /// </summary>
        bool? OfflineUseTrustedConnection { get; set; }

        //MSSQL Connection: Stored values (Used when generating Connection String)
        string ServerName { get; set; }
        string DatabaseName { get; set; }
        string UserName { get; set; }
        string Password { get; set; }
        int Timeout { get; set; }
        bool? UseTrustedConnection { get; set; }

        //Register Information
        int RegisterNumber { get; set; }
        string Culture { get; set; }
        string StoreLogo { get; set; }
        string AppID { get; }
        string CURRENCY_SYMBOL { get; }
        bool IsAdmin { get; }
        bool IsKeyboardEnabled { get; set; }

        //Active Reports
        string Pictures { get; set; }
        string Reports { get; set; }
        string ActiveReports { get; set; }

        string LSApiKey { get; }
        string LSSharedKey { get; }

        /// <summary>
        /// Every timing value is read-only; three are ints and GracePeriod is a double.
        /// </summary>
        int WatchDogInterval { get; }
        int PanicHeartbeat { get; }
        int GraceHeartbeat { get; }
        double GracePeriod { get; }

        bool Is64BitOS();
        void Initialize();
    }
}
