namespace SelneRia.POS.Core.Shared.Contracts.Factories
{
    #region Using Directives

    using System.Collections.Generic;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.MetaData;

    #endregion


    /// <summary>
    /// <para>The IAliasFactory type.</para>
    /// <para>This type extracted from the framework.</para>
    /// </summary>
    [InterfaceMetadata
    (
        "IAliasFactory",
        "IAliasFactory",
        "3e3893e8-3510-4089-b144-f6bb443221f6",
        true,
        false,
        "Factory"
    )]
    public interface IAliasFactory : ICacheableFactory<IAlias>
    {
        #region Methods
        #region Public
        #region Instance

        #region Read

        /// <summary>
        /// Slices.Alias the collection.
        /// </summary>
        /// <param name="itemID">The item identifier.</param>
        /// <returns>
        /// A collection of IAlias.
        /// </returns>
        IEnumerable<IAlias> GetCollectionByItemID(int itemID);
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
