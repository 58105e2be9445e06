/*
 * Cached factory contract for item display models. It adds a search by criteria that is a contain
 * search by default and exact when asked, separate contain and exact searches (the exact one
 * optionally including related items), and a listing of all inventory items.
 */
using System.Collections.Generic;
using SelneRia.POS.Core.Shared.BaseClasses;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Base;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Models;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Factories
{
    public interface IItemFactory : ICacheableFactory<IItemDisplayModel>
    {
        IEnumerable<IItemDisplayModel> GetItemsByCriteria(string searchCriteria, bool isContainSearch = true, bool isExactSearch = false);

        IEnumerable<IItemDisplayModel> GetItemsByContainSearch(string searchCriteria);
        
        IEnumerable<IItemDisplayModel> GetItemsByExactSearch(string searchCriteria, bool getRelatedItem = false);

        IEnumerable<IItemDisplayModel> GetAllInventoryItems();
    }
}
