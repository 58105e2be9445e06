using System.Collections.Generic;

using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// Contract for the TaxRatefactory entity.
    /// </summary>
    [InterfaceMetadata("ISalesTaxFactory", "ISalesTaxFactory", "3e3893e8-3510-4089-b144-f6bb443221f6", true, false, "Factory")]
    public interface ISalesTaxFactory : ICacheableFactory<ISalesTax>, IFactory<ISalesTax>, IReadOnlyFactory<ISalesTax>, ICacheableFactory, IFactory
    {
        /// <summary>
        /// This method fetches list of Taxrate by its taxId list.
        /// </summary>
        /// <param name="IDs">A List of taxId '.</param>
        /// <returns>
        /// Collection of Taxrate
        /// </returns>
        IEnumerable<ISalesTax> GetByIDs(List<int> IDs);
    }

    
}
