namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region Using Directives
    using System;
    using System.Linq;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.MetaData;
    #endregion

    /// <summary>
    /// <para>
    /// The IAccountReceivable type.
    /// <para>This type extracted from the framework.</para>
    /// </para>
    /// </summary>
    [InterfaceMetadata
    (
        "IAccountReceivable",
        "IAccountReceivable",
        "A170D2E3-DFAF-4372-AB36-5C3790CA7BA6",
        true,
        false,
        "Model"
    )]
    public interface IAccountReceivable : IModel
    {
        #region Properties

        #region Public

        #region Instance

        #region ReadWrite

        /// <summary>
        /// Gets or sets the reference.
        /// </summary>
        /// <value>
        /// The reference.
        /// </value>
        string Reference { get; set; }

        /// <summary>
        /// Gets or sets the balance.
        /// </summary>
        /// <value>
        /// The balance.
        /// </value>
        decimal Balance { get; set; }

        /// <summary>
        /// Gets or sets the due date.
        /// </summary>
        /// <value>
        /// The due date.
        /// </value>
        DateTime DueDate { get; set; }

        /// <summary>
        /// Gets or sets the original amount.
        /// </summary>
        /// <value>
        /// The original amount.
        /// </value>
        decimal OriginalAmount { get; set; }

        /// <summary>
        /// Gets or sets the original date.
        /// </summary>
        /// <value>
        /// The original date.
        /// </value>
        DateTime OriginalDate { get; set; }

        /// <summary>
        /// Gets or sets the payment.
        /// </summary>
        /// <value>
        /// The payment.
        /// </value>
        decimal Payment { get; set; }

        /// <summary>
        /// Gets or sets the previous balance.
        /// </summary>
        /// <value>
        /// The previous balance.
        /// </value>
        decimal PreviousBalance { get; set; }

        /// <summary>
        /// Gets or sets the transaction number.
        /// </summary>
        /// <value>
        /// The transaction number.
        /// </value>
        string TransactionNumber { get; set; }

        #endregion

        #endregion

        #endregion

        #endregion
    }
}
