using System.Collections.Generic;
using System.Data;
using System.Net;

namespace MELDADEX.APP.Common
{
	/// <summary>
	/// Provides interface between RR.Ui and the running context re User Authentication
	/// </summary>
	public interface IContextLogon
	{
		/// <summary>
		/// Specifies whether the Context LOGON application is enabled
		/// </summary>
		bool LogonEnabled { get; }

		/// <summary>
		/// Specifies whether the Context Password Reset Flag is enabled
		/// </summary>
		bool PasswordResetFlag { get; }

		/// <summary>
		/// Attempts to authenticate with RRAdmin using supplied credentials
		/// </summary>
		/// <param name="credential">Network credentials to authenticate with</param>
		void Logon(NetworkCredential credential);

		/// <summary>
		/// Update cashier details table 
		/// </summary>
		void updateCashier(string NUMBER, string Password, bool updatePasswordResetFlag, int intFailedLogonAttempts);
		/// <summary>
		/// Takes no arguments, so it acts on all cashiers rather than one.
		/// </summary>
		void updateFailedLogonAttemptsAfterLockOutPeriod();

		DataTable PasswordconfigDetails();


		/// <summary>
		/// Details come back as a list of strings for the given credential.
		/// </summary>
		List<string> CashierDetails(NetworkCredential credential);
	}
}
