using SelneRia.POS.Core.Shared.Helpers;
using System;
using System.IO;

namespace MELDADEX.PhysicalInventory.Core.Shared
{
    /// <summary>
    /// The physical inventory program's settings: the store settings (RHSettingsBase) read from its own
    /// config file, PhysicalInventory.config beside the program.
    /// </summary>
    public class PISettings : RHSettingsBase
    {
        public const string CONFIG_FILE_NAME = "PhysicalInventory.config";

        /// <summary>
        /// Reads the settings from the file (an empty path takes PhysicalInventory.config beside the
        /// program) and builds ConnectionString from them.
        /// </summary>
        public static new string LoadConfig(string configFilePath)
        {
            return RHSettingsBase.LoadConfig(string.IsNullOrWhiteSpace(configFilePath)
                ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIG_FILE_NAME)
                : configFilePath);
        }
    }
}
