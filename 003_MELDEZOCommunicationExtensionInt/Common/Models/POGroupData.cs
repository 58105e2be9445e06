namespace MELDEZO.Communication.Extension.InterStoreTransfer.Common.Models
{
    /// <summary>
    /// The data of a purchase order's group: the order reported on, and whether the group carried
    /// its serial numbers.
    /// </summary>
    public class POGroupData
    {
        public string PONumber { get; set; }

        public int StoreId { get; set; }

        public bool IsSerial { get; set; }
    }
}
