using System.Runtime.InteropServices;

namespace SelneRia.POS.Views.Dialogs
{
    /// <summary>
    /// Windows' INPUT record for SendInput; the keypad sends keyboard input (type 1) only.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct INPUT
    {
        [FieldOffset(0)]
        public int type;

        [FieldOffset(8)]
        public KEYBDINPUT ki;

        // The union's largest member (mouse input) sets the record's size.
        [FieldOffset(8)]
        private MouseSpace mouse;

        [StructLayout(LayoutKind.Sequential)]
        private struct MouseSpace
        {
            public int dx, dy, mouseData, dwFlags, time;
            public System.IntPtr dwExtraInfo;
        }
    }
}
