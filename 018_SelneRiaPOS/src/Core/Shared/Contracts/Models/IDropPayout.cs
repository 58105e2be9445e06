using SelneRia.POS.Core.Shared.BaseClasses;
using System;
using System.ComponentModel;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// The Interface of Drop Payout Model
    /// </summary>
    [MetaData.InterfaceMetadata("IDropPayout", "IDropPayout", "4CBF283D-3A35-4AA4-9E1C-0B256BFC5F86", true, false, "Model")]
    public interface IDropPayout : IModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the dropPayout id.
        /// </summary>
        /// <value>The dropPayout id.</value>
        int ID { get; set; }

        /// <summary>
        /// Gets or sets the store id.
        /// </summary>
        /// <value>The store id.</value>
        int StoreID { get; set; }

        /// <summary>
        /// Gets or sets the batch number.
        /// </summary>
        /// <value>The batch number.</value>
        int BatchNumber { get; set; }

        /// <summary>
        /// Gets or sets the time of the droppayout transaction.
        /// </summary>
        /// <value>The time of the droppayout transaction.</value>
        DateTime Time { get; set; }

        /// <summary>
        /// Gets or sets the id of the cashier who initiates the drop/payout transaction.
        /// </summary>
        /// <value>The cashier id.</value>
        int CashierID { get; set; }

        /// <summary>
        /// Gets or sets the amount.
        /// </summary>
        /// <value>The amount.</value>
        float Amount { get; set; }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>The comment.</value>
        string Comment { get; set; }

        /// <summary>
        /// Gets or sets the recipient.
        /// </summary>
        /// <value>The recipient.</value>
        string Recipient { get; set; }

        /// <summary>
        /// Gets or sets the reason code id.
        /// </summary>
        /// <value>The reason code id.</value>
        int ReasonCodeID { get; set; }
    }
}
