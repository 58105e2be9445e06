namespace SelneRia.POS.Core.Shared.Contracts.Factories
{
    #region Using Directives

    using System.Collections.Generic;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.MetaData;

    #endregion


    /// <summary>
    /// <para>The IDepartmentSalesFactory type.</para>
    /// <para>This type extracted from the framework.</para>
    /// </summary>
    [InterfaceMetadata
    (
        "IDepartmentSalesFactory",
        "IDepartmentSalesFactory",
        "3e3893e8-3510-4089-b144-f6bb443221f6",
        true,
        false,
        "Factory"
    )]
    public interface IDepartmentSalesFactory : IReadOnlyFactory<IDepartmentSales>
    {
        #region Methods
        #region Public
        #region Instance
        #region Read

        /// <summary>
        /// Slices.DepartmentSales the collection.
        /// </summary>
        /// <param name="batchNumber">The batch number.</param>
        /// <param name="registerId">The register identifier.</param>
        /// <returns>
        /// A collection of IDepartmentSales.
        /// </returns>
        IEnumerable<IDepartmentSales> GetDepartmentCollectionByBatchNumberAndRegisterID(string batchNumber, string registerId);
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
