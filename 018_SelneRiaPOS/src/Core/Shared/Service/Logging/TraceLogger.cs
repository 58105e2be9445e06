/*
 * ILogger that writes every level through System.Diagnostics.Trace, so each message reaches all
 * listeners in the process-wide Trace.Listeners collection. The file constructors create the log
 * folder and an empty dated file, grant world read and write on it where the platform allows, and
 * add a PosTraceListener for it. The parameterless constructor adds a console listener instead.
 * Each constructor then writes a "Started" banner. Writes from all instances are serialised on one
 * static lock and flushed at once, and Fatal is logged the same way as Error.
 */
namespace SelneRia.POS.Core.Shared.Service.Logging
{
    #region Namespaces

using System;
using System.Diagnostics;
using System.Security.AccessControl;
using System.Security.Principal;
using System.IO;
using Core.Shared.Service.Logging;
    #endregion


    public class TraceLogger : ILogger, Services.IService
    {
        private static string SWITCH_NAME = "TraceLevelSwitch";
        private static string DEBUG = "Debug";
        private static string INFO = "Info";
        private static string ERROR = "Error";
        private static string WARNING = "Warning";
        private static string EXCEPTION = "Exception";
        /// <summary>
        /// Static, so writes from every TraceLogger instance share one lock. Each write flushes all
        /// listeners before the lock is released.
        /// </summary>
        private static object fileLock = new object();
        private readonly string logFile;
        private readonly string logFolder;
        private readonly string logPath;
        private TraceSwitch appTraceSwitch = new TraceSwitch(SWITCH_NAME, "Entire Application");
        /// <summary>
        /// The file name is prefixed with the creation day as ddMMyyyy, so loggers built on
        /// different days open separate files. The name is fixed here, so a logger that lives past
        /// midnight keeps writing to the file of the day it was built.
        /// </summary>
        public TraceLogger(string fileName)
        {
            this.logFile = fileName;
            this.logFolder = Path.Combine(RHSettings.ConfigFolderName, "MELDADEX POS");
            string logFileName = DateTime.Now.ToString("ddMMyyyy") + "-" + this.logFile;
            this.logPath = Path.Combine(this.logFolder, logFileName);

            // Each instance adds its own listener to the global collection, so with two file
            // loggers every line goes to both files.
            AddTextListener(logPath);

            // The {2} newline at both ends separates the banner from the entries around it.
            Trace.WriteLine(string.Format("{2}----------------------------------- Started {0}, {1} -----------------------------------{2}", DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString(), Environment.NewLine));

        }

        /// <summary>
        /// Same as the one-argument constructor, except that the folder under the config folder can
        /// be chosen.
        /// </summary>
        public TraceLogger(string fileName, string folder)
        {
            this.logFile = fileName;
            // A null, empty or whitespace folder falls back to the same "MELDADEX POS" folder the
            // one-argument constructor uses.
            if (string.IsNullOrWhiteSpace(folder))
                   folder = "MELDADEX POS";
                              

             this.logFolder = Path.Combine(RHSettings.ConfigFolderName, folder);
             string logFileName = DateTime.Now.ToString("ddMMyyyy") + "-" + this.logFile;
             this.logPath = Path.Combine(this.logFolder, logFileName);

             AddTextListener(logPath);

             Trace.WriteLine(string.Format("{2}----------------------------------- Started {0}, {1} -----------------------------------{2}", DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString(), Environment.NewLine));
        }


        /// <summary>
        /// Adds only a console listener and creates no log file.
        /// </summary>
        public TraceLogger()
        {
            AddConsoleTextListener();

            Trace.WriteLine(string.Format("{2}----------------------------------- Started {0}, {1} -----------------------------------{2}", DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString(), Environment.NewLine));

        }


