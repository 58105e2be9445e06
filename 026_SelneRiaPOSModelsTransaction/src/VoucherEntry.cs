/*
 * Data row recording one decimal amount applied to a voucher on a date, with store, tender entry,
 * transaction and transaction entry references and the voucher IDs, keyed by ID.
 */
using System;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public class VoucherEntry : BaseModel, IVoucherEntry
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
        public int voucheronlineID { get; set; }
    }
}
