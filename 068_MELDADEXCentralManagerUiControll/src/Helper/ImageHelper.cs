/*
 * Copies an image file into the configured pictures folder and returns only its file name, not the
 * full path. The settings are resolved once, on first use of the class. A file with the same name
 * already in the folder is reused without copying, even when the source is missing; otherwise a
 * missing source gives an empty string. Before each copy the folder is created if needed and given
 * allow rules for the world SID. Any exception is shown in a message box and turns into an empty
 * string.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.Services.Legacy;
using AsyncIO.FileSystem;

namespace MELDADEX.Central.Manager.UiControllers.Helper
{
    public static class ImageHelper
    {
        private static IRHSettings RHSettings { get; } = ServiceFactory.Default.Resolve<IRHSettings>();

        public static string GetDefaultImagePath()
        {
            return RHSettings.Pictures;
        }

        public static async Task<string> CopyFileAndGetNewFilePathAsync(string filePath)
        {
            try
            {
                string defaultImagePath = GetDefaultImagePath();
                string fileName = Path.GetFileName(filePath);
                if (File.Exists(Path.Combine(defaultImagePath, fileName)))
                {
                    return fileName;
                }
                if (!File.Exists(filePath))
                {
                    return string.Empty;
                }
                if (!Directory.Exists(defaultImagePath))
                {
                    Directory.CreateDirectory(defaultImagePath);
                }
                var dInfo = Directory.GetAccessControl(defaultImagePath);
                var everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                dInfo.AddAccessRule(new FileSystemAccessRule(everyone, FileSystemRights.ReadAndExecute | FileSystemRights.CreateFiles, AccessControlType.Allow));
                dInfo.AddAccessRule(new FileSystemAccessRule(everyone, FileSystemRights.ReadAndExecute,
                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow));
                Directory.SetAccessControl(defaultImagePath, dInfo);
                // Passes true to allow overwriting a target file that appears after the earlier
                // check.
                await AsyncFile.CopyAsync(filePath, Path.Combine(defaultImagePath, fileName), true);
                return fileName;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return string.Empty;
            }
        }
    }
}
