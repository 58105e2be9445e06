namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// The purchase invoice DocType codes.
    /// </summary>
    public enum InvoiceType
    {
        Invoice,
        CreditNote,
    }
}
