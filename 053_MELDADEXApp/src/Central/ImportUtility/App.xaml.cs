/*
 * Starts the central import utility under WPF. OnStartup sets central mode, reads a license-check
 * switch from the command line, and sets up logging and database settings. It then blocks a second
 * instance for the same server and database before showing the main window. CheckLicense, when the
 * switch allows it, configures the shared license singleton once from central settings and checks
 * the local license against the server only when the license manager reports being online.
 * Unhandled dispatcher exceptions are logged and shown rather than ending the process.
 */
using LicenseSpring;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Common.Helpers.Central;
using MELDADEX.App.ImportUtility.Core.Shared;
using MELDADEX.App.ImportUtility.Core.Shared.Enum;
using MELDADEX.App.ImportUtility.Resources;
using MELDADEX.App.Store.ImportUtility;
using MELDADEX.APP.Core.Shared;
using MELDADEX.Central.Models.License;
using MELDADEX.Framework.Arguments;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Application = System.Windows.Application;
using License = MELDADEX.APP.Resources.AppResource;
using MessageBox = System.Windows.MessageBox;

namespace MELDADEX.App.Central.ImportUtility
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Kept in a field so the named mutex taken in CheckAppRunningAlready stays owned for as
        /// long as the app runs.
        /// </summary>
        private Mutex mutex;

        /// <summary>
        /// Defaults apply when the matching central setting is zero. Heartbeat overrides are
        /// multiplied by 60, so a setting of 5 becomes 300.
        /// </summary>
        private uint watchDogInterval = 60;
        private int panicHeartbeat = 60;
        private int graceHeartbeat = 60;
        private double gracePeriod = 24;

        /// <summary>
        /// Only the argument pair "-chlc 0" turns this off; any other non-blank second value leaves
        /// checking on.
        /// </summary>
        private bool checkLicense = true;

        protected override void OnStartup(StartupEventArgs e)
        {
            Setting.AppData.Mode = EnumMode.Central;

            var args = e.Args;

            // With fewer than two arguments the user is alerted and shutdown is requested.
            if (args != null && args.Length >= 2)
            {
                // The flag is compared case-insensitively, so "-CHLC 0" disables checks, while
                // "-chlc 1" or "-chlc x" enables them.
                if (args[0].ToLower() == "-chlc"
                    && !string.IsNullOrWhiteSpace(args[1]))
                {
                    switch (args[1].Trim())
                    {
                        case "0":
                            checkLicense = false;
                            break;
                        default:
                            checkLicense = true;
                            break;
                    }
                }
            }
            else
            {
                MessageHelper.Alert(Strings.VAL_CANNOT_RUN_OUTSIDE, Strings.TitleCentralManager);
                Application.Current.Shutdown();
            }

            LoggingModule.InitData("MELDADEX.App.ImportUtility.Log", "MELDADEX Central Import Utility");
            // The new object is not kept; CheckAppRunningAlready later reads the static
            // AppSettings.Database.
            new AppSettings(Setting.Central.CentralRHSettings.ConnectionString);
            Setting.IUSettings.Mode = EnumMode.Central;

            ValidateConditions();

            // Runs after the settings are loaded, because the mutex name is built from the
            // configured server and database names.
            CheckAppRunningAlready();

            this.DispatcherUnhandledException += App_DispatcherUnhandledException;

            MainWindow audit = new MainWindow(EnumMode.Central);
            audit.Show();
            base.OnStartup(e);
        }

        private bool CheckLicense()
        {
            if (!checkLicense)
                return true;

            // Setup happens once per process on the singleton; later calls go straight to reading
            // the local license.
            if (!MELDEZOLicense.Instance.IsInitialized)
            {
                string apiKey = "YOUR_LICENSESPRING_API_KEY";
                string sharedKey = "YOUR_LICENSESPRING_SHARED_KEY";
                // Both keys must be non-blank to replace the defaults; supplying only one of them
                // is ignored.
                if (!string.IsNullOrWhiteSpace(Setting.Central.CentralRHSettings.LSApiKey)
                    && !string.IsNullOrWhiteSpace(Setting.Central.CentralRHSettings.LSSharedKey))
                {
                    apiKey = Setting.Central.CentralRHSettings.LSApiKey;
                    sharedKey = Setting.Central.CentralRHSettings.LSSharedKey;
                }

                if (Setting.Central.CentralRHSettings.WatchDogInterval != 0)
                {
                    this.watchDogInterval = (uint)Setting.Central.CentralRHSettings.WatchDogInterval;
                }

                if (Setting.Central.CentralRHSettings.PanicHeartbeat != 0)
                {
                    this.panicHeartbeat = Setting.Central.CentralRHSettings.PanicHeartbeat * 60;
                }

                if (Setting.Central.CentralRHSettings.GraceHeartbeat != 0)
                {
                    this.graceHeartbeat = Setting.Central.CentralRHSettings.GraceHeartbeat * 60;
                }

                if (Setting.Central.CentralRHSettings.GracePeriod != 0)
                {
                    this.gracePeriod = Setting.Central.CentralRHSettings.GracePeriod / 60;
                }

                var config = new MELDADEXLicenseSpringInitArgument()
                {
                    ApiKey = apiKey,
                    SharedKey = sharedKey,
                    ProductCode = "rmhcm",
                    LicenseFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    "SelneRia", "Licensing", "rmhcm"),
                    MutexName = "Global\\MELDADEXCentralManager",
                    Logger = null
                };
                MELDEZOLicense.Instance.Initialize(config);

                var licenseConfig = MELDEZOLicense.Instance.GetConfiguration();

                // Appending the instance name gives each named instance its own hardware ID, for
                // example "ABC123_Store2" instead of "ABC123".
                if (!string.IsNullOrEmpty(MELDEZOLicense.Instance.InstanceName))
                {
                    licenseConfig.ExtendedOptions.HardwareID = licenseConfig.HardwareID + "_" + MELDEZOLicense.Instance.InstanceName;
                }
            }

            ILicense localLicense = MELDEZOLicense.Instance.GetLocalLicense();
            var licenseManager = MELDEZOLicense.Instance.GetLicenseManager();
            bool isValid = false;

            if (localLicense != null && licenseManager != null)
            {
                // When the license manager reports being offline, the local license is accepted
                // without a server check.
                if (!licenseManager.IsOnline(false))
                    isValid = true;
                else
                {
                    try
                    {
                        localLicense.Check();
                        isValid = true;
                    }
                    catch (Exception error)
                    {
                        string message;
                        // Hitting the floating-user limit shows a localized message; any other
                        // failure shows the exception's own text.
                        if (error is MaxFloatingReachedException)
                        {
                            message = License.License_Exceeded_The_Max_Simultaneous_User;
                        }
                        else
                        {
                            message = error.Message;
                        }
                        MessageBox.Show(message, License.License_Message_Title);

                        // Disabled, inactive or deleted licenses raise a second alert and return
                        // false. Any other failure requests shutdown and also returns false, since
                        // isValid was never set.
                        if (error is LicenseDisabledException || error is LicenseInactiveException || error is LicenseDeletedException)
                        {
                            MessageHelper.Alert(License.License_Invalid_Msg, License.License_Message_Title);
                            isValid = false;
                        }
                        else
                        {
                            Application.Current.Shutdown();
                        }
                    }
                }
            }
            else
            {
                // Reached when either the local license or the license manager is null.
                MessageHelper.Alert(License.License_Invalid_Msg, License.License_Message_Title);
                isValid = false;
            }

            return isValid;
        }

        private void CheckAppRunningAlready()
        {
            // Only letters and digits are kept, so a server name such as "SQL-01\INST" becomes
            // "SQL01INST" and no separator characters reach the mutex name.
            var serverName = new string(AppSettings.Database.Server.ToCharArray().Where(c => char.IsLetterOrDigit(c)).ToArray());
            var dbName = new string(AppSettings.Database.Name.ToCharArray().Where(c => char.IsLetterOrDigit(c)).ToArray());
            var mutexName = string.Format("MELDADEXImportUtility//{0}//{1}", serverName, dbName);

            // The result is true only when this call created the mutex. A second process for the
            // same server and database gets false.
            mutex = new Mutex(true, mutexName, out bool result);
            // Keeps the mutex reachable so it is not collected while the app is still running.
            GC.KeepAlive(mutex);

            if (!result)
            {
                System.Windows.MessageBox.Show(Strings.InstanceRunningMessage,
                    Strings.TitleImportUtility, MessageBoxButton.OK,
                    MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                Application.Current.Shutdown();
            }
        }

        private void ValidateConditions()
        {
        }

        private void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // Marking the exception handled keeps the app running; the full exception text is then
            // logged and shown to the user.
            e.Handled = true;
            LoggingModule.LogError(e.Exception);
            MessageHelper.Alert(e.Exception.ToString(), Strings.TitleCentralManager);
        }
    }
}
