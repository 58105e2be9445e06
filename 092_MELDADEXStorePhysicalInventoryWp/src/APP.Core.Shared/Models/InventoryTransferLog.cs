/*
 * A plain data record that implements IInventoryTransferLog. It carries ids, two quantities, a
 * transfer date, a type code, a cost and a sync Guid, and it has no behaviour of its own.
 */
using MELDADEX.APP.Core.Shared.Contracts;
using System;

namespace MELDADEX.APP.Core.Shared.Models
{
    /// <summary>
    /// The class holds only auto-properties with no validation. Any field left unset keeps its
    /// type's default: 0 for numbers, DateTime.MinValue for the date and Guid.Empty for SyncGuid.
    /// </summary>
    public class InventoryTransferLog : IInventoryTransferLog
    {
        public int ID { get; set; }
        public int ItemID { get; set; }
        public int DetailID { get; set; }
        public int StoreID { get; set; }
        public int CashierID { get; set; }
        public int ReasonCodeID { get; set; }
        public int ReferenceID { get; set; }
        public int ReferenceEntryID { get; set; }
        public double Quantity { get; set; }
        public double ComputedQuantity { get; set; }
        public DateTime DateTransferred { get; set; }
        public short Type { get; set; }
        public decimal Cost { get; set; }
        public Guid SyncGuid { get; set; }
    }
}
