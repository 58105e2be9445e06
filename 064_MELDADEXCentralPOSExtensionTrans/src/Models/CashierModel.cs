using System;

namespace MELDADEX.Central.POS.Extension.Transaction.Models
{
	/// <summary>
	/// Represent the cashier model (Cashier from central data)
	/// </summary>
	public class CashierModel
	{
		/// <summary>
		/// Gets or sets the cash drawer number.
		/// </summary>
		/// <value>
		/// The cash drawer number.
		/// </value>
		public short CashDrawerNumber { get; set; }

		/// <summary>
		/// Get or setc the casher identifier.
		/// </summary>
		/// <value>
		/// The cashier identifier.
		/// </value>
		public int CashierId { get; set; }

		/// <summary>
		/// Gets or sets the email address.
		/// </summary>
		/// <value>
		/// The email address.
		/// </value>
		public string EmailAddress { get; set; }

		/// <summary>
		/// Gets or sets the failed logon attempts.
		/// </summary>
		/// <value>
		/// The failed logon attempts.
		/// </value>
		public int FailedLogonAttempts { get; set; }

		/// <summary>
		/// Gets or sets the failed login counter.
		/// </summary>
		/// <value>
		/// The failed login counter.
		/// </value>
		public int FailedLoginCounter { get; set; }

		/// <summary>
		/// Gets or sets the floor limit.
		/// </summary>
		/// <value>
		/// The floor limit.
		/// </value>
		public decimal FloorLimit { get; set; }

		/// <summary>
		/// Gets or sets the hq identifier.
		/// </summary>
		/// <value>
		/// The HQ-ID.
		/// </value>
		public int HQID { get; set; }

		/// <summary>
		/// Gets or sets the inactive.
		/// </summary>
		/// <value>
		/// The inactive.
		/// </value>
		public bool Inactive { get; set; }

		/// <summary>
		/// Gets or sets the unique identifier.
		/// </summary>
		/// <value>
		/// The unique identifier.
		/// </value>
		public int ID { get; set; }

		/// <summary>
		/// Gets or sets the last attempt.
		/// </summary>
		/// <value>
		/// The last attempt.
		/// </value>
		public DateTime LastAttempt { get; set; }

		/// <summary>
		/// Gets or sets the last updated.
		/// </summary>
		/// <value>
		/// The last updated.
		/// </value>
		public DateTime LastUpdated { get; set; }

		/// <summary>
		/// Gets or sets the maximum overshort amount.
		/// </summary>
		/// <value>
		/// The maximum overshort amount.
		/// </value>
		public decimal MaxOverShortAmount { get; set; }

		/// <summary>
		/// Gets or sets the maximum overshort percent.
		/// </summary>
		/// <value>
		/// The maximum overshort percent.
		/// </value>
		public double MaxOverShortPercent { get; set; }

		/// <summary>
		/// Gets or sets the maximum discount amount.
		/// </summary>
		/// <value>
		/// The maximum discount amount.
		/// </value>
		public decimal MaximumDiscountAmount { get; set; }

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>
		/// The name.
		/// </value>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the number.
		/// </summary>
		/// <value>
		/// The number.
		/// </value>
		public string Number { get; set; }

		/// <summary>
		/// Gets or sets the Lockout.
		/// </summary>
		/// <value>
		/// The Lockout.
		/// </value>
		public bool Lockout { get; set; }

		/// <summary>
		/// Gets or sets the overshortlimit type.
		/// </summary>
		/// <value>
		/// The overshortlimit type.
		/// </value>
		public int OverShortLimitType { get; set; }

		/// <summary>
		/// Gets or sets the password.
		/// </summary>
		/// <value>
		/// The password.
		/// </value>
		public string Password { get; set; }

		/// <summary>
		/// Gets or sets the password changed date.
		/// </summary>
		/// <value>
		/// The password changed date.
		/// </value>
		public Nullable<DateTime> PasswordChangedDate { get; set; }

		/// <summary>
		/// Gets or sets the password reset flag.
		/// </summary>
		/// <value>
		/// The password reset flag.
		/// </value>
		public bool PasswordResetFlag { get; set; }

		/// <summary>
		/// Gets or sets the POS taskpad.
		/// </summary>
		/// <value>
		/// The POS taskpad.
		/// </value>
		public int POSTaskpad { get; set; }

		/// <summary>
		/// Gets or sets the privileges.
		/// </summary>
		/// <value>
		/// The privileges.
		/// </value>
		public int Privileges { get; set; }

		/// <summary>
		/// Gets or sets the return limit.
		/// </summary>
		/// <value>
		/// The return limit.
		/// </value>
		public decimal ReturnLimit { get; set; }

		/// <summary>
		/// Gets or sets the security level.
		/// </summary>
		/// <value>
		/// The security level.
		/// </value>
		public short SecurityLevel { get; set; }

		/// <summary>
		/// Gets or sets the store identifier.
		/// </summary>
		/// <value>
		/// The store identifier.
		/// </value>
		public int StoreID { get; set; }

		/// <summary>
		/// Gets or sets the synchronize unique identifier.
		/// </summary>
		/// <value>
		/// The synchronize unique identifier.
		/// </value>
		public Guid SyncGuid { get; set; }

		/// <summary>
		/// Gets or sets the telephone.
		/// </summary>
		/// <value>
		/// The telephone.
		/// </value>
		public string Telephone { get; set; }
	}
}
