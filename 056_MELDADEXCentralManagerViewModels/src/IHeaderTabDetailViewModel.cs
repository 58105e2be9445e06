/*
 * Declares the purchase order screen's header tab. It holds the document number, supplier,
 * location and dates, the addressing and shipping fields, the purchaser, payment term and
 * currency, and the totals and statuses. Purchaser, ship-via and pay term each come as a code
 * paired with a name.
 */
using System;
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// The purchase order screen's header tab.
    /// </summary>
    public interface IHeaderTabDetailViewModel
    {
        string OtherStoreCode { get; set; }
        string Number { get; set; }
        string SupplierCode { get; set; }
        DateTime OrderDate { get; set; }
        DateTime RequiredDate { get; set; }
        /// <summary>
        /// Nullable, unlike OrderDate and RequiredDate, so it may be left unset while those two
        /// always hold a value.
        /// </summary>
        DateTime? DatePlaced { get; set; }
        string LocationCode { get; set; }
        string Reference { get; set; }
        string AddrTo { get; set; }
        string ShipTo { get; set; }
        string PurchaserCode { get; set; }
        string PurchaserName { get; set; }
        string Requisitioner { get; set; }
        string ShipViaCode { get; set; }
        string ShipViaName { get; set; }
        string FOBPoint { get; set; }
        string Freight { get; set; }
        string PayTermCode { get; set; }
        string PayTermName { get; set; }
        string CurrencyCode { get; set; }
        /// <summary>
        /// ExchangeRate and InvDiscValue are double, while the amounts below them are decimal.
        /// </summary>
        double ExchangeRate { get; set; }
        double InvDiscValue { get; set; }
        string Comment { get; set; }
        string SupplierDocNo { get; set; }
        decimal TotalAmount { get; set; }
        decimal TotalTax { get; set; }
        bool MatrixLayout { get; set; }
        OrderSourceType DocSource { get; set; }
        PurchaseOrderStatus Status { get; set; }
        /// <summary>
        /// Delivery and invoice status share the OrderDelInvStatus type.
        /// </summary>
        OrderDelInvStatus DelStatus { get; set; }
        OrderDelInvStatus InvStatus { get; set; }
        OrderLocationType LocationType { get; set; }
        InvoiceDiscountMode InvDiscMode { get; set; }
        decimal SubTotal { get; set; }
        decimal minOrderAmt { get; set; }
        decimal TotalCharges { get; set; }
    }
}
