namespace MELDADEX.Store.Core.EntityFramework.Enums
{
    /// <summary>
    /// The kind of a ledger entry or detail (LedgerType): an invoice, credit memo, payment or
    /// refund, a charge to the account, a payment applied, a refund on account, and a credit refund.
    /// </summary>
    public enum AccountLedgerType
    {
        Invoice,
        CreditMemo,
        Payment,
        Refund,
        AccountCharge,
        PaymentApplication,
        RefundOnAccount,
        OnAccountCreditRefund
    }
}
