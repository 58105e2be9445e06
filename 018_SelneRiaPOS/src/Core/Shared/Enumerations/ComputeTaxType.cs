/*
 * Tax computation bases 0 to 6; ByCost aliases OnCost 2 and ByPriceCost aliases
 * OnPriceSubstractCost 1.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum ComputeTaxType
    {
        None,
        OnPriceSubstractCost,
        OnCost,
        OnItemWeight,
        ByPrice,
        ComputeTax,
        FoodStamp,
        ByCost = OnCost,
        ByPriceCost = OnPriceSubstractCost
    }
}
