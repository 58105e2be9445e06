using System;

namespace MELDEZO.Communication.Extension.InterStoreTransfer.Common.Models
{
    /// <summary>
    /// An entry of an order document: EntryID its item, RmsID its PurchaseOrderEntry.
    /// </summary>
    public class POD_OrderEntry
    {
        public int ID { get; set; }

        public int OrderID { get; set; }

        public int StoreID { get; set; }

        public int RmsID { get; set; }

        public int EntryID { get; set; }

        public int EntryType { get; set; }

        public double Quantity { get; set; }

        public double QtyReceived { get; set; }

        public decimal UnitCost { get; set; }

        public decimal LineDiscRate { get; set; }

        public Guid SyncGuid { get; set; }
    }
}
