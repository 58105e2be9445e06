/*
 * Audit log operation codes; some values are explicit and the rest count on from the previous
 * member, so the numbers are not contiguous.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum AuditLogOperation
    {
		CashierCreated,// 0
		CashierDeleted,// 1
		CashierSecurityLevelChanged,// 2
		BatchSettlement,// 3
		TransactionViewedinSOManager,// 4
        JournalViewed,// 5
        JournalPrinted,
        /// <summary>
        /// The two failed-login codes are 70 and 71; numbering then drops back to 8, and no member
        /// uses 7.
        /// </summary>
        FailedLogin_SOManager = 70,
        Failedlogin_SOPOS = 71,
        UnsettledTransactionsViewed = 8,
        CashierUserIDupdated = 9,
        CashierrightsUpdated,
        AllTransactionsDeleted,
        BatchViewedFromSettlementWindow,
        CashierPasswordChanged,
        UnauthorizedCashierLoginAttemptInSOManager,
        /// <summary>
        /// Explicit codes resume at 151, 152, 161 and 162, so LockedCashierLoginAttemptInSOPOS at
        /// 162 puts Login at 163.
        /// </summary>
        InvalidLoginAttemptInSOManager = 151,
        InvalidLoginAttemptInSOPOS = 152,
        LockedCashierLoginAttemptInSOManager = 161,
        LockedCashierLoginAttemptInSOPOS = 162,
        /// <summary>
        /// The operations the POS audit-log extension (004) writes, counting on from 163.
        /// </summary>
        Login,
        /// <summary>
        /// Logout is 164, and the list runs on to InvalidPassword at 186.
        /// </summary>
        Logout,
        LogoutAndExit,
        NoSaleDrawerCount,
        Preview,
        SaleOnClose,
        SaleOnBlind,
        ZeroReceipt,
        TickEntry,
        ItemEntry,
        SalesRepEntry,
        CustomerEntry,
        XReportDisplayed,
        ZReportDisplayed,
        ViewReceipt,
        PrintReceipt,
        Password,
        AccessCode,
        Supervisor,
        LoginError,
        LogoutError,
        LockAccount,
        EmployeeLocked,
        InvalidPassword

	}

}
