/*
 * Records one movement on a voucher: an amount and a date, tied by ID to the voucher, a
 * transaction, a transaction entry and a tender entry.
 */
namespace MELDADEX.Central.Models.Item
{
    using System.ComponentModel.DataAnnotations;
    using System;

    public class VoucherEntry : SynchronizableModel
    {
        public decimal Amount { get; set; }
        public DateTime Date { get; set; }
        [Key]
        public int ID { get; set; }
        public int StoreID { get; set; }
        public int TenderEntryID { get; set; }
        public int TransactionEntryID { get; set; }
        public int TransactionNumber { get; set; }
        public int VoucherID { get; set; }
        public int voucheronlineID {get;set;}
    }
}
