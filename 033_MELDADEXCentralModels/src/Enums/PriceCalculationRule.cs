/*
 * Price calculation rules, with None at -1 below the three rules 0 to 2.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum PriceCalculationRule
    {
        None = -1,
        UseMinimumPrice = 0,
        UseLevelIfExistsOtherwiseMinimumPrice = 1,
        PrioritizeInOrderOfDiscountLevelSaleBuydown = 2
    }
}
