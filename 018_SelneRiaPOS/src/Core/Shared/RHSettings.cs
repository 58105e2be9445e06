/*
 * Exposes the POS application's configuration as static properties, each tied to one section and
 * key in a config file through GetValue, GetValueBool, GetValueInt and SetValue inherited from
 * RHSettingsBase. Most getters go back to the store on every access and do not load the values
 * once at startup. Many properties also keep a private static field. Some of these fields are
 * overwritten on every read. Others are replaced only when the stored text is non-empty or
 * non-zero, so their initializer serves as the default. InitCustomTable is a separate entry point:
 * it tests a database connection and then runs a fixed sequence of DBManager schema-setup calls.
 */
using System;
using System.IO;
using SelneRia.POS.Core.Shared.Helpers;

namespace SelneRia.POS.Core.Shared
{
    /// <summary>
    /// Every member shown is a constant, a static field, a static property, a static method or a
    /// nested enum, so callers use RHSettings.X directly and never need an instance.
    /// </summary>
    public class RHSettings : RHSettingsBase
    {
        /// <summary>
        /// Folder name that ConfigFolderName appends to the machine-wide common application data
        /// directory.
        /// </summary>
        public const string CONFIG_FILE_REL_PATH = "SelneRia";
        public const string CONFIG_FILE_NAME = "RMHPOS.config";
        public const string ApiKey = "YOUR_LICENSESPRING_API_KEY";
        public const string SharedKey = "YOUR_LICENSESPRING_SHARED_KEY";
        public const string ProductCode = "rmhpos";
        /// <summary>
        /// The "Global\" prefix puts a Windows named kernel object in the machine-wide namespace
        /// rather than the per-session one, so the name is visible from every logon session.
        /// </summary>
        public const string GlobalMutexName = @"Global\RMHPOS";
        public const string PRODUCT = "SelneRia POS";
        public const string PRODUCTNAME = "MELDADEX POS";
        public const string PRODUCT_VERSION = "1.0";
        /// <summary>
        /// Section names passed as the first argument to GetValue and SetValue. The literal text is
        /// what the config file holds, so editing any of these strings leaves values already stored
        /// under the old text unread.
        /// </summary>
        private const string APP = "RMHPOS";
        private const string APP_SMTP = "SMTP";
        private const string APP_PASSWORD_POLICIES = "PasswordPolicies";
        private const string APP_GENERAL = "General";
        private const string APP_EXTENSIONS = "Extensions";
        private const string APP_LAYOUTS = "Layouts";
        private const string APP_REGISTER = "Register";
        private const string APP_NET_DISPLAY = "NetDislay";
        private const string APP_SETTINGS = "Settings";
        private const string APP_CUSTOMER = "Customer";
        private const string APP_DEBUG = "DEBUG";
        private const string APP_ITEMMATRIXVIEW = "ItemMatrixView";
        private const string APP_INFOPANEL = "InfoPanel";
        private const string APP_PATH = "path";
        private const string APP_LOG = "Log";
        private const string APP_DBRETRY = "dbretry";
        private const string APP_LICENSESPRING = "LicenseSpring";

        /// <summary>
        /// The backing fields below hold the last value read or written. For properties that
        /// overwrite their field only on a non-empty or non-zero read, the initializer is what the
        /// getter returns when nothing is stored.
        /// </summary>
        private static bool _netDisplay = true;
        private static bool _useDashboard = true;
        private static bool _isFullScreenMode = true;
        private static string _extensionPath = @"C:\Workspace\Extensions";
        private static string _layoutFolder = @"Layouts\";
        private static string _panelFolder = @"Panels\";
        private static string _mainLayout = @"Layouts\MainLayout.xaml";

        /// <summary>
        /// SMTP fallbacks used while the matching key is empty or zero: host localhost, port 25,
        /// blank sender and credentials, and Anonimous authentication.
        /// </summary>
        private static string _smtpHost = "localhost";
        private static int _smtpPort = 25;
        private static string _emailFrom = "";
        private static string _emailSubject = "";
        private static string _smtpUserName = "";
        private static string _smtpPassword = "";
        private static SmtpAuthentication _smtpAuth = SmtpAuthentication.Anonimous;

