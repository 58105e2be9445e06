/*
 * Carries one order line as plain auto-properties: the item, its cost and prices, quantities,
 * reason codes and timestamps. It has no logic and no change notification.
 */
using System;
using System.ComponentModel.DataAnnotations;
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Models.Order
{
    public class OrderEntryModel : SynchronizableModel
    {
        public decimal Cost { get; set; }
        public int StoreID { get; set; }
        /// <summary>
        /// ID is the only property marked as the DataAnnotations key. OrderID, ItemID and DetailID
        /// are ordinary values.
        /// </summary>
        [Key]
        public int ID { get; set; }
        public int OrderID { get; set; }
        public int ItemID { get; set; }
        public decimal FullPrice { get; set; }
        public PriceSource PriceSource { get; set; }
        public decimal Price { get; set; }
        public double QuantityOnOrder { get; set; }
        public int SalesRepID { get; set; }
        /// <summary>
        /// Taxable is held as an int here, not a bool.
        /// </summary>
        public int Taxable { get; set; }
        public int DetailID { get; set; }
        public string Description { get; set; }
        public double QuantityRTD { get; set; }
        public DateTime LastUpdated { get; set; }
        public string Comment { get; set; }
        public int DiscountReasonCodeID { get; set; }
        public int ReturnReasonCodeID { get; set; }
        public int TaxChangeReasonCodeID { get; set; }
        /// <summary>
        /// TransactionTime is nullable and may be absent, while LastUpdated always holds a value.
        /// </summary>
        public DateTime? TransactionTime { get; set; }
        public bool IsAddMoney { get; set; }
        public int VoucherID { get; set; }
        public bool IsRecallWorkOrder { get; set; }
    }
}
