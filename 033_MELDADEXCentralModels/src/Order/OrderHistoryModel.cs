using System;
using System.ComponentModel.DataAnnotations;

namespace MELDADEX.Central.Models.Order
{
    /// <summary>
    /// Represents a model object for an order history.
    /// </summary>
    public class OrderHistoryModel: SynchronizableModel
    {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>
        /// The ID.
        /// </value>
        [Key]
        public int ID { get; set; }

        /// <summary>
        /// Gets or sets the store ID.
        /// </summary>
        /// <value>
        /// The store ID.
        /// </value>
        public int StoreID { get; set; }

        /// <summary>
        /// Gets or sets the batch number.
        /// </summary>
        /// <value>
        /// The batch number.
        /// </value>
        public int BatchNumber { get; set; }

        /// <summary>
        /// Gets or sets the date.
        /// </summary>
        /// <value>
        /// The date.
        /// </value>
        public DateTime Date { get; set; }

        /// <summary>
        /// Gets or sets the order ID.
        /// </summary>
        /// <value>
        /// The order ID.
        /// </value>
        public int OrderID { get; set; }

        /// <summary>
        /// Gets or sets the cashier ID.
        /// </summary>
        /// <value>
        /// The cashier ID.
        /// </value>
        public int CashierID { get; set; }

        /// <summary>
        /// Gets or sets the delta deposit.
        /// </summary>
        /// <value>
        /// The delta deposit.
        /// </value>
        public decimal DeltaDeposit { get; set; }

        /// <summary>
        /// Gets or sets the transaction number.
        /// </summary>
        /// <value>
        /// The transaction number.
        /// </value>
        public int TransactionNumber { get; set; }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>
        /// The comment.
        /// </value>
        public string Comment { get; set; }
    }
}
