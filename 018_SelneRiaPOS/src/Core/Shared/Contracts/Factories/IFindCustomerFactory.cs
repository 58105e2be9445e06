namespace SelneRia.POS.Core.Shared.Contracts.Factories
{
    #region Using Directives
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.MetaData;
    #endregion

    /// <summary>
    /// <para>The IFindCustomerFactory type.</para>
    /// <para>This type extracted from the framework.</para>
    /// </summary>
    [InterfaceMetadata
    (
        "IFindCustomerFactory",
        "IFindCustomerFactory",
        "4BFCFBFA-384C-4E67-B57A-D00177AB53BB",
        true,
        false,
        "Factory"
    )]
    public interface IFindCustomerFactory
    {
        #region Methods

        #region Public

        #region Instance

        #region Read

        /// <summary>
        /// Customers the get all attribute.
        /// </summary>
        /// <returns>
        /// A collection of IFindCustomerColumn.
        /// </returns>
        ObservableCollection<IFindCustomerColumn> Customer_GetAllAttribute();

        /// <summary>
        /// Customers the search base customer by criteria and list attribute.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <param name="listAttribute">The list attribute.</param>
        /// <returns>
        /// A collection of IBaseCustomer.
        /// </returns>
        ObservableCollection<IBaseCustomer> Customer_SearchBaseCustomerByCriteriaAndListAttribute(string searchCriteria, List<string> listAttribute);
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
