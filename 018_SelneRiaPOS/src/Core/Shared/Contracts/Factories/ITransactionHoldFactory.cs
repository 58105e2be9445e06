namespace SelneRia.POS.Core.Shared.Contracts.Factories
{
    #region Using Directives

    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.MetaData;

    #endregion


    /// <summary>
    /// <para>The ITransactionHoldFactory type.</para>
    /// <para>This type extracted from the framework.</para>
    /// </summary>
    [InterfaceMetadata
    (
        "ITransactionHoldFactory",
        "ITransactionHoldFactory",
        "FFC3F401-4C38-485A-9B28-D0D5A353901E",
        true,
        false,
        "Factory"
    )]
    public interface ITransactionHoldFactory : IFactory<ITransactionHold>, IReadOnlyFactory<ITransactionHold>
    {
        #region Methods
        #region Public
        #region Instance

        /// <summary>
        /// Determines whether this instance is on hold.
        /// </summary>
        /// <returns>
        /// A System.Boolean.
        /// </returns>
        bool IsOnHold();

        #region Orm

        /// <summary>
        /// Deletes the specified model.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>
        /// A System.Boolean.
        /// </returns>
        bool Delete(ITransactionHold model);

        /// <summary>
        /// Deletes the specified identifier.
        /// </summary>
        /// <param name="transactionHoldID">The transaction hold identifier.</param>
        /// <returns>
        /// A System.Boolean.
        /// </returns>
        bool Delete(int transactionHoldID);
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
