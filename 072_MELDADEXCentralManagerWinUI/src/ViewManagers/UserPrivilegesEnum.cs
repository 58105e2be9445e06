/*
 * Names each row of a POS privileges grid by its row index. The first block numbers the rows from
 * 0 upward. The second block gives each row a second name without adding any value. Either name,
 * cast to or from an int, gives the same row.
 */
namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// The POS privileges of a cashier or POS user role, by their row in the security grid (the
    /// order of the rows the POS role and cashier cards list).
    /// </summary>
    public enum UserPrivilegesEnum
    {
        /// <summary>
        /// The first member is 0 and each following one adds 1. So Allowed_ToAbortTransaction, the
        /// last of the block, is 22.
        /// </summary>
        Allowed_ToViewCostInformation,
        Allowed_ToReviewPrintedJournals,
        Allowed_ToExitPOS,
        Allowed_ToViewSalesGraphs,
        Allowed_ToGenerateXReports,
        Allowed_ToEditTimeClockEntries,
        Allowed_ToViewOthersTimeClockEntries,
        Allowed_ToEnterOpeningAmounts,
        Allowed_ToEnterClosingAmounts,
        /// <summary>
        /// Row 9.
        /// </summary>
        Manager_Rights,
        Allowed_ToAccessPricing,
        Allowed_ToChangeTaxStatus,
        Allowed_ToPerformNoSales,
        Allowed_ToPerformDropsAndPayOuts,
        Allowed_ToPutTransactionsOnHold,
        Allowed_ToPerformCloseouts,
        /// <summary>
        /// Row 16.
        /// </summary>
        Administrator_Rights,
        Allowed_ToGenerateZAndZZReports,
        Allowed_ToDeleteEntriesFromTransactions,
        /// <summary>
        /// This row's first name is the one without an underscore, unlike its neighbours. It holds
        /// 19.
        /// </summary>
        AllowedToViewAndEditAllCustomers,
        Allowed_ToPostEmptyTransactions,
        Allowed_ToSellToEmployeesWithDiscounts,
        Allowed_ToAbortTransaction,

        // The same rows under the names the cashier card uses.
        AllowedToViewCostInformation = Allowed_ToViewCostInformation,
        AllowedToReviewPrintedJournals = Allowed_ToReviewPrintedJournals,
        AllowedToExitPOS = Allowed_ToExitPOS,
        AllowedToViewSalesGraphs = Allowed_ToViewSalesGraphs,
        AllowedToGenerateXReports = Allowed_ToGenerateXReports,
        AllowedToEditTimeClockEntries = Allowed_ToEditTimeClockEntries,
        AllowedToViewOthersTimeClockEntries = Allowed_ToViewOthersTimeClockEntries,
        AllowedToEnterOpeningAmounts = Allowed_ToEnterOpeningAmounts,
        AllowedToEnterClosingAmounts = Allowed_ToEnterClosingAmounts,
        ManagerRights = Manager_Rights,
        AllowedToAccessPricing = Allowed_ToAccessPricing,
        AllowedToChangeTaxStatus = Allowed_ToChangeTaxStatus,
        AllowedToPerformNoSales = Allowed_ToPerformNoSales,
        AllowedToPerformDropsAndPayOuts = Allowed_ToPerformDropsAndPayOuts,
        AllowedToPutTransactionsOnHold = Allowed_ToPutTransactionsOnHold,
        AllowedToPerformCloseouts = Allowed_ToPerformCloseouts,
        AdministratorRights = Administrator_Rights,
        AllowedToGenerateZAndZZReports = Allowed_ToGenerateZAndZZReports,
        AllowedToDeleteEntriesFromTransactions = Allowed_ToDeleteEntriesFromTransactions,
        /// <summary>
        /// Here the alias goes the other way: the underscore form is defined from the plain name,
        /// so both still mean 19.
        /// </summary>
        Allowed_ToViewAndEditAllCustomers = AllowedToViewAndEditAllCustomers,
        AllowedToPostEmptyTransactions = Allowed_ToPostEmptyTransactions,
        AllowedToSellToEmployeesWithDiscounts = Allowed_ToSellToEmployeesWithDiscounts,
        AllowedToAbortTransaction = Allowed_ToAbortTransaction
    }
}
