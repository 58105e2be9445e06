/*
 * Price rules with None at -1; default(PriceCalculationRule) is 0, UseMinimumPrice, not None, and
 * the members after 2 count on from Undefined 3 to DisplayPrice 14.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum PriceCalculationRule
    {
        None = -1,
        UseMinimumPrice = 0,
        UseLevelIfExistsOtherwiseMinimumPrice = 1,
        PrioritizeInOrderOfDiscountLevelSaleBuydown = 2,
        Undefined,
        Default,
        BUYXYPRICECALCRULE,
        DefaultRule,
        ItemPriceLevel0,
        LowestPrice,
        Manual_Price,
        PreferPriceLevelOverQtyPrice,
        PreferQtyPriceOverPriceLevel,
        PriceAgainstDiscountedAmount,
        T2,
        DisplayPrice,
    }
}
