// Stand-in for Telerik UI for WPF: RadWindowInteropHelper, the window settings that Telerik keeps apart.
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls.Navigation
{
    public static class RadWindowInteropHelper
    {
        /// <summary>Sets the window's transparency; WPF accepts it only before the window is shown.</summary>
        public static void SetAllowTransparency(Window window, bool value)
        {
            if (PresentationSource.FromVisual(window) == null)
            {
                window.AllowsTransparency = value;
            }
        }

        /// <summary>Sets the icon that the taskbar shows for the window.</summary>
        public static void SetIcon(Window window, ImageSource value)
        {
            window.Icon = value;
        }
    }
}
