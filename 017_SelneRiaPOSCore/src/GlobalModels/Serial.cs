/*
 * A Serial row as settable properties implementing ISerial. ID is the key, and IsNotNew is derived
 * from it, so a record counts as new until its ID is something other than 0. IsPending and
 * IsSelected are plain flags, and nothing here sets them.
 */
using System;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Core.GlobalModels
{
    /// <summary>A serial number of an item (the Serial table).</summary>
    public class Serial : BaseModel, ISerial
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
        public string SerialNumber { get; set; }
        public SerialStatus Status { get; set; }
        public bool IsNotNew { get { return ID != 0; } }
        public bool IsPending { get; set; }
        public bool IsSelected { get; set; }
    }
}
