using System.Globalization;
using System.Resources;

namespace MELDADEX.Central.Communication.Resources
{
    /// <summary>
    /// The strings of the central communication programs (service, assistant, setup wizard).
    /// </summary>
    public class Strings
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager => resourceManager ?? (resourceManager = new ResourceManager("MELDADEX.Central.Communication.Resources.Strings", typeof(Strings).Assembly));

        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// MELDADEX Central Flash Server
        /// </summary>
        public static string App_Title_CentralServer => ResourceManager.GetString("App_Title_CentralServer", Culture);

        /// <summary>
        /// Please run the MELDADEX Central Flash Server setup wizard again
        /// </summary>
        public static string Message_ReRunWizard => ResourceManager.GetString("Message_ReRunWizard", Culture);

        /// <summary>
        /// The database is not a head office database: it has no HQConfiguration table.
        /// </summary>
        public static string Message_NotCentralDatabase => ResourceManager.GetString("Message_NotCentralDatabase", Culture);

        /// <summary>
        /// The connection string does not reach a database: {0}
        /// </summary>
        public static string Message_InvalidConnectionString => ResourceManager.GetString("Message_InvalidConnectionString", Culture);
    }
}
