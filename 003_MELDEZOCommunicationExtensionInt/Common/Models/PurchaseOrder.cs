/*
 * Holds one purchase order as settable properties: its header fields, its entry list and the
 * linked order document. It does no work itself, and nothing here keeps the header, the entries
 * and the document consistent with each other.
 */
using System;
using System.Collections.Generic;
using MELDEZO.Communication.Extension.InterStoreTransfer.Common.Enums;

namespace MELDEZO.Communication.Extension.InterStoreTransfer.Common.Models
{
    /// <summary>
    /// A PurchaseOrder row with its entries and its order document.
    /// </summary>
    public class PurchaseOrder
    {
        public int ID { get; set; }

        public string PONumber { get; set; }

        public int StoreID { get; set; }

        public int OtherStoreID { get; set; }

        public int OtherPOID { get; set; }

        public PurchaseOrderType POType { get; set; }

        public POAndTransferOrderStatus Status { get; set; }

        public int SupplierID { get; set; }

        public int WorksheetID { get; set; }

        public bool IsPlaced { get; set; }

        public DateTime? DatePlaced { get; set; }

        public DateTime? LastUpdated { get; set; }

        public Guid SyncGuid { get; set; }

        /// <summary>
        /// Begins empty rather than null, so entries can be added at once.
        /// </summary>
        public List<PurchaseOrderEntry> Entries { get; set; } = new List<PurchaseOrderEntry>();

        /// <summary>
        /// Stays null until a caller assigns a document, so readers must check it first.
        /// </summary>
        public POD_Order POD_Order { get; set; }
    }
}
