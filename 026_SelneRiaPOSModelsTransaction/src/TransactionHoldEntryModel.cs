/*
 * Holds one held-transaction line as a plain record: item, quantities, pricing, serial numbers,
 * voucher details, reason codes and timestamps, each in its own auto-property. Only
 * ExtendedDescription differs: it goes through the base class's named extended-property store
 * instead of a backing field, so its value lives wherever that base class keeps extended data.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using System;
using System.ComponentModel.DataAnnotations;

namespace SelneRia.POS.Models.Transaction
{
    public class TransactionHoldEntryModel : BaseExtendableModel<ITransactionHoldEntryExt>, ITransactionHoldEntry
    {
        [Key]
        public int ID { get; set; } //PK

        public string EntryKey { get; set; }

        public int StoreID { get; set; }

        public int TransactionHoldID { get; set; }

        public int RecallID { get; set; }

        public string Description { get; set; }

        public double QuantityPurchased { get; set; }

        public double QuantityOnOrder { get; set; }

        public double QuantityRTD { get; set; }

        public double QuantityReserved { get; set; }

        public decimal Price { get; set; }

        public decimal FullPrice { get; set; }

        public PriceSource PriceSource { get; set; }

        public string Comment { get; set; }

        public int DetailID { get; set; }

        public bool Taxable { get; set; }

        public int ItemID { get; set; }

        public int SalesRepID { get; set; }

        public string SerialNumber1 { get; set; }

        public string SerialNumber2 { get; set; }

        public string SerialNumber3 { get; set; }

        public string VoucherNumber { get; set; }

        public DateTime? VoucherExpirationDate { get; set; }

        public int DiscountReasonCodeID { get; set; }

        public int ReturnReasonCodeID { get; set; }

        public int TaxChangeReasonCodeID { get; set; }

        public int ItemTaxID { get; set; }

        public double ComponentQuantityReserved { get; set; }

        public DateTime? TransactionTime { get; set; }

        public bool IsAddMoney { get; set; }

        public int VoucherID { get; set; }

        /// <summary>
        /// Stored under the key "ExtendedDescription"; the getter and setter must use the same key
        /// string, or a read returns whatever the base class yields for a missing entry.
        /// </summary>
        public string ExtendedDescription
        {
            get
            {
                return base.GetExtendedProperty("ExtendedDescription");
            }
            set
            {
                base.SetExtendedProperty("ExtendedDescription", value);
            }
        }
    }
}
