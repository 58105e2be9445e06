namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An item a worksheet filter found; as a comparer (ItemModel's) it takes items with the same
    /// lookup code as the same item.
    /// </summary>
    public class WorksheetItemModel : Item.ItemModel
    {
    }
}
