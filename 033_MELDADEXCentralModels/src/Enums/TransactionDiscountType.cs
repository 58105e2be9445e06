/*
 * Discount modes 0 to 8: none, retail, minimum, cost markup, margin, then default and A to C
 * levels.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum TransactionDiscountType
    {
        None = 0,
        FromRetailPrice = 1,
        FromMinimumPrice = 2,
        MarkupFromCost = 3,
        SetProfitMargin = 4,
        PriceLevelDefault = 5,
        PriceLevelA = 6,
        PriceLevelB = 7,
        PriceLevelC = 8,
    }
}
