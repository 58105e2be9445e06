/*
 * Purchase order states; Held and Placed alias Open (0) and Released (1), and Undefined is -1.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum PurchaseOrderStatus
    {
        Open = 0,
        Released = 1,
        Completed = 5,
        Shipped = 6,
        Undefined = -1,
        Held = Open,
        PartiallyPlaced = 2,
        Placed = Released,
    }
}
