namespace MELDADEX.Store.Core.EntityFramework.Enums
{
    /// <summary>
    /// The document type of an AR transaction or ledger entry (AR_Transaction.DocumentType,
    /// AR_LedgerEntry.DocumentType): a document (sale), invoice, credit memo, payment, and the
    /// credit (CR), credit memo (CM) and debit memo (DM) adjustments.
    /// </summary>
    public enum AccountDocumentType
    {
        Document,
        Invoice,
        CreditMemo,
        Payment,
        CR,
        CM,
        DM
    }
}
