namespace MELDADEX.Store.Core.EntityFramework.Enums
{
    /// <summary>
    /// When an invoice on a payment term falls due (AR_PaymentTerms.DateDueType): on its date, a
    /// number of days after it, or after the month's closing day.
    /// </summary>
    public enum PaymentTermsDateDue
    {
        OnInvoiceDate,
        X_xDaysAfterInvoiceDate,
        EndOfMonth
    }
}
