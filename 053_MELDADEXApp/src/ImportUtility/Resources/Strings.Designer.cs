using System.Globalization;
using System.Resources;

namespace MELDADEX.App.ImportUtility.Resources
{
    /// <summary>
    /// The strings of the import utility.
    /// </summary>
    public class Strings
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager => resourceManager ?? (resourceManager = new ResourceManager("MELDADEX.App.ImportUtility.Resources.Strings", typeof(Strings).Assembly));

        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// The Import Utility cannot run outside MELDADEX Central Manager.
        /// </summary>
        public static string VAL_CANNOT_RUN_OUTSIDE => ResourceManager.GetString("VAL_CANNOT_RUN_OUTSIDE", Culture);

        /// <summary>
        /// MELDADEX Central Manager
        /// </summary>
        public static string TitleCentralManager => ResourceManager.GetString("TitleCentralManager", Culture);

        /// <summary>
        /// The Import Utility is already running for this database.
        /// </summary>
        public static string InstanceRunningMessage => ResourceManager.GetString("InstanceRunningMessage", Culture);

        /// <summary>
        /// MELDADEX Central Import Utility
        /// </summary>
        public static string TitleImportUtility => ResourceManager.GetString("TitleImportUtility", Culture);
    }
}
