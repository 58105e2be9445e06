/*
 * Writes a message to the Windows event log when isRecord is true and does nothing otherwise,
 * prefixing it with the executing assembly's version and the current local time.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace MELDADEX.MLMWinService
{
    public static class EventLogMLMWinService
    {
        public static void PublicEventLogForService(string Message, bool isRecord)
        {
            string sLogMess = "";

            if (isRecord)
            {
                if (!EventLog.SourceExists("MELDADEX MLM WinService"))
                    EventLog.CreateEventSource("MELDADEX MLM WinService", "MLM WinService");

                EventLog MLMSysLog = new EventLog("MLM WinService");
                MLMSysLog.MaximumKilobytes = 2048;
                // The log is capped at 2048 KB and older entries are overwritten once it is full.
                MLMSysLog.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 1);

                sLogMess = Assembly.GetExecutingAssembly().GetName().Version.ToString() + " " +
                           DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss tt") + " - " + Message;
                EventLog.WriteEntry("MLM WinService", sLogMess);

            }
        }
    }
}
