/*
 * Holds one invoice line, with order, receipt and invoice links, unit-of-measure and tax codes,
 * quantities and several unit cost variants. All members except ExtendedCost and calcUnitCostRMS
 * are get-only auto-properties. ExtendedCost is computed from UnitCost and Quantity.
 */
namespace MELDADEX.Central.Models.Invoice_CreditNotes
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public class InvoiceItemChargeEntry : SynchronizableModel
    {
        public int ID { get; }
        public DateTime LastUpdated { get; }
        public int InvoiceID { get; }
        public int LineType { get; }
        public int LineNumber { get; }
        public int EntryType { get; }
        public int EntryID { get; }
        public int ItemTaxID { get; }
        public string OrderNumber { get; }
        public string EntryCode { get; }
        public string Description { get; }
        public int UOMID { get; }
        public decimal Quantity { get; }
        public decimal QtyReceived { get; }
        public decimal QtyPerUOM { get; }
        public decimal UnitCost { get; }
        /// <summary>
        /// Rounds to two places using Math.Round's default banker's rounding. For example, UnitCost
        /// 0.125 times Quantity 1 gives 0.12, not 0.13. The setter discards any value, so an
        /// assignment never changes the result.
        /// </summary>
        public decimal ExtendedCost
        {
            get => Math.Round(UnitCost * Quantity, 2);
            set { }
        }
        public decimal LineDiscRate { get; }
        public decimal UnitCharge { get; }
        public decimal UnitCostRMS { get; }
        /// <summary>
        /// Unlike the read-only UnitCostRMS, this is settable, so a computed cost can be stored
        /// beside it.
        /// </summary>
        public decimal calcUnitCostRMS { get; set; }
        public decimal UnitCostInv { get; }
        public int OrderType { get; }
        public int OrderEntryID { get; }
        public int ReceiptEntryID { get; }
        public int InvoiceEntryID { get; }
        public string Comment { get; }
        public int ItemType { get; }
        public string UOMCode { get; }
        public string ItemTaxCode { get; }
        public string ExtendedDescription { get; }
        public string SubDescription1 { get; }
        public string SubDescription2 { get; }
        public string SubDescription3 { get; }
        public decimal QtyRecNotInv { get; }
        public decimal UnitCostRMSRec { get; }
        public int ReceiptID { get; }
        public int OrderID { get; }
        public string ReceiptNumberCode { get; }
        public int BIDPrice { get; }
        public DateTime OrderDate { get; }
    }
}
