/*
 * Carries the header values of a held transaction: store, customer, sales rep, price level,
 * discount method, and amounts carried from earlier such as deposit, payments and tax. It also
 * holds shipping details and default reason codes. There is no behavior here, and every member is
 * a plain settable property. ID carries the DataAnnotations [Key] attribute, so mappers that read
 * it, such as Entity Framework, treat ID as the primary key.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using System;
using System.ComponentModel.DataAnnotations;

namespace SelneRia.POS.Models.Transaction
{
    public class TransactionHoldModel : BaseModel, ITransactionHold
    {
        #region Properties

        /// <summary>
        /// Marks ID as the key, so a second property named ID elsewhere is not needed for the
        /// mapping to find it.
        /// </summary>
        [Key]
        public int ID { get; set; }

        public int StoreID { get; set; }
        public TransactionType TransactionType { get; set; }

        public string HoldComment { get; set; }
        public int RecallID { get; set; }
        public string Comment { get; set; }
        public PriceLevel PriceLevel { get; set; }
        public DiscountMethod DiscountMethod { get; set; }
        /// <summary>
        /// A double percentage, while the money fields below are decimal.
        /// </summary>
        public double DiscountPercent { get; set; }
        public bool Taxable { get; set; }
        public int CustomerID { get; set; }
        public decimal DeltaDeposit { get; set; }
        public bool DepositOverride { get; set; }
        public decimal DepositPrevious { get; set; }
        public decimal PaymentsPrevious { get; set; }
        public decimal TaxPrevious { get; set; }
        public int SalesRepID { get; set; }
        public int ShipToID { get; set; }
        public DateTime TransactionTime { get; set; }
        public DateTime ExpirationOrDueDate { get; set; }
        public bool ReturnMode { get; set; }
        public string ReferenceNumber { get; set; }
        public decimal ShippingChargePurchased { get; set; }
        public bool ShippingChargeOverride { get; set; }
        public int ShippingServiceID { get; set; }
        public string ShippingTrackingNumber { get; set; }
        public string ShippingNotes { get; set; }
        public int ReasonCodeID { get; set; }
        public int ExchangeID { get; set; }

        /// <summary>
        /// A raw int rather than an enum like TransactionType, so any integer value is accepted
        /// here with no range check.
        /// </summary>
        public int ChannelType { get; set; }

        public int DefaultDiscountReasonCodeID { get; set; }
        public int DefaultReturnReasonCodeID { get; set; }
        public int DefaultTaxChangeReasonCodeID { get; set; }

        public int BatchNumber { get; set; }

        #endregion        
    }
}
