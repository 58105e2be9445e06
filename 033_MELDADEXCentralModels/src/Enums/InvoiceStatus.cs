namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// The purchase invoice Status codes; the invoice lists read status 0.
    /// </summary>
    public enum InvoiceStatus
    {
        UnProcessed,
        PartMatched,
    }
}
