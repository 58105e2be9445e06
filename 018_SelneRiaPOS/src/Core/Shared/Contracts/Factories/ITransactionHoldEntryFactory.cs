namespace SelneRia.POS.Core.Shared.Contracts.Factories
{
    #region Using Directives

    using System.Collections.Generic;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.MetaData;

    #endregion


    /// <summary>
    /// <para>The ITransactionHoldEntryFactory type.</para>
    /// <para>This type extracted from the framework.</para>
    /// </summary>
    [InterfaceMetadata
    (
        "ITransactionHoldEntryFactory",
        "ITransactionHoldEntryFactory",
        "208C27D5-778F-4539-A97F-10217A7E72F9",
        true,
        false,
        "Factory"
    )]
    public interface ITransactionHoldEntryFactory : IFactory<ITransactionHoldEntry>, IReadOnlyFactory<ITransactionHoldEntry>
    {
        #region Methods
        #region Public
        #region Instance
        #region Orm

        /// <summary>
        /// Deletes the specified model.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>
        /// A System.Boolean.
        /// </returns>
        bool Delete(ITransactionHoldEntry model);

        /// <summary>
        /// Deletes the specified identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>
        /// A System.Boolean.
        /// </returns>
        bool Delete(int id);

        /// <summary>
        /// Deletes the by hold identifier.
        /// </summary>
        /// <param name="holdId">The hold identifier.</param>
        void DeleteByHoldId(int holdId);
        #endregion
        #region Read

        /// <summary>
        /// Slices.TransactionHoldEntry the collection.
        /// </summary>
        /// <param name="transactionNumber">The transaction number.</param>
        /// <returns>
        /// A collection of ITransactionHoldEntry.
        /// </returns>
        IEnumerable<ITransactionHoldEntry> GetCollectionByTransactionNumber(int transactionNumber);
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
