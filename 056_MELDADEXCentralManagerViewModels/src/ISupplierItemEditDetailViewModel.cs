/*
 * Declares the same four supplier and supplier-cost load and refresh methods as
 * IPurchaseTabStandardItemDetailViewModel, with identical signatures, so one set of methods can
 * serve both.
 */
using System.Collections.Generic;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface ISupplierItemEditDetailViewModel
    {
        
        void LoadSuppliers(IEnumerable<SupplierListViewModel> suppliers);
        void LoadSupplierCostList(IEnumerable<SupplierCostViewModel> supplierCosts);
        void RefreshSupplierList();
        void RefreshSupplierCostList();
    }
}
