/*
 * Five quantity discount kinds with fixed values 0 to 4, plus many alias names sharing those
 * values.
 */
namespace MELDADEX.Central.Models.Enums
{
    // This enum has order and it should not be changed.
    // New enum value should be added at the end.
    public enum QuantityDiscountType
    {
        /// <summary>
        /// Values are explicit, so every alias below rests on these five numbers.
        /// </summary>
        QuantityDiscountPricingTable = 0,
        MixAndMatchUnitPrice = 1,
        BuyXGetYForZUnitPrice = 2,
        MixAndMatchPercentOff = 3,
        BuyXGetYForZPercentOff = 4,
        /// <summary>
        /// Aliases compare equal to their targets; NA, Sales and Table all equal 0, and ToString on
        /// a shared value may return any of its names.
        /// </summary>
        NA = QuantityDiscountPricingTable,
        Sales = QuantityDiscountPricingTable,
        Table = QuantityDiscountPricingTable,
        SelectedItemsPrice = MixAndMatchUnitPrice,
        AbsoluteQuantityDiscount = MixAndMatchUnitPrice,
        Basic = MixAndMatchPercentOff,
        QuantityDiscountNoItemsMinimum = MixAndMatchPercentOff,
        QtyPromoUnitPriceToEach = BuyXGetYForZUnitPrice,
        BuyXGetY = BuyXGetYForZUnitPrice,
        QtyPromoPercentOff = BuyXGetYForZPercentOff,
        QuantityDiscountBuyXGetY = BuyXGetYForZPercentOff,
        MixMatchUnitPrice = MixAndMatchUnitPrice,
        DiscountPrice = BuyXGetYForZUnitPrice,
        MixMatchPercentOff = MixAndMatchPercentOff,
        PercentOff = BuyXGetYForZPercentOff,
    }
}
