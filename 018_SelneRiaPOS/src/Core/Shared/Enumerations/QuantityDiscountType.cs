/*
 * Quantity and promotion discount kinds, all numbered by position from
 * QuantityDiscountPricingTable 0 to UnitPrice 35 with no explicit values, so inserting or
 * reordering a member renumbers every later one.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum QuantityDiscountType
    {
        QuantityDiscountPricingTable,
        MixAndMatchUnitPrice,
        BuyXGetYForZUnitPrice,
        MixAndMatchPercentOff,
        BuyXGetYForZPercentOff,
        Any,
        /// <summary>
        /// BUYXGETYFREE is 7 and BuyXGetYFree is 13; they differ only in case and are separate
        /// values.
        /// </summary>
        BUYXGETYDISCOUNT,
        BUYXGETYFREE,
        BuyXForYPriceSpecificItems,
        BuyXGetAmountOrPercentageDiscount,
        BuyXGetItemForFreeContinueDiscount,
        BuyXGetYAtDiscount,
        BuyXGetYForZ,
        BuyXGetYFree,
        BuyXGetYFreeSpecificItems,
        BuyXGetYOffZPercentage,
        BuyXGetYPercentage,
        BuyXGetYTotalPrice,
        BuyXQuantity,
        CUSTOMERMATCH,
        CUSTOMERMOLBONUSPOINTS,
        CartThresholdDiscount,
        Combination,
        DISCPRICEGROUPMOLBONUSPOINTS,
        ItemThresholdDiscount,
        Matrix,
        MixAndMatchByAmount,
        MixAndMatchByNumber,
        MixMatch,
        PercentageOfUnitPrice,
        PricingTable,
        Quantity,
        QuantityRebate,
        Single,
        UnitAmount,
        UnitPrice
    }
}
