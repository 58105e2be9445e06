using System;

namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An item's quantities in one store, as the item screen's store quantity tab lists them.
    /// </summary>
    public class StoreQuantity
    {
        public int ItemDynamicID { get; set; }
        public int ItemID { get; set; }
        public int StoreID { get; set; }
        public string StoreName { get; set; }
        public DateTime? LastReceived { get; set; }
        public DateTime? LastSold { get; set; }
        public double Quantity { get; set; }
        public double QuantityCommitted { get; set; }
        public double ReorderPoint { get; set; }
        public double RestockLevel { get; set; }
    }
}
