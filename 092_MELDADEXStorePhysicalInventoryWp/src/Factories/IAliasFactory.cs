/*
 * Cached factory contract for alias display models, adding two lookups: one by a search criteria
 * string and one by the owning item's ID.
 */
using System.Collections.Generic;
using SelneRia.POS.Core.Shared.BaseClasses;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Base;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Models;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Factories
{
    public interface IAliasFactory : ICacheableFactory<IAliasDisplayModel>
    {
        IEnumerable<IAliasDisplayModel> GetAliasesByCriteria(string searchCriteria);
        IEnumerable<IAliasDisplayModel> GetAliasesByItemID(int itemID);
    }
}
