/*
 * Declares the lot and assembly item contract: a description, a lookup code, a use-component-price
 * flag, an observable collection of ItemClassComponentModel, and a RefreshData method.
 */
using System.Collections.ObjectModel;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface ILotAndAssemblyItemDetailViewModel
    {
        string Description { get; set; }
        bool UseComponentPrice { get; set; }
        string ItemLookupCode { get; set; }
        ObservableCollection<ItemClassComponentModel> CompItems { get; set; }
        void RefreshData();
    }
}
