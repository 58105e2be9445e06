/*
 * Lists statistics groupings numbered implicitly, from Department as 0 to Count as 8.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum StatsGroupBy
    {
        Department,
        Category,
        Supplier,
        Cashier,
        SalesRep,
        Register,
        Hour,
        HourlyCounts,
        Count
    }
}
