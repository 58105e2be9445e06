namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum QuantityDiscountType
    {
        /// <summary>
        /// QuantityDiscountPricingTable is 0, so an unset value reads it.
        /// </summary>
        QuantityDiscountPricingTable,
        MixAndMatchUnitPrice,
        BuyXGetYForZUnitPrice,
        MixAndMatchPercentOff,
        BuyXGetYForZPercentOff,
    }
}
