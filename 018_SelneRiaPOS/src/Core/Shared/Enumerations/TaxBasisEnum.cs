/*
 * Tax basis choices; ByCustomer and BySkuItem are aliases sharing the numbers of PerCustomer and
 * PerItem.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum TaxBasisEnum
    {
        PerItem = 0,
        PerCustomer = 1,
        Destination,
        Origin,
        ByCustomer = PerCustomer,
        BySkuItem = PerItem
    }
}
