namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A worksheet row that changes an item's supplier list entry.
    /// </summary>
    public class WorkSheet_SupplierList : Item.ItemModel
    {
    }
}
