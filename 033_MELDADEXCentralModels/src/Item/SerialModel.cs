/*
 * Holds one serial number record for an item, with two extra serial number fields, store and
 * transaction links, a status and a pending flag.
 */
namespace MELDADEX.Central.Models.Item
{
    using System.ComponentModel.DataAnnotations;
    using Framework.Attributes;
    using MELDADEX.Central.Models.Enums;
    using System;

    

    public class SerialModel : SynchronizableModel
    {
        public int HQID { get; set; }
        public DateTime LastUpdated { get; set; }
        public string SerialNumber2 { get; set; }
        public string SerialNumber3 { get; set; }
        public int StoreID { get; set; }
        public int TransactionEntryID { get; set; }
        [Key]
        public int ID { get; set; }
        public int ItemID { get; set; }
        [ToStringField(DisplayName = "Number")]
        public string SerialNumber { get; set; }
        public SerialStatus Status { get; set; }
        /// <summary>
        /// Treats ID 0 as not yet stored: ID 0 gives false and ID 42 gives true.
        /// </summary>
        public bool IsNotNew => ID != 0;
        public bool IsPending { get; set; }
    }
}
