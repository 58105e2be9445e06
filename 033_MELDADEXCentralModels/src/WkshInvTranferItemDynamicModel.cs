namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An item's quantities in a store, as an inventory transfer worksheet reads them.
    /// </summary>
    public class WkshInvTranferItemDynamicModel
    {
        public decimal Cost { get; set; }
        public string ItemDescription { get; set; }
        public int ItemID { get; set; }
        public string ItemLookupCode { get; set; }
        public double Quantity { get; set; }
        public double QuantityCommitted { get; set; }
        public double ReorderPoint { get; set; }
        public double RestockLevel { get; set; }
        public bool StoreAvailability { get; set; }
        public int StoreID { get; set; }
    }
}
