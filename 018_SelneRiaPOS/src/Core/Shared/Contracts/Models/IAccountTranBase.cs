namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region Using Directives
    using System.Linq;
    using SelneRia.POS.Core.Shared.MetaData;
    #endregion

    /// <summary>
    /// <para>The IAccountTranBase type.</para>
    /// <para>This type extracted from the framework.</para>
    /// </summary>
    [InterfaceMetadata
    (
        "IAccountTranBase",
        "IAccountTranBase",
        "5C0CBD3F-F843-40E8-8F63-2A0E6B91DD84",
        true,
        false,
        "Model"
    )]
    public interface IAccountTranBase
    {
        #region Properties
        #region Public
        #region Instance
        #region ReadWrite

        /// <summary>
        /// Gets a value indicating whether this instance can update reference.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can update reference; otherwise, <c>false</c>.
        /// </value>
        bool CanUpdateReference { get; }

        /// <summary>
        /// Gets the account receivable transaction identifier.
        /// </summary>
        /// <value>
        /// The account receivable transaction identifier.
        /// </value>
        int ARTransactionID { get; }

        /// <summary>
        /// Gets a value indicating whether [transaction cancelled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [transaction cancelled]; otherwise, <c>false</c>.
        /// </value>
        bool TransactionCancelled { get; }
        #endregion
        #endregion
        #endregion
        #endregion

        #region Methods
        #region Public
        #region Instance
        #region Write

        /// <summary>
        /// Posts the transaction.
        /// </summary>
        /// <param name="prefix">The prefix.</param>
        /// <param name="referenceNumber">The reference number.</param>
        void PostTransaction(string prefix, int referenceNumber);

        /// <summary>
        /// Updates the transaction reference.
        /// </summary>
        /// <param name="prefix">The prefix.</param>
        /// <param name="transactionNumber">The transaction number.</param>
        void UpdateTransactionReference(string prefix, int transactionNumber);

        /// <summary>
        /// Removes the account receivable entries on transaction cancelled.
        /// </summary>
        void RemoveAREntriesOnTransactionCancelled();
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
