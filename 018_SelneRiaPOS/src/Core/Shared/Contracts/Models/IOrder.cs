/*
 * Order header contract: store and id, closed flag, type, time, customer and ship-to ids, and
 * deposit, tax and total amounts. It also holds shipping details, default reason code ids, child
 * collections of tender totals and order entries, and a customer navigation.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    using System;
    using System.Collections.ObjectModel;
    using BaseClasses;
    using Enumerations;

    public interface IOrder : IModel
    {
        int StoreID { get; set; }
        int ID { get; set; }
        bool Closed { get; set; }
        DateTime Time { get; set; }
        TransactionType Type { get; set; }
        string Comment { get; set; }
        int CustomerID { get; set; }
        int ShipToID { get; set; }
        /// <summary>
        /// DepositOverride sits next to Deposit and AdditionalDeposit. As with
        /// ShippingChargeOverride, the contract only stores the flag and imposes no rule on the
        /// amounts.
        /// </summary>
        bool DepositOverride { get; set; }
        decimal Deposit { get; set; }
        decimal AdditionalDeposit { get; set; }
        decimal Tax { get; set; }
        decimal Total { get; set; }
        DateTime LastUpdated { get; set; }
        DateTime ExpirationOrDueDate { get; set; }
        bool Taxable { get; set; }
        int SalesRepID { get; set; }
        string ReferenceNumber { get; set; }
        decimal ShippingChargeOnOrder { get; set; }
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
        /// <summary>
        /// Both collections are settable, so replacing one swaps the instance; handlers attached to
        /// the old collection's CollectionChanged see nothing on the new one.
        /// </summary>
        ObservableCollection<ITenderTotals> TenderTotalsCollection { get; set; }
        ObservableCollection<IOrderEntry> OrderEntryCollection { get; set; }
        ICustomer Customer { get; set; }
    }
}
