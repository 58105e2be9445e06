/*
 * Holds a voucher with its balance, optional expiration date, owning item and store, a serial link
 * and a collection of VoucherEntry records.
 */
namespace MELDADEX.Central.Models.Item
{
    using System.ComponentModel.DataAnnotations;
    using Framework.Attributes;
    using System.Collections.ObjectModel;
    using System;
    using Enums;

    

    public class Voucher : SynchronizableModel
    {
        public decimal Balance { get; set; }
        public DateTime? ExpirationDate { get; set; }
        [Key]
        public int ID { get; set; }
        public int ItemID { get; set; }
        [ToStringField]
        public string Number { get; set; }
        public int StoreID { get; set; }
        public int voucheronlineID { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Derived from SerialStatus and read-only. Available shows Not Sold, Sold shows Sold, and
        /// UnAvailable or any other value shows an empty string.
        /// </summary>
        public string Status
        {
            get
            {
                switch (SerialStatus)
                {
                    case SerialStatus.UnAvailable:
                        return string.Empty;
                    case SerialStatus.Available:
                        return "Not Sold";
                    case SerialStatus.Sold:
                        return "Sold";
                    default:
                        return string.Empty;
                }
            }
        }
        public SerialStatus SerialStatus { get; set; }
        public SerialModel NewSerial { get; set; }
        public int SerialID { get; set; } = 0;
        /// <summary>
        /// Starts as null, so the collection must be created before entries are added.
        /// </summary>
        public ObservableCollection<VoucherEntry> VoucherEntries { get; set; } = null;
   
    }
}
