/*
 * Serves as the static entry point for configuration. It reads application and navigation sections
 * from an executable's .config file through System.Configuration. It reads and writes the
 * application's own settings sections through ApplicationConfig, in a file resolved from the
 * executable name or taken from a fixed folder under CommonApplicationData. The first
 * ReadConfiguration result is kept in a static field and returned by later reads, so Read, Edit
 * and EditConnect share one rrappConfiguration instance. The Edit methods show WinForms dialogs,
 * copy the edits into that instance and write it back, showing errors through DialogHelper and
 * returning false.
 */
using System;
using System.Linq;
using System.Security;

using System.Windows.Forms;
using System.Security.Principal;

using System.Configuration;

using MELDADEX.APP.Common;
using MELDADEX.APP.Core;
using System.Data.SqlClient;
using System.Runtime.InteropServices;

using System.IO;

namespace MELDADEX.APP.Admin.Core
{
    public static class ConfigurationManagement
    {
        #region PUBLIC METHODS

        //==========================================================================================

        public static string currentConfigFileName { get; set; }
        public static bool loadedWithCustomCommandLineArgs { get; set; }
        /// <summary>
        /// Handed to the connect and configuration forms as their TabParam before they are shown.
        /// </summary>
        public static rrConnectConfigureParam configParam { get; set; }
        /// <summary>
        /// Set once by ReadConfiguration; nothing in this class clears it.
        /// </summary>
        static rrappConfiguration _config = null;


        internal static ApplicationSection LoadApplicationSection(string exeFileName)
        {
            var cfg = GetConfiguration(exeFileName);
            ApplicationSection section = null;
            try
            {
                // Reading a section throws ConfigurationErrorsException when its XML is malformed;
                // the message is shown and the code falls through to the default section.
                section = cfg.Sections["rrappApplication"] as ApplicationSection;
            }
            catch (ConfigurationErrorsException ex)
            {
                DialogHelper.ShowError(ex.Message);
            }
            // A missing or unreadable rrappApplication section is replaced by new
            // ApplicationSection(true), so callers get a section object instead of null.
            if (section == null) return new ApplicationSection(true);
            return section;
        }
        internal static NavigationSection LoadNavigationSection(string exeFileName)
        {
            var cfg = GetConfiguration(exeFileName);
            NavigationSection section = null;
            try
            {
                section = cfg.Sections["RMHappNavigation"] as NavigationSection;
            }
            catch (ConfigurationErrorsException ex)
            {
                DialogHelper.ShowError(ex.Message);
            }
            // Unlike the application section, a missing or unreadable navigation section comes
            // back as null.
            return section;
        }


        //==========================================================================================

