/*
 * Backs the main window. The constructor builds the sheet of tabs, the ribbon and the list of
 * counts, then adds the list as the first tab and selects it. IsBusy and BusyMessage raise change
 * notification on every set, and ResetBusy clears both together.
 */
namespace MELDADEX.Store.PhysicalInventoryWpfDemo.ViewModels
{
    /// <summary>
    /// The main window: the sheet of tabs (the list of counts first, then the counts opened), the
    /// ribbon's count and the busy state.
    /// </summary>
    public class MainViewModel : SelneRia.POS.Core.Shared.BaseClasses.BaseViewModel, IMainViewModel
    {
        private bool isBusy;
        private string busyMessage = string.Empty;

        public MainViewModel()
        {
            // The sheet is created before the list of counts so that it exists when the list is
            // added to its tabs a few lines below.
            SheetTabViewModel = new SheetTabViewModel(this);
            RibbonToolbarMenuViewModel = new RibbonToolbarMenuViewModel();
            PhysicalInventoryViewModel = new PhysicalInventoryViewModel(this);
            // Adding the list first makes it tab index 0. Counts opened later by Create are
            // appended after it.
            SheetTabViewModel.TabItemCollection.Add(PhysicalInventoryViewModel);
            SheetTabViewModel.SelectedTabItem = PhysicalInventoryViewModel;
        }

        public SheetTabViewModel SheetTabViewModel { get; }

        public RibbonToolbarMenuViewModel RibbonToolbarMenuViewModel { get; }

        public PhysicalInventoryViewModel PhysicalInventoryViewModel { get; }

        public bool IsBusy
        {
            get => isBusy;
            // The setter notifies even when the value is unchanged, so setting the same value
            // twice still refreshes bindings twice.
            set
            {
                isBusy = value;
                NotifyPropertyChanged(nameof(IsBusy));
            }
        }

        public string BusyMessage
        {
            get => busyMessage;
            set
            {
                busyMessage = value;
                NotifyPropertyChanged(nameof(BusyMessage));
            }
        }

        /// <summary>
        /// Clears both properties, firing two notifications: IsBusy first, then BusyMessage.
        /// </summary>
        public void ResetBusy()
        {
            IsBusy = false;
            BusyMessage = string.Empty;
        }
    }
}
