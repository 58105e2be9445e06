// Stand-in for the Exceptionless WPF hook: it sends the application's unhandled exceptions through
// the client as unhandled errors. It never shows a dialog.
using System;
using System.Windows;
using Exceptionless.Models;

namespace Exceptionless
{
    public static class ExceptionlessWpfExtensions
    {
        public static void Register(this ExceptionlessClient client, bool showDialog = true)
        {
            AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
            {
                if (e.ExceptionObject is Exception exception)
                    client.SubmitEvent(Event.FromException(exception), isUnhandledError: true);
            };

            if (Application.Current != null)
            {
                Application.Current.DispatcherUnhandledException += (sender, e) =>
                    client.SubmitEvent(Event.FromException(e.Exception), isUnhandledError: true);
            }
        }
    }
}
