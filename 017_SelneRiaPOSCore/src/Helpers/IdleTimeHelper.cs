using System.Windows;
using System.Windows.Input;
using SelneRia.POS.Core.Shared.Helpers;

namespace SelneRia.POS.Core.Helpers
{
    /// <summary>
    /// Restarts the cashier's idle time-out (SercurityIdleTimeHelper) on input.
    /// </summary>
    public static class IdleTimeHelper
    {
        /// <summary>
        /// Every key or mouse press in the window counts as activity.
        /// </summary>
        public static void HookWindow(Window window)
        {
            window.PreviewKeyDown += (sender, e) => ResetTimer();
            window.PreviewMouseDown += (sender, e) => ResetTimer();
        }

        public static void ResetTimer()
        {
            SercurityIdleTimeHelper.Instance.Reset();
        }
    }
}
