/*
 * Defines a three-level logger with sync and async overloads that take a lazily built message, an
 * exception, or both.
 */
using System;
using System.Threading.Tasks;

namespace CYVANO.MultiLicensingManager.Interfaces
{
	/// <summary>
	/// Values rise with severity, so levels compare numerically: Warning (200) is above Info (100).
	/// </summary>
	public enum LogLevel
	{
		Info = 100,
		Warning = 200,
		Error = 300
	}

	public interface IMeldadexLogger
	{
		LogLevel Level { get; }

		/// <summary>
		/// Messages arrive as Func&lt;string&gt;, so an implementation can skip building text that
		/// falls below Level.
		/// </summary>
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
