/*
 * Plain data holder for one voucher entry: its amount, date, voucher ID, and the store,
 * tender-entry and transaction IDs.
 */
using System;
using System.Data.SqlClient;

namespace MELDADEX.Central.Communication.Central.ApiExtension.GV.Models
{
    public class VoucherEntryDTO 
    {
        public decimal Amount { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// AutoID is the key, kept separate from the ID property.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        public int AutoID { get; set; }
        public int ID { get; set; }
        public int StoreID { get; set; }
        public int TenderEntryID { get; set; }
        public int TransactionEntryID { get; set; }
        public int TransactionNumber { get; set; }
        public int VoucherID { get; set; }
        public int voucheronlineID { get; set; }
    }
}
