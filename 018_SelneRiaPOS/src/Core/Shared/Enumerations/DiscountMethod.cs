/*
 * NoDiscount and None are 0, Discountapplied 2 and Percent 3, with no 1; the four extra names in
 * DiscountMethodEnum all alias CurrentItem 2.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum DiscountMethod
    {
        NoDiscount = 0,
        Discountapplied = 2,
        Percent,
        None = NoDiscount
    }

    public enum DiscountMethodEnum
    {
        Transaction = 0,
        AllItems = 1,
        CurrentItem = 2,
        ByPercentage = CurrentItem,
        DiscountItem = CurrentItem,
        Item = CurrentItem,
        ItemLevel = CurrentItem

    }
}
