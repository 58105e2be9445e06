namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An item as bought from a supplier (SupplierList joined to Item).
    /// </summary>
    public class SupplierItemModel : SynchronizableModel
    {
        public int Id { get; set; }
        public int ItemId { get; set; }
        public int SupplierId { get; set; }
    }
}
