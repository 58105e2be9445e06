/*
 * Shows and hides the platform's on-screen touch keyboard, but only on machines where a touch
 * digitizer was found when the provider was built. Showing starts the keyboard executable from a
 * fixed path. Hiding looks up the keyboard's main window by class name and sends it a message
 * through user32. Without touch input both calls do nothing.
 */
#region Sys

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Input;

#endregion

namespace SelneRia.POS.Core.Shared.Providers
{
    public class TouchKeyboardProvider : ITouchKeyboardProvider
    {
        #region Fields

        private readonly string _virtualKeyboardPath;
        private readonly bool _hasTouchScreen;

        #endregion

        #region Functions

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindow(string sClassName, string sAppName);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint uMsg, IntPtr wParam, IntPtr lParam);

        #endregion

        #region Constructors

        public TouchKeyboardProvider()
        {
            // Touch detection runs once here, so a touch device attached later is not seen by this
            // instance.
            _hasTouchScreen = HasTouchInput();
            _virtualKeyboardPath = Path.Combine("C:\\Program Files\\Common Files\\", "Microsoft Shared\\ink\\TabTip.exe");
        }

        #endregion

        #region Public methods

        /// <summary>displays virtual keyboard window</summary>
        public void ShowTouchKeyboard()
        {
            if (!_hasTouchScreen)
                return;

            try
            {
                // Any start failure, such as a missing executable, is swallowed so the caller is
                // never interrupted.
                Process.Start(_virtualKeyboardPath);
            }
            catch
            {
            }
        }

        /// <summary>hides virtual keyboard window</summary>
        public void HideTouchKeyboard()
        {
            if (!_hasTouchScreen)
                return;

            var zeroPtr = new System.IntPtr(0);
            var wParam = new System.IntPtr(61536);

            // A zero handle means no keyboard window is open, and then no message is sent.
            var hVirtualKeyboardWnd = FindWindow(@"IPTip_Main_Window", null);

            if (hVirtualKeyboardWnd != zeroPtr)
                SendMessage(hVirtualKeyboardWnd, 274, wParam, zeroPtr);
        }

        #endregion

        #region Private methods

        /// <summary>Is any touch input device available</summary>
        /// <returns>true if touch input device is available</returns>
        private static bool HasTouchInput()
        {
            // Only devices reporting the Touch type count, so a pen-only tablet device does not
            // enable the provider.
            return Tablet.TabletDevices.Cast<TabletDevice>()
                .Any(tabletDevice => tabletDevice.Type == TabletDeviceType.Touch);
        }
        #endregion
    }
}
