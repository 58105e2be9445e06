namespace MELDADEX.Store.PhysicalInventoryWpfDemo.ViewModels
{
    /// <summary>
    /// The ribbon: its count buttons work on the count of the active tab.
    /// </summary>
    public class RibbonToolbarMenuViewModel : SelneRia.POS.Core.Shared.BaseClasses.BaseViewModel
    {
        private PhysicalInventoryCountViewModel physicalInventoryCountViewModel;

        public PhysicalInventoryCountViewModel PhysicalInventoryCountViewModel
        {
            get => physicalInventoryCountViewModel;
            set
            {
                physicalInventoryCountViewModel = value;
                NotifyPropertyChanged(nameof(PhysicalInventoryCountViewModel));
            }
        }
    }
}
