/*
 * Byte-backed related entity kinds, None at 0 through WorksheetItem at 7.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum RelatedEntity : byte
    {
        None,
        Substitute,
        TagAlongItem,
        ParentItem,
        Kit,
        Supplier,
        Item,
        WorksheetItem
    }
}
