namespace SelneRia.POS.Core.Shared.Contracts.Factories
{
    #region Using Directives

    using System.Collections.Generic;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.MetaData;

    #endregion

    /// <summary>
    /// <para>The IBatchFactory type.</para>
    /// <para>This type extracted from the framework.</para>
    /// </summary>
    [InterfaceMetadata
    (
        "IBatchFactory",
        "IBatchFactory",
        "3e3893e8-3510-4089-b144-f6bb443221f6",
        true,
        false,
        "Factory"
    )]
    public interface IBatchFactory : IFactory<IBatch>, IReadOnlyFactory<IBatch>
    {
        #region Methods
        #region Public
        #region Instance
        #region Read

        /// <summary>
        /// Gets the by identifier and status.
        /// </summary>
        /// <param name="batchNumber">The batch number.</param>
        /// <returns>
        /// A IBatch.
        /// </returns>
        IBatch GetByBatchNumber(int batchNumber);

        /// <summary>
        /// Gets the full by identifier and status.
        /// </summary>
        /// <param name="batchNumber">The batch number.</param>
        /// <returns>
        /// A IBatch.
        /// </returns>
        IBatch GetFullByBatchNumber(int batchNumber);

        /// <summary>
        /// Slices.Batch the collection.
        /// </summary>
        /// <param name="registerID">The register identifier.</param>
        /// <returns>
        /// A collection of IBatch.
        /// </returns>
        IEnumerable<IBatch> GetCollectionByRegisterID(int registerID);

        /// <summary>
        /// Gets the collection by identifier.
        /// </summary>
        /// <param name="registerID">The register identifier.</param>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <returns>
        /// A collection of IBatch.
        /// </returns>
        IEnumerable<IBatch> GetCollectionByRegisterID(int registerID, string searchCriteria);
        /// <summary>
        /// Overload of GetCurrentOpenBatch that also takes the connection string of the data store
        /// to read from.
        /// </summary>
        IBatch GetCurrentOpenBatch(string connectionString, int registerID);
        /// <summary>
        /// Gets batches by a search criteria string alone, with no register identifier, unlike the
        /// GetCollectionByRegisterID overloads.
        /// </summary>
        IEnumerable<IBatch> GetCollectionBySearchCriteria(string searchCriteria);
        /// <summary>
        /// Gets the current open batch for the register without a connection string argument.
        /// </summary>
        IBatch GetCurrentOpenBatch(int registerID);
        /// <summary>
        /// Returns only the number of the register's current open batch, not the IBatch record.
        /// </summary>
        int GetCurrentOpenBatchNumber(int registerID);
        /// <summary>
        /// Gets the batches of one register from a start batch number to an end batch number, for
        /// the ZZ report.
        /// </summary>
        IEnumerable<IBatch> Batch_GetForZZReport(int registerID, int startBatchNumber, int endBatchNumber);
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
