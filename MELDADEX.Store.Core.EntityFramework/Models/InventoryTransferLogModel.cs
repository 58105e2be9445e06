/*
 * Describes one stock movement of an item in a store as plain values. InventoryTransferLogService
 * inserts it, and its SQL binds each property by name.
 */
using MELDADEX.Store.Core.EntityFramework.Enums;
using System;

namespace MELDADEX.Store.Core.EntityFramework.Models
{
    /// <summary>
    /// A row of dbo.InventoryTransferLog: one stock movement of an item.
    /// </summary>
    public class InventoryTransferLogModel
    {
        public int Id { get; set; }
        public int ItemId { get; set; }
        public int StoreId { get; set; }
        public int CashierId { get; set; }
        public int ReasonCodeId { get; set; }
        public int ReferenceId { get; set; }
        public int ReferenceEntryId { get; set; }
        /// <summary>
        /// Quantity and ComputedQuantity are double, so fractional quantities are allowed, while
        /// Cost is decimal.
        /// </summary>
        public double Quantity { get; set; }
        public double ComputedQuantity { get; set; }
        public DateTime DateTransferred { get; set; }
        public TransferType Type { get; set; }
        public decimal Cost { get; set; }
        public Guid SyncGuid { get; set; }
    }
}
