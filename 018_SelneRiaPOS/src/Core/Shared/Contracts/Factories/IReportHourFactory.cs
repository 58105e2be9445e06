namespace SelneRia.POS.Core.Shared.Contracts.Factories
{
    #region Using Directives

    using System.Collections.Generic;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.MetaData;


    #endregion


    /// <summary>
    /// <para>The IReportHourFactory type.</para>
    /// <para>This type extracted from the framework.</para>
    /// </summary>
    [InterfaceMetadata
    (
        "IReportHourFactory",
        "IReportHourFactory",
        "B15FE5C4-5565-4692-B4A7-13E4328B33EC",
        true,
        false,
        "Factory"
    )]
    public interface IReportHourFactory : IReadOnlyFactory<IReportHour>
    {
        #region Methods
        #region Public
        #region Instance
        #region Read

        /// <summary>
        /// Slices.ReportHour the collection.
        /// </summary>
        /// <param name="batchNumber">The batch number.</param>
        /// <param name="registerId">The register identifier.</param>
        /// <returns>
        /// A collection of IReportHour.
        /// </returns>
        IEnumerable<IReportHour> GetCollectionByBatchNumberAndRegisterID(string batchNumber, string registerId);
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
