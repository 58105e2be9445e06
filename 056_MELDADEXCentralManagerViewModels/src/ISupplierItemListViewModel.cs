/*
 * Declares loading of a sequence of SupplierItemModel rows and a RefreshSupplierItems call.
 */
using System.Collections.Generic;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface ISupplierItemListViewModel
    {
        void LoadSupplierItems(IEnumerable<SupplierItemModel> suppItems);
        void RefreshSupplierItems();
    }
}
