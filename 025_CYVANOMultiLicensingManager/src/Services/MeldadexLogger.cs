using System;
using System.Diagnostics;
using System.Threading.Tasks;
using CYVANO.MultiLicensingManager.Interfaces;


namespace CYVANO.MultiLicensingManager.Services
{


    /// <summary>
    /// IMeldadexLogger implementation
    /// </summary>
    public sealed class MeldadexLogger : IMeldadexLogger
    {
        /// <summary>
        /// Messages are filtered against the Level of this reference. A message is dropped when
        /// that level is greater than its own. The check runs before getMessage, so building the
        /// text costs nothing for dropped messages.
        /// </summary>
        private readonly IMeldadexLogger _this;

 

        LogLevel IMeldadexLogger.Level { get; }

        /// <summary>
        /// Log an error
        /// </summary>
        /// <param name="getMessage">Delegate that supplies the message to be logged</param>
        void IMeldadexLogger.LogError(Func<string> getMessage) => Log(LogLevel.Error, getMessage, null);

        /// <summary>
        /// Log an error
        /// </summary>
        /// <param name="getMessage">Delegate that supplies the message to be logged</param>
        /// <param name="exception">The exception that also needs to be logged</param>
        void IMeldadexLogger.LogError(Func<string> getMessage, Exception exception) => Log(LogLevel.Error, getMessage, exception);

        /// <summary>
        /// Log an error
        /// </summary>
        /// <param name="exception">The exception to log as an error</param>
        void IMeldadexLogger.LogError(Exception exception) => Log(LogLevel.Error, () => exception.Message, exception);

        /// <summary>
        /// Log an error asynchronously
        /// </summary>
        /// <param name="getMessage">Delegate that supplies the message to be logged</param>
        Task IMeldadexLogger.LogErrorAsync(Func<string> getMessage) => LogAsync(LogLevel.Error, getMessage, null);

        /// <summary>
        /// Log an error asynchronously
        /// </summary>
        /// <param name="getMessage">Delegate that supplies the message to be logged</param>
        /// <param name="exception">The exception that also needs to be logged</param>
        Task IMeldadexLogger.LogErrorAsync(Func<string> getMessage, Exception exception) => LogAsync(LogLevel.Error, getMessage, exception);

        /// <summary>
        /// Log an error asynchronously
        /// </summary>
        /// <param name="exception">The exception to log as an error</param>
        Task IMeldadexLogger.LogErrorAsync(Exception exception) => LogAsync(LogLevel.Error, () => exception.Message, exception);


        /// <summary>
        /// Log a warning
        /// </summary>
        /// <param name="getMessage">Delegate that supplies the message to be logged</param>
        void IMeldadexLogger.LogWarning(Func<string> getMessage) => Log(LogLevel.Warning, getMessage, null);

        /// <summary>
        /// Log a warning
        /// </summary>
        /// <param name="getMessage">Delegate that supplies the message to be logged</param>
        /// <param name="exception">The exception that also needs to be logged</param>
        void IMeldadexLogger.LogWarning(Func<string> getMessage, Exception exception) => Log(LogLevel.Warning, getMessage, exception);

        /// <summary>
        /// Log a warning
        /// </summary>
        /// <param name="exception">The exception to log as a warning</param>
        void IMeldadexLogger.LogWarning(Exception exception) => Log(LogLevel.Warning, () => exception.Message, exception);

        /// <summary>
        /// Log a warning asynchronously
        /// </summary>
        /// <param name="getMessage">Delegate that supplies the message to be logged</param>
        Task IMeldadexLogger.LogWarningAsync(Func<string> getMessage) => LogAsync(LogLevel.Warning, getMessage, null);

        /// <summary>
        /// Log a warning asynchronously
        /// </summary>
        /// <param name="getMessage">Delegate that supplies the message to be logged</param>
        /// <param name="exception">The exception that also needs to be logged</param>
        Task IMeldadexLogger.LogWarningAsync(Func<string> getMessage, Exception exception) => LogAsync(LogLevel.Warning, getMessage, exception);

