/*
 * Fixed names and locations for the central server. Logs, vault, extension configuration and the
 * hub config file sit under one data folder, each beneath a subfolder named after AppName.
 */
using System;
using System.IO;

namespace MELDADEX.Central.Communication.Central
{
    public static class Constants
    {
        /// <summary>
        /// Every path below is built from this once, when the class initialises, so later changes
        /// to it do not move those paths.
        /// </summary>
        public static string AppName = "MELDADEX Central Flash Server";

        /// <summary>
        /// The common application data folder on Windows; elsewhere, where that folder (/usr/share)
        /// is the system's, the user's own (~/.local/share).
        /// </summary>
        private static readonly string DataFolder = Environment.GetFolderPath(OperatingSystem.IsWindows() ? Environment.SpecialFolder.CommonApplicationData : Environment.SpecialFolder.LocalApplicationData);

        public static string LogFolder = Path.Combine(DataFolder, $"SelneRia\\{AppName}\\Logs\\");

        public static string VaultFolder = Path.Combine(DataFolder, $"SelneRia\\{AppName}\\Vault\\");

        public static string ExtensionConfigFolder = Path.Combine(DataFolder, $"SelneRia\\{AppName}\\Extensions\\");

        public static string ConfigFile = Path.Combine(DataFolder, $"SelneRia\\{AppName}\\MELDEZOCentralHub.config");

        /// <summary>
        /// Certificates sit one level above the AppName folder, unlike the other paths.
        /// </summary>
        public static string SslCertFolder = Path.Combine(DataFolder, "SelneRia\\");
    }
}
