using System;
using System.IO;

namespace MELDADEX.Central.Communication.Central
{
    public static class Constants
    {
        public static string AppName = "MELDADEX Central Flash Server";

        public static string LogFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), $"SelneRia\\{AppName}\\Logs\\");

        public static string VaultFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), $"SelneRia\\{AppName}\\Vault\\");

        public static string ExtensionConfigFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), $"SelneRia\\{AppName}\\Extensions\\");

        public static string ConfigFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), $"SelneRia\\{AppName}\\MELDEZOCentralHub.config");

        public static string SslCertFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelneRia\\");
    }
}
