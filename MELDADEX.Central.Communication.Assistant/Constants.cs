using System;
using System.IO;

namespace MELDADEX.Central.Communication.Assistant
{
    /// <summary>
    /// The folders and files of the central communication service, as its assistant and setup
    /// wizard find them: the same as the service's own.
    /// </summary>
    public static class Constants
    {
        public static string AppName = "MELDADEX Central Flash Server";

        /// <summary>
        /// The common application data folder on Windows; elsewhere the user's own, as for the
        /// service.
        /// </summary>
        private static readonly string DataFolder = Environment.GetFolderPath(OperatingSystem.IsWindows() ? Environment.SpecialFolder.CommonApplicationData : Environment.SpecialFolder.LocalApplicationData);

        public static string LogFolder = Path.Combine(DataFolder, $"SelneRia\\{AppName}\\Logs\\");

        public static string VaultFolder = Path.Combine(DataFolder, $"SelneRia\\{AppName}\\Vault\\");

        public static string ConfigFile = Path.Combine(DataFolder, $"SelneRia\\{AppName}\\MELDEZOCentralHub.config");

        public static string SslCertFolder = Path.Combine(DataFolder, "SelneRia\\");
    }
}
