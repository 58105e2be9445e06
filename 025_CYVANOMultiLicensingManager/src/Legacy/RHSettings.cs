using System.Configuration;
using CYVANO.MultiLicensingManager.ViewModels;
using CYVANO.MultiLicensingManager.Interfaces;
using CYVANO.MultiLicensingManager.Services;
using System.Xml;
using System.Xml.Serialization;
using CYVANO.MultiLicensingManager.Legacy.Settings;
using CYVANO.MultiLicensingManager.Services.Configuration;

namespace CYVANO.MultiLicensingManager.Legacy
{
    /// <summary>
    /// The connection string is read once in the constructor and held for the life of the instance,
    /// which the container keeps as a singleton.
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

        private const string STORE_CONNECTION_GROUP = "database";
        private const string STORE_OFFLINECONNECTION_GROUP = "offlinedatabase";
        private const string REGISTER_GROUP = "register";
        private const string CONNECTION_STRING_SERVER = "server";
        private const string CONNECTION_STRING_DATABASE = "name";
        private const string CONNECTION_STRING_USER = "user";
        private const string CONNECTION_STRING_PASSWORD = "password";
        private const string CONNECTION_STRING_TIMEOUT = "timeout";
        private const string CONNECTION_USE_TRUSTED = "useTrusted";

        private const string APP_NAME = "RMHPOS";
        private const string APP = "RMHPOS";

        /// <summary>
        /// Holds this typed as the interface so the explicitly implemented ConnectionString can be
        /// set.
        /// </summary>
        readonly IRHSettings _this;

        public RHSettings(IMeldadexLogger logger, ICryptographyManager cryptography)
        {
            _this = this;
            // If ReadMLM returns null, or a result without a Database section, the constructor
            // throws NullReferenceException.
            rrappConfiguration objSetting = ConfigurationManagement.ReadMLM(null, rrappConfigurationType.Database);
            _this.ConnectionString = objSetting.Database.ConnectionString;
        }

        #region Properties

        XmlDocument configDoc;

        string IRHSettings.ConnectionString { get; set; }


        #endregion
    }
}
