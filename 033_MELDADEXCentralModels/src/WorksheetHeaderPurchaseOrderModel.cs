/*
 * Holds the header of a purchase order made from a worksheet: its number, dates, addressing and
 * shipping text, supplier, and currency with exchange rate. It also links to a master purchase
 * order both by ID and by text.
 */
using System;
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// The purchase order header a worksheet creates.
    /// </summary>
    public class WorksheetHeaderPurchaseOrderModel : SynchronizableModel
    {
        public int ID { get; set; }
        public int WorksheetID { get; set; }
        public string PONumber { get; set; }
        public DateTime DateCreated { get; set; }
        public string To { get; set; }
        public string ShipTo { get; set; }
        public string Requisitioner { get; set; }
        public string ShipVia { get; set; }
        public string FOBPoint { get; set; }
        public string Terms { get; set; }
        /// <summary>
        /// TaxRate is a float, ExchangeRate a double and Charges a decimal, so combining them needs
        /// explicit conversions.
        /// </summary>
        public float TaxRate { get; set; }
        public string Freight { get; set; }
        public DateTime RequiredDate { get; set; }
        public string ConfirmingTo { get; set; }
        public string Remarks { get; set; }
        public int SupplierID { get; set; }
        public int CurrencyID { get; set; }
        public double ExchangeRate { get; set; }
        public int MasterPOID { get; set; }
        public decimal Charges { get; set; }
        public string MasterPO { get; set; }
    }
}
