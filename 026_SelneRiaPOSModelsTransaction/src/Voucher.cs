/*
 * Data row for one voucher: balance, optional expiry, number, item and store references, a serial
 * status with its text form, its entries and a sync GUID, keyed by ID.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Models.Transaction
{
    public class Voucher : BaseModel, IVoucher
    {
        public decimal Balance { get; set; }
        public DateTime? ExpirationDate { get; set; }
        [Key]
        public int ID { get; set; }
        public int ItemID { get; set; }
        public string Number { get; set; }
        public int StoreID { get; set; }
        public int voucheronlineID { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Read-only text of SerialStatus from the enumeration's ToString, so it changes whenever
        /// SerialStatus does.
        /// </summary>
        public string Status { get { return SerialStatus.ToString(); } }
        public SerialStatus SerialStatus { get; set; }
        public ISerial NewSerial { get; set; }
        /// <summary>
        /// SerialID and NewSerial are independent, and setting one leaves the other unchanged.
        /// </summary>
        public int SerialID { get; set; }
        public ObservableCollection<IVoucherEntry> VoucherEntries { get; set; }
        public bool IsGlobalvoucher { get; set; }
        public Guid ItemSyncGuid { get; set; }
    }
}
