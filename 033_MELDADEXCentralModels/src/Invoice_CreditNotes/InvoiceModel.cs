/*
 * Describes an invoice or credit note header, typed by InvoiceType and InvoiceStatus. It carries
 * store, order, supplier, purchaser, payment term, currency and discount details, plus totals.
 * Every member is a get-only auto-property.
 */
namespace MELDADEX.Central.Models.Invoice_CreditNotes
{
    using Enums;
    using System;
    using System.ComponentModel.DataAnnotations;

    public class InvoiceModel : SynchronizableModel
    {
        public int AutoID { get; }
        public int ID { get; }
        public int StoreID { get; }
        public string StoreName { get; }
        public DateTime LastUpdated { get; }
        public InvoiceType DocType { get; }
        public int DocOption { get; }
        public string Number { get; }
        public InvoiceStatus Status { get; }
        public int OrderID { get; }
        public int OrderNo { get; }
        public int SupplierID { get; }
        public string SupplierCode { get; }
        public int SupplierTaxID { get; }
        public int UserID { get; }
        /// <summary>
        /// These dates are non-nullable DateTime values, so an unset date reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime DateCreated { get; }
        public DateTime DatePosted { get; }
        public string Reference { get; }
        public string AddrTo { get; }
        public string ShipTo { get; }
        public int PurchaserID { get; }
        public string PurchaserCode { get; }
        public string PurchaserName { get; }
        public int PayTermID { get; }
        public string PayTermCode { get; }
        public string PayTermName { get; }
        public int CurrencyID { get; }
        /// <summary>
        /// The exchange rate and the discount value are float, while the supplier amount and the
        /// totals are decimal, so arithmetic that mixes them needs an explicit conversion.
        /// </summary>
        public float ExchangeRate { get; }
        public InvoiceDiscountMode InvDiscMode { get; }
        public float InvDiscValue { get; }
        public string ExternalDocNo { get; }
        public string SupplierInvNo { get; }
        public DateTime SupplierInvDate { get; }
        public decimal SupplierInvAmt { get; }
        public string Comment { get; }

        public decimal TotalAmount { get; }
        public decimal TotalTax { get; }
        public string SyncGuid { get; }
    }
}
