using System;
using MELDADEX.Framework.Logger;

namespace MELDADEX.Central.Communication.Components
{
    /// <summary>
    /// The central programs' logger: one line per entry, with time and level, on standard output
    /// (errors on standard error).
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

        public void Info(string message)
        {
            Console.Out.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} INFO  {message}");
        }

        public void Error(string message)
        {
            Console.Error.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} ERROR {message}");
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
