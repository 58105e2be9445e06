using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;

namespace MELDADEX.ProdLicense.Rules
{
    /// <summary>
    /// A simple file logger built on the trace listeners.
    /// </summary>
    public class TraceLogger
    {
        private string _temp;
        private static string debugLevel = "TraceLevelSwitch";
        private static string debug = "Debug";
        private static string info = "Info";
        private static string error = "Error";
        private static string warn = "Warning";
        private static string exception = "Exception";

        //Instance for logger class
        private static TraceLogger _objInstance = null;
        string _filename = "LicenseLog.txt";

        /// <summary>
        /// Constructor
        /// </summary>
        public TraceLogger()
        {
            
            // Each instance adds a listener to the process-wide Trace.Listeners, so a second
            // instance writes every message twice.
            SetListener();
        }

        /// <summary>
        /// Returns the instance of logger object
        /// </summary>
        public static TraceLogger Instance
        {
            get { return (_objInstance == null) ? _objInstance = new TraceLogger() : _objInstance; }
        }

        private string FolderPath_
        {
            get
            {
                
                if (!String.IsNullOrEmpty(_temp))
                    return _temp;
                else
                {
                    // GetEntryAssembly is null when the process was started from unmanaged code,
                    // and this line then throws. Each executable gets its own folder under
                    // CommonApplicationData\SelneRia.
                    var _result = Assembly.GetEntryAssembly().GetName().Name;
                    _temp = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),"SelneRia",_result);
                    return _temp;
                }
            }
        }

        private void SetListener()
        {
            //Check if the folder with file has been permitted to grant
            //log writting

            if (!Directory.Exists(FolderPath_)) 
                Directory.CreateDirectory(FolderPath_);

            FileStream fs = null;

            // Check if the file exists, if not create a file to log the messages
            if (File.Exists(LogFilePath_))
            {
                //Get the size of the file, if the file size is greater than 60 KB, then create a new file
                FileInfo fi = new FileInfo(LogFilePath_);
                // Integer division truncates. 62463 bytes gives 60 and the file is kept, while
                // 62464 gives 61 and it is deleted. The check runs only at construction, so the
                // file can grow past this during one run.
                long size = fi.Length / 1024; //size is in bytes, so convert to KB

                if (size > 60)
                    fi.Delete();
               }

            if (!File.Exists(LogFilePath_))
            {
                fs = File.Create(LogFilePath_);
                fs.Close();
            }

            // Grants Everyone full control so processes running as other users can write to the
            // shared log. A failure to change the ACL is ignored.
            GiveFullControl();

            TextWriterTraceListener listener = new TextWriterTraceListener(LogFilePath_);
            listener.IndentLevel = 2;
            Trace.Listeners.Add(listener);
        }

        /// <summary>
        /// Lets everyone write the log file, as a best effort: where the platform keeps no file
        /// access rules (Mono), the file keeps the ones it has.
        /// </summary>
        private void GiveFullControl()
        {
            if (!File.Exists(LogFilePath_))
                return;

            try
            {
                var fileSecurity = File.GetAccessControl(LogFilePath_);
                var everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                fileSecurity.AddAccessRule(new FileSystemAccessRule(everyone,
                                                                    FileSystemRights.FullControl,
                                                                    AccessControlType.Allow));

                File.SetAccessControl(LogFilePath_, fileSecurity);
            }
            catch (Exception) { }
        }
        private string LogFilePath_
        {
            get
            {
                return Path.Combine(FolderPath_, _filename);
            }
        }
        /// <summary>
        /// Prints the debug message in the log file.
        /// </summary>
        /// <param name="message"></param>
        public void Debug(string message)
        {
                // The format never references index 0, the newline. This prefix has no space
                // before the dash, unlike Warn and Error. The date and time text follows the
                // current culture.
                Trace.WriteLine(String.Format("[{1}]- {2}, {3} - {4}", Environment.NewLine, TraceLogger.debug, DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString(), message));
                // Flushing after each line puts it in the file even if the process ends without
                // closing the listener.
                Trace.Flush();
        }
        /// <summary>
        /// Prints the information message in the log file.
        /// </summary>
        /// <param name="message"></param>
        public void Info(string message)
        {
                Trace.WriteLine(String.Format("[{1}]- {2}, {3} - {4}", Environment.NewLine, TraceLogger.info, DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString(), message));
                Trace.Flush();
        }
        /// <summary>
        /// Prints the warning message in the log file.
        /// </summary>
        /// <param name="message"></param>
        public void Warn(string message)
        {
                Trace.WriteLine(String.Format("[{0}] - {1}, {2} - {3}", TraceLogger.warn, DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString(), message));
                Trace.Flush();
        }
        /// <summary>
        /// Prints the error message in the log file.
        /// </summary>
        /// <param name="message"></param>
        public void Error(string message)
        {
                Trace.WriteLine(String.Format("[{0}] - {1}, {2} - {3}", TraceLogger.error, DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString(), message));
                Trace.Flush();
        }
        /// <summary>
        /// Prints the error message in the log file.
        /// </summary>
        /// <param name="ex"></param>
        public void Error(Exception ex)
        {
                // {0} places the exception text, including its stack trace, on its own line after
                // the time.
                Trace.WriteLine(String.Format("[{1}] - {2}, {3}:{0} {4}", Environment.NewLine, TraceLogger.exception, DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString(), ex));
                Trace.Flush();
        }
    }
}
