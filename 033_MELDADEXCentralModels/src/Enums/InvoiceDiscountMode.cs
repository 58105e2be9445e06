namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// How an order's or invoice's discount value (InvDiscValue) applies: not, as an amount, as a
    /// percentage, or both.
    /// </summary>
    public enum InvoiceDiscountMode
    {
        None,
        Amount,
        Percent,
        Both,
        Value = Amount,
        Percentage = Percent,
    }
}
