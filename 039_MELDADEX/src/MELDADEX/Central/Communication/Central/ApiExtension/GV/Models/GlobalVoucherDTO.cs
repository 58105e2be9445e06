/*
 * Flat data holder with no behaviour that puts voucher fields and voucher-entry fields in one
 * object. The voucher fields are balance, expiration, number and store. The entry fields are
 * amount, tender and transaction IDs, plus serial and item IDs and sync Guids.
 */
using System;
using System.Data.SqlClient;

namespace MELDADEX.Central.Communication.Central.ApiExtension.GV.Models
{
    public class GlobalVoucherDTO
    {
        /// <summary>
        /// Balance and Amount are separate decimals, and nothing here derives one from the other.
        /// </summary>
        public decimal Balance { get; set; }
        public decimal Amount { get; set; }
        public byte[] DBTimeStamp { get; set; }
        /// <summary>
        /// Nullable, so a voucher can carry no expiration date.
        /// </summary>
        public DateTime? ExpirationDate { get; set; }
        public int VoucherID { get; set; }
        public int VoucherEntryID { get; set; }
        public int SerialID { get; set; }
        public Guid ItemSyncGuid { get; set; }
        public Guid SerialSyncGuid { get; set; }
        public string Number { get; set; }
        public int StoreID { get; set; }
        public int voucheronlineID { get; set; }
        public int TenderEntryID { get; set; }
        public int TransactionEntryID { get; set; }
        public int TransactionNumber { get; set; } 
        public bool IsReturnVoucher { get; set; }        
    }
}
