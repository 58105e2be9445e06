/*
 * Daily sales groupings from Supplier 1 to Store 11; no member is 0, so default(DailySalesType)
 * matches no name.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum DailySalesType
    {
        Supplier = 1,
        Category = 2,
        Department = 3,
        Register = 4,
        Cashier = 5,
        SalesRep = 6,
        CashDeclaration,
        Station,
        StationTaxExempt,
        StationTaxable,
        Store
    }
}
