using System;

namespace MELDADEX.Central.POS.Extension.Transaction.DTOs
{
    /// <summary>
    /// A global voucher sold or redeemed at this store, as the central voucher extension (039) takes it
    /// (extension/gv/PostVoucher, PostVoucherRedeem).
    /// </summary>
    public class GlobalVoucherDTO
    {
        public string Number { get; set; }
        public decimal Amount { get; set; }
        public decimal Balance { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public int StoreID { get; set; }
        public int voucheronlineID { get; set; }
        public int VoucherID { get; set; }
        public Guid ItemSyncGuid { get; set; }
        public int TransactionEntryID { get; set; }
        public int SerialID { get; set; }
        public Guid SerialSyncGuid { get; set; }
        public bool IsReturnVoucher { get; set; }
        public int TenderEntryID { get; set; }
        public int TransactionNumber { get; set; }
    }
}
