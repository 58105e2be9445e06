namespace MELDADEX.AR.DB
{
    /// <summary>
    /// The document a ledger entry is posted for: an invoice, a credit memo or a payment, and the
    /// cash credit (CC), credit memo (CM) and debit memo (DM) of an adjustment.
    /// </summary>
    public enum AccountDocumentType
    {
        Invoice,
        CreditMemo,
        Payment,
        CC,
        CM,
        DM
    }
}
