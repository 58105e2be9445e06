/*
 * Routes messages to one static ILogger shared by the whole process. It starts as a TraceLogger
 * with a fixed log name, and InitData replaces it for all later calls. Event log entry types map
 * to levels: Error to Error, Warning to Warn, and everything else to Info.
 */
using System;
using System.Diagnostics;
using SelneRia.POS.Core.Shared.Service.Logging;

namespace SelneRia.Loyalty.Common.Helpers.Central
{
    public class LoggingModule
    {
        private static ILogger _logger = new TraceLogger("POS.Extension.Central.log");
        public static void InitData(string logName, string product) => _logger = new TraceLogger(logName, product);
        public static void Log(string message, EventLogEntryType type = EventLogEntryType.Information)
        {
            switch (type)
            {
                case EventLogEntryType.Error:
                    _logger.Error(message);
                    break;
                case EventLogEntryType.Warning:
                    _logger.Warn(message);
                    break;
                case EventLogEntryType.Information:
                // Audit entry types have no level of their own, so they are logged as information.
                case EventLogEntryType.SuccessAudit:
                case EventLogEntryType.FailureAudit:
                    _logger.Info(message);
                    break;
                default:
                    _logger.Info(message);
                    break;
            }
        }

        public static void LogDebug(string message)
        {
            _logger.Debug(message);
        }
        public static void Log(Exception ex)
        {
            _logger.Error(ex);
        }
        /// <summary>
        /// An alias of Log(Exception), which records the exception at error level.
        /// </summary>
        public static void LogError(Exception ex) => Log(ex);
    }
}