        /// <summary>
        /// The folder and an empty file are created first, because UpdateConfigSecurity only
        /// changes rules on a file that exists. The listener then opens that file for appending, so
        /// a restart on the same day adds to it.
        /// </summary>
        private void AddTextListener(string logFilePath)
        {
            {
                 if(!Directory.Exists(this.logFolder))
                 {
                     Directory.CreateDirectory(this.logFolder);
                 }
          
                            if (!File.Exists(LogFilePath))
                            {
                                File.Create(LogFilePath).Close();
                            }     

                            UpdateConfigSecurity();

                            PosTraceListener textListener = new PosTraceListener(LogFilePath);
                            textListener.IndentLevel = 2;
                             Trace.Listeners.Add(textListener);
            }
        }

        /// <summary>
        /// Gives every Windows account read and write access to the log file. Any failure while setting the
        /// rule is ignored and setup goes on.
        /// </summary>
        private void UpdateConfigSecurity()
        {
            if (File.Exists(LogFilePath))
            {
                try
                {
                    // Reading the rules is part of the best effort too: where the platform keeps
                    // no Windows ACLs (Mono) it throws, and the log is written as it is.
                    FileSecurity fs = File.GetAccessControl(LogFilePath);
                    var sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                    AuthorizationRuleCollection rules = fs.GetAccessRules(true, true, typeof(NTAccount));

                    fs.AddAccessRule(new FileSystemAccessRule(sid, FileSystemRights.Read | FileSystemRights.Write, AccessControlType.Allow));
                    // Nothing changes on disk until SetAccessControl writes the modified
                    // FileSecurity back.
                    File.SetAccessControl(LogFilePath, fs);
                }
                catch (Exception)
                {
                }
            }
        }
        private string LogFilePath
        {
            get
            {
                return logPath;
            }
        }

        private void AddConsoleTextListener()
        {
                //create a .NET TextListener 
                TextWriterTraceListener textListener = new TextWriterTraceListener(Console.Out);

                Trace.Listeners.Add(textListener);
        }


        /// <summary>
        /// The format skips index 0, so the output is "[Debug]- &lt;short date&gt;, &lt;long
        /// time&gt; - message"; Info uses the same layout.
        /// </summary>
        public void Debug(string message)
        {
            {
                lock (fileLock)
                {
                    Trace.WriteLine(string.Format("[{1}]- {2}, {3} - {4}", Environment.NewLine, DEBUG, DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString(), message));

                    Trace.Flush();
                }
            }
        }


        public void Info(string message)
        {
            {
                lock (fileLock)
                {
                    {
                        Trace.WriteLine(string.Format("[{1}]- {2}, {3} - {4}", Environment.NewLine, INFO, DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString(), message));
                    }
                    Trace.Flush();

                }
            }
        }

        public void Warn(string message)
        {
            {
                lock (fileLock)
                {
                    // Warn and Error put a space before the dash: "[Warning] - <date>, <time> -
                    // message".
                    Trace.WriteLine(string.Format("[{0}] - {1}, {2} - {3}", WARNING, DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString(), message));
                    Trace.Flush();

                }
            }
        }

        public void Error(string message)
        {
            {
                lock (fileLock)
                {
                    Trace.WriteLine(string.Format("[{0}] - {1}, {2} - {3}", ERROR, DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString(), message));
                    Trace.Flush();

                }
            }
        }
        /// <summary>
        /// Writes "[Exception] - &lt;date&gt;, &lt;time&gt;:" and then, on the next line,
        /// ex.ToString(), which carries the type, message, stack trace and inner exceptions.
        /// </summary>
        public void Error(Exception ex)
        {
            {
                lock (fileLock)
                {
                    Trace.WriteLine(string.Format("[{1}] - {2}, {3}:{0} {4}", Environment.NewLine, EXCEPTION, DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString(), ex));
                    Trace.Flush();
                }
            }
        }


        /// <summary>
        /// Fatal has no level of its own, so the entry is tagged Error or Exception.
        /// </summary>
        public void Fatal(string message)
        {
            this.Error(message);
        }
        public void Fatal(Exception ex)
        {
            this.Error(ex);
        }


    }
}
