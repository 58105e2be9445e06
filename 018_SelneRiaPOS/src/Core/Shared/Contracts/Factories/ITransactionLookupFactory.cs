namespace SelneRia.POS.Core.Shared.Contracts.Factories
{
    #region Using Directives

    using System.Collections.Generic;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.MetaData;
    #endregion

    /// <summary>
    /// <para>The ITransactionLookupFactory type.</para>
    /// <para>This type extracted from the framework.</para>
    /// </summary>
    [InterfaceMetadata
    (
        "ITransactionLookupFactory",
        "ITransactionLookupFactory",
        "62AEC26A-10B0-43C6-80BA-62D4B81237C0",
        true,
        false,
        "Factory"
    )]
    public interface ITransactionLookupFactory : IReadOnlyFactory<ITransactionLookupModel>
    {
        #region Methods
        #region Public
        #region Instance
        #region Read

        /// <summary>
        /// Transactions the lookup get recall transactions by cutomer identifier and search criteria.
        /// </summary>
        /// <param name="customerID">The customer identifier.</param>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <returns>
        /// A collection of ITransactionLookupModel.
        /// </returns>
        IEnumerable<ITransactionLookupModel> GetRecallTransactionsByCutomerIDAndSearchCriteria(int customerID, string searchCriteria);

        /// <summary>
        /// Transactions the lookup get recall transactions by search criteria.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <returns>
        /// A collection of ITransactionLookupModel.
        /// </returns>
        IEnumerable<ITransactionLookupModel> GetRecallTransactionsBySearchCriteria(string searchCriteria);

        /// <summary>
        /// Transactions the lookup get recall transactions by search criteria.
        /// </summary>
        /// <param name="searchField">The search field.</param>
        /// <param name="searchValue">The search value.</param>
        /// <returns>
        /// A collection of ITransactionLookupModel.
        /// </returns>
        IEnumerable<ITransactionLookupModel> GetRecallTransactionsBySearchCriteria(string searchField, string searchValue);

        /// <summary>
        /// Transactions the lookup get recall transactions by search criteria.
        /// </summary>
        /// <param name="customerID">The customer identifier.</param>
        /// <param name="searchField">The search field.</param>
        /// <param name="searchValue">The search value.</param>
        /// <returns>
        /// A collection of ITransactionLookupModel.
        /// </returns>
        IEnumerable<ITransactionLookupModel> GetRecallTransactionsBySearchCriteria(int? customerID, string searchField, string searchValue);

        /// <summary>
        /// Gets the recall transactions by customer identifier and search criteria for hold transaction.
        /// </summary>
        /// <param name="customerID">The customer identifier.</param>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <returns>
        /// An enumeration of ITransactionLookupModel.
        /// </returns>
        IEnumerable<ITransactionLookupModel> GetRecallTransactionsByCustomerIDAndSearchCriteriaForHoldTransaction(int customerID, string searchCriteria);

        /// <summary>
        /// Gets the recall transactions by search criteria for hold transaction.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <returns>
        /// An enumeration of ITransactionLookupModel.
        /// </returns>
        IEnumerable<ITransactionLookupModel> GetRecallTransactionsBySearchCriteriaForHoldTransaction(string searchCriteria);

        /// <summary>
        /// Transactions the lookup get collection recall orders by type and customer identifier and search criteria.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="customerID">The customer identifier.</param>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <returns>
        /// A collection of TransactionLookupModel.
        /// </returns>
        IEnumerable<ITransactionLookupModel> GetCollectionRecallOrdersByTypeAndCustomerIDAndSearchCriteria(int type, int customerID, string searchCriteria);

        /// <summary>
        /// Transactions the lookup get collection recall orders by type and search criteria.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <returns>
        /// A collection of TransactionLookupModel.
        /// </returns>
        IEnumerable<ITransactionLookupModel> GetCollectionRecallOrdersByTypeAndSearchCriteria(int type, string searchCriteria);
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
