using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Windows;
using MELDADEX.Central.Communication.Components;
using MELDADEX.Communication.Flash.Controllers;
using MELDADEX.Communication.Flash.Managers;
using MELDADEX.Framework.Helpers;
using MELDADEX.Framework.UI.MVVM;

namespace MELDADEX.Central.Communication.Assistant.Controllers
{
    /// <summary>
    /// The setup wizard of a hub service: its steps edit a copy of the service's config
    /// (TempConfigFile); Finish saves it as the service's config (MainConfigFile), runs the
    /// service's checks on it (which write the hub's address into its database) and installs and
    /// starts the service. Run silently, it does so at once on the config that is there.
    /// </summary>
    public abstract class MELDEZOWizardController : MELDADEXApplicationController, IRMHCWizardController
    {
        public bool IsRunSilent { get; set; }

        public abstract string MainConfigFile { get; }

        public string TempConfigFile { get; private set; }

        public abstract IRMHFlashController FlashController { get; }

        public abstract IRMHFlashConfigManager ConfigManager { get; }

        public string ServerIP => GetServerIP();

        /// <summary>
        /// The steps start from the service's config where there is one, else from a new one.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            TempConfigFile = Path.Combine(Path.GetTempPath(), "MELDEZOWizard.config");
            if (File.Exists(MainConfigFile))
            {
                File.Copy(MainConfigFile, TempConfigFile, true);
            }
            else
            {
                File.Delete(TempConfigFile);
            }
        }

        public string Finish()
        {
            try
            {
                ConfigManager.SaveConfig();
                Directory.CreateDirectory(Path.GetDirectoryName(MainConfigFile));
                File.Copy(TempConfigFile, MainConfigFile, true);
                if (!AsyncHelper.RunSync(() => GetFlashController(MainConfigFile).Verify()))
                {
                    return $"The service's checks on {MainConfigFile} failed.";
                }
                InstallService(MainConfigFile);
                MELDEZOLogger.Instance.Info($"The service {ConfigManager.HubConfig.ServiceName} is set up on {ServerIP}.");
                return string.Empty;
            }
            catch (Exception ex)
            {
                MELDEZOLogger.Instance.Error(ex);
                return ex.Message;
            }
        }

        /// <summary>
        /// Sets up the service without asking, and ends the program.
        /// </summary>
        protected void RunInSilent()
        {
            var error = Finish();
            if (!string.IsNullOrEmpty(error))
            {
                MELDEZOLogger.Instance.Error(error);
            }
            Application.Current.Shutdown(string.IsNullOrEmpty(error) ? 0 : 1);
        }

        protected abstract IRMHFlashController GetFlashController(string configFile);

        protected abstract string GetBinPathFromRegistry();

        protected abstract string GetServerIP();

        /// <summary>
        /// Installs the service (or points it at this config), to start with the machine, and
        /// starts it: "{program} 0 {service ID} -c {config file}". The service manager is Windows'.
        /// </summary>
        private void InstallService(string configFile)
        {
            var config = ConfigManager.HubConfig;
            if (!OperatingSystem.IsWindows())
            {
                MELDEZOLogger.Instance.Info($"No Windows service manager here: the service {config.ServiceName} is not installed.");
                return;
            }
            var binPath = $"\"{GetBinPathFromRegistry()}\" 0 {config.ServiceId} -c \"{configFile}\"";
            var installed = ServiceController.GetServices().Any(o => string.Equals(o.ServiceName, config.ServiceName, StringComparison.OrdinalIgnoreCase));
            RunServiceControl(installed ? "config" : "create", config.ServiceName, "binPath=", binPath, "start=", "auto");
            RunServiceControl("start", config.ServiceName);
        }

        private static void RunServiceControl(params string[] arguments)
        {
            var startInfo = new ProcessStartInfo("sc.exe") { UseShellExecute = false, CreateNoWindow = true };
            foreach (var argument in arguments)
            {
                startInfo.ArgumentList.Add(argument);
            }
            using (var process = Process.Start(startInfo))
            {
                process.WaitForExit();
            }
        }
    }
}