        /// <summary>
        /// Reads application configuration.
        /// </summary>
        public static rrappConfiguration Read(string exeFileName, rrappConfigurationType type)
        {
            // Reads with the Blank parameter flags.
            return ReadConfiguration(GetApplicationConfig(exeFileName), type, rrappConfigurationParam.Blank);
        }
        /// <summary>
        /// Reads application configuration.
        /// </summary>
        public static rrappConfiguration Read(string exeFileName, rrappConfigurationType type, rrappConfigurationParam param)
        {
            return ReadConfiguration(GetApplicationConfig(exeFileName), type, param);
        }
        private static rrappConfiguration ReadConfiguration(ApplicationConfig cfg, rrappConfigurationType Type, rrappConfigurationParam Param)
        {
            // Returns the instance cached by the first read. Later calls ignore their arguments,
            // so a different exe name or flag set still yields the first configuration.
            if (_config != null)
            {
                return _config;
            }

            var config = new rrappConfiguration(Type, Param);
            if (config.IsTypeEnabled(rrappConfigurationType.Database))
            {
                // Each flag-gated section is read only when its flag is set in the type, otherwise
                // its field stays null. ReadSafe returns an object even when reading fails,
                // holding defaults or whatever Decode set before the failure.
                config.DatabaseConfig = cfg.ReadSafe<rrConfigDatabase>();
            }
            if (config.IsTypeEnabled(rrappConfigurationType.Server))
            {
                config.ServerConfig = cfg.ReadSafe<rrConfigServer>();
            }
            if (config.IsTypeEnabled(rrappConfigurationType.Client))
            {
                config.ConnectionConfig = cfg.ReadSafe<rrConfigConnection>();
            }
            if (config.IsTypeEnabled(rrappConfigurationType.ConnectionString))
            {
                config.ConnectionStringConfig = cfg.ReadSafe<rrConfigConnectionString>();
                // Appends the packet size to the database connection string. For example, a stored
                // "Server=.;Database=Shop" with the default 8000 becomes
                // "Server=.;Database=Shop;Packet Size=8000". This relies on DatabaseConfig, so the
                // Database flag must be set together with ConnectionString.
                config.DatabaseConfig.ConnectionString += string.Format(";Packet Size={0}", config.ConnectionStringConfig.PacketSize);
            }
            // These sections are read whatever the type flags are.
            config.FilePathConfig = cfg.ReadSafe<rrConfigFilePath>();
            config.GeneralConfig = cfg.ReadSafe<rrConfigGeneral>();
            config.TemplatesConfig = cfg.ReadSafe<rrConfigTemplates>();
            config.OfflineConfig = cfg.ReadSafe<rrConfigOffline>();
            if (config.IsTypeEnabled(rrappConfigurationType.Regsiter))
            {
                config.RegisterConfig = cfg.ReadSafe<rrConfigRegister>();
            }

            if (config.IsTypeEnabled(rrappConfigurationType.Smtp))
            {
                config.SmtpConfig = cfg.ReadSafe<rrConfigSmtp>();
            }
            config.LayoutConfig = cfg.ReadSafe<rrConfigLayout>();
            config.LicenseConfig = cfg.ReadSafe<rrConfigLicense>();
            // Cached only after every section has been read, so an exception above leaves the
            // cache empty.
            _config = config;
            return config;
        }


        /// <summary>
        /// Writes application configuration.
        /// </summary>
        public static void Write(string exeFileName, rrappConfiguration rrappconf)
        {
            // Opens or creates the target file, then writes the sections the configuration
            // carries.
            WriteConfiguration(GetApplicationConfig(exeFileName), rrappconf);
        }
        private static void WriteConfiguration(ApplicationConfig cfg, rrappConfiguration rrappconfig)
        {
            // Database, server, client and register sections are written only when their flag is
            // set and the object exists; the other sections only need to be non-null. The
            // connection-string section is not written here.
            if (rrappconfig.IsTypeEnabled(rrappConfigurationType.Database))
            {
                if (rrappconfig.DatabaseConfig != null)
                {
                    cfg.Write(rrappconfig.DatabaseConfig);
                }
            }
            if (rrappconfig.IsTypeEnabled(rrappConfigurationType.Server))
            {
                if (rrappconfig.ServerConfig != null)
                {
                    cfg.Write(rrappconfig.ServerConfig);
                }
            }

            if (rrappconfig.IsTypeEnabled(rrappConfigurationType.Client) && rrappconfig.ConnectionConfig != null)
            {
                cfg.Write(rrappconfig.ConnectionConfig);
            }
            if (rrappconfig.FilePathConfig != null)
            {
                cfg.Write(rrappconfig.FilePathConfig);
            }
            if (rrappconfig.GeneralConfig != null)
            {
                cfg.Write(rrappconfig.GeneralConfig);
            }
            if (rrappconfig.IsTypeEnabled(rrappConfigurationType.Regsiter) && rrappconfig.RegisterConfig != null)
            {
                cfg.Write(rrappconfig.RegisterConfig);
            }
            if (rrappconfig.TemplatesConfig != null)
            {
                cfg.Write(rrappconfig.TemplatesConfig);
            }
            if (rrappconfig.OfflineConfig != null)
            {
                cfg.Write(rrappconfig.OfflineConfig);
            }
            if (rrappconfig.SmtpConfig != null)
            {
                cfg.Write(rrappconfig.SmtpConfig);
            }
            if (rrappconfig.LayoutConfig != null)
            {
                cfg.Write(rrappconfig.LayoutConfig);
            }
            if (rrappconfig.LicenseConfig != null)
            {
                cfg.Write(rrappconfig.LicenseConfig);
            }
            // Called once after all sections have been handed to cfg.Write, so they are saved
            // together.
            cfg.Update();
        }


