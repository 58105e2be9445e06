namespace MELDEZO.Communication.Extension.InterStoreTransfer.Common.Models
{
    /// <summary>
    /// A Serial row: the serial numbers of one item at one store.
    /// </summary>
    public class Serial
    {
        public int ID { get; set; }

        public int ItemID { get; set; }

        public int StoreID { get; set; }

        public string SerialNumber { get; set; }
    }
}
