/*
 * Drives the item lookup dialog opened from the quick scan screen. On construction it copies the
 * scan's search text, forces the item cache to refresh, and fills the list filtered by that text.
 * OK writes the chosen item's lookup code and item back to the quick scan view model. Cancel
 * clears the scan's selection. Both raise RequestClose for the view to close.
 */
using SelneRia.POS.Core.Shared.Commands;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Base;
using SelneRia.POS.Core.Shared.BaseClasses;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Factories;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Models;
using MELDADEX.Store.PhysicalInventoryWpfDemo.ViewModels.PhysicalInventory;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.ViewModels.Item
{
    public class ItemDisplayViewModel : BaseViewModel<IItemDisplayModel>
    {
        private ItemQuickScanViewModel itemQuickScanViewModel;
        private readonly string title = "Items";
        private string searchValue = string.Empty;
        private int entryCount;
        /// <summary>
        /// Declared but never assigned or read here.
        /// </summary>
        private List<IItemDisplayModel> initialEntityList;
        private RelayCommand okCommand;
        private RelayCommand cancelCommand;
        private RelayCommand searchCommand;
        private RelayCommand refreshCommand;
        /// <summary>
        /// Raised by OK and Cancel. The hosting view is expected to close on it.
        /// </summary>
        public event EventHandler<object> RequestClose;

        public ItemDisplayViewModel(ItemQuickScanViewModel itemQuickScanViewModel)
        {
            this.itemQuickScanViewModel = itemQuickScanViewModel;
            // Set before PopulateAllEntity, so the first search is filtered by the scan's text.
            SearchValue = this.itemQuickScanViewModel.SearchValue;
            PopulateAllEntity();
        }
        public string Title => title;

        public string SearchValue
        {
            get
            {
                return searchValue;
            }
            set
            {
                searchValue = value;
                NotifyPropertyChanged("SearchValue");
            }
        }
        public int EntryCount
        {
            get => entryCount;
            set
            {
                entryCount = value;
                NotifyPropertyChanged("EntryCount");
            }
        }
        public ICommand OkCommand
        {
            get
            {
                // Created once on first access and then reused, so bindings always get the same
                // instance.
                if (okCommand == null)
                {
                    okCommand = new RelayCommand(ExecuteOkCommand);
                }

                return okCommand;
            }
        }
        public ICommand CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                {
                    cancelCommand = new RelayCommand(OnCancel);
                }

                return cancelCommand;
            }
        }
        public ICommand SearchCommand
        {
            get
            {
                if (searchCommand == null)
                {
                    searchCommand = new RelayCommand(ExecuteSearchCommand);
                }

                return searchCommand;
            }
        }
        public ICommand RefreshCommand
        {
            get
            {
                if (refreshCommand == null)
                {
                    refreshCommand = new RelayCommand(ExecuteRefreshCommand);
                }

                return refreshCommand;
            }
        }
        /// <summary>
        /// The forced refresh bypasses the one-second cache throttle. The search then replaces
        /// whatever list the base class loaded.
        /// </summary>
        public override void PopulateAllEntity()
        {
            ((ICacheableFactory)ItemFactory.Instance).ForceUpdateCached();
            base.PopulateAllEntity();
            ExecuteSearchCommand(null);
        }

        private void OnCancel(object parameter = null)
        {
            // Clearing the scan's selection marks the lookup as abandoned.
            itemQuickScanViewModel.SelectedItem = null;
            ExecuteCancelCommand();
        }

        private void ExecuteOkCommand(object parameter)
        {
            if (SelectedItem != null)
            {
                // Order matters: the scan's SearchValue setter clears its SelectedItem, so the
                // item must be assigned after the text.
                itemQuickScanViewModel.SearchValue = SelectedItem.Item.ItemLookupCode;
                itemQuickScanViewModel.SelectedItem = SelectedItem.Item;
            }
            ExecuteCancelCommand();
        }

        private void ExecuteCancelCommand()
        {
            RequestClose?.Invoke(this, EventArgs.Empty);
        }

        private void ExecuteSearchCommand(object parameter)
        {
            SearchByCriteria();
        }

        private void ExecuteRefreshCommand(object parameter)
        {
            // Clearing the text makes the following search return all inventory items.
            SearchValue = string.Empty;
            PopulateAllEntity();
        }
        private void SearchByCriteria()
        {
            // Whitespace-only text counts as empty and lists every inventory item.
            if (!string.IsNullOrWhiteSpace(SearchValue))
            {
                EntityList = new ObservableCollection<IItemDisplayModel>(ItemFactory.Instance.GetItemsByCriteria(SearchValue, true, false));
            }
            else
            {
                EntityList = new ObservableCollection<IItemDisplayModel>(ItemFactory.Instance.GetAllInventoryItems());
            }
            // An empty result gives a count of 0 and a null selection. Otherwise the first row is
            // selected.
            EntryCount = EntityList.Count();
            SelectedItem = EntityList.FirstOrDefault();
        }
    }
}
