/*
 * Represents an order header: store, customer, type, deposits, tax and total, shipping details and
 * default reason codes. Its lines are in OrderEntryCollection and its tender totals sit alongside.
 * It is a plain property bag on BaseModel, and nothing here works out Tax or Total from the lines,
 * so callers keep them consistent.
 */
namespace SelneRia.POS.Models.Transaction
{
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.Enumerations;
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel.DataAnnotations;

    public class OrderModel : BaseModel, IOrder
    {
        public int StoreID { get; set; }

        /// <summary>
        /// [Key] marks ID as the entity key, while StoreID is an ordinary property.
        /// </summary>
        [Key]
        public int ID { get; set; }

        public bool Closed { get; set; }

        public DateTime Time { get; set; }

        public TransactionType Type { get; set; }

        public string Comment { get; set; }

        public int CustomerID { get; set; }

        public int ShipToID { get; set; }

        public bool DepositOverride { get; set; }

        public decimal Deposit { get; set; }

        public decimal AdditionalDeposit { get; set; }

        public decimal Tax { get; set; }

        public decimal Total { get; set; }

        public DateTime LastUpdated { get; set; }

        public DateTime ExpirationOrDueDate { get; set; }

        /// <summary>
        /// Taxable is a bool here, unlike the int Taxable on OrderEntryModel.
        /// </summary>
        public bool Taxable { get; set; }

        public int SalesRepID { get; set; }

        public string ReferenceNumber { get; set; }

        public decimal ShippingChargeOnOrder { get; set; }

        public bool ShippingChargeOverride { get; set; }

        public int ShippingServiceID { get; set; }

        public string ShippingTrackingNumber { get; set; }

        public string ShippingNotes { get; set; }

        public int ReasonCodeID { get; set; }

        public int ExchangeID { get; set; }

        public int ChannelType { get; set; }

        public int DefaultDiscountReasonCodeID { get; set; }

        public int DefaultReturnReasonCodeID { get; set; }

        public int DefaultTaxChangeReasonCodeID { get; set; }

        public ObservableCollection<ITenderTotals> TenderTotalsCollection { get; set; }

        /// <summary>
        /// This collection starts as null, so a caller must assign it before adding lines.
        /// </summary>
        public ObservableCollection<IOrderEntry> OrderEntryCollection { get; set; }

        /// <summary>
        /// Customer is set apart from CustomerID, and this class does not sync them.
        /// </summary>
        public ICustomer Customer { get; set; }
    }
}
