/*
 * Describes a held transaction as one flat record: header settings such as transaction type, price
 * level, discount method and percent, tax flag, return mode, customer, sales rep and ship-to ids,
 * earlier deposit, payment and tax totals, shipping details and default reason-code ids. It
 * extends IModel and INotifyPropertyChanged and carries InterfaceMetadata, with ID marked [Key].
 * ITransactionHoldEntry has an int TransactionHoldID of the same type as this ID.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata("ITransactionHold", "ITransactionHold", "DB75D61B-5781-41E2-80CD-A4CB0A0CAF57", true, false, "Model")]
    public interface ITransactionHold : IModel, INotifyPropertyChanged
    {
        #region member description comments

        /// <summary>
        /// Gets or sets ID as Key.
        /// </summary>
        [Key]
        int ID { get; set; }

        int StoreID { get; set; }

        TransactionType TransactionType { get; set; }

        string HoldComment { get; set; }

        int RecallID { get; set; }

        string Comment { get; set; }

        PriceLevel PriceLevel { get; set; }

        DiscountMethod DiscountMethod { get; set; }

        /// <summary>
        /// DiscountPercent is a double while the money fields here are decimal; C# has no implicit
        /// conversion between the two, so applying it to a decimal amount needs an explicit cast,
        /// e.g. (decimal)12.5 before multiplying.
        /// </summary>
        double DiscountPercent { get; set; }

        bool Taxable { get; set; }

        int CustomerID { get; set; }

        decimal DeltaDeposit { get; set; }

        bool DepositOverride { get; set; }

        decimal DepositPrevious { get; set; }

        decimal PaymentsPrevious { get; set; }

        decimal TaxPrevious { get; set; }

        int SalesRepID { get; set; }

        int ShipToID { get; set; }

        /// <summary>
        /// TransactionTime and ExpirationOrDueDate are non-nullable DateTime, so a value left at
        /// its default holds DateTime.MinValue rather than null.
        /// </summary>
        DateTime TransactionTime { get; set; }

        DateTime ExpirationOrDueDate { get; set; }

        bool ReturnMode { get; set; }

        string ReferenceNumber { get; set; }

        decimal ShippingChargePurchased { get; set; }

        bool ShippingChargeOverride { get; set; }

        int ShippingServiceID { get; set; }

        string ShippingTrackingNumber { get; set; }

        string ShippingNotes { get; set; }

        int ReasonCodeID { get; set; }

        int ExchangeID { get; set; }

        int ChannelType { get; set; }

        int DefaultDiscountReasonCodeID { get; set; }

        int DefaultReturnReasonCodeID { get; set; }

        int DefaultTaxChangeReasonCodeID { get; set; }

        int BatchNumber { get; set; }

        #endregion
    }
}
