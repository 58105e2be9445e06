namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An inventory transfer order a worksheet creates.
    /// </summary>
    public class WorksheetInventoryTransferOrderModel : SynchronizableModel, IInventoryPOModel
    {
        public int DetailID { get; set; }
        public int ID { get; set; }
        public string ItemDescription { get; set; }
        public int ItemID { get; set; }
        public string ItemLookupCode { get; set; }
        public decimal Price { get; set; }
        public double Quantity { get; set; }
        public double QuantityAtDestination { get; set; }
        public double QuantityAtSource { get; set; }
        public bool SourceStoreAvailability { get; set; }
        public bool StoreAvailability { get; set; }
        public int StoreID { get; set; }
        public int WorksheetID { get; set; }
    }
}
