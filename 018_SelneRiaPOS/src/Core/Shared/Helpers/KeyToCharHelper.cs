using System.Runtime.InteropServices;
using System.Windows.Input;
using System.Text;

namespace SelneRia.POS.Core.Shared.Helpers
{
    /// <summary>
    /// Turns a WPF Key into the character the current keyboard layout and modifier state would
    /// type.
    /// </summary>
    public static class KeyToCharHelper
    {
        /// <summary>
        /// Values passed as uMapType to MapVirtualKey.
        /// </summary>
        public enum MapType : uint
        {
            MAPVK_VK_TO_VSC = 0x0,
            MAPVK_VSC_TO_VK = 0x1,
            MAPVK_VK_TO_CHAR = 0x2,
            MAPVK_VSC_TO_VK_EX = 0x3,
        }
        [DllImport("user32.dll")]
        public static extern int ToUnicode(
            uint wVirtKey,
            uint wScanCode,
            byte[] lpKeyState,
            [Out, MarshalAs(UnmanagedType.LPWStr)]
            StringBuilder pwszBuff,
            int cchBuff,
            uint wFlags);

        [DllImport("user32.dll")]
        public static extern bool GetKeyboardState(byte[] lpKeyState);

        [DllImport("user32.dll")]
        public static extern uint MapVirtualKey(uint uCode, MapType uMapType);


        public static char GetCharFromKey(Key key)
        {
            // A space is returned when the key yields no character, including dead keys, so
            // callers cannot tell these apart from the space bar.
            char ch = ' ';

            int virtualKey = KeyInterop.VirtualKeyFromKey(key);
            // GetKeyboardState needs a 256-byte buffer, one entry per virtual key.
            byte[] keyboardState = new byte[256];
            GetKeyboardState(keyboardState);

            uint scanCode = MapVirtualKey((uint)virtualKey, MapType.MAPVK_VK_TO_VSC);
            // The capacity of 2 limits ToUnicode to two UTF-16 units.
            StringBuilder stringBuilder = new StringBuilder(2);

            int result = ToUnicode((uint)virtualKey, scanCode, keyboardState, stringBuilder, stringBuilder.Capacity, 0);
            switch (result)
            {
                case 0:
                    // 0 means: The specified virtual key has no translation for the current state of the keyboard.
                    // Is is considered empty.
                    break;
                case -1:
                    // -1 means: The key is a “dead key” (i.e. a key that alters the character of the next letter typed, in languages such as French or Spanish).
                    break;
                case 1:
                    // 1 is the regular character typed. 
                    ch = stringBuilder[0];
                    break;
                // When several characters are produced, only the first is kept.
                default:
                    // When you press and hold certain combination of keys .
                    // E.g.:  Ctrl、Alt or Shilt + other key
                    // It will return a value greater than 1 . 
                    ch = stringBuilder[0];
                    break;
            }
            return ch;
        }
    }
}
