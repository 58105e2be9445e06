/*
 * Factory for item classes that adds a list of every matrix item, a search by a criteria string,
 * and lookup of a single class by its item lookup code.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.MetaData;
using System.Collections.Generic;

namespace SelneRia.POS.Core.Shared.Contracts
{
    [InterfaceMetadata("IItemClassFactory", "IItemClassFactory", "63DD6900-6FAD-47E4-B6C2-2F91A5F90DB4", true, false, "Factory")]
    public interface IItemClassFactory : IFactory<IItemClass>
    {
        IEnumerable<IItemClass> GetAllMatrixItems();

        IEnumerable<IItemClass> GetItemMatrixByCriteria(string searchCriteria);

        IItemClass GetByItemLookupCode(string itemLookupCode);
    }
}
