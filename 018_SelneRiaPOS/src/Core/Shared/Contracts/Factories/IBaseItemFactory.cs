namespace SelneRia.POS.Core.Shared.Contracts.Factories
{
    #region Using Directives

    using System.Collections.Generic;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.MetaData;

    #endregion


    /// <summary>
    /// <para>The IBaseItemFactory type.</para>
    /// <para>This type extracted from the framework.</para>
    /// </summary>
    [InterfaceMetadata
    (
        "IBaseItemFactory",
        "IBaseItemFactory",
        "3e3893e8-3510-4089-b144-f6bb443221f6",
        true,
        false,
        "Factory"
    )]
    public interface IBaseItemFactory : ICacheableFactory<IBaseItem>
    {
        #region Methods
        #region Public
        #region Instance
        #region Read

        /// <summary>
        /// Items the class get item collection by item class ilc.
        /// </summary>
        /// <param name="itemClassItemLookupCode">The item class item lookup code.</param>
        /// <returns>
        /// A collection of IBaseItem.
        /// </returns>
        IEnumerable<IBaseItem> ItemClass_GetItemCollectionByItemClassILC(string itemClassItemLookupCode);

        /// <summary>
        /// Slices.BaseItem the collection.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <returns>
        /// A collection of IBaseItem.
        /// </returns>
        IEnumerable<IBaseItem> GetCollectionByCriteria(string searchCriteria);

        /// <summary>
        /// Slices.BaseItem the collection.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <returns>
        /// A collection of IBaseItem.
        /// </returns>
        IEnumerable<IBaseItem> GetCollectionUsingFreeSearch(string searchCriteria);

        /// <summary>
        /// Gets the using free search.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <returns>
        /// A IBaseItem.
        /// </returns>
        IBaseItem GetByUsingFreeSearch(string searchCriteria);

        /// <summary>
        /// Slices.BaseItem the collection.
        /// </summary>
        /// <param name="itemID">The item identifier.</param>
        /// <returns>
        /// A collection of IBaseItem.
        /// </returns>
        IEnumerable<IBaseItem> GetAllSubstituteByItemID(int itemID);

        /// <summary>
        /// Gets the collection by dep cat.
        /// </summary>
        /// <param name="depCat">The dep cat.</param>
        /// <returns>
        /// A System.Collections.Generic.IEnumerable&lt;SelneRia.POS.Core.Shared.Contracts.Models.IBaseItem&gt;.
        /// </returns>
        IEnumerable<IBaseItem> GetCollectionByDepCat(string depCat);

        /// <summary>
        /// Gets the collection by dep code.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns>
        /// A System.Collections.Generic.IEnumerable&lt;SelneRia.POS.Core.Shared.Contracts.Models.IBaseItem&gt;.
        /// </returns>
        IEnumerable<IBaseItem> GetCollectionByDepCode(string code);

        /// <summary>
        /// Gets the collection by cat code.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns>
        /// A System.Collections.Generic.IEnumerable&lt;SelneRia.POS.Core.Shared.Contracts.Models.IBaseItem&gt;.
        /// </returns>
        IEnumerable<IBaseItem> GetCollectionByCatCode(string code);

        /// <summary>
        /// Gets the collection by criteria and dep cat.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <param name="depCat">The dep cat.</param>
        /// <returns>
        /// A System.Collections.Generic.IEnumerable&lt;SelneRia.POS.Core.Shared.Contracts.Models.IBaseItem&gt;.
        /// </returns>
        IEnumerable<IBaseItem> GetCollectionByCriteriaAndDepCat(string searchCriteria, string depCat);

        /// <summary>
        /// Gets the collection by multiple terms.
        /// </summary>
        /// <param name="terms">The terms.</param>
        /// <returns>An enumerator that allows foreach to be used to process collection by multiple terms in this collection.</returns>
        IEnumerable<IBaseItem> GetCollectionByMultipleTerms(string terms);

        /// <summary>
        /// Gets the collection by tender identifier.
        /// </summary>
        /// <param name="tenderID">The tender identifier.</param>
        /// <returns>
        /// A System.Collections.Generic.IEnumerable&lt;SelneRia.POS.Core.Shared.Contracts.Models.IBaseItem&gt;.
        /// </returns>
        IEnumerable<IBaseItem> GetCollectionByTenderID(int tenderID);

        /// <summary>
        /// Gets all voucher items.
        /// </summary>
        /// <returns>A System.Collections.Generic.IEnumerable&lt;SelneRia.POS.Core.Shared.Contracts.Models.IBaseItem&gt;.</returns>
        IEnumerable<IBaseItem> GetAllVoucherItems();

        #region Orm

        /// <summary>
        /// Gets the by identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>
        /// A IBaseItem.
        /// </returns>
        IBaseItem GetByID(int id);
        #endregion
        #region Read

        /// <summary>
        /// Gets the full by identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>
        /// A IBaseItem.
        /// </returns>
        IBaseItem GetFullByID(int id);

        /// <summary>
        /// Gets the random item.
        /// </summary>
        /// <returns>A IBaseItem.</returns>
        IBaseItem GetRandomItem();

        /// <summary>
        /// Gets the by ILC.
        /// </summary>
        /// <param name="ilc">The ILC.</param>
        /// <returns>A IBaseItem.</returns>
        IBaseItem GetByILC(string ilc);

        /// <summary>
        /// Gets all active items.
        /// </summary>
        /// <returns>A System.Collections.Generic.IEnumerable&lt;SelneRia.POS.Core.Shared.Contracts.Models.IBaseItem&gt;.</returns>
        IEnumerable<IBaseItem> GetAllActiveItems();
        #endregion
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
