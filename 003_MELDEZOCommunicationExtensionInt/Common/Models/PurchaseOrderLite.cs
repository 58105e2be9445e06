using System;
using MELDEZO.Communication.Extension.InterStoreTransfer.Common.Enums;

namespace MELDEZO.Communication.Extension.InterStoreTransfer.Common.Models
{
    /// <summary>
    /// A purchase order's header with the delivery status and ID of its order document.
    /// </summary>
    public class PurchaseOrderLite
    {
        public int ID { get; set; }

        public string PONumber { get; set; }

        public int StoreID { get; set; }

        public int OtherStoreID { get; set; }

        public int OtherPOId { get; set; }

        public PurchaseOrderType POType { get; set; }

        public POAndTransferOrderStatus Status { get; set; }

        public Guid SyncGuid { get; set; }

        public int WorksheetID { get; set; }

        public POAndTransferOrderDeliveryStatus DelStatus { get; set; }

        public int POD_OrderID { get; set; }
    }
}
