/*
 * Tax basis is per item (0, the default) or per customer (1).
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum TaxBasisEnum
    {
        PerItem = 0,
        PerCustomer = 1
    }
}
