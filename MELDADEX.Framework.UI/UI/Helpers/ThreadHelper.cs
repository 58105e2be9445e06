using System;
using System.Windows;

namespace MELDADEX.Framework.UI.Helpers
{
    public static class ThreadHelper
    {
        /// <summary>
        /// Runs the action on the UI thread and waits for it; on the calling thread where there is
        /// no application.
        /// </summary>
        public static void RunInMainThread(Action action)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(action);
            }
        }
    }
}
