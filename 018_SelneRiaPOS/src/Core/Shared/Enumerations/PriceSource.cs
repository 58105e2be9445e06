namespace SelneRia.POS.Core.Shared.Enumerations
{
    /// <summary>
    /// Implicit numbers: PriceLevelA is 12 and SetProfitMargin, the last member, is 18. New members
    /// go at the end so these numbers stay the same.
    /// </summary>
    public enum PriceSource
    {
        None,
        RetailPrice,
        QuantityDiscount,
        BuydownPrice,
        LevelPrice,
        SalePrice,
        CashierDiscountFromRetail,
        CashierDiscountFromCurrentPrice,
        CashierDiscountMarkupFromCost,
        CashierDiscountSetProfitMargin,
        CashierSetPrice,
        ComponentPrice,
        PriceLevelA,
        PriceLevelB,
        PriceLevelC,
        DiscountFromRetail,
        DiscountFromCurrentPrice,
        MarkupFromCost,
        SetProfitMargin,
        Loyalty,
        Manual
    }
}
