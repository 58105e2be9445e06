using System;
using MELDADEX.Store.Core.EntityFramework.Enums;
using System.ComponentModel.DataAnnotations;

namespace MELDADEX.Store.Core.EntityFramework.Models
{
    /// <summary>
    /// A row of dbo.AR_LedgerEntryDetail, an amount on a ledger entry: its own amount (DetailType 0) or
    /// one applied to it by another entry (AppliedEntryID).
    /// </summary>
    public class ARLedgerEntryDetailModel : SynchronizableModel
    {
        [Key]
        public int ID { get; set; }
        public int LedgerEntryID { get; set; }
        public int AccountID { get; set; }
        public AccountLedgerType LedgerType { get; set; }
        public int DetailType { get; set; }
        public DateTime PostingDate { get; set; }
        public DateTime DueDate { get; set; }
        public string Reference { get; set; }
        public decimal Amount { get; set; }
        public decimal AmountLCY { get; set; }
        public decimal AmountACY { get; set; }
        public int AuditEntryID { get; set; }
        public int AppliedEntryID { get; set; }
        public decimal AppliedAmount { get; set; }
    }
}
