using System;
using System.Runtime.InteropServices;

namespace CYVANO.MultiLicensingManager.Common
{
    /// <summary>
    /// The Windows messages SingleInstance uses to bring the running instance forward.
    /// </summary>
    internal static class WinApi
    {
        public const int HWND_BROADCAST = 0xffff;

        [DllImport("user32", CharSet = CharSet.Unicode)]
        public static extern int RegisterWindowMessage(string message);

        [DllImport("user32")]
        public static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);
    }
}
