namespace MELDADEX.Store.PhysicalInventoryWpfDemo.ViewModels
{
    /// <summary>
    /// The filter page of a new count.
    /// </summary>
    public class FilterSpecificationViewModel : SelneRia.POS.Core.Shared.BaseClasses.BaseViewModel
    {
        public FilterViewModel FilterViewModel { get; set; } = new FilterViewModel();
    }
}
