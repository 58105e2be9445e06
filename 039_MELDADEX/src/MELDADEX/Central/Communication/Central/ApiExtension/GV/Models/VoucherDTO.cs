/*
 * Plain data holder for a voucher: balance, expiration, number, store and item IDs, description, a
 * serial link with its status, and an IsGlobalvoucher flag.
 */
using System;
using System.Data.SqlClient;

namespace MELDADEX.Central.Communication.Central.ApiExtension.GV.Models
{
    public class VoucherDTO 
    {
        public decimal Balance { get; set; }
        public byte[] DBTimeStamp { get; set; }
        /// <summary>
        /// Nullable, so no expiration date is a valid state.
        /// </summary>
        public DateTime? ExpirationDate { get; set; }
        public int ID { get; set; }
        /// <summary>
        /// AutoID, not ID, is marked as the key.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        public int AutoID { get; set; }
        public int ItemID { get; set; }
        public string Number { get; set; }
        public int StoreID { get; set; }
        public int voucheronlineID { get; set; }
        public string Description { get; set; }        
        /// <summary>
        /// Unlike the other properties, Status has only a getter, so it can be set only in a
        /// constructor.
        /// </summary>
        public string Status { get; }
        public int SerialStatus { get; set; }
        public int SerialID { get; set; }
        public Guid ItemSyncGuid { get; set; }
        public bool IsGlobalvoucher { get; set; }        
    }
}
