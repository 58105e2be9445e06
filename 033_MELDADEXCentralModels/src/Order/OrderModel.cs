using System;
using System.ComponentModel.DataAnnotations;
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Models.Order
{
    /// <summary>
    /// Model class of Order
    /// </summary>
    public class OrderModel:SynchronizableModel
    {
        #region Mandatory

        /// <summary>
        /// Gets or sets  the store ID.
        /// </summary>
        /// <value>
        /// The store ID.
        /// </value>
        public int StoreID { get; set; }

        /// <summary>
        /// Key field. Order ID.
        /// Has to be unique.
        /// </summary> 
        [Key]
        public int ID { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="OrderModel"/> is closed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if closed; otherwise, <c>false</c>.
        /// </value>
        public bool Closed { get; set; }

        /// <summary>
        /// Gets or sets the time.
        /// </summary>
        /// <value>
        /// The time.
        /// </value>
        public DateTime Time { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public TransactionType Type { get; set; }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>
        /// The comment.
        /// </value>
        public string Comment { get; set; }

        /// <summary>
        /// Gets or sets the customer ID.
        /// </summary>
        /// <value>
        /// The customer ID.
        /// </value>
        public int CustomerID { get; set; }

        /// <summary>
        /// Gets or sets the ship to ID.
        /// </summary>
        /// <value>
        /// The ship to ID.
        /// </value>
        public int ShipToID { get; set; }

        /// <summary>
        /// Gets or sets the deposit override.
        /// </summary>
        /// <value>
        /// The deposit override.
        /// </value>
        public bool DepositOverride { get; set; }

        /// <summary>
        /// Gets or sets the deposit.
        /// </summary>
        /// <value>
        /// The deposit.
        /// </value>
        public decimal Deposit { get; set; }

        /// <summary>
        /// Gets or sets the additional deposit.
        /// </summary>
        /// <value>
        /// The additional deposit.
        /// </value>
        public decimal AdditionalDeposit { get; set; }

        /// <summary>
        /// Gets or sets the tax.
        /// </summary>
        /// <value>
        /// The tax.
        /// </value>
        public decimal Tax { get; set; }

        /// <summary>
        /// Gets or sets the total.
        /// </summary>
        /// <value>
        /// The total.
        /// </value>
        public decimal Total { get; set; }

        /// <summary>
        /// Gets or sets the last updated.
        /// </summary>
        /// <value>
        /// The last updated.
        /// </value>
        public DateTime LastUpdated { get; set; }

        /// <summary>
        /// Gets or sets the expiration or due date.
        /// </summary>
        /// <value>
        /// The expiration or due date.
        /// </value>
        public DateTime ExpirationOrDueDate { get; set; }

        /// <summary>
        /// Gets or sets the taxable.
        /// </summary>
        /// <value>
        /// The taxable.
        /// </value>
        public bool Taxable { get; set; }

        /// <summary>
        /// Gets or sets the sales representative ID.
        /// </summary>
        /// <value>
        /// The sales representative ID.
        /// </value>
        public int SalesRepID { get; set; }

        /// <summary>
        /// Gets or sets the reference number.
        /// </summary>
        /// <value>
        /// The reference number.
        /// </value>
        [MELDADEX.Framework.Attributes.ToStringField(DisplayName = "Ref Number")]
        public string ReferenceNumber { get; set; }

        /// <summary>
        /// Gets or sets the shipping charge on order.
        /// </summary>
        /// <value>
        /// The shipping charge on order.
        /// </value>
        public decimal ShippingChargeOnOrder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [shipping charge override].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [shipping charge override]; otherwise, <c>false</c>.
        /// </value>
        public bool ShippingChargeOverride { get; set; }

        /// <summary>
        /// Gets or sets the shipping service ID.
        /// </summary>
        /// <value>
        /// The shipping service ID.
        /// </value>
        public int ShippingServiceID { get; set; }

        /// <summary>
        /// Gets or sets the shipping tracking number.
        /// </summary>
        /// <value>
        /// The shipping tracking number.
        /// </value>
        public string ShippingTrackingNumber { get; set; }

        /// <summary>
        /// Gets or sets the shipping notes.
        /// </summary>
        /// <value>
        /// The shipping notes.
        /// </value>
        public string ShippingNotes { get; set; }

        /// <summary>
        /// Gets or sets the reason code ID.
        /// </summary>
        /// <value>
        /// The reason code ID.
        /// </value>
        public int ReasonCodeID { get; set; }

        /// <summary>
        /// Gets or sets the exchange ID.
        /// </summary>
        /// <value>
        /// The exchange ID.
        /// </value>
        public int ExchangeID { get; set; }

        /// <summary>
        /// Gets or sets the type of the channel.
        /// </summary>
        /// <value>
        /// The type of the channel.
        /// </value>
        public int ChannelType { get; set; }

        /// <summary>
        /// Gets or sets the default discount reason code ID.
        /// </summary>
        /// <value>
        /// The default discount reason code ID.
        /// </value>
        public int DefaultDiscountReasonCodeID { get; set; }

        /// <summary>
        /// Gets or sets the default return reason code ID.
        /// </summary>
        /// <value>
        /// The default return reason code ID.
        /// </value>
        public int DefaultReturnReasonCodeID { get; set; }

        /// <summary>
        /// Gets or sets the default tax change reason code ID.
        /// </summary>
        /// <value>
        /// The default tax change reason code ID.
        /// </value>
        public int DefaultTaxChangeReasonCodeID { get; set; }
        #endregion
    }
}
