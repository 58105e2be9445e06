/*
 * Declares the purchase tab contract on top of IBaseToolbarViewModel and IBaseViewModel. Setter
 * methods pass in purchase units, used units, taxes, suppliers and supplier costs, and two Refresh
 * methods act on the supplier and cost lists. Get-only SelectedSupplier and SelectedSupplierCost
 * give the current rows. Properties carry the tax code and id, the kit reorder value, a
 * do-not-order flag, units of measure, and three numbered pairs of purchase unit id and quantity.
 */
using System.Collections.Generic;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IPurchaseTabStandardItemDetailViewModel : IBaseToolbarViewModel, IBaseViewModel
    {
        void SetChildReOrder();
        void SetPurchaseUOM(IEnumerable<IdAndName> uoms);
        void SetUsedPurchaseUOM(IEnumerable<IdAndName> uoms);
        void SetPurchaseTax(IEnumerable<IdAndName> taxes);
        void SetToolVisibility(bool visible);
        void LoadSuppliers(IEnumerable<SupplierListViewModel> suppliers);
        void LoadSupplierCostList(IEnumerable<SupplierCostViewModel> supplierCosts);
        void RefreshSupplierList();
        void RefreshSupplierCostList();
        string TaxCode { get; set; }
        int PurchaseTax { get; set; }
        int ChildKitReOrder { get; set; }
        bool DoNotOrder { get; set; }
        int UnitOfMeasure { get; set; }
        int PurchaseUOM { get; set; }
        /// <summary>
        /// The three unit slots are separate pairs of an int id and a double quantity, not a
        /// collection, so code that handles all of them must name each pair.
        /// </summary>
        int PurchUOMID1 { get; set; }
        double PurchQtyUOM1 { get; set; }
        int PurchUOMID2 { get; set; }
        double PurchQtyUOM2 { get; set; }
        int PurchUOMID3 { get; set; }
        double PurchQtyUOM3 { get; set; }
        SupplierListViewModel SelectedSupplier { get; }
        SupplierCostViewModel SelectedSupplierCost { get; }
    }
}
