/*
 * Points the shared RHSettingsBase configuration at a config file and rebuilds its connection
 * string, tagging the connection with an application id built from the database name and register
 * number. LoadConfig sets the file path first, then assigns ConnectionString from the server,
 * database, timeout, credential and trusted-connection values held on RHSettingsBase.
 */
using System.IO;
using SelneRia.POS.Core.Shared;
using MTHelpers = SelneRia.POS.Core.Shared.Helpers;

namespace SelneRia.Loyalty.Common.Helpers
{
    public class LoyaltyRHSettings : RHSettings
    {
        /// <summary>
        /// Example: database "Shop" on register 2 gives "MELDADEXLoyalty_Shop:2".
        /// </summary>
        public static string AppID
        {
            get
            {
                return string.Format("{0}_{1}:{2}", "MELDADEXLoyalty", MTHelpers.RHSettingsBase.DatabaseName, MTHelpers.RHSettingsBase.RegisterNumber);
            }
        }

        public static string LoadConfig(string configFilePath = "")
        {
            MTHelpers.RHSettingsBase.DefaultConfigFilePath = Path.Combine(ConfigFolderName, "RMHPOS.config");

            if (string.IsNullOrWhiteSpace(configFilePath))
            {
                MTHelpers.RHSettingsBase.ConfigFilePath = MTHelpers.RHSettingsBase.DefaultConfigFilePath;
            }
            else if (File.Exists(configFilePath))
            {
                MTHelpers.RHSettingsBase.ConfigFilePath = Path.GetFullPath(configFilePath);
            }
            else
            {
                // A name that is neither blank nor an existing file is taken as relative to
                // ConfigFolderName, so "Store.config" becomes ConfigFolderName\Store.config;
                // whether that file exists is not checked.
                MTHelpers.RHSettingsBase.ConfigFilePath = Path.Combine(ConfigFolderName, configFilePath);
            }

		    // UseTrustedConnection must hold a value here, because its Value is read
		    // unconditionally.
		    MTHelpers.RHSettingsBase.ConnectionString = MTHelpers.RHSettingsBase.GetConnectionString(

				MTHelpers.RHSettingsBase.ServerName, 
				MTHelpers.RHSettingsBase.DatabaseName,
				MTHelpers.RHSettingsBase.Timeout,
				MTHelpers.RHSettingsBase.UserName,
				MTHelpers.RHSettingsBase.Password,
				MTHelpers.RHSettingsBase.UseTrustedConnection.Value,
				AppID);

            return MTHelpers.RHSettingsBase.ConfigFilePath;
        }
    }
}
