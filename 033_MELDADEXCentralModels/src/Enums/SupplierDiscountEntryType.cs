/*
 * Supplier discount entry kinds numbered by position, All at 0 to Formula at 8.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum SupplierDiscountEntryType
    {
        All,
        Department,
        Category,
        Group,
        Matrix,
        Item,
        Amount,
        Percent,
        Formula,
    }
}
