using System;
using System.IO;
using MELDADEX.Framework.Arguments;
using MELDADEX.Framework.Logger;

namespace MELDADEX.Central.Communication.Components
{
    /// <summary>
    /// The central programs' logger: one line per entry, with time and level, on standard output
    /// (errors on standard error), and in the log file once Initialize names one.
    /// </summary>
    public class MELDEZOLogger : IRMHLogger
    {
        #region [singleton]
        private static MELDEZOLogger instance;
        public static MELDEZOLogger Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MELDEZOLogger();
                }
                return instance;
            }
        }
        #endregion

        private MELDADEXLoggerInitArgument argument;

        /// <summary>
        /// Writes the entries also to the file that the argument names (in its folder, made if
        /// missing), each with the argument's source name.
        /// </summary>
        public void Initialize(MELDADEXLoggerInitArgument argument)
        {
            Directory.CreateDirectory(argument.Folder.Replace('\\', Path.DirectorySeparatorChar));
            this.argument = argument;
        }

        public void Info(string message)
        {
            Console.Out.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} INFO  {message}");
            WriteToFile("INFO ", message);
        }

        public void Error(string message)
        {
            Console.Error.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} ERROR {message}");
            WriteToFile("ERROR", message);
        }

        private void WriteToFile(string level, string message)
        {
            if (argument == null)
            {
                return;
            }
            var fileName = argument.IsRollingTraceListener ? $"{argument.FileName}_{DateTime.Now:yyyyMMdd}.log" : $"{argument.FileName}.log";
            var file = Path.Combine(argument.Folder.Replace('\\', Path.DirectorySeparatorChar), fileName);
            lock (this)
            {
                File.AppendAllText(file, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {level} [{argument.SourceName}] {message}{Environment.NewLine}");
            }
        }

        public void Error(Exception exception)
        {
            Error(exception.ToString());
        }

        public void Event(object from, object to, string message)
        {
            Console.Out.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} EVENT [{from} -> {to}] {message}");
        }
    }
}
