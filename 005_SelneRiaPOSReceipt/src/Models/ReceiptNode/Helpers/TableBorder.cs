/*
 * Table border layouts numbered 0 to 9, from tbNone to tbBoxColumns.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode.Helpers
{
    public enum TableBorder : int
    {
        tbNone,
        tbBottom,
        tbTop,
        tbTopBottom,
        tbBox,
        tbColumns,
        tbColTopBottom,
        tbAll,
        tbBoxRows,
        tbBoxColumns
    }
}
