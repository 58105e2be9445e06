/*
 * Sets up or removes the embedded browser's user-data folder beside an installed application. Main
 * takes a verb (add or remove, case-insensitive) and a target directory, and prints a failure and
 * exits if either is empty. Add offers to run the bundled WebView2 setup when the registry version
 * value is absent, then makes sure the folder exists and grants everyone full control on it.
 * Remove clears registry entries through a helper, then deletes the folder. Both derive the folder
 * name from APP_NAME.
 */
using SelneRia.POS.InstallerCustomAction;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;

namespace RunWebView
{
    class Program
    {
        /// <summary>
        /// Builds the folder name: for target C:\App the folder is
        /// C:\App\SelneRia.POS.App.exe.WebView2.
        /// </summary>
        private const string APP_NAME = "SelneRia.POS.App.exe";
        static void Main(string[] args)
        {
            string key = "";
            string value = "";
            // Missing arguments stay empty strings, which the check below rejects; extra arguments
            // are ignored.
            if (args.Length >= 1) key = args[0];
            if (args.Length > 1) value = args[1];

            if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(value))
            {
                Console.WriteLine("Run WebView Fail.");
                return;
            }

            // Any other verb does nothing, and the bool results of both actions are discarded.
            switch (key.ToLower())
            {
                case "add":
                    Console.WriteLine("Install WebView.");
                    ActionsAddWebView(value);
                    break;
                case "remove":
                    Console.WriteLine("Remove WebView.");
                    RemoveWebView(value);
                    break;
            }

        }

        public static bool ActionsAddWebView(String targetDir)
        {
            try
            {
                //Path to WebView2_Runtime exe
                InstallWebView2(targetDir);

                // Path to userdata folder
                var webView2Folder = Path.Combine(targetDir, APP_NAME + ".WebView2");

                if (!Directory.Exists(webView2Folder))
                {
                    try
                    {
                        // A creation error is swallowed here; the second existence check turns it
                        // into a false result.
                        Directory.CreateDirectory(webView2Folder);
                    }
                    catch { }
                }

                if (!Directory.Exists(webView2Folder))
                {
                    return false;
                }

                var info = new DirectoryInfo(webView2Folder);
                var security = info.GetAccessControl();
                // Because of NoPropagateInherit, the rule reaches the folder and its immediate
                // children only, not deeper levels.
                security.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), FileSystemRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.NoPropagateInherit, AccessControlType.Allow));
                info.SetAccessControl(security);

                return true;
            }
            catch (Exception)
            {
                // Any failure, including the setup prompt or the ACL change, yields false.
                return false;
            }
        }

        public static bool RemoveWebView(string pathtodelete)
        {
            try
            {
                // If the registry cleanup throws, the folder is left in place and false is
                // returned.
                WebBrowserHelper.DeleteIECoreRegistry(APP_NAME);

                var webView2Folder = Path.Combine(pathtodelete, APP_NAME + ".WebView2");

                if (Directory.Exists(webView2Folder))
                {
                    Directory.Delete(webView2Folder, true);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        public static void InstallWebView2(string targetDir)
        {
            string regVersion = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\EdgeUpdate\Clients\{F3017226-FE2A-4295-8BDF-00C3A9A7E4C5}";
            // On 64-bit systems the WOW6432Node view of the key is read instead.
            if (Environment.Is64BitOperatingSystem)
                regVersion = @"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Microsoft\EdgeUpdate\Clients\{F3017226-FE2A-4295-8BDF-00C3A9A7E4C5}";

            var value = Microsoft.Win32.Registry.GetValue(regVersion, "pv", null);
            // GetValue gives null when the key or the pv value is absent, and that case is treated
            // as not installed.
            if (value == null)
            {
                // A running msiexec window with this exact title becomes the prompt's owner;
                // otherwise the box has no owner.
                var msiexecProcess = Process.GetProcessesByName("msiexec").Where(p => p.MainWindowTitle == "MELDADEX POS").FirstOrDefault();
                var dialogResult = msiexecProcess != null ? MessageBox.Show(new SelneRia.POS.Core.Shared.Utilities.WindowWrapper(msiexecProcess.MainWindowHandle), "Microsoft Edge Runtime is required. Do you want to download and install it?", "Microsoft Edge Runtime", MessageBoxButtons.YesNo) : MessageBox.Show("Microsoft Edge Runtime is required. Do you want to download and install it?", "Microsoft Edge Runtime", MessageBoxButtons.YesNo);
                if (dialogResult == DialogResult.Yes)
                {
                    // Setup is not awaited, so ActionsAddWebView goes on to the folder steps at
                    // once.
                    Process.Start(Path.Combine(targetDir, "MicrosoftEdgeWebview2Setup.exe"), "/install");
                }
            }
        }
    }
}
