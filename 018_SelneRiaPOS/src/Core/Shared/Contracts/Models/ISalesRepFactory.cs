using System.Collections.Generic;

using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// Contract for the salesrepfactory entity
    /// </summary>
    [InterfaceMetadata("ISalesRepFactory", "ISalesRepFactory", "3e3893e8-3510-4089-b144-f6bb443221f6", true, false, "Factory")]
    public interface ISalesRepFactory : ICacheableFactory<ISalesRep>, IFactory<ISalesRep>, IReadOnlyFactory<ISalesRep>, ICacheableFactory, IFactory
    {
        /// <summary>
        /// This method fetches list of Sales representatives according to number passed.
        /// </summary>
        /// <param name="number">Number for SalesRep to be compared</param>
        /// <returns>Collection of SalesRep</returns>
        IEnumerable<ISalesRep> GetCollectionByNumber(string number);

    }


}
