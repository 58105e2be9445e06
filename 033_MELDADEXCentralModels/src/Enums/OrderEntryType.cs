/*
 * Kinds of order entry, numbered by position from Comment (0) to Inventory (5).
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum OrderEntryType
    {
        Comment,
        Matrix,
        Item,
        Charge,
        ItemClass,
        Inventory,
    }
}
