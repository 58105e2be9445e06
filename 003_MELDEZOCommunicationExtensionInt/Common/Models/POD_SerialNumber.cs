using System;

namespace MELDEZO.Communication.Extension.InterStoreTransfer.Common.Models
{
    /// <summary>
    /// A serial number received on an order document's entry (EntryID).
    /// </summary>
    public class POD_SerialNumber
    {
        public int ID { get; set; }

        public int SerialID { get; set; }

        public int EntryID { get; set; }

        public int StoreID { get; set; }

        public int Source { get; set; }

        public string SerialNumber1 { get; set; }

        public string SerialNumber2 { get; set; }

        public string SerialNumber3 { get; set; }

        public Guid SyncGuid { get; set; }
    }
}