        private static bool _canPasswordBlank = true;
        private static bool _isDetailRowEnabled = false;
        private static bool _isARInfoSeparateTab = false;

        /// <summary>
        /// Runs the table and index setup steps against the given database, in the fixed order
        /// below. The offline-only steps come last and run only when isOfflineDb is true.
        /// </summary>
        public static void InitCustomTable(string connectionString, bool isOfflineDb = false)
        {
            // When the connection test fails, no setup call runs and the method returns without
            // reporting anything to the caller.
            if (TestDBConnection(connectionString))
            {
                DBManager.CashierExtTableInit(connectionString);
                DBManager.RMHPOSProfileInit(connectionString);
                DBManager.JournalExtInit(connectionString);
                DBManager.POAChargeTableInit(connectionString);
                DBManager.CustomerAliasInit(connectionString);
                DBManager.LayoutAndPanelInit(connectionString);
                DBManager.CouponTableInit(connectionString);
                DBManager.RegisterExtTableInit(connectionString);
                DBManager.ConfigurationExtTableInit(connectionString);
                DBManager.CreateItemNonClusteredIndex(connectionString);
                DBManager.ExtTableInit(connectionString);
                DBManager.CreateTaskPadButtons_Command(connectionString);
                DBManager.EntryExtTableInit(connectionString);
                DBManager.CreateCustomerPolicyTable(connectionString);
                DBManager.SalesRepExtTableInit(connectionString);
                // These two steps run only for the offline database, after all the shared steps
                // have completed.
                if (isOfflineDb)
                {
                    DBManager.CreateWAMTareTablesInit(connectionString);
                    DBManager.UpgradeSerialAndVoucherTable(connectionString);
                }
            }
        }

        public static string ConfigFileName
        {
            get
            {
                // Path.GetFileName keeps only the text after the last directory separator of the
                // base class's ConfigFilePath, so a path ending in a separator yields an empty
                // string.
                return Path.GetFileName(ConfigFilePath);
            }
        }

