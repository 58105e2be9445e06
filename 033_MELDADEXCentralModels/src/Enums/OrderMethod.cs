/*
 * Three ordering methods numbered 0 to 2 after a none value at -1; each has short aliases and a
 * second set of worksheet wizard names, all equal to the same numbers.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum OrderMethod
    {
        OrderMethodNone = -1,
        /// <summary>
        /// Counts on from -1, so this is 0, then 1 and 2.
        /// </summary>
        OrderItemsBasedOnReOrderInfo,
        OrderItemsAtFixedQuantity,
        OrderItemsThatHaveRecentlySold,
        None = OrderMethodNone,
        OnOrder = OrderItemsBasedOnReOrderInfo,
        FixedQuantity = OrderItemsAtFixedQuantity,
        RecentlySold = OrderItemsThatHaveRecentlySold,
        // The worksheet wizard's names of the three methods.
        OrderItemsBasedOnReorderInfo = OrderItemsBasedOnReOrderInfo,
        OrderItemsAtFixedQty = OrderItemsAtFixedQuantity,
        OrderRecentlySoldItems = OrderItemsThatHaveRecentlySold,
    }
}
