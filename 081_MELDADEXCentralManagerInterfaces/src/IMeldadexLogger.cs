/*
 * Declares a logger with a Level and with Error, Warning and Info methods. Each method comes in a
 * synchronous and an asynchronous form. Each takes a message factory, a message factory with an
 * exception, or an exception alone. Messages are passed as Func<string>, so the text is built only
 * if an implementation calls the factory.
 */
using System;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces
{
    public interface IMeldadexLogger
    {
        /// <summary>
        /// Takes its values from LogLevel, where Info is 100, Warning 200 and Error 300.
        /// </summary>
        LogLevel Level { get; }

        void LogError(Func<string> getMessage);

        void LogError(Func<string> getMessage, Exception exception);

        void LogError(Exception exception);

        Task LogErrorAsync(Func<string> getMessage);

        Task LogErrorAsync(Func<string> getMessage, Exception exception);

        Task LogErrorAsync(Exception exception);

        void LogWarning(Func<string> getMessage);

        void LogWarning(Func<string> getMessage, Exception exception);

        void LogWarning(Exception exception);

        Task LogWarningAsync(Func<string> getMessage);

        Task LogWarningAsync(Func<string> getMessage, Exception exception);

        Task LogWarningAsync(Exception exception);

        void LogInfo(Func<string> getMessage);

        void LogInfo(Func<string> getMessage, Exception exception);

        void LogInfo(Exception exception);

        Task LogInfoAsync(Func<string> getMessage);

        Task LogInfoAsync(Func<string> getMessage, Exception exception);

        Task LogInfoAsync(Exception exception);
    }
}
