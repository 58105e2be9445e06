/*
 * Coupon scopes 0 to 5; Transaction and Entire alias EntireTransaction 1, Item aliases SingleItem
 * 2, and TakePoints is Manufacturer + 1 = 6.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum CouponApplicationScope
    {
        None,
        EntireTransaction,
        SingleItem,
        Department,
        Category,
        Manufacturer,
        Transaction = EntireTransaction,
        Entire = EntireTransaction,
        Item = SingleItem,
        TakePoints = Manufacturer + 1
    }
}
