/*
 * Hooks into a setup package's install, rollback and uninstall steps to prepare the app's embedded
 * browser environment. Before files are installed it checks for the WebView2 runtime and offers to
 * run its bundled setup. After install it creates the "<exe>.WebView2" user-data folder under the
 * target directory and gives local users Modify rights on it. Rollback and uninstall remove the
 * app's FEATURE_BROWSER_EMULATION registry value through WebBrowserHelper, and uninstall also
 * deletes the user-data folder. WebBrowserHelper reads the installed Internet Explorer version
 * from the registry and writes or deletes the matching per-executable emulation value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;

using SelneRia.POS.Core.Shared.Utilities;

using Microsoft.Win32;


namespace SelneRia.POS.InstallerCustomAction
{
	/// <summary>
	/// The installer tooling finds and runs this class's overrides because of RunInstaller(true).
	/// </summary>
	[RunInstaller(true)]
    public class Installer1 : Installer
    {
		/// <summary>
		/// Used both as the registry value name under FEATURE_BROWSER_EMULATION and as the prefix
		/// of the "&lt;exe&gt;.WebView2" user-data folder name, so both must stay in step with the
		/// real executable name.
		/// </summary>
		private const string APP_NAME = "SelneRia.POS.App.exe";

        /// <summary>
        /// Created by InitializeComponent and released in Dispose.
        /// </summary>
        private IContainer components;

		public Installer1()
        {
            InitializeComponent();
		}

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand)]
		public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
        }
        protected override void OnBeforeInstall(IDictionary savedState)
        {
            // Runs before base.OnBeforeInstall, so the runtime prompt appears before the base
            // class raises BeforeInstall.
            this.InstallWebView2();
            base.OnBeforeInstall(savedState);
        }

        protected override void OnAfterInstall(IDictionary savedState)
        {
            base.OnAfterInstall(savedState);

            // Relies on the "targetdir" parameter being passed to the custom action; for example a
            // target of C:\App gives C:\App\SelneRia.POS.App.exe.WebView2.
            string webview2UserDataPath = Path.Combine(this.Context.Parameters["targetdir"], $"{APP_NAME}.WebView2");
            bool targetDirExists = Directory.Exists(webview2UserDataPath);
            if (targetDirExists == false)
            {
                // A failed create is swallowed and the method then returns early, so no
                // permissions are set and the install is not failed.
                try
                {
                    Directory.CreateDirectory(webview2UserDataPath);
                    targetDirExists = true;
                }
                catch { }
            }

            if (targetDirExists == false)
                return;

            DirectoryInfo dInfo = new DirectoryInfo(webview2UserDataPath);
            DirectorySecurity dSecurity = dInfo.GetAccessControl();
            // Grants the built-in Users group Modify rights, inherited by files and subfolders, so
            // non-admin users can write the browser's user data under a folder an elevated
            // installer created.
            dSecurity.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null), FileSystemRights.Modify, InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit, PropagationFlags.NoPropagateInherit, AccessControlType.Allow));
            // Failures reading or writing the ACL are not caught here and so surface from the
            // install step.
            dInfo.SetAccessControl(dSecurity);
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand)]
		public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);
        }
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand)]
        public override void Rollback(IDictionary savedState)
		{
            // The registry value is removed before base.Rollback; any exception is rethrown, which
            // skips base.Rollback.
            try
            {
                WebBrowserHelper.DeleteIECoreRegistry(APP_NAME);
            }
            catch (Exception)
            {
                throw;
            }

            base.Rollback(savedState);
		}

		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand)]
		public override void Uninstall(IDictionary savedState)
		{
            try
            {
                // Cleanup runs before base.Uninstall, and a rethrown exception stops the uninstall
                // before the base step.
                WebBrowserHelper.DeleteIECoreRegistry(APP_NAME);
            }
            catch (Exception)
            {
                throw;
            }

			base.Uninstall(savedState);

            try
            {
                // The folder is located beside this custom action assembly, not through the
                // "targetdir" parameter used at install time.
                string currentDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string webview2UserDataPath = Path.Combine(currentDirectory, $"{APP_NAME}.WebView2");

                if (Directory.Exists(webview2UserDataPath) == true)
                {
                    // Recursive delete; any error, such as files still locked by a running app, is
                    // ignored so uninstall still completes.
                    Directory.Delete(webview2UserDataPath, true);
                }
            }
            catch { }
        }

        private static void SafeDeleteFile(string file)
        {
            try { File.Delete(file); } catch { }
        }

        private static void SafeDeleteDirectory(string directory)
        {
            try
            {
                Directory.Delete(directory, true);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Detects the runtime by whether the "pv" value exists under its EdgeUpdate client key; a
        /// missing key or value yields null and triggers the prompt.
        /// </summary>
        private void InstallWebView2()
        {
            var webview2Key = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\EdgeUpdate\Clients\{F3017226-FE2A-4295-8BDF-00C3A9A7E4C5}";
            // On 64-bit Windows the key is read from the WOW6432Node view.
            if (Environment.Is64BitOperatingSystem)
            {
                webview2Key = @"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Microsoft\EdgeUpdate\Clients\{F3017226-FE2A-4295-8BDF-00C3A9A7E4C5}";
            }

            if (Registry.GetValue(webview2Key, "pv", null) == null)
            {
                // Looks for the running msiexec window with the given title so the message box can
                // be owned by it and show in front of the setup UI; with no match an unowned box
                // is shown.
                var popup = Process.GetProcessesByName("msiexec").FirstOrDefault(p => p.MainWindowTitle == "MELDADEX POS");

                var dialogResult = (popup != null) ? MessageBox.Show(new SelneRia.POS.Core.Shared.Utilities.WindowWrapper(popup.MainWindowHandle), "Microsoft Edge Runtime is required. Do you want to download and install it?", "Microsoft Edge Runtime", MessageBoxButtons.YesNo) : MessageBox.Show("Microsoft Edge Runtime is required. Do you want to download and install it?", "Microsoft Edge Runtime", MessageBoxButtons.YesNo);

                if (dialogResult == DialogResult.Yes)
                {
                    // The setup exe is expected in the target directory and is started without
                    // waiting, so the install carries on while the runtime installs.
                    Process.Start(Path.Combine(Context.Parameters["targetdir"], "MicrosoftEdgeWebview2Setup.exe"), "/install");
                }
            }
        }

        private void InstallFlashBridgeApp()
        {
            Process.Start(Path.Combine(Context.Parameters["targetdir"], "MELDADEX.Central.FlashBridge.App.Installer.msi"));
        }

        /// <summary>
        /// Standard component disposal: the container is released only on explicit disposal, then
        /// the base class cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }

    /// <summary>
    /// Writes and deletes per-executable FEATURE_BROWSER_EMULATION values in HKLM so a WebBrowser
    /// control hosted by that executable renders in a chosen IE mode.
    /// </summary>
    public static class WebBrowserHelper
    {
        /// <summary>
        /// Registers IE10 Core Features Libraries into the registry.
        /// if the libraries are not added to the registry, the WebBrowser control will render the page according to WebBrowser Control.
        /// For example:
        /// WebBrowser1.Navigate("www.google.com");
        /// </summary>
        /// <param name="exeName">Neme of your application&gt;.exe </param>
        public static void RegisterIE10Core(string exeName)
        {
            try
            {
                // Writes nothing on machines where the detected version is below 10; all errors
                // are swallowed.
                if (WebBrowserHelper.GetBrowserVersion() >= 10)
                {
                    int IeFeature = 10001;
                    WebBrowserHelper.SetIEVersioneKeyforWebBrowserControl(exeName, IeFeature);
                }
            }
            catch (Exception)
            {


            }
        }

        public static void RegisterLastestIECore(string exeName)
        {
            try
            {
                // Maps the detected version to an emulation value from the table in the
                // SetIEVersioneKeyforWebBrowserControl summary, for example 11 gives 10001 and 9
                // gives 9999; 0, when nothing is found, falls to 7000.
                int ieVersion = WebBrowserHelper.GetBrowserVersion();
                int IeFeature;

                if (ieVersion >= 11)
                {
                    IeFeature = 10001;
                }
                else if (ieVersion == 10)
                {
                    IeFeature = 10001;
                }
                else if (ieVersion == 9)
                {
                    IeFeature = 9999;
                }
                else if (ieVersion == 8)
                {
                    IeFeature = 8888;
                }
                else
                {
                    IeFeature = 7000;
                }

                // Errors from the lookup or write are swallowed, so callers get no sign of
                // failure.
                WebBrowserHelper.SetIEVersioneKeyforWebBrowserControl(exeName, IeFeature);
            }
            catch (Exception)
            {

            }

        }

        private static int GetBrowserVersion()
        {
            string keyPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Internet Explorer";
            // Each candidate value is read and the highest major version among them wins.
            string[] valueNames = new string[] { "svcVersion", "svcUpdateVersion", "Version", "W2kVersion" };

            int ieVer = 0;

            for (int i = 0; i < valueNames.Length; i++)
            {
                // A missing value returns the default "0"; a missing key gives null, which
                // Convert.ToString turns into an empty string that fails to parse and is skipped.
                string objVal = Convert.ToString(Registry.GetValue(keyPath, valueNames[i], "0"));
                if (objVal != null)
                {
                    string strVal = objVal;
                    // Keeps only the major part, for example "11.0.9600.18860" becomes "11"; a
                    // string with no dot is parsed whole.
                    int iPos = strVal.IndexOf('.');
                    if (iPos > 0)
                    {
                        strVal = strVal.Substring(0, iPos);
                    }

                    int res = 0;
                    if (int.TryParse(strVal, out res))
                    {
                        ieVer = Math.Max(ieVer, res);
                    }
                }
            }

            return ieVer;
        }

        /// <summary>
        /// Opens the emulation key writable in the view matching the OS bitness and removes the
        /// value named after the executable if present.
        /// </summary>
        public static void DeleteIECoreRegistry(string appName)
        {
            RegistryKey localKey = null;
            string result = string.Empty;
            try
            {
                if (Environment.Is64BitOperatingSystem)
                {
                    localKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                      @"SOFTWARE\\Wow6432Node\\Microsoft\\Internet Explorer\\MAIN\\FeatureControl\\FEATURE_BROWSER_EMULATION", true);
                }
                else
                {
                    localKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                      @"SOFTWARE\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION", true);
                }


                // A missing key means there is nothing to remove, so the method returns after the
                // finally block closes nothing.
                if (localKey == null)
                {
                    result = "Application FEATURE_BROWSER_EMULATION Failed - Registry key Not found";
                    return;
                }

                // The existence check avoids DeleteValue throwing for a value that is not there.
                if (localKey.GetValue(appName) != null)
                {
                    localKey.DeleteValue(appName);
                }
            }
            catch (Exception ex)
            {
                // Errors are caught here, so callers such as Rollback and Uninstall only see
                // exceptions that escape this handler.
                result = "Application FEATURE_BROWSER_EMULATION setting failed; " + ex.Message;

            }
            finally
            {
                // The key handle is always closed, whichever path left the try block.
                if (localKey != null)
                {
                    localKey.Close();
                }

                if (string.IsNullOrWhiteSpace(result))
                {

                }
            }
        }

        /// <summary>
        /// Set FEATURE_BROWSER_EMULATION for the .exe in regsitry as per input 
        /// If the application is not set in regsitry the application still run but application control will be load as per the Browser Version
        /// Read: http://msdn.microsoft.com/en-us/library/ee330730(v=vs.85).aspx#browser_emulation 
        /// </summary>
        /// <param name="appName">Name of your application including .exe</param>
        /// <param name="ieval">Input could be 1. Windows Internet Explorer 10: 10000 (0x00002710) 2. Windows Internet Explorer 10: 10001 (0x00002711) 3. Windows Internet Explorer 9. Also available as a standards mode: 9999 (0x0000270F) 4. Windows Internet Explorer 8. Also available as a standards mode: 8888 (0x000022B8) 5. Windows Internet Explorer 7: 7000 (0x00001B58)</param>
        private static void SetIEVersioneKeyforWebBrowserControl(string appName, int ieval)
        {
            RegistryKey localKey = null;
            string result = string.Empty;
            try
            {
                if (Environment.Is64BitOperatingSystem)
                {
                    localKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                      @"SOFTWARE\\Wow6432Node\\Microsoft\\Internet Explorer\\MAIN\\FeatureControl\\FEATURE_BROWSER_EMULATION", true);
                }
                else
                {
                    localKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                      @"SOFTWARE\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION", true);
                }

                if (localKey == null)
                {
                    result = "Application FEATURE_BROWSER_EMULATION Failed - Registry key Not found";
                    return;
                }

                // Compares string forms, so a stored DWORD of 10001 matches ieval 10001 and the
                // write is skipped.
                if (Convert.ToString(localKey.GetValue(appName)) == ieval.ToString())
                {
                    result = "Application FEATURE_BROWSER_EMULATION already set to " + ieval.ToString();
                    localKey.Close();
                    return;
                }

                // Written as a DWORD; the value is read back to confirm the write took effect.
                localKey.SetValue(appName, ieval, RegistryValueKind.DWord);

                if (Convert.ToString(localKey.GetValue(appName)) == ieval.ToString())
                {
                    result = "Application FEATURE_BROWSER_EMULATION changed to " + ieval.ToString() + "; changes will be visible at application restart";
                }
                else
                {
                    result = "Application FEATURE_BROWSER_EMULATION setting failed; current value is  " + ieval.ToString();
                }
            }
            catch (Exception ex)
            {
                result = "Application FEATURE_BROWSER_EMULATION setting failed; " + ex.Message;
            }
            finally
            {
                // Releases the key handle on every path, including the early returns above.
                if (localKey != null)
                {
                    localKey.Close();
                }

                if (string.IsNullOrWhiteSpace(result))
                {

                }
            }
        }


    }
}
