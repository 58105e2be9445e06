/*
 * Holds the header of a purchase or transfer order as plain get/set properties implementing
 * IOrderBase, with no logic or validation. PurchaseOrder pairs one of these headers with its list
 * of entries.
 */
using MELDADEX.APP.Core.Shared.Contracts;
using MELDADEX.Central.Models.Enums;
using PurchaseOrderType = MELDADEX.APP.Core.Shared.Contracts.PurchaseOrderType;
using System;

namespace MELDADEX.SyncClientHelper.Models
{
    /// <summary>
    /// Value-type properties keep their defaults (0, false, DateTime.MinValue, the enum's zero
    /// value) until a caller sets them.
    /// </summary>
    public class OrderBase : IOrderBase
    {
        public OrderSourceType DocSource { get; set; }

        public int ID { get; set; }
        public int StoreID { get; set; }
        public int LinkID { get; set; }
        public int RmsID { get; set; }
        public int OriginPOID { get; set; }
        public int otherPOId { get; set; }

        public DateTime LastUpdated { get; set; }

        public int DocOption { get; set; }

        public PurchaseOrderType DocType { get; set; }
        public POAndTransferOrderStatus OrderStatus { get; set; }

        public InvoiceDiscountMode InvDiscMode { get; set; }
        public InvoiceStatus InvoiceStatus { get; set; }
        public POAndTransferOrderDeliveryStatus DeliveryStatus { get; set; }
        public string Number { get; set; }
        public int AllocationID { get; set; }

        public int SupplierID { get; set; }
        public string SupplierCode { get; set; }
        public string SupplierName { get; set; }
        public bool SupplierTaxExempt { get; set; }

        public DateTime DateCreated { get; set; }
        public DateTime OrderDate { get; set; }
        public DateTime RequiredDate { get; set; }

        /// <summary>
        /// Nullable, unlike DateCreated, OrderDate and RequiredDate, so "no date" is null here
        /// rather than DateTime.MinValue.
        /// </summary>
        public DateTime? DatePlaced { get; set; }

        public OrderLocationType LocationType { get; set; }
        public int LocationID { get; set; }
        /// <summary>
        /// A plain nullable int, separate from the typed DocType, so null means unset instead of
        /// defaulting to 0.
        /// </summary>
        public int? POOrderType { get; set; }
        public int OtherStoreId { get; set; }
        public string Reference { get; set; }

        public string AddrTo { get; set; }
        public string ShipTo { get; set; }

        public int PurchaserID { get; set; }
        public string PurchaserCode { get; set; }
        public string PurchaserName { get; set; }
        public string Requisitioner { get; set; }

        public int ShipViaID { get; set; }
        public string ShipViaCode { get; set; }
        public string ShipViaName { get; set; }
        public string FOBPoint { get; set; }
        public string Freight { get; set; }

        public int PayTermID { get; set; }
        public string PayTermCode { get; set; }
        public string PayTermName { get; set; }

        public int CurrencyID { get; set; }
        public string CurrencyCode { get; set; }
        /// <summary>
        /// ExchangeRate and InvDiscValue are double while the amounts below are decimal, so
        /// arithmetic combining them needs an explicit cast.
        /// </summary>
        public double ExchangeRate { get; set; }

        public double InvDiscValue { get; set; }
        public string Comment { get; set; }

        public string ExternalDocNo { get; set; }
        public string SupplierDocNo { get; set; }
        public string SupplierDelNo { get; set; }
        /// <summary>
        /// SupplierDelDate and SupplierInvDate are nullable, so they stay null until delivery or
        /// invoice details are filled in.
        /// </summary>
        public DateTime? SupplierDelDate { get; set; }
        public string SupplierInvNo { get; set; }
        public DateTime? SupplierInvDate { get; set; }
        public decimal SupplierInvAmt { get; set; }
        public string PostingComment { get; set; }
        public bool MatrixLayout { get; set; }
        public int SupplierTaxID { get; set; }
        /// <summary>
        /// Kept as text, not Guid: a value from SyncGuidHelpers.GenerateSyncGuid must go through
        /// ToString, and Guid.Parse on an empty or malformed string throws.
        /// </summary>
        public string SyncGuid { get; set; }
        public int WorksheetID { get; set; }
        public decimal SubTotalAmount { get; set; }
        public decimal TaxAmount { get; set; }
        public decimal OrderTotalAmount { get; set; }
        public decimal OrderTaxAmount { get; set; }
    }
}
