/*
 * One line of a purchase order: the item, the quantities ordered and received as doubles (so
 * fractional amounts fit) and a decimal price, tied to its order through PurchaseOrderID.
 */
using System;

namespace MELDEZO.Communication.Extension.InterStoreTransfer.Common.Models
{
    public class PurchaseOrderEntry
    {
        public int ID { get; set; }

        public int PurchaseOrderID { get; set; }

        public int StoreID { get; set; }

        public int ItemID { get; set; }

        public double QuantityOrdered { get; set; }

        public double QuantityReceived { get; set; }

        public decimal Price { get; set; }

        public Guid SyncGuid { get; set; }
    }
}
