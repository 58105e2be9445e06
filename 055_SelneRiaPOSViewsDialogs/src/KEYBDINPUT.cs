using System.Runtime.InteropServices;

namespace SelneRia.POS.Views.Dialogs
{
    /// <summary>
    /// Windows' KEYBDINPUT record: one key going down or up.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct KEYBDINPUT
    {
        public ushort wVk;
        public ushort wScan;
        public uint dwFlags;
        public uint time;
        public long dwExtraInfo;
    }
}
