/*
 * Runs an action on the WPF application's dispatcher thread. It calls the action directly when
 * already on that thread or when there is no application dispatcher. Otherwise it queues the
 * action and pumps the dispatcher.
 */
using System;
using System.Threading;
using System.Windows;

namespace SelneRia.CustomExtension.Framework.Helpers
{
    using SelneRia.CustomExtension.Framework.UI;

    public static class ThreadHelper
    {        
        public static void RunInMainThread(Action action)
        {
            var dispatcherObject = Application.Current?.Dispatcher;
            if (dispatcherObject != null && dispatcherObject.Thread != null)
            {
                if (Thread.CurrentThread != dispatcherObject.Thread)
                {
                    // BeginInvoke queues at Normal priority, ahead of the Background-priority exit
                    // that DoEvents posts, so the action is normally run before this method
                    // returns.
                    dispatcherObject.BeginInvoke(action);
                    dispatcherObject.DoEvents();
                }
                else
                {
                    action.Invoke();
                }
            }
            else
            {
                action.Invoke();
            }
        }
    }
}
