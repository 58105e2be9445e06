namespace MELDADEX.Central.Models.Enums
{
    // This enum has order and it should not be changed.
    // New enum value should be added at the end.
    public enum PriceSource
    {
        /// <summary>
        /// None is 0, which an unset field reads as. The next appended member takes 19.
        /// </summary>
        None = 0,
        RetailPrice = 1,
        QuantityDiscount = 2,
        BuydownPrice = 3,
        LevelPrice = 4,
        SalePrice = 5,
        CashierDiscountFromRetail = 6,
        CashierDiscountFromCurrentPrice = 7,
        CashierDiscountMarkupFromCost = 8,
        CashierDiscountSetProfitMargin = 9,
        CashierSetPrice = 10,
        ComponentPrice = 11,
        /// <summary>
        /// PriceLevelA to PriceLevelC are 12 to 14 here, not PriceLevel's 1 to 3.
        /// </summary>
        PriceLevelA = 12,
        PriceLevelB = 13,
        PriceLevelC = 14,
        DiscountFromRetail = 15,
        DiscountFromCurrentPrice = 16,
        MarkupFromCost = 17,
        SetProfitMargin = 18,
    }
}
