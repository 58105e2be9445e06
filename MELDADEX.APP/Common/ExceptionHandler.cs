using System;
using System.Diagnostics;

namespace MELDADEX.APP.Common
{
    /// <summary>
    /// Publishes an unexpected error to the application's trace listeners (the log), with its
    /// stack, before the user is shown its message; a log file, in the file mode, lies in the
    /// application's log folder.
    /// </summary>
    public static class ExceptionHandler
    {
        /// <summary>
        /// The folder the file mode writes its log to (the common application data folder's
        /// SelneRia\Logs).
        /// </summary>
        public static string LogFolder
        {
            get { return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelneRia", "Logs"); }
        }

        /// <summary>
        /// Makes sure errors can be reported in the mode: for the file mode the log folder must
        /// exist and take a file, else this throws.
        /// </summary>
        public static void Verify(ExceptionModeEnum mode)
        {
            if (mode != ExceptionModeEnum.File) return;
            System.IO.Directory.CreateDirectory(LogFolder);
            string probe = System.IO.Path.Combine(LogFolder, "verify.tmp");
            System.IO.File.WriteAllText(probe, string.Empty);
            System.IO.File.Delete(probe);
        }

        public static void Publish(Exception ex)
        {
            if (ex == null) return;
            Trace.TraceError("{0:u} {1}", DateTime.Now, ex);
        }
    }
}
