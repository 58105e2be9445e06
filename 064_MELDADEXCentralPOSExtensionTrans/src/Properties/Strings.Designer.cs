using System.Globalization;
using System.Resources;

namespace MELDADEX.Central.POS.Extension.Transaction.Properties
{
    /// <summary>
    /// The strings of the central POS extension's dialogs.
    /// </summary>
    public class Strings
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager => resourceManager ?? (resourceManager = new ResourceManager("MELDADEX.Central.POS.Extension.Transaction.Properties.Strings", typeof(Strings).Assembly));

        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// The central server did not answer. Ensure the central server URL is correct in the store configuration.
        /// </summary>
        public static string Control_HQAvailability_Error_EnsureConfigCorrect => ResourceManager.GetString("Control_HQAvailability_Error_EnsureConfigCorrect", Culture);

        /// <summary>
        /// The central server is offline.
        /// </summary>
        public static string Control_HQAvailability_Error_ServerOffline => ResourceManager.GetString("Control_HQAvailability_Error_ServerOffline", Culture);

        /// <summary>
        /// A transaction is in progress. Finish or cancel it before returning a sale from another store.
        /// </summary>
        public static string TransactionReturn_Transaction_Running_Error_Message => ResourceManager.GetString("TransactionReturn_Transaction_Running_Error_Message", Culture);

        /// <summary>
        /// Transaction in progress
        /// </summary>
        public static string TransactionReturn_Transaction_Running_Error_Title => ResourceManager.GetString("TransactionReturn_Transaction_Running_Error_Title", Culture);

        /// <summary>
        /// No transaction was found.
        /// </summary>
        public static string TransactionReturn_NoTransactionFound => ResourceManager.GetString("TransactionReturn_NoTransactionFound", Culture);
    }
}
