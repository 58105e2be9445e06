/*
 * Holds one order document as plain settable properties: typed enums for document type, status and
 * delivery status, amounts and invoice discount, and the list of its entries. It has no logic, so
 * whatever fills it decides which fields are set. The two dates are nullable and may stay null
 * where no date is known.
 */
using System;
using System.Collections.Generic;
using MELDEZO.Communication.Extension.InterStoreTransfer.Common.Enums;

namespace MELDEZO.Communication.Extension.InterStoreTransfer.Common.Models
{
    /// <summary>
    /// The order document of a purchase order (POD_Order, RmsID its PurchaseOrder) with its entries.
    /// </summary>
    public class POD_Order
    {
        public int ID { get; set; }

        public string Number { get; set; }

        public int StoreID { get; set; }

        public int RmsID { get; set; }

        public PurchaseOrderType DocType { get; set; }

        public POAndTransferOrderStatus Status { get; set; }

        public POAndTransferOrderDeliveryStatus DelStatus { get; set; }

        public decimal TotalAmount { get; set; }

        public decimal TotalTax { get; set; }

        public int InvDiscMode { get; set; }

        public decimal InvDiscValue { get; set; }

        public DateTime? DatePlaced { get; set; }

        public DateTime? LastUpdated { get; set; }

        public Guid SyncGuid { get; set; }

        /// <summary>
        /// Starts as an empty list, so code that only reads or adds entries needs no null check
        /// unless a caller assigns null.
        /// </summary>
        public List<POD_OrderEntry> Entries { get; set; } = new List<POD_OrderEntry>();
    }
}
