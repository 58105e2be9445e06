/*
 * Declares the contract for an invoice detail form. Every member is a read-write property. They
 * cover the document header (type, option, number, status, dates) and its links to an order,
 * supplier, purchaser, pay term and currency. They also hold discount settings, the supplier's own
 * invoice figures, totals, a SyncGuid string, and two arrays of InvoiceItemChargeEntry. The
 * interface holds no logic, so any rule that ties these values together, such as totals against
 * entries, has to live in the implementing class.
 */
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Invoice_CreditNotes;
using System;


namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IInvoiceDetailViewModel
    {
        string FormTitle { get; set; }

        int StoreID { get; set; }

        DateTime LastUpdated { get; set; }

        InvoiceType DocType { get; set; }
        int DocOption { get; set; }
        string Number { get; set; }
        InvoiceStatus Status { get; set; }
        int OrderID { get; set; }
        int OrderNo { get; set; }
        int SupplierID { get; set; }
        string SupplierCode { get; set; }
        int SupplierTaxID { get; set; }
        int UserID { get; set; }
        DateTime DateCreated { get; set; }
        DateTime DatePosted { get; set; }
        string Reference { get; set; }
        string AddrTo { get; set; }
        string ShipTo { get; set; }
        int PurchaserID { get; set; }
        string PurchaserCode { get; set; }
        string PurchaserName { get; set; }
        int PayTermID { get; set; }
        string PayTermCode { get; set; }
        string PayTermName { get; set; }
        int CurrencyID { get; set; }
        string CurrencyCode { get; set; }
        /// <summary>
        /// ExchangeRate here and InvDiscValue below are float, while the amounts are decimal. C#
        /// has no implicit conversion between float and decimal, so any arithmetic that mixes them
        /// needs an explicit cast.
        /// </summary>
        float ExchangeRate { get; set; }
        InvoiceDiscountMode InvDiscMode { get; set; }
        float InvDiscValue { get; set; }
        string ExternalDocNo { get; set; }
        string SupplierInvNo { get; set; }
        DateTime SupplierInvDate { get; set; }
        decimal SupplierInvAmt { get; set; }
        string Comment { get; set; }
        decimal TotalAmount { get; set; }
        decimal TotalTax { get; set; }
        string SyncGuid { get; set; }
        /// <summary>
        /// Both lists use the same InvoiceItemChargeEntry element type. Arrays have a fixed length,
        /// so adding an entry means assigning a new array through the setter.
        /// </summary>
        InvoiceItemChargeEntry[] lstItemEntry { get; set; }
        InvoiceItemChargeEntry[] lstChargeEntry { get; set; }
    }
 
}
