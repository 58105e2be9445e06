/*
 * Holds one loaded application configuration: the type and parameter flag sets given when it is
 * created, plus one object per configuration section. ConfigurationManagement fills the internal
 * fields while reading and writes them back from the same fields. Other code sees the sections
 * through read-only properties.
 */
using System.Security;

using System.Windows.Forms;
using System.Security.Principal;


using MELDADEX.APP.Common;
using MELDADEX.APP.Core;
using System.Data.SqlClient;

using System.IO;

namespace MELDADEX.APP.Admin.Core
{
    public class rrappConfiguration
    {
        private rrappConfigurationType _type;
        private rrappConfigurationParam _param;
        /// <summary>
        /// After ConfigurationManagement.ReadConfiguration, each flag-gated section stays null when
        /// its flag is off; the file path, general, templates, offline, layout and license sections
        /// are always filled.
        /// </summary>
        internal rrConfigDatabase DatabaseConfig;
        internal rrConfigConnection ConnectionConfig;
        internal rrConfigConnectionString ConnectionStringConfig;
        internal rrConfigServer ServerConfig;
        internal rrConfigFilePath FilePathConfig;
        internal rrConfigGeneral GeneralConfig;
        internal rrConfigRegister RegisterConfig;
        internal rrConfigTemplates TemplatesConfig;
        internal rrConfigOffline OfflineConfig;
        internal rrConfigSmtp SmtpConfig;

        internal rrConfigPrinterSettings PrinterSettingsConfig;
        internal rrConfigLayout LayoutConfig;
        internal rrConfigLicense LicenseConfig;

        public rrappConfiguration(rrappConfigurationType type, rrappConfigurationParam param)
        {
            this._type = type;
            this._param = param;
        }
        internal bool IsTypeEnabled(rrappConfigurationType type)
        {
            // Tests flags bitwise: with a type of Database|Client, IsTypeEnabled(Server) is false
            // and IsTypeEnabled(Client) is true. A combined argument is true if any one of its
            // bits is set.
            return (this._type & type) != 0;
        }
        internal bool IsParamEnabled(rrappConfigurationParam param)
        {
            // Same any-bit test over the parameter flags.
            return (this._param & param) != 0;
        }


        /// <summary>
        /// Gets application installation type flags.
        /// </summary>
        public rrappConfigurationType ConfigurationType
        {
            get { return _type; }
        }

        /// <summary>
        /// Gets application specific parameters flags.
        /// </summary>
        public rrappConfigurationParam ConfigurationParam
        {
            get { return _param; }
        }
        public rrConfigDatabase Database
        {
            // Returns the internal field itself, so changes made through the returned object are
            // what WriteConfiguration saves.
            get { return DatabaseConfig; }
        }
        public rrConfigConnection Connection
        {
            get { return ConnectionConfig; }
        }
        public rrConfigConnectionString ConnectionString
        {
            get { return ConnectionStringConfig; }
        }
        public rrConfigServer Server
        {
            get { return ServerConfig; }
        }
        public rrConfigFilePath Path
        {
            get { return FilePathConfig; }
        }
        public rrConfigGeneral General
        {
            get { return GeneralConfig; }
        }
        public rrConfigRegister Register
        {
            get { return RegisterConfig; }
        }
        public rrConfigTemplates Templates
        {
            get { return TemplatesConfig; }
        }
        public rrConfigOffline Offline
        {
            get { return OfflineConfig; }
        }
        public rrConfigSmtp Smtp
        {
            get { return SmtpConfig; }
        }
        public rrConfigPrinterSettings PrinterSettings
        {
            get { return PrinterSettingsConfig; }
        }
        public rrConfigLayout POSLayout
        {
            get { return LayoutConfig; }
        }
        public rrConfigLicense LicenseSpring
        {
            get { return LicenseConfig; }
        }
    }
}
