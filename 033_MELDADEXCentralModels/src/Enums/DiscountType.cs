namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// Where a discount a worksheet can apply comes from: the stores' own discount list, a
    /// discount defined at head office, or a quantity pricing table.
    /// </summary>
    public enum DiscountType
    {
        LegacyDiscount,
        CustomDiscount,
        PricingTable
    }
}
