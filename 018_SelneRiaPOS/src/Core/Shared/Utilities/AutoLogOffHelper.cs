/*
 * Reports how long it has been since the last keyboard or mouse input in the session, using Win32
 * GetLastInputInfo, or null when that call fails.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace SelneRia.POS.Core.Shared.Utilities
{
    public class AutoLogOffHelper
    {
        // From winuser.h
        private struct LASTINPUTINFO
        {
            public uint Size;
            public uint Time;
        }

        [DllImport("user32.dll")]
        private static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

        [DebuggerStepThrough]
        public static TimeSpan? GetInactiveTime()
        {
            LASTINPUTINFO lastInputInfo = new LASTINPUTINFO();
            // The Win32 call requires Size to be set to the struct size before it is made.
            lastInputInfo.Size = (uint)Marshal.SizeOf(lastInputInfo);
            if (GetLastInputInfo(ref lastInputInfo))
            {
                // Both values are milliseconds of system tick count, and unchecked uint
                // subtraction survives wrap-around: with tick 5 and Time 4294967291, the result is
                // 10 ms.
                return TimeSpan.FromMilliseconds(unchecked((uint)Environment.TickCount - lastInputInfo.Time));
            }
            else
            {
                return null;
            }
        }
    }
}
