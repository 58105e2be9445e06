namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An inventory transfer order a worksheet creates.
    /// </summary>
    public class WorksheetInventoryTransferOrderModel : SynchronizableModel, IInventoryPOModel, System.Collections.Generic.IEqualityComparer<WorksheetInventoryTransferOrderModel>
    {
        /// <summary>
        /// As a comparer, rows of the same store are the same (one worksheet a store).
        /// </summary>
        public bool Equals(WorksheetInventoryTransferOrderModel x, WorksheetInventoryTransferOrderModel y) => x.StoreID == y.StoreID;

        public int GetHashCode(WorksheetInventoryTransferOrderModel obj) => obj.StoreID;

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
