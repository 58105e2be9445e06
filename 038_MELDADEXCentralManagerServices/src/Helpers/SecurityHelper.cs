using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace MELDADEX.Central.Manager.Services.Helpers
{
    /// <summary>
    /// File rights for files the program writes for others (an export attached to an e-mail).
    /// </summary>
    public static class SecurityHelper
    {
        /// <summary>
        /// Lets every user of the machine read and change the file. Where files have no access
        /// lists (Mono on Unix), the file keeps its mode.
        /// </summary>
        public static void AddFilePermissions(string fileName)
        {
            var file = new FileInfo(fileName);
            try
            {
                var security = file.GetAccessControl();
                security.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), FileSystemRights.Modify, AccessControlType.Allow));
                file.SetAccessControl(security);
            }
            catch (System.PlatformNotSupportedException)
            {
            }
        }
    }
}