        /// <summary>
        /// Log a warning asynchronously
        /// </summary>
        /// <param name="exception">The exception to log as a warning</param>
        Task IMeldadexLogger.LogWarningAsync(Exception exception) => LogAsync(LogLevel.Warning, () => exception.Message, exception);


        /// <summary>
        /// Log info
        /// </summary>
        /// <param name="getMessage">Delegate that supplies the message to be logged</param>
        void IMeldadexLogger.LogInfo(Func<string> getMessage) => Log(LogLevel.Info, getMessage, null);

        /// <summary>
        /// Log info
        /// </summary>
        /// <param name="getMessage">Delegate that supplies the message to be logged</param>
        /// <param name="exception">The exception that also needs to be logged</param>
        void IMeldadexLogger.LogInfo(Func<string> getMessage, Exception exception) => Log(LogLevel.Info, getMessage, exception);

        /// <summary>
        /// Log info
        /// </summary>
        /// <param name="exception">The exception to log as info</param>
        void IMeldadexLogger.LogInfo(Exception exception) => Log(LogLevel.Info, () => exception.Message, exception);

        /// <summary>
        /// Log info asynchronously
        /// </summary>
        /// <param name="getMessage">Delegate that supplies the message to be logged</param>
        Task IMeldadexLogger.LogInfoAsync(Func<string> getMessage) => LogAsync(LogLevel.Info, getMessage, null);

        /// <summary>
        /// Log info asynchronously
        /// </summary>
        /// <param name="getMessage">Delegate that supplies the message to be logged</param>
        /// <param name="exception">The exception that also needs to be logged</param>
        Task IMeldadexLogger.LogInfoAsync(Func<string> getMessage, Exception exception) => LogAsync(LogLevel.Info, getMessage, exception);

        /// <summary>
        /// Log info asynchronously
        /// </summary>
        /// <param name="exception">The exception to log as info</param>
        Task IMeldadexLogger.LogInfoAsync(Exception exception) => LogAsync(LogLevel.Info, () => exception.Message, exception);

        /// <summary>
        /// Log a message by writing it, with its level and a timestamp, to the trace output
        /// </summary>
        /// <param name="level">The log level of the message being logged</param>
        /// <param name="getMessage">Delegate that supplies the message to be logged</param>
        /// <param name="exception">Optional exception to log</param>
        private void Log(LogLevel level, Func<string> getMessage, Exception exception)
        {
            // Check if the message needs to be output
            if (_this.Level > level)
                return;

            // Get the message
            var message = getMessage();
            // The exception text goes on its own line after the message. Exception.ToString()
            // carries the type, message, stack trace and inner exceptions. The exception-only
            // overloads pass exception.Message as the message, so that text appears twice. With
            // those overloads a null exception throws a NullReferenceException when getMessage
            // runs above.
            if (exception != null)
                message = message + "\n" + exception;

            // Write message to trace output
            System.Diagnostics.Trace.WriteLine("[" + level + "] - " + DateTime.Now.ToShortDateString() + ", " +
                                               DateTime.Now.ToLongTimeString() + " - " + message);
            // Each entry reads "[Level] - short date, long time - message". The level appears as
            // its enum name, and the date and time follow the current culture's format. Flushing
            // after every write pushes the entry to the trace listeners at once, at the cost of
            // one flush per message.
            System.Diagnostics.Trace.Flush(); 
 
        }

        /// <summary>
        /// Log a message asynchronously.  The message is logged synchronously and a completed task is returned
        /// </summary>
        /// <param name="level">The log level of the message being logged</param>
        /// <param name="getMessage">Delegate that supplies the message to be logged</param>
        /// <param name="exception">Optional exception to log</param>
        private Task LogAsync(LogLevel level, Func<string> getMessage, Exception exception)
        {
            // All async overloads end here. The work runs on the caller's thread before anything
            // is returned. An exception from getMessage or a listener is thrown from this call
            // rather than carried in the returned task.
            Log(level, getMessage, exception);
            // Task.FromResult(0) gives an already completed Task<int>, usable as a plain Task, so
            // awaiting it continues synchronously.
            return Task.FromResult(0);       // Synchronous so return immediately completed task
        }

    }


}
