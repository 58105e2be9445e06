using MELDADEX.Store.PhysicalInventoryWpfDemo.Models.Table;
using System.Collections.ObjectModel;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.ViewModels
{
    /// <summary>
    /// The conditions on the item table that choose the items of a new count.
    /// </summary>
    public class FilterViewModel : SelneRia.POS.Core.Shared.BaseClasses.BaseViewModel
    {
        public ObservableCollection<FilterConditionModel> FilterCollection { get; } = new ObservableCollection<FilterConditionModel>();
    }
}
