using System;
using System.Diagnostics;

namespace MELDADEX.APP.Common
{
    /// <summary>
    /// Publishes an unexpected error to the application's trace listeners (the log), with its
    /// stack, before the user is shown its message.
    /// </summary>
    public static class ExceptionHandler
    {
        public static void Publish(Exception ex)
        {
            if (ex == null) return;
            Trace.TraceError("{0:u} {1}", DateTime.Now, ex);
        }
    }
}
