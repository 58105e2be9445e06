/*
 * Plain log row for one inventory movement with no logic: integer references to item, store,
 * cashier, reason code and reference records, float quantity, cost and computed quantity, transfer
 * time, batch number and InventoryTransferLogType, keyed by ID.
 */
using System;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Models.Transaction
{
    public class InventoryTransferLogModel : BaseModel, IInventoryTransferLog
    {
        [Key]
        public int ID { get; set; }
        public int ItemID { get; set; }
        public int DetailID { get; set; }
        public float Quantity { get; set; }
        public DateTime DateTransferred { get; set; }
        public int StoreID { get; set; }
        public int ReferenceID { get; set; }
        public int ReasonCodeID { get; set; }
        public int CashierID { get; set; }
        public InventoryTransferLogType Type { get; set; }
        public int ReferenceEntryID { get; set; }
        public float Cost { get; set; }
        public int BatchNumber { get; set; }
        /// <summary>
        /// Stored as given; nothing in this class derives it from Quantity.
        /// </summary>
        public float ComputedQuantity { get; set; }
        public ISerial Serial { get; set; }
    }
}
