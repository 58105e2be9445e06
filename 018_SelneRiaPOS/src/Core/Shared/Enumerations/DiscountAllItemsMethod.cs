/*
 * Whole-transaction discount methods numbered 0 to 12, followed by aliases that reuse those
 * numbers.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum DiscountAllItemsMethod
    {
        None,
        PercentFromCurrentPrice,
        AmountFromCurrentPrice,
        SetSubtotalAmount,
        PriceLevelA,
        PriceLevelB,
        PriceLevelC,
        PriceLevelDefault,
        AmountOff,
        CustomAmountOff,
        CustomPercentOff,
        CustomPrice,
        PercentOff,
        /// <summary>
        /// Aliases merge meanings: ByPercentage and Unset are 0 like None, and
        /// ByPercentMarkupFromCost, ReducingRetailPrice, DollarAmountFromCurrentPrice and
        /// AmountOffEachItem are all 2, so these names cannot be told apart once stored.
        /// </summary>
        ByPercentage = None,
        BySubtotalAmountBelowPrice = PercentFromCurrentPrice,
        ByPercentMarkupFromCost = AmountFromCurrentPrice,
        BySubtotalSalesPrice = SetSubtotalAmount,
        ReducingRetailPrice = AmountFromCurrentPrice,
        ByPriceLevelA = PriceLevelA,
        ByPriceLevelB = PriceLevelB,
        ByPriceLevelC = PriceLevelC,
        ByPriceLevelDefault = PriceLevelDefault,
        DiscountAmountFromCurrentPrice = AmountFromCurrentPrice,
        DiscountPercentFromCurrentPrice = PercentFromCurrentPrice,
        DollarAmountFromCurrentPrice = AmountFromCurrentPrice,
        PercentageFromCurrentPrice = PercentFromCurrentPrice,
        Subtotal = SetSubtotalAmount,
        Unset = None,
        AmountOffEachItem = AmountFromCurrentPrice,
        /// <summary>
        /// AmountOffTransaction aliases AmountOff 8, distinct from AmountOffEachItem at 2.
        /// </summary>
        AmountOffTransaction = AmountOff,
    }
}
