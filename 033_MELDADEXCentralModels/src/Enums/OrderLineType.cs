/*
 * An order line is either an item (0) or a charge (1).
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum OrderLineType
    {
        Item = 0,
        Charge = 1
    }
}
