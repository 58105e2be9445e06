/*
 * Declares the charge factory contract. On top of the shared create and read-only factory
 * operations, it adds a lookup by charge code, a creator for a blank charge and a search that
 * returns full records.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region using
    using BaseClasses;
    using Contracts.Factories;
    using System.Collections.Generic;
    using MetaData;
    #endregion

    /// <summary>
    /// Factory Interface for Charge
    /// </summary>
                [InterfaceMetadata(
            Name : "IChargeFactory",
            DisplayName : "IChargeFactory",
            ID : "3e3893e8-3510-4089-b144-f6bb443221f6",
            Singleton:true,
            DoSortProperties : false,
            CategoryName : "Factory")]

    public interface IChargeFactory : IFactory<ICharge>, IReadOnlyFactory<ICharge>
    {
        /// <summary>
        /// Takes a charge code and returns a single ICharge.
        /// </summary>
        ICharge GetChargeByCode(string code);
        ICharge GetNew();
        /// <summary>
        /// Returns the charges that match the free-text search criteria.
        /// </summary>
        IEnumerable<ICharge> GetLookupCollectionFull(string searchCriteria);
    }
}
