/*
 * Plain data holder for a serial record: item, serial number, store, transaction entry, an integer
 * status and a last-updated time.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel.DataAnnotations;

namespace MELDADEX.Central.Communication.Central.ApiExtension.GV.Models
{
    public class SerialDTO
    {
        /// <summary>
        /// Key marks AutoID, not the separate ID property, as the identifying property.
        /// </summary>
        [Key]
        public int AutoID { get; set; }
        public DateTime LastUpdated { get; set; }
        public int StoreID { get; set; }
        public int TransactionEntryID { get; set; }
        public int ID { get; set; }
        public int ItemID { get; set; }
        public string SerialNumber { get; set; }
        public int Status { get; set; }
    }
}
