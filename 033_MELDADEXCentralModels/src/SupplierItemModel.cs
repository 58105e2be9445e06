namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An item as bought from a supplier (SupplierList joined to Item).
    /// </summary>
    public class SupplierItemModel : SynchronizableModel
    {
    }
}
