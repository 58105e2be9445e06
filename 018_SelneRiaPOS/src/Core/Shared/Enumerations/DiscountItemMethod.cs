namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum DiscountItemMethod
    {
        None,
        PercentFromCurrentPrice,
        PercentFromRetailPrice,
        MarkupFromCost,
        ProfitMargin,
        AmountFromCurrentPrice,
        PriceOverride,
        /// <summary>
        /// PriceLevelDefault comes before the lettered levels here, so A to C are 8 to 10, unlike
        /// in DiscountAllItemsMethod.
        /// </summary>
        PriceLevelDefault,
        PriceLevelA,
        PriceLevelB,
        PriceLevelC,
        PercentFromMinimumPrice,
        SetProfitMargin,
        SetSubtotalAmount
    }
}
