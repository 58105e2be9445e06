/*
 * Writes leveled log lines to System.Diagnostics.Trace. Every interface method passes a fixed
 * level, a message factory and an optional exception to the private Log method. The async methods
 * go through LogAsync, which logs synchronously and returns a finished task. Log drops a message
 * whose level is below the logger's Level before building any text, so the factory runs only for
 * messages that are written.
 */
namespace MELDADEX.Central.Manager.Services
{
    using MELDADEX.Central.Manager.Interfaces;
    using System;
    using System.Diagnostics;
    using System.Threading.Tasks;

    /// <inheritdoc/>
    public sealed class MeldadexLogger : IMeldadexLogger
    {
        /// <summary>
        /// Reference to this instance of the logger
        /// </summary>
        private readonly IMeldadexLogger _this;

        public MeldadexLogger()
        {
            // Level is implemented explicitly, so it can only be read through an interface-typed
            // reference; the private Log method reads it through this field.
            _this = this;
        }

        /// <inheritdoc />
        LogLevel IMeldadexLogger.Level { get; }

        /// <inheritdoc />
        void IMeldadexLogger.LogError(Func<string> getMessage)
        {
            Log(LogLevel.Error, getMessage, null);
        }

        /// <inheritdoc />
        void IMeldadexLogger.LogError(Func<string> getMessage, Exception exception)
        {
            Log(LogLevel.Error, getMessage, exception);
        }

        /// <inheritdoc />
        void IMeldadexLogger.LogError(Exception exception)
        {
            // The exception's Message becomes the log text, and the full exception text is
            // appended after it. If exception is null, invoking the lambda throws
            // NullReferenceException, but only when the level check lets the message through.
            Log(LogLevel.Error, () => exception.Message, exception);
        }

        /// <inheritdoc />
        Task IMeldadexLogger.LogErrorAsync(Func<string> getMessage)
        {
            return LogAsync(LogLevel.Error, getMessage, null);
        }

        /// <inheritdoc />
        Task IMeldadexLogger.LogErrorAsync(Func<string> getMessage, Exception exception)
        {
            return LogAsync(LogLevel.Error, getMessage, exception);
        }

        /// <inheritdoc />
        Task IMeldadexLogger.LogErrorAsync(Exception exception)
        {
            return LogAsync(LogLevel.Error, () => exception.Message, exception);
        }

        /// <inheritdoc />
        void IMeldadexLogger.LogWarning(Func<string> getMessage)
        {
            Log(LogLevel.Warning, getMessage, null);
        }

        /// <inheritdoc />
        void IMeldadexLogger.LogWarning(Func<string> getMessage, Exception exception)
        {
            Log(LogLevel.Warning, getMessage, exception);
        }

        /// <inheritdoc />
        void IMeldadexLogger.LogWarning(Exception exception)
        {
            Log(LogLevel.Warning, () => exception.Message, exception);
        }

        /// <inheritdoc />
        Task IMeldadexLogger.LogWarningAsync(Func<string> getMessage)
        {
            return LogAsync(LogLevel.Warning, getMessage, null);
        }

        /// <inheritdoc />
        Task IMeldadexLogger.LogWarningAsync(Func<string> getMessage, Exception exception)
        {
            return LogAsync(LogLevel.Warning, getMessage, exception);
        }

        /// <inheritdoc />
        Task IMeldadexLogger.LogWarningAsync(Exception exception)
        {
            return LogAsync(LogLevel.Warning, () => exception.Message, exception);
        }

        /// <inheritdoc />
        void IMeldadexLogger.LogInfo(Func<string> getMessage)
        {
            Log(LogLevel.Info, getMessage, null);
        }

        /// <inheritdoc />
        void IMeldadexLogger.LogInfo(Func<string> getMessage, Exception exception)
        {
            Log(LogLevel.Info, getMessage, exception);
        }

        /// <inheritdoc />
        void IMeldadexLogger.LogInfo(Exception exception)
        {
            Log(LogLevel.Info, () => exception.Message, exception);
        }

        /// <inheritdoc />
        Task IMeldadexLogger.LogInfoAsync(Func<string> getMessage)
        {
            return LogAsync(LogLevel.Info, getMessage, null);
        }

        /// <inheritdoc />
        Task IMeldadexLogger.LogInfoAsync(Func<string> getMessage, Exception exception)
        {
            return LogAsync(LogLevel.Info, getMessage, exception);
        }

        /// <inheritdoc />
        Task IMeldadexLogger.LogInfoAsync(Exception exception)
        {
            return LogAsync(LogLevel.Info, () => exception.Message, exception);
        }

        /// <summary>
        /// Synchronious logger function.
        /// </summary>
        /// <param name="level">Level of the log.</param>
        /// <param name="getMessage">function which returns custom log message.</param>
        /// <param name="exception">exception which created log.</param>
        private void Log(LogLevel level, Func<string> getMessage, Exception exception)
        {
            // The comparison uses the underlying values of LogLevel. A message is written only
            // when its level is at or above the configured Level.
            if (_this.Level > level)
                return;

            // The factory is called only after the level check, so building a costly message is
            // skipped for filtered levels.
            var message = getMessage();
            // Concatenation uses the exception's ToString, which adds its type, stack trace and
            // inner exceptions on a new line.
            if (exception != null)
                message = message + "\n" + exception;

            // The timestamp uses local time and the current culture's short date and long time
            // formats, and the line goes to the configured trace listeners.
            Trace.WriteLine($"[{level}] - {DateTime.Now.ToShortDateString()}, {DateTime.Now.ToLongTimeString()} - {message}");
            // Flushing pushes each line out immediately, so buffered listeners do not hold back
            // entries.
            Trace.Flush();
        }

        /// <summary>
        /// Logs the message and returns a completed task.
        /// </summary>
        /// <param name="level">Level of the log.</param>
        /// <param name="getMessage">function which returns custom log message.</param>
        /// <param name="exception">exception which created log.</param>
        /// <returns>Completed task.</returns>
        private Task LogAsync(LogLevel level, Func<string> getMessage, Exception exception)
        {
            Log(level, getMessage, exception);
            // The work is already done on the caller's thread, so an already completed Task<int>
            // is returned as a plain Task.
            return Task.FromResult(0);
        }
    }
}
