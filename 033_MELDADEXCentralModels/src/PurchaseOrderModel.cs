/*
 * Carries one purchase or transfer order header as flat settable values, with no logic. Supplier,
 * purchaser, payment term and ship-via each appear as an ID plus code and name text. Status enums,
 * dates, amounts and supplier document details sit alongside them. The nested Property class gives
 * the column names used when an order or invoice appears in a grid.
 */
using MELDADEX.Central.Models.Enums;
using System;
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A purchase or transfer order (the PurchaseOrder table) with its entries.
    /// </summary>
    public class PurchaseOrderModel : SynchronizableModel
    {
        public int ID { get; set; }
        public int StoreID { get; set; }
        public string AddrTo { get; set; }
        public string Comment { get; set; }
        public string CurrencyCode { get; set; }
        /// <summary>
        /// DatePlaced is nullable and reads null when no date is held. OrderDate and RequiredDate
        /// below are not nullable and read DateTime.MinValue if never set.
        /// </summary>
        public DateTime? DatePlaced { get; set; }
        /// <summary>
        /// DelStatus and InvStatus share the OrderDelInvStatus type but are held separately, so the
        /// two can hold different values.
        /// </summary>
        public OrderDelInvStatus DelStatus { get; set; }
        public OrderSourceType DocSource { get; set; }
        /// <summary>
        /// ExchangeRate is a double while the amounts are decimal, so converting an amount needs an
        /// explicit cast.
        /// </summary>
        public double ExchangeRate { get; set; }
        public string FOBPoint { get; set; }
        public string Freight { get; set; }
        /// <summary>
        /// InvDiscMode and InvDiscValue go together as a mode and its number. This class applies
        /// neither of them to SubTotal or TotalAmount.
        /// </summary>
        public InvoiceDiscountMode InvDiscMode { get; set; }
        public double InvDiscValue { get; set; }
        public OrderDelInvStatus InvStatus { get; set; }
        public string LocationCode { get; set; }
        public OrderLocationType LocationType { get; set; }
        public bool MatrixLayout { get; set; }
        public decimal minOrderAmt { get; set; }
        public string Number { get; set; }
        public DateTime OrderDate { get; set; }
        /// <summary>
        /// OtherStoreId and OtherStoreCode below name a second store apart from StoreID; nothing
        /// here keeps that ID and its code in step.
        /// </summary>
        public int OtherStoreId { get; set; }
        public string PayTermCode { get; set; }
        public string PayTermName { get; set; }
        public string PurchaserCode { get; set; }
        public string PurchaserName { get; set; }
        public string Reference { get; set; }
        public DateTime RequiredDate { get; set; }
        public string Requisitioner { get; set; }
        public string ShipTo { get; set; }
        public string ShipViaCode { get; set; }
        public string ShipViaName { get; set; }
        public PurchaseOrderStatus Status { get; set; }
        public decimal SubTotal { get; set; }
        public string SupplierCode { get; set; }
        public string SupplierDocNo { get; set; }
        public string OtherStoreCode { get; set; }
        public int AutoID { get; set; }
        public int CurrencyID { get; set; }
        public DateTime DateCreated { get; set; }
        public int DocOption { get; set; }
        public int DocType { get; set; }
        public int POType { get; set; }
        public int PayTermID { get; set; }
        public string PostingComment { get; set; }
        public int PurchaserID { get; set; }
        public int ShipViaID { get; set; }
        public string StoreName { get; set; }
        public DateTime? SupplierDelDate { get; set; }
        public string SupplierDelNo { get; set; }
        public int SupplierID { get; set; }
        public decimal SupplierInvAmt { get; set; }
        public DateTime? SupplierInvDate { get; set; }
        public string SupplierInvNo { get; set; }
        public string SupplierName { get; set; }
        public decimal TotalAmount { get; set; }

        /// <summary>
        /// The names of the grid columns that show an order or invoice.
        /// </summary>
        public static class Property
        {
            public const string StoreName = "StoreName";
            public const string Number = "Number";
            public const string SupplierCode = "SupplierCode";
            public const string SupplierInvNo = "SupplierInvNo";
            public const string SupplierInvDate = "SupplierInvDate";
            public const string DatePosted = "DatePosted";
            public const string Reference = "Reference";
            public const string PurchaserCode = "PurchaserCode";
        }
    }
}
