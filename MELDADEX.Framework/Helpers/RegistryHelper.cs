using Microsoft.Win32;

namespace MELDADEX.Framework.Helpers
{
    /// <summary>
    /// The values that the setup of a MELDADEX program leaves in the machine's registry.
    /// </summary>
    public static class RegistryHelper
    {
        /// <summary>
        /// A value of HKEY_LOCAL_MACHINE\SOFTWARE\MELDADEX\{appName}; null when there is none.
        /// </summary>
        public static object GetMELDADEXValue(string appName, string valueName)
        {
            using (var key = Registry.LocalMachine.OpenSubKey($@"SOFTWARE\MELDADEX\{appName}"))
            {
                return key?.GetValue(valueName);
            }
        }
    }
}
