/*
 * Holds one receivable entry's amounts, dates and reference strings as plain auto-properties. It
 * has no logic and raises no change notifications.
 */
using System;

namespace MELDADEX.Central.Models.Customer
{
    public class AccountReceivableModel: SynchronizableModel
    {
        public string Reference { get; set; }
        public decimal Balance { get; set; }
        public DateTime DueDate { get; set; }
        public decimal OriginalAmount { get; set; }
        public DateTime OriginalDate { get; set; }
        public decimal Payment { get; set; }
        public decimal PreviousBalance { get; set; }
        public string TransactionNumber { get; set; }
    }
}
