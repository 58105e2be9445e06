using System.Windows;
using SelneRia.POS.Core.Shared.Utilities;

namespace SelneRia.POS.Core.Helpers
{
    /// <summary>
    /// Keeps a window's position and size between runs, through WindowStatusUtility.
    /// </summary>
    public class PositionManager
    {
        private static readonly PositionManager instanse = new PositionManager();

        public static PositionManager Instanse
        {
            get { return instanse; }
        }

        /// <summary>
        /// Gives the window its default bounds, if any, until a saved state replaces them on load.
        /// </summary>
        public void HookWindow(Window window, Rect? defaultSize)
        {
            if (defaultSize.HasValue)
            {
                window.Left = defaultSize.Value.Left;
                window.Top = defaultSize.Value.Top;
                window.Width = defaultSize.Value.Width;
                window.Height = defaultSize.Value.Height;
            }
            WindowStatusUtility.InitWindowState(window);
        }

        /// <summary>
        /// Fits the window to the screen it is on.
        /// </summary>
        public void ApplyState(Window window)
        {
            WindowStatusUtility.SizeToFit(window);
            WindowStatusUtility.MoveIntoView(window);
        }
    }
}
