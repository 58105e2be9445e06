namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A purchase or transfer order (the PurchaseOrder table) with its entries.
    /// </summary>
    public class PurchaseOrderModel : SynchronizableModel
    {
        public int ID { get; set; }
        public int StoreID { get; set; }
    }
}