        public static string ConfigFolderName
        {
            get
            {
                string configFileRelPath = CONFIG_FILE_REL_PATH;
                // Shared across all users of the machine. On a typical Windows install this
                // resolves to C:\ProgramData\SelneRia.
                string configFileDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), configFileRelPath);
                return configFileDir;
            }
        }

        /// <summary>
        /// An empty stored value returns true without touching _netDisplay. Only a non-empty value
        /// is parsed by GetValueBool and cached.
        /// </summary>
        public static bool NetDisplay
        {
            get
            {
                if (GetValue(APP_REGISTER, APP_NET_DISPLAY) == string.Empty)
                {
                    return true;
                }
                _netDisplay = GetValueBool(APP_REGISTER, APP_NET_DISPLAY);
                return _netDisplay;
            }
            set
            {
                _netDisplay = value;
                // bool.ToString writes "True" or "False", so the next read finds a non-empty value
                // and parses it instead of taking the empty-value default.
                SetValue(APP_REGISTER, APP_NET_DISPLAY, value.ToString());
            }
        }

        public static string LicenseKey
        {
            get
            {
                // Read and written under the General section with false as the third argument, the
                // same flag most string settings here pass.
                return GetValue(APP_GENERAL, "LicenseKey", false);
            }
            set
            {
                SetValue(APP_GENERAL, "LicenseKey", value, false);
            }
        }

        public static bool IsUseDashboard
        {
            get
            {
                // Passes true as the default to GetValueBool. The field is refreshed on every
                // read, so the getter never returns its initializer without consulting the store.
                _useDashboard = GetValueBool(APP_GENERAL, "IsUseDashboard", true);
                return _useDashboard;
            }
            set
            {
                _useDashboard = value;
                SetValue(APP_GENERAL, "IsUseDashboard", _useDashboard, false);
            }
        }

        public static bool IsFullScreenMode
        {
            get
            {
                // Unlike IsUseDashboard, no default is passed, so the result for a missing key is
                // whatever GetValueBool's own default gives.
                _isFullScreenMode = GetValueBool(APP_GENERAL, "IsFullScreenMode");
                return _isFullScreenMode;
            }
            set
            {
                _isFullScreenMode = value;
                SetValue(APP_GENERAL, "IsFullScreenMode", value.ToString());
            }
        }

        public static string ExtensionMap
        {
            get
            {
                // Passes true as the third argument to both GetValue and SetValue, as SmtpPassword
                // does. Most other string settings pass false, so the two calls for this key must
                // keep matching flags.
                return GetValue(APP_EXTENSIONS, "ExtensionMap", true);
            }
            set
            {
                SetValue(APP_EXTENSIONS, "ExtensionMap", value, true);
            }
        }

        public static string ExtensionPath
        {
            get
            {
                // Unlike LayoutFolder, there is no empty check here: an empty stored value
                // replaces the cached path and is returned as is.
                _extensionPath = GetValue(APP_EXTENSIONS, "ExtensionPath");
                return _extensionPath;
            }
            set
            {
                _extensionPath = value;
                SetValue(APP_EXTENSIONS, "ExtensionPath", value, false);
            }
        }

        /// <summary>
        /// Serialized docking layout. One document pane group holds four tabs: Transaction, Stats,
        /// Internet and Settings. Three docked containers follow: an info pane on top, 180 high; a
        /// control pane at the bottom, 180 high; and a custom pane on the right, 240 wide. No pane
        /// can be closed by the user. The SerializationTag values are the keys that tie each entry
        /// to a pane.
        /// </summary>
        const string DEFAULT_LAYOUT = "<?xml version=\"1.0\" encoding=\"utf-8\"?><RadDocking><DocumentHost><RadSplitContainer><Items><RadPaneGroup TabStripPlacement=\"Top\" SelectedIndex=\"0\"><Items><RadPane SerializationTag=\"TransactionPane\" IsDockable=\"True\" Header=\"Transaction\" CanUserClose=\"False\" /><RadPane SerializationTag=\"StatsPane\" IsDockable=\"True\" Header=\"Stats\" CanUserClose=\"False\" /><RadPane SerializationTag=\"InternetPane\" IsDockable=\"True\" Header=\"Internet\" CanUserClose=\"False\" /><RadPane SerializationTag=\"SettingsPane\" IsDockable=\"True\" Header=\"Settings\" CanUserClose=\"False\" /></Items></RadPaneGroup></Items></RadSplitContainer></DocumentHost><SplitContainers><RadSplitContainer Dock=\"DockedTop\" Height=\"180\"><Items><RadPaneGroup SelectedIndex=\"0\"><Items><RadPane SerializationTag=\"InfoPane\" IsDockable=\"True\" Header=\"info\" CanUserClose=\"False\" /></Items></RadPaneGroup></Items></RadSplitContainer><RadSplitContainer Dock=\"DockedBottom\" Height=\"180\"><Items><RadPaneGroup SelectedIndex=\"0\"><Items><RadPane SerializationTag=\"ControlPane\" IsDockable=\"True\" Header=\"control\" CanUserClose=\"False\" /></Items></RadPaneGroup></Items></RadSplitContainer><RadSplitContainer Dock=\"DockedRight\" Width=\"240\"><Items><RadPaneGroup SelectedIndex=\"0\"><Items><RadPane SerializationTag=\"CustomPane\" IsDockable=\"True\" Header=\"custom\" CanUserClose=\"False\" /></Items></RadPaneGroup></Items></RadSplitContainer></SplitContainers></RadDocking>";
        /// <summary>
        /// Comes from the constant above rather than from the config file, so it cannot be changed
        /// without rebuilding.
        /// </summary>
        public static string DefaultLayout
        {
            get
            {
                return DEFAULT_LAYOUT;
            }
        }

        public static string LayoutFolder
        {
            get
            {
                // A non-empty stored folder replaces the cached one. With nothing stored, the
                // getter keeps returning the initializer "Layouts\". After the setter stores
                // "Custom\", every later read returns "Custom\".
                string layoutFolder = GetValue(APP_LAYOUTS, "LayoutFolder", false);
                if (layoutFolder != String.Empty)
                {
                    _layoutFolder = layoutFolder;
                }
                return _layoutFolder;
            }
            set
            {
                _layoutFolder = value;
                SetValue(APP_LAYOUTS, "LayoutFolder", value, false);
            }
        }

        public static string PanelFolder
        {
            get
            {
                // Same rule as LayoutFolder: an empty stored value leaves the cached "Panels\" in
                // place.
                string panelFolder = GetValue(APP_LAYOUTS, "PanelFolder", false);
                if (panelFolder != String.Empty)
                {
                    _panelFolder = panelFolder;
                }
                return _panelFolder;
            }
            set
            {
                _panelFolder = value;
                SetValue(APP_LAYOUTS, "PanelFolder", value, false);
            }
        }

        public static string MainLayout
        {
            get
            {
                // Reads from the Layouts section with the same non-empty rule. The default is a
                // relative path, "Layouts\MainLayout.xaml".
                string mainLayout = GetValue(APP_LAYOUTS, "MainLayout", false);
                if (mainLayout != String.Empty)
                {
                    _mainLayout = mainLayout;
                }
                return _mainLayout;
            }
            set
            {
                _mainLayout = value;
            }
        }

        public static bool UseEReceipt
        {
            get
            {
                // The e-receipt switch lives in the SMTP section and defaults to false when
                // nothing is stored.
                return GetValueBool(APP_SMTP, "UseEReceipt", false);
            }
            set
            {
                SetValue(APP_SMTP, "UseEReceipt", value, false);
            }
        }

        public static string WebSevicesAddress
        {
            get
            {
                // Both this and HostedPort sit in the root section. The key text, spelling
                // included, must match what existing config files contain.
                return GetValue(APP, "WebSevicesAddress", false);
            }
            set
            {
                SetValue(APP, "WebSevicesAddress", value, false);
            }
        }

        public static string HostedPort
        {
            get
            {
                // Kept as raw text; nothing here parses or range-checks the port.
                return GetValue(APP, "HostedPort", false);
            }
            set
            {
                SetValue(APP, "HostedPort", value, false);
            }
        }

        public static string SmtpHost
        {
            get
            {
                // An empty stored host keeps the cached value, which is "localhost" until the
                // setter changes it.
                string smtpHost = GetValue(APP_SMTP, "SmtpHost", false);
                if (smtpHost != String.Empty)
                {
                    _smtpHost = smtpHost;
                }
                return _smtpHost;
            }
            set
            {
                _smtpHost = value;
                SetValue(APP_SMTP, "SmtpHost", value, false);
            }
        }

        public static int SmtpPort
        {
            get
            {
                // A stored 0 counts as unset. With no key, the getter returns 25. With "587"
                // stored, it returns 587 and caches it, and the cached value stays after a later 0
                // read.
                int smtpPort = GetValueInt(APP_SMTP, "SmtpPort");
                if (smtpPort != 0)
                {
                    _smtpPort = smtpPort;
                }
                return _smtpPort;
            }
            set
            {
                _smtpPort = value;
                // Stored as decimal text so that GetValueInt can read it back.
                SetValue(APP_SMTP, "SmtpPort", value.ToString(), false);
            }
        }

        public static bool RequireSecureConnection
        {
            get
            {
                return GetValueBool(APP_SMTP, "RequireSecureConnection", false);
            }
            set
            {
                SetValue(APP_SMTP, "RequireSecureConnection", value, false);
            }
        }

        public static string EmailFrom
        {
            get
            {
                // With the field starting as "", an empty stored sender and an empty field give
                // the same result until the setter or a non-empty read fills it.
                string emailFrom = GetValue(APP_SMTP, "EmailFrom", false);
                if (emailFrom != String.Empty)
                {
                    _emailFrom = emailFrom;
                }
                return _emailFrom;
            }
            set
            {
                _emailFrom = value;
                SetValue(APP_SMTP, "EmailFrom", value, false);
            }
        }

        public static string EmailSubject
        {
            get
            {
                string emailSubject = GetValue(APP_SMTP, "EmailSubject", false);
                if (emailSubject != String.Empty)
                {
                    _emailSubject = emailSubject;
                }
                return _emailSubject;
            }
            set
            {
                _emailSubject = value;
                SetValue(APP_SMTP, "EmailSubject", value, false);
            }
        }
        public static string SmtpUserName
        {
            get
            {
                // The key is "UserName", not "SmtpUserName", so files edited by hand must use that
                // name.
                string smtpUserName = GetValue(APP_SMTP, "UserName", false);
                if (smtpUserName != String.Empty)
                {
                    _smtpUserName = smtpUserName;
                }
                return _smtpUserName;
            }
            set
            {
                _smtpUserName = value;
                SetValue(APP_SMTP, "UserName", value, false);
            }
        }

        public static string SmtpPassword
        {
            get
            {
                // Uses true as the third argument for both read and write, like ExtensionMap. The
                // non-empty rule means clearing the stored password does not clear the cached one.
                string smptpPassword = GetValue(APP_SMTP, "Password", true);
                if (smptpPassword != String.Empty)
                {
                    _smtpPassword = smptpPassword;
                }
                return _smtpPassword;
            }
            set
            {
                _smtpPassword = value;
                SetValue(APP_SMTP, "Password", value, true);
            }
        }

        public static SmtpAuthentication SmtpAuth
        {
            get
            {
                SmtpAuthentication smtpAuth;
                // Enum.TryParse with no ignoreCase argument is case-sensitive: "Custom" parses but
                // "custom" does not. Empty or unparseable text falls back to Anonimous, and that
                // fallback is also written into the field.
                _smtpAuth = Enum.TryParse(GetValue(APP_SMTP, "SmtpAuth", false), out smtpAuth) ? smtpAuth : SmtpAuthentication.Anonimous;
                return _smtpAuth;
            }
            set
            {
                _smtpAuth = value;
                SetValue(APP_SMTP, "SmtpAuth", value.ToString(), false);
            }
        }

        /// <summary>
        /// Key constants for the PasswordPolicies section. Their literal text is what is stored in
        /// the file.
        /// </summary>
        const string PASSWORD_EXPIRATION = "PasswordExpiration";
        public static int PasswordExpiration
        {
            get
            {
                // Passes 90 as the default to GetValueInt. The neighbouring policy getters pass
                // false, 6, 4, 7 and 17 in the same way.
                return GetValueInt(APP_PASSWORD_POLICIES, PASSWORD_EXPIRATION, 90);
            }
            set
            {
                SetValue(APP_PASSWORD_POLICIES, PASSWORD_EXPIRATION, value.ToString());
            }
        }

        const string IS_ACOUNT_LOCKOUT = "IsAcountLockout";
        public static bool IsAcountLockout
        {
            get
            {
                return GetValueBool(APP_PASSWORD_POLICIES, IS_ACOUNT_LOCKOUT, false);
            }
            set
            {
                SetValue(APP_PASSWORD_POLICIES, IS_ACOUNT_LOCKOUT, value.ToString());
            }
        }

        const string LOGINT_ATTEMPTS = "LoginAttempts";
        public static int LoginAttempts
        {
            get
            {
                return GetValueInt(APP_PASSWORD_POLICIES, LOGINT_ATTEMPTS, 6);
            }
            set
            {
                SetValue(APP_PASSWORD_POLICIES, LOGINT_ATTEMPTS, value.ToString());
            }
        }

        const string PASSWORD_HISTORY = "PasswordHistory";
        public static int PasswordHistory
        {
            get
            {
                return GetValueInt(APP_PASSWORD_POLICIES, PASSWORD_HISTORY, 4);
            }
            set
            {
                // Passes the int directly, so this resolves to a different SetValue overload than
                // the value.ToString() calls around it. PasswordComplexity does the same.
                SetValue(APP_PASSWORD_POLICIES, PASSWORD_HISTORY, value);
            }
        }

        const string PASSWORD_LENGTH = "PasswordLength";
        public static int PasswordLength
        {
            get
            {
                return GetValueInt(APP_PASSWORD_POLICIES, PASSWORD_LENGTH, 7);
            }
            set
            {
                SetValue(APP_PASSWORD_POLICIES, PASSWORD_LENGTH, value.ToString());
            }
        }

        const string PASSWORD_COMPLEXISTY = "PasswordComplexity";
        public static int PasswordComplexity
        {
            get
            {
                // The default 17 is passed through to GetValueInt unchanged; nothing here
                // interprets it.
                return GetValueInt(APP_PASSWORD_POLICIES, PASSWORD_COMPLEXISTY, 17);
            }
            set
            {
                SetValue(APP_PASSWORD_POLICIES, PASSWORD_COMPLEXISTY, value);
            }
        }

        public static bool CanPasswordBeBlank
        {
            get
            {
                // Defaults to true when nothing is stored. The field is overwritten on every read.
                _canPasswordBlank = GetValueBool(APP_PASSWORD_POLICIES, "CanPasswordBeBlank", true);
                return _canPasswordBlank;
            }
            set
            {
                _canPasswordBlank = value;
                SetValue(APP_PASSWORD_POLICIES, "CanPasswordBeBlank", value, false);
            }
        }

        const string ADMIN_PASSWORD = "AdminPassword";
        const string ACOUNT_LOCKOUT_PERIOD = "AcountLockoutPeriod";
        const string LOCKOUT_LOGIN_ATTEMPTS = "LockoutLoinAttempts";

        const string LOGOFFTIME = "IdleLogOffTimeout";
        const string MaxReturnRow = "MaxReturnRows";

        public static bool IsARInfoSeparateTab
        {
            get
            {
                // Read from the Settings section with a default of true. As with the other
                // refresh-on-read properties, the field's initializer is never returned by the
                // getter.
                _isARInfoSeparateTab = GetValueBool(APP_SETTINGS, "IsARInfoSeparateTab", true);
                return _isARInfoSeparateTab;
            }
            set
            {
                _isARInfoSeparateTab = value;
                SetValue(APP_SETTINGS, "IsARInfoSeparateTab", value, false);
            }
        }

        /// <summary>
        /// The SmtpAuth getter parses the stored member name or integer, so member order fixes the
        /// meaning of an integer: 0 is Anonimous, 1 is Default, 2 is Custom. Reordering or inserting members
        /// changes how existing config files are read.
        /// </summary>
        public enum SmtpAuthentication
        {
            Anonimous,
            Default,
            Custom
        };

        /// <summary>
        /// The flags from here on live in the DEBUG section and each defaults to false, so a config
        /// file without that section leaves every one of them off.
        /// </summary>
        public static bool EnableTransactionPostEventsTest
        {
            get
            {
                return GetValueBool(APP_DEBUG, "EnableTransactionPostEventsTest", false);
            }
            set
            {
                SetValue(APP_DEBUG, "EnableTransactionPostEventsTest", value, false);
            }
        }

        public static bool EnableTestPaymentExtension
        {
            get
            {
                return GetValueBool(APP_DEBUG, "EnableTestPaymentExtension", false);
            }
            set
            {
                SetValue(APP_DEBUG, "EnableTestPaymentExtension", value, false);
            }
        }

        public static bool EnableDebugExtension
        {
            get
            {
                return GetValueBool(APP_DEBUG, "EnableDebugExtension", false);
            }
            set
            {
                SetValue(APP_DEBUG, "EnableDebugExtension", value, false);
            }
        }

        public static bool EnableLicenseDebug
        {
            get
            {
                return GetValueBool(APP_DEBUG, "EnableLicenseDebug", false);
            }
            set
            {
                SetValue(APP_DEBUG, "EnableLicenseDebug", value, false);
            }
        }

        public static bool EnableTransactionEventsDebug
        {
            get
            {
                return GetValueBool(APP_DEBUG, "EnableTransactionEventsDebug", false);
            }
            set
            {
                SetValue(APP_DEBUG, "EnableTransactionEventsDebug", value, false);
            }
        }

        public static bool EnableEventDebug
        {
            get
            {
                return GetValueBool(APP_DEBUG, "EnableEventDebug", false);
            }
            set
            {
                SetValue(APP_DEBUG, "EnableEventDebug", value, false);
            }
        }

        public static bool EnableCustomActionEventDebug
        {
            get
            {
                return GetValueBool(APP_DEBUG, "EnableCustomActionEventDebug", false);
            }
            set
            {
                SetValue(APP_DEBUG, "EnableCustomActionEventDebug", value, false);
            }
        }

        public static bool EnableSequentialTenderEventDebug
        {
            get
            {
                return GetValueBool(APP_DEBUG, "EnableSequentialTenderEventDebug", false);
            }
            set
            {
                SetValue(APP_DEBUG, "EnableSequentialTenderEventDebug", value, false);
            }
        }

        /// <summary>
        /// Item matrix defaults when unset: 9 columns, rows and columns of 1 and 2 for both the
        /// 2-dimension and 3-dimension layouts, and a 3-dimension selector of 3.
        /// </summary>
        public static int ItemMatrixView_NumberColumnsInTheView
        {
            get
            {
                return GetValueInt(APP_ITEMMATRIXVIEW, "NumberColumnsInTheView", 9);
            }
            set
            {
                SetValue(APP_ITEMMATRIXVIEW, "NumberColumnsInTheView", value, false);
            }
        }

        public static int ItemMatrixView_Layout2Dimension_Row
        {
            get
            {
                return GetValueInt(APP_ITEMMATRIXVIEW, "Layout2Dimension_Row", 1);
            }
            set
            {
                SetValue(APP_ITEMMATRIXVIEW, "Layout2Dimension_Row", value, false);
            }
        }

        public static int ItemMatrixView_Layout2Dimension_Column
        {
            get
            {
                return GetValueInt(APP_ITEMMATRIXVIEW, "Layout2Dimension_Column", 2);
            }
            set
            {
                SetValue(APP_ITEMMATRIXVIEW, "Layout2Dimension_Column", value, false);
            }
        }

        public static int ItemMatrixView_Layout3Dimension_Row
        {
            get
            {
                return GetValueInt(APP_ITEMMATRIXVIEW, "Layout3Dimension_Row", 1);
            }
            set
            {
                SetValue(APP_ITEMMATRIXVIEW, "Layout3Dimension_Row", value, false);
            }
        }

        public static int ItemMatrixView_Layout3Dimension_Column
        {
            get
            {
                return GetValueInt(APP_ITEMMATRIXVIEW, "Layout3Dimension_Column", 2);
            }
            set
            {
                SetValue(APP_ITEMMATRIXVIEW, "Layout3Dimension_Column", value, false);
            }
        }

        public static int ItemMatrixView_Layout3Dimension_Selector
        {
            get
            {
                return GetValueInt(APP_ITEMMATRIXVIEW, "Layout3Dimension_Selector", 3);
            }
            set
            {
                SetValue(APP_ITEMMATRIXVIEW, "Layout3Dimension_Selector", value, false);
            }
        }

        public static bool ItemMatrixView_HideMatrixHeader
        {
            get
            {
                return GetValueBool(APP_DEBUG, "HideMatrixHeader", false);
            }
            set
            {
                SetValue(APP_DEBUG, "HideMatrixHeader", value, false);
            }
        }

        /// <summary>
        /// Defaults to false, so the info panel stays off unless the key is set.
        /// </summary>
        public static bool InfoPanelOn
        {
            get
            {
                return GetValueBool(APP_INFOPANEL, "InfoPanelOn", false);
            }
            set
            {
                SetValue(APP_INFOPANEL, "InfoPanelOn", value, false);
            }
        }

        public static string Path_Pictures
        {
            get
            {
                // Read from the lower-case "path" section, so the section text must match exactly
                // as written.
                return GetValue(APP_PATH, "pictures", false);
            }
            set
            {
                SetValue(APP_PATH, "pictures", value, false);
            }
        }

        public static bool OnlineErrorReporting
        {
            get
            {
                // Like TrackingPOS, this defaults to true, so the feature stays on unless the key
                // is explicitly set to false.
                return GetValueBool(APP_LOG, "OnlineErrorReporting", true);
            }
            set
            {
                SetValue(APP_LOG, "OnlineErrorReporting", value, false);
            }
        }

        /// <summary>
        /// The cached timeout and its floor. The getter adopts a stored value only when it is above
        /// the floor.
        /// </summary>
        private static int _dbRetry_Timeout = 10;
        private static int _dbRetry_Timeout_Default = 10;
        public static int DBRetry_Timeout
        {
            get
            {
                int dbRetry_Timeout = GetValueInt(APP_DBRETRY, "RetryTimeout");
                // A stored 25 returns 25. A stored 5 or a missing key (read as 0) is ignored, and
                // the getter returns the cached value, which is 10 unless the setter or an earlier
                // read raised it.
                if (dbRetry_Timeout != 0 && dbRetry_Timeout > _dbRetry_Timeout_Default)
                {
                    _dbRetry_Timeout = dbRetry_Timeout;
                }
                return _dbRetry_Timeout;
            }
            set
            {
                _dbRetry_Timeout = value;
                SetValue(APP_DBRETRY, "RetryTimeout", value.ToString(), false);
            }
        }

        private static int _dbRetry_Attempts = 3;
        private static int _dbRetry_Attempts_Default = 3;
        public static int DBRetry_Attempts
        {
            get
            {
                int dbRetry_Attempts = GetValueInt(APP_DBRETRY, "RetryAttempts");
                // Same floor rule as DBRetry_Timeout, with 3: a stored 5 returns 5, while a stored
                // 2 returns the cached value.
                if (dbRetry_Attempts != 0 && dbRetry_Attempts > _dbRetry_Attempts_Default)
                {
                    _dbRetry_Attempts = dbRetry_Attempts;
                }
                return _dbRetry_Attempts;
            }
            set
            {
                _dbRetry_Attempts = value;
                // The setter has no floor, so writing 1 stores "1" and returns 1 from the cache
                // until the next read, when the getter goes back to the floor rule.
                SetValue(APP_DBRETRY, "RetryAttempts", value.ToString(), false);
            }
        }

        public static string LSApiKey
        {
            get
            {
                // Read from the config file only. These values are separate from the ApiKey and
                // SharedKey constants, and nothing here falls back to those constants.
                return GetValue(APP_LICENSESPRING, "ApiKey", false);
            }
            set
            {
                SetValue(APP_LICENSESPRING, "ApiKey", value, false);
            }
        }

        public static string LSSharedKey
        {
            get
            {
                return GetValue(APP_LICENSESPRING, "SharedKey", false);
            }
            set
            {
                SetValue(APP_LICENSESPRING, "SharedKey", value, false);
            }
        }

        public static int WatchDogInterval
        {
            get
            {
                // No default is passed, so a missing key yields GetValueInt's own default.
                // PanicHeartbeat and GraceHeartbeat read the same way.
                return GetValueInt(APP_LICENSESPRING, "WatchDogInterval");
            }
            set
            {
                SetValue(APP_LICENSESPRING, "WatchDogInterval", value, false);
            }
        }

        public static int PanicHeartbeat
        {
            get
            {
                return GetValueInt(APP_LICENSESPRING, "PanicHeartbeat");
            }
            set
            {
                SetValue(APP_LICENSESPRING, "PanicHeartbeat", value, false);
            }
        }

        public static int GraceHeartbeat
        {
            get
            {
                return GetValueInt(APP_LICENSESPRING, "GraceHeartbeat");
            }
            set
            {
                SetValue(APP_LICENSESPRING, "GraceHeartbeat", value, false);
            }
        }

        public static double GracePeriod
        {
            get
            {
                // Reads through GetValueInt and widens the int result to double. The setter passes
                // the double to SetValue.
                return GetValueInt(APP_LICENSESPRING, "GracePeriod");
            }
            set
            {
                SetValue(APP_LICENSESPRING, "GracePeriod", value, false);
            }
        }

        public static bool TrackingPOS
        {
            get
            {
                // Defaults to true when the Log section has no TrackingPOS key.
                return GetValueBool(APP_LOG, "TrackingPOS", true);
            }
            set
            {
                SetValue(APP_LOG, "TrackingPOS", value, false);
            }
        }
    }
}
