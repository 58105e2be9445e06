/*
 * Reads and writes the central programs' settings as attributes on child elements of one XML
 * document, with one element per section. Initialize loads the file into configDoc, or an empty
 * configuration root when no file exists, and builds the main connection string. The section
 * properties then read that in-memory document through GetValue and its typed wrappers, and fall
 * back to a default when the section, the attribute or the parse is missing. Every property setter
 * except ConnectionString goes through SetValue, which changes the document and saves the whole
 * file. Passwords pass through Encrypt and Decrypt, and both connection strings come from
 * BuildConnectionString.
 */
using System;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Security.Principal;
using System.Xml;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Services.Legacy
{
    /// <summary>
    /// The settings of the central programs, kept in MELDADEX.Central.config in the common
    /// application data folder: the database to connect to (the database element's server, name,
    /// user, password, timeout and useTrusted attributes; the password encrypted with the
    /// cryptography manager) and the other settings as attributes of their section's element. The
    /// connection string is read once in the constructor and held for the life of the instance,
    /// which the container keeps as a singleton; a setter writes its value back to the file.
    /// </summary>
    public class RHSettings : IRHSettings
    {
        private readonly IMeldadexLogger _logger;

        /// <summary>
        /// Configuration file name in Application Data directory
        /// </summary>
        public const string CONFIG_FILE_NAME = "MELDADEX.Central.config";

        /// <summary>
        /// A relative path inside Applicaytion Data to store the configuration file
        /// </summary>
        public const string CONFIG_FILE_REL_PATH = @"MELDADEX Central Manager";

        /// <summary>
        /// This is the first folder under the common application data folder; ConfigFolderName puts
        /// CONFIG_FILE_REL_PATH beneath it.
        /// </summary>
        private const string CONFIG_FILE_RH_PATH = @"SelneRia";

        /// <summary>
        /// The root element name of the configuration file
        /// </summary>
        private const string CONFIG_ROOT = @"configuration";

        /// <summary>
        /// A character to use to sepate configuration section path elements
        /// </summary>
        private const string CONFIG_SECTION_PATH_SEPARATOR = @"/";

        /// <summary>
        /// Default encryption key if the MELDADEX application could not be contacted
        /// </summary>
        private const string ENCRYPTION_KEY = "<encryption-key>";

        /// <summary>
        /// The main and offline connection sections use the same attribute names, so one set of
        /// keys serves both groups of properties.
        /// </summary>
        private const string STORE_CONNECTION_GROUP = "database";
        private const string STORE_OFFLINECONNECTION_GROUP = "offlinedatabase";
        private const string REGISTER_GROUP = "register";
        private const string CONNECTION_STRING_SERVER = "server";
        private const string CONNECTION_STRING_DATABASE = "name";
        private const string CONNECTION_STRING_USER = "user";
        private const string CONNECTION_STRING_PASSWORD = "password";
        private const string CONNECTION_STRING_TIMEOUT = "timeout";
        private const string CONNECTION_USE_TRUSTED = "useTrusted";

        /// <summary>
        /// This is the prefix of AppID, so it appears as the ApplicationName in every connection
        /// string built here.
        /// </summary>
        private const string APP_NAME = "RMHPOS";
        private const string APP = "RMHPOS";

        /// <summary>
        /// Holds this typed as the interface so the explicitly implemented ConnectionString can be
        /// set.
        /// </summary>
        readonly IRHSettings _this;

        /// <summary>
        /// The order matters. Initialize reads Password, which calls Decrypt and needs
        /// _cryptography. It then assigns through _this. If Initialize ran before these fields were
        /// set, both steps would throw NullReferenceException.
        /// </summary>
        public RHSettings(IMeldadexLogger logger, ICryptographyManager cryptography)
        {
            _this = this;
            _logger = logger;
            _cryptography = cryptography;
            Initialize();
        }

        #region Properties

        private readonly ICryptographyManager _cryptography;

        /// <summary>
        /// The getters read this in-memory copy, not the disk, so changes other processes make to
        /// the file are not seen until Initialize runs again.
        /// </summary>
        XmlDocument configDoc;

        /// <summary>
        /// Only Initialize rebuilds this value. Setting ServerName, Password or the other database
        /// properties leaves it stale until Initialize is called again.
        /// </summary>
        string IRHSettings.ConnectionString { get; set; }

        public string ConfigFilePath => Path.Combine(ConfigFolderName, CONFIG_FILE_NAME);

        /// <summary>
        /// A missing folder is not created here; SetValue creates it before the first save.
        /// </summary>
        public string ConfigFolderName =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), CONFIG_FILE_RH_PATH, CONFIG_FILE_REL_PATH);

        public bool NetDisplay { get => GetBool(REGISTER_GROUP, "NetDisplay", true); set => SetValue(REGISTER_GROUP, "NetDisplay", value); }
        public string LicenseKey { get => GetValue(GENERAL, "LicenseKey"); set => SetValue(GENERAL, "LicenseKey", value); }
        public bool IsUseDashboard { get => GetBool(GENERAL, "IsUseDashboard", true); set => SetValue(GENERAL, "IsUseDashboard", value); }
        public bool IsFullScreenMode { get => GetBool(GENERAL, "IsFullScreenMode", false); set => SetValue(GENERAL, "IsFullScreenMode", value); }
        public string ExtensionMap { get => GetValue(EXTENSIONS, "ExtensionMap"); set => SetValue(EXTENSIONS, "ExtensionMap", value); }
        public string ExtensionPath { get => GetValue(EXTENSIONS, "ExtensionPath"); set => SetValue(EXTENSIONS, "ExtensionPath", value); }
        /// <summary>
        /// This is derived only from LayoutFolder and ignores MainLayout. With the default folder
        /// it gives "Layouts\MainLayout.xaml"; with an empty LayoutFolder attribute it gives just
        /// "MainLayout.xaml".
        /// </summary>
        public string DefaultLayout => Path.Combine(LayoutFolder ?? string.Empty, "MainLayout.xaml");
        public string LayoutFolder { get => GetValue(LAYOUTS, "LayoutFolder", @"Layouts\"); set => SetValue(LAYOUTS, "LayoutFolder", value); }
        public string PanelFolder { get => GetValue(LAYOUTS, "PanelFolder", @"Panels\"); set => SetValue(LAYOUTS, "PanelFolder", value); }
        public string MainLayout { get => GetValue(LAYOUTS, "MainLayout", @"Layouts\MainLayout.xaml"); set => SetValue(LAYOUTS, "MainLayout", value); }
        public bool UseEReceipt { get => GetBool(GENERAL, "UseEReceipt", false); set => SetValue(GENERAL, "UseEReceipt", value); }
        public string WebSevicesAddress { get => GetValue(GENERAL, "WebSevicesAddress"); set => SetValue(GENERAL, "WebSevicesAddress", value); }

        public string SmtpHost { get => GetValue(SMTP, "Host", "localhost"); set => SetValue(SMTP, "Host", value); }
        public int SmtpPort { get => GetInt(SMTP, "Port", 25); set => SetValue(SMTP, "Port", value); }
        public string EmailFrom { get => GetValue(SMTP, "EmailFrom"); set => SetValue(SMTP, "EmailFrom", value); }
        public string EmailSubject { get => GetValue(SMTP, "EmailSubject"); set => SetValue(SMTP, "EmailSubject", value); }
        public string SmtpUserName { get => GetValue(SMTP, "UserName"); set => SetValue(SMTP, "UserName", value); }
        /// <summary>
        /// The password is stored encrypted and decrypted on every read. A null or empty value is
        /// written unencrypted, as an empty attribute.
        /// </summary>
        public string SmtpPassword { get => Decrypt(GetValue(SMTP, "Password")); set => SetValue(SMTP, "Password", Encrypt(value)); }
        /// <summary>
        /// The stored integer is cast without checking, so a number that is not a defined
        /// SmtpAuthentication value comes back as that raw value.
        /// </summary>
        public SmtpAuthentication SmtpAuth { get => (SmtpAuthentication)GetInt(SMTP, "Authentication", 0); set => SetValue(SMTP, "Authentication", (int)value); }

        public bool IsAcountLockout { get => GetBool(PASSWORD_POLICIES, "AccountLockout", false); set => SetValue(PASSWORD_POLICIES, "AccountLockout", value); }
        public int PasswordExpiration { get => GetInt(PASSWORD_POLICIES, "Expiration", 0); set => SetValue(PASSWORD_POLICIES, "Expiration", value); }
        /// <summary>
        /// Although it sits with the password policies, this flag is stored in the SMTP section.
        /// </summary>
        public bool IsRequireSecureConnection { get => GetBool(SMTP, "RequireSecureConnection", false); set => SetValue(SMTP, "RequireSecureConnection", value); }
        public int LoginAttempts { get => GetInt(PASSWORD_POLICIES, "LoginAttempts", 0); set => SetValue(PASSWORD_POLICIES, "LoginAttempts", value); }
        public int PasswordHistory { get => GetInt(PASSWORD_POLICIES, "History", 0); set => SetValue(PASSWORD_POLICIES, "History", value); }
        public int PasswordLength { get => GetInt(PASSWORD_POLICIES, "Length", 0); set => SetValue(PASSWORD_POLICIES, "Length", value); }
        public int PasswordComplexity { get => GetInt(PASSWORD_POLICIES, "Complexity", 0); set => SetValue(PASSWORD_POLICIES, "Complexity", value); }
        public bool CanPasswordBeBlank { get => GetBool(PASSWORD_POLICIES, "CanBeBlank", true); set => SetValue(PASSWORD_POLICIES, "CanBeBlank", value); }

        public bool IsARInfoSeparateTab { get => GetBool(GENERAL, "IsARInfoSeparateTab", false); set => SetValue(GENERAL, "IsARInfoSeparateTab", value); }

        public bool EnableTransactionPostEventsTest { get => GetBool(DEBUG, "TransactionPostEventsTest", false); set => SetValue(DEBUG, "TransactionPostEventsTest", value); }
        public bool EnableTestPaymentExtension { get => GetBool(DEBUG, "TestPaymentExtension", false); set => SetValue(DEBUG, "TestPaymentExtension", value); }
        public bool EnableDebugExtension { get => GetBool(DEBUG, "DebugExtension", false); set => SetValue(DEBUG, "DebugExtension", value); }
        public bool EnableLicenseDebug { get => GetBool(DEBUG, "LicenseDebug", false); set => SetValue(DEBUG, "LicenseDebug", value); }
        public bool EnableTransactionEventsDebug { get => GetBool(DEBUG, "TransactionEventsDebug", false); set => SetValue(DEBUG, "TransactionEventsDebug", value); }
        public bool EnableEventDebug { get => GetBool(DEBUG, "EventDebug", false); set => SetValue(DEBUG, "EventDebug", value); }
        public bool EnableCustomActionEventDebug { get => GetBool(DEBUG, "CustomActionEventDebug", false); set => SetValue(DEBUG, "CustomActionEventDebug", value); }

        public int ItemMatrixView_NumberColumnsInTheView { get => GetInt(ITEM_MATRIX_VIEW, "NumberColumnsInTheView", 0); set => SetValue(ITEM_MATRIX_VIEW, "NumberColumnsInTheView", value); }
        public int ItemMatrixView_Layout2Dimension_Row { get => GetInt(ITEM_MATRIX_VIEW, "Layout2Dimension_Row", 0); set => SetValue(ITEM_MATRIX_VIEW, "Layout2Dimension_Row", value); }
        public int ItemMatrixView_Layout2Dimension_Column { get => GetInt(ITEM_MATRIX_VIEW, "Layout2Dimension_Column", 0); set => SetValue(ITEM_MATRIX_VIEW, "Layout2Dimension_Column", value); }
        public int ItemMatrixView_Layout3Dimension_Row { get => GetInt(ITEM_MATRIX_VIEW, "Layout3Dimension_Row", 0); set => SetValue(ITEM_MATRIX_VIEW, "Layout3Dimension_Row", value); }
        public int ItemMatrixView_Layout3Dimension_Column { get => GetInt(ITEM_MATRIX_VIEW, "Layout3Dimension_Column", 0); set => SetValue(ITEM_MATRIX_VIEW, "Layout3Dimension_Column", value); }
        public int ItemMatrixView_Layout3Dimension_Selector { get => GetInt(ITEM_MATRIX_VIEW, "Layout3Dimension_Selector", 0); set => SetValue(ITEM_MATRIX_VIEW, "Layout3Dimension_Selector", value); }
        public bool ItemMatrixView_HideMatrixHeader { get => GetBool(ITEM_MATRIX_VIEW, "HideMatrixHeader", false); set => SetValue(ITEM_MATRIX_VIEW, "HideMatrixHeader", value); }

        /// <summary>
        /// Read-only and not used by BuildConnectionString. A missing or non-integer packetSize
        /// attribute gives 8000.
        /// </summary>
        public int PacketSize => GetInt(STORE_CONNECTION_GROUP, "packetSize", 8000);

        /// <summary>
        /// Unlike ConnectionString, this is rebuilt on every read, so offline edits take effect at
        /// once. It is null while OfflineServerName is empty.
        /// </summary>
        public string OfflineConnectionString => BuildConnectionString(OfflineServerName, OfflineDatabaseName, OfflineUserName, OfflinePassword, OfflineTimeout, OfflineUseTrustedConnection);
        public string OfflineServerName { get => GetValue(STORE_OFFLINECONNECTION_GROUP, CONNECTION_STRING_SERVER); set => SetValue(STORE_OFFLINECONNECTION_GROUP, CONNECTION_STRING_SERVER, value); }
        public string OfflineDatabaseName { get => GetValue(STORE_OFFLINECONNECTION_GROUP, CONNECTION_STRING_DATABASE); set => SetValue(STORE_OFFLINECONNECTION_GROUP, CONNECTION_STRING_DATABASE, value); }
        public string OfflineUserName { get => GetValue(STORE_OFFLINECONNECTION_GROUP, CONNECTION_STRING_USER); set => SetValue(STORE_OFFLINECONNECTION_GROUP, CONNECTION_STRING_USER, value); }
        public string OfflinePassword { get => Decrypt(GetValue(STORE_OFFLINECONNECTION_GROUP, CONNECTION_STRING_PASSWORD)); set => SetValue(STORE_OFFLINECONNECTION_GROUP, CONNECTION_STRING_PASSWORD, Encrypt(value)); }
        public int OfflineTimeout { get => GetInt(STORE_OFFLINECONNECTION_GROUP, CONNECTION_STRING_TIMEOUT, 15); set => SetValue(STORE_OFFLINECONNECTION_GROUP, CONNECTION_STRING_TIMEOUT, value); }
        /// <summary>
        /// Setting null writes an empty attribute, because Convert.ToString of a null object
        /// returns an empty string. That reads back as null, since the parse fails.
        /// </summary>
        public bool? OfflineUseTrustedConnection { get => GetNullableBool(STORE_OFFLINECONNECTION_GROUP, CONNECTION_USE_TRUSTED); set => SetValue(STORE_OFFLINECONNECTION_GROUP, CONNECTION_USE_TRUSTED, value); }

        public string ServerName { get => GetValue(STORE_CONNECTION_GROUP, CONNECTION_STRING_SERVER); set => SetValue(STORE_CONNECTION_GROUP, CONNECTION_STRING_SERVER, value); }
        public string DatabaseName { get => GetValue(STORE_CONNECTION_GROUP, CONNECTION_STRING_DATABASE); set => SetValue(STORE_CONNECTION_GROUP, CONNECTION_STRING_DATABASE, value); }
        public string UserName { get => GetValue(STORE_CONNECTION_GROUP, CONNECTION_STRING_USER); set => SetValue(STORE_CONNECTION_GROUP, CONNECTION_STRING_USER, value); }
        public string Password { get => Decrypt(GetValue(STORE_CONNECTION_GROUP, CONNECTION_STRING_PASSWORD)); set => SetValue(STORE_CONNECTION_GROUP, CONNECTION_STRING_PASSWORD, Encrypt(value)); }
        public int Timeout { get => GetInt(STORE_CONNECTION_GROUP, CONNECTION_STRING_TIMEOUT, 15); set => SetValue(STORE_CONNECTION_GROUP, CONNECTION_STRING_TIMEOUT, value); }
        public bool? UseTrustedConnection { get => GetNullableBool(STORE_CONNECTION_GROUP, CONNECTION_USE_TRUSTED); set => SetValue(STORE_CONNECTION_GROUP, CONNECTION_USE_TRUSTED, value); }

        /// <summary>
        /// Used by AppID, so changing it changes the ApplicationName of connection strings built
        /// afterwards.
        /// </summary>
        public int RegisterNumber { get => GetInt(REGISTER_GROUP, "Number", 1); set => SetValue(REGISTER_GROUP, "Number", value); }
        public string Culture { get => GetValue(SETTINGS, "language", "en-US"); set => SetValue(SETTINGS, "language", value); }
        public string StoreLogo { get => GetValue(SETTINGS, "StoreLogo"); set => SetValue(SETTINGS, "StoreLogo", value); }
        /// <summary>
        /// Recomputed on each read. For example, RegisterNumber 3 gives "RMHPOS3", and a missing
        /// Number attribute gives "RMHPOS1".
        /// </summary>
        public string AppID => APP_NAME + RegisterNumber;
        public string CURRENCY_SYMBOL => CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
        /// <summary>
        /// The platform test runs first and short-circuits, so WindowsIdentity is queried only on
        /// Windows NT platforms.
        /// </summary>
        public bool IsAdmin => Environment.OSVersion.Platform == PlatformID.Win32NT
            && new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        public bool IsKeyboardEnabled { get => GetBool(SETTINGS, "IsKeyboardEnabled", false); set => SetValue(SETTINGS, "IsKeyboardEnabled", value); }

        public string Pictures { get => GetValue(PATH, "Pictures"); set => SetValue(PATH, "Pictures", value); }
        public string Reports { get => GetValue(PATH, "Reports"); set => SetValue(PATH, "Reports", value); }
        public string ActiveReports { get => GetValue(PATH, "ActiveReports"); set => SetValue(PATH, "ActiveReports", value); }

        /// <summary>
        /// These values have no setters, so they change only by editing the file and calling
        /// Initialize.
        /// </summary>
        public string LSApiKey => GetValue(LICENSE_SPRING, "ApiKey");
        public string LSSharedKey => GetValue(LICENSE_SPRING, "SharedKey");
        public int WatchDogInterval => GetInt(LICENSE_SPRING, "WatchDogInterval", 0);
        public int PanicHeartbeat => GetInt(LICENSE_SPRING, "PanicHeartbeat", 0);
        public int GraceHeartbeat => GetInt(LICENSE_SPRING, "GraceHeartbeat", 0);
        /// <summary>
        /// The value is parsed as an integer and then widened, so a stored "1.5" fails the parse
        /// and gives 0.
        /// </summary>
        public double GracePeriod => GetInt(LICENSE_SPRING, "GracePeriod", 0);

        public bool Is64BitOS() => Environment.Is64BitOperatingSystem;

        /// <summary>
        /// Reads the configuration file again and builds the connection string from its database
        /// element.
        /// </summary>
        public void Initialize()
        {
            // The file is loaded into a fresh document, so the old in-memory state is dropped. A
            // malformed file makes Load throw, and when Initialize runs from the constructor that
            // exception comes out of construction.
            configDoc = new XmlDocument();
            if (File.Exists(ConfigFilePath))
                configDoc.Load(ConfigFilePath);
            else
                configDoc.LoadXml($"<{CONFIG_ROOT} />");
            // Every value used here comes from the database section just loaded, and Password is
            // already decrypted by its getter.
            _this.ConnectionString = BuildConnectionString(ServerName, DatabaseName, UserName, Password, Timeout, UseTrustedConnection);
        }

        #endregion

        #region Helpers

        private const string GENERAL = "General";
        private const string EXTENSIONS = "Extensions";
        private const string LAYOUTS = "Layouts";
        private const string SMTP = "SMTP";
        private const string PASSWORD_POLICIES = "PasswordPolicies";
        private const string DEBUG = "DEBUG";
        private const string ITEM_MATRIX_VIEW = "ItemMatrixView";
        private const string SETTINGS = "Settings";
        private const string PATH = "path";
        private const string LICENSE_SPRING = "LicenseSpring";

        /// <summary>
        /// Returns null when there is no server, so callers must expect a null connection string
        /// for an unconfigured section. A null database becomes an empty catalog.
        /// </summary>
        private string BuildConnectionString(string server, string database, string user, string password, int timeout, bool? useTrusted)
        {
            if (string.IsNullOrEmpty(server))
                return null;
            var builder = new SqlConnectionStringBuilder
            {
                DataSource = server,
                InitialCatalog = database ?? string.Empty,
                ConnectTimeout = timeout,
                ApplicationName = AppID
            };
            // Only an explicit true selects Windows authentication. A missing, unparsable or false
            // useTrusted attribute falls through to SQL authentication with the user and password,
            // which may be empty.
            if (useTrusted == true)
            {
                builder.IntegratedSecurity = true;
            }
            else
            {
                builder.UserID = user ?? string.Empty;
                builder.Password = password ?? string.Empty;
            }
            return builder.ConnectionString;
        }

        /// <summary>
        /// The section name is used as an XPath relative to the root, so the first matching child
        /// element wins. When create is true, a missing element is appended to the root.
        /// </summary>
        private XmlElement Section(string section, bool create)
        {
            var node = configDoc.DocumentElement.SelectSingleNode(section) as XmlElement;
            if (node == null && create)
                node = (XmlElement)configDoc.DocumentElement.AppendChild(configDoc.CreateElement(section));
            return node;
        }

        /// <summary>
        /// An attribute that is present but empty returns an empty string, not the default. Only a
        /// missing section or a missing attribute falls back to the default.
        /// </summary>
        private string GetValue(string section, string key, string defaultValue = null)
        {
            var node = Section(section, false);
            return node != null && node.HasAttribute(key) ? node.GetAttribute(key) : defaultValue;
        }

        /// <summary>
        /// Parsing uses the invariant culture to match SetValue. For example, "abc", "" or a
        /// missing attribute all give defaultValue.
        /// </summary>
        private int GetInt(string section, string key, int defaultValue)
        {
            return int.TryParse(GetValue(section, key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : defaultValue;
        }

        private bool GetBool(string section, string key, bool defaultValue)
        {
            return GetNullableBool(section, key) ?? defaultValue;
        }

        private bool? GetNullableBool(string section, string key)
        {
            // bool.TryParse accepts "true" or "False" in any letter case, with surrounding
            // whitespace, but rejects "1" or "yes"; those give null.
            return bool.TryParse(GetValue(section, key), out var value) ? value : (bool?)null;
        }

        private void SetValue(string section, string key, object value)
        {
            // Values are written with the invariant culture so that GetInt reads them back on any
            // system locale; bools are written as "True" or "False".
            Section(section, true).SetAttribute(key, Convert.ToString(value, CultureInfo.InvariantCulture));
            // The folder is created before the save because XmlDocument.Save fails when the folder
            // is missing. CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(ConfigFolderName);
            // Each setter rewrites the whole file, so setting several properties saves the file
            // once per property.
            configDoc.Save(ConfigFilePath);
        }

        /// <summary>
        /// Null and empty values skip the cryptography manager in both directions, so a blank
        /// password round-trips as blank rather than as ciphertext.
        /// </summary>
        private string Encrypt(string value) => string.IsNullOrEmpty(value) ? value : _cryptography.Encrypt(value);

        private string Decrypt(string value) => string.IsNullOrEmpty(value) ? value : _cryptography.Decrypt(value);

        #endregion
    }
}