        /// <summary>
        /// The configuration of the Multi Licensing Manager: the framework's own (with no file name,
        /// RMHPOS.config in the common SelneRia folder), whose database the manager checks against
        /// the central database it works on.
        /// </summary>
        public static rrappConfiguration ReadMLM(string exeFileName, rrappConfigurationType type)
        {
            // Goes through the shared cache, so if any configuration was read earlier in the
            // process, that one is returned instead of one for this exe.
            return Read(exeFileName, type);
        }

        /// <summary>
        /// Edits the Multi Licensing Manager's configuration (see ReadMLM) interactively.
        /// </summary>
        public static bool EditMLM(string exeFileName, rrappConfigurationType type)
        {
            return Edit(exeFileName, type);
        }

        /// <summary>
        /// Edits application configuration interactively.
        /// </summary>
        public static bool Edit(string exeFileName, rrappConfigurationType type)
        {
            return Edit(exeFileName, type, rrappConfigurationParam.Blank);
        }
        public static bool SelectDB(out rrConfigDatabase connectedDb,rrConfigDatabase _dbConnected)
        {
            bool result = false;

            rrConfigDatabase _connected_DB = null;
            try
            {
                frmSelectDB f = new frmSelectDB(_dbConnected);
                if (f.ShowDialog() == DialogResult.OK)
                {   
                    f.ReadForm(out _connected_DB);
                }
            }
            catch (Exception ex)
            {
                DialogHelper.ShowError(ex.Message);
            }
            // Assigned on every path: the form's choice after OK, or null after a cancel or an
            // exception.
            connectedDb = _connected_DB;
            return result;
        }
        /// <summary>
        /// Edits application configuration interactively.
        /// </summary>
        public static bool EditConnect(string exeFileName, rrappConfigurationType type,out rrConfigDatabase connectedDB)
        {
            return EditConnect(exeFileName, type, rrappConfigurationParam.Blank,out connectedDB);
        }
        public static bool EditConnect(string exeFileName, rrappConfigurationType type, rrappConfigurationParam param, out rrConfigDatabase connectedDb)
        {
            bool result = false;

            rrConfigDatabase _connected_DB = null;
            try
            {
                // Uses the cached configuration if there is one. Nothing is written back to a file
                // here; the caller gets only the database chosen in the form.
                var _config = ReadConfiguration(GetApplicationConfig(exeFileName), type, param);
                using (var frm = new frmConnect())
                {
                    frm.TabParam = ConfigurationManagement.configParam;
                    frm.LoadForm(_config);

                    if (frm.ShowDialog() == DialogResult.OK)
                    {   
                        frm.ReadForm(out _connected_DB);
                        result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                DialogHelper.ShowError(ex.Message);
            }
            connectedDb = _connected_DB;
            return result;
        }

        public static bool CollationCall(string ConnectionString, rrappConfigurationType type, rrappConfigurationParam param)
        {
            bool result = false;

            try
            {
                // Returns true only when the collation form closes with OK; an exception is shown
                // and gives false.
                using (var frm = new frmCollationCard())
                {
                    frm.LoadForm(ConnectionString);
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                DialogHelper.ShowError(ex.Message);
            }

            return result;
        }
        
        public static bool Edit(string exeFileName, rrappConfigurationType type, rrappConfigurationParam param)
        {
            rrappConfiguration _config = null;
            bool result = false;
            try
            {
                ApplicationConfig cfg = null;
                cfg = GetApplicationConfig(exeFileName);
                _config = ReadConfiguration(cfg, type, param);
                using (var frm = new AppConfigurationForm())
                {
                    // The form can switch to another file name. The handler records that name for
                    // GetApplicationConfig and reopens cfg from the common folder. Because the
                    // closure captures cfg, the later WriteConfiguration saves to the newly chosen
                    // file, while the values still come from the configuration already loaded.
                    Action<string> fileNameChangedHandler = delegate(string fileName)
                    {
                        currentConfigFileName = fileName;
                        cfg = GetApplicationConfig(string.Empty);
                    };
                    frm.fileNameChanged += fileNameChangedHandler;
                    frm.TabParam = ConfigurationManagement.configParam;
                    frm.LoadConfiguration(_config);

                    if (frm.ShowDialog() == DialogResult.OK)
                    {   
                        // Copies the form's values into the cached instance, so later Read calls
                        // see the edits even though no file is reread.
                        frm.SaveConfiguration(_config);
                        // Runs before the sections are written; it returns early without a
                        // connection string and swallows any database error, so saving continues
                        // either way.
                        BackupDBForCollationChange(_config);
                        WriteConfiguration(cfg, _config);
                        result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                DialogHelper.ShowError(ex.Message);
            }
            return result;
        }
        private static void BackupDBForCollationChange(rrappConfiguration rc)
        {
            if (string.IsNullOrEmpty(rc.Database.ConnectionString)) return;

            try
            {
                using (SqlConnection con = new SqlConnection(rc.Database.ConnectionString))
                {
                    con.Open();
                    SqlCommand command = new SqlCommand("IF NOT EXISTS( SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME='RR_APPLICATION')\r\n" +
                        @"                        BEGIN
                        UPDATE CASHIER SET PASSWORD=''
                        END
                        ELSE
                        BEGIN
                        IF EXISTS(SELECT ID FROM RR_APPLICATION WHERE APPID=1020 AND ID=1 AND TEXT In('2.84','2.85'))
	                        BEGIN
	                         UPDATE CASHIER SET PASSWORD=''
	                        END
                        END", con);
                    command.ExecuteNonQuery();
                }
            }
            catch { }
        }
        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// Gets configuration object from file.
        /// </summary>
        /// <param name="exeFileName"></param>
        /// <returns></returns>
        public static Configuration GetConfiguration(string exeFileName)
        {
            // With a name, opens that executable's .config; with null or empty, opens the running
            // application's own configuration file.
            if (!string.IsNullOrEmpty(exeFileName))
            {
                return ConfigurationManager.OpenExeConfiguration(exeFileName);
            }
            return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        }

        /// <summary>
        /// Gets configuration file based on application configuration file name from path %ProgramData%\SelneRia (with change file extension to config).
        /// </summary>
        /// <param name="exeFileName"></param>
        /// <returns></returns>
        public static ApplicationConfig GetApplicationConfig(string exeFileName)
        {
            ApplicationConfig cfg;
            // With no exe name, the file comes from the CommonApplicationData\SelneRia folder: the
            // name last chosen in Edit, or RMHPOS.config.
            if (string.IsNullOrEmpty(exeFileName))
            {
                if (currentConfigFileName != null)
                {
                    exeFileName = currentConfigFileName;
                }
                else
                {
                    exeFileName = "RMHPOS.config";
                }
                // Example: with no name chosen yet, the default file name is placed in the
                // subfolder of CommonApplicationData. ResolveFileName then leaves it as is, since
                // that folder is not under Program Files on a standard Windows layout and the
                // extension is already .config.
                exeFileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelneRia", exeFileName);
                cfg = new ApplicationConfig(ApplicationConfig.ResolveFileName(exeFileName));
            }
            else
            {
                cfg = new ApplicationConfig(ApplicationConfig.ResolveFileName(exeFileName));
            }
            try
            {
                // If Open throws, the message is shown and Create makes the file; if Open returns
                // false without throwing, the unopened object is still returned.
                cfg.Open();
                return cfg;
            }
            catch (Exception ex)
            {
                DialogHelper.ShowError(ex.Message);
            }
            cfg.Create();
            return cfg;
        }

        /// <summary>
        /// Gets true if config file exists.
        /// Based on application configuration file name from path %ProgramData%\SelneRia (with change file extension to config).
        /// </summary>
        /// <param name="configFileName"></param>
        /// <returns></returns>
        public static bool ConfigFileExists(string configFileName)
        {
            // The name gets a .config extension under CommonApplicationData\SelneRia; for example,
            // "POS.exe" is checked as "SelneRia\POS.config".
            var fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelneRia", Path.ChangeExtension(configFileName, ".config"));
            // Checks only the common folder, not the executable's own directory.
            return System.IO.File.Exists(fileName);
        }


        #endregion
    }
}
