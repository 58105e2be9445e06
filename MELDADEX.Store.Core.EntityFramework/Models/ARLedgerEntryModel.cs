using System;
using MELDADEX.Store.Core.EntityFramework.Enums;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MELDADEX.Store.Core.EntityFramework.Models
{
    /// <summary>
    /// A row of dbo.AR_LedgerEntry, a document on an account (an invoice, a payment ...). Its amounts
    /// stand in its detail rows (AR_LedgerEntryDetail): Amount is the entry's own, Balance what is left
    /// of it; with the account's number and name they are filled when the entry is read.
    /// </summary>
    public class ARLedgerEntryModel : SynchronizableModel
    {
        [Key]
        public int ID { get; set; }
        public DateTime LastUpdated { get; set; }
        public int AccountID { get; set; }
        public int CustomerID { get; set; }
        public int StoreID { get; set; }
        public AccountDocumentType DocumentType { get; set; }
        public int DocumentID { get; set; }
        public DateTime PostingDate { get; set; }
        public DateTime DueDate { get; set; }
        public AccountLedgerType LedgerType { get; set; }
        public string Reference { get; set; }
        public string Description { get; set; }
        public int CurrencyID { get; set; }
        public double CurrencyFactor { get; set; }
        public bool Positive { get; set; }
        public DateTime? ClosingDate { get; set; }
        public int ReasonID { get; set; }
        public int HoldReasonID { get; set; }
        public int UndoReasonID { get; set; }
        public int AuditEntryID { get; set; }
        public int PayMethodID { get; set; }
        public int TransactionID { get; set; }
        public string ExtReference { get; set; }
        public int LinkType { get; set; }
        public int LinkID { get; set; }

        [NotMapped]
        public decimal Amount { get; set; }
        [NotMapped]
        public decimal AmountLCY { get; set; }
        [NotMapped]
        public decimal AmountACY { get; set; }
        [NotMapped]
        public decimal Balance { get; set; }
        [NotMapped]
        public decimal BalanceLCY { get; set; }
        [NotMapped]
        public decimal BalanceACY { get; set; }
        [NotMapped]
        public string CustomerCode { get; set; }
        [NotMapped]
        public string CustomerName { get; set; }
        [NotMapped]
        public string Comment { get; set; }
    }
}
