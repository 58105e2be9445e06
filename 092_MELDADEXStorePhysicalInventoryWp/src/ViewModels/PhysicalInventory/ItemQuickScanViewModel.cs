/*
 * Backs the quick scan dialog of a count screen. It holds the quantity (starting at 1) and the
 * search text, and changing the text clears the selected item. Lookup opens the item list dialog
 * with one ItemDisplayViewModel that is reused across lookups, and the choice made there is
 * written back into this view model. Done raises RequestClose.
 */
using SelneRia.POS.Core.Shared.Commands;
using MELDADEX.Store.Core.EntityFramework.Models;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Base;
using MELDADEX.Store.PhysicalInventoryWpfDemo.ViewModels.Item;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Views.Item;
using System;
using System.Windows.Input;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.ViewModels.PhysicalInventory
{
    public partial class ItemQuickScanViewModel : BaseViewModel<ItemModel>
    {
        private readonly PhysicalInventoryCountViewModel physicalInventoryCountViewModel;
        private ItemDisplayViewModel itemDisplayViewModel;
        private  RelayCommand acceptCommand;
        private  RelayCommand lookupCommand;
        private  RelayCommand doneCommand;
        private readonly string title = "Quick Scan";
        /// <summary>
        /// Each scan starts with a quantity of 1.
        /// </summary>
        private double? quantity = 1;
        private string searchValue = string.Empty;
        public event EventHandler<object> RequestClose;
        public ItemQuickScanViewModel(PhysicalInventoryCountViewModel physicalInventoryCountViewModel)
        {
            this.physicalInventoryCountViewModel = physicalInventoryCountViewModel;
        }

        public string Title => title;

        public double? Quantity
        {
            get
            {
                return quantity;
            }
            set
            {
                // A cleared entry is stored as 0, never as null.
                if (!value.HasValue)
                    value = 0;
                quantity = value;
                NotifyPropertyChanged("Quantity");
            }
        }

        public string SearchValue
        {
            get
            {
                return searchValue;
            }
            set
            {
                searchValue = value;
                // Any text change drops the current selection, so a caller must set the text
                // before the item.
                SelectedItem = null;
                NotifyPropertyChanged("SearchValue");
            }
        }

        public ICommand AcceptCommand
        {
            get
            {
                if (acceptCommand == null)
                {
                    acceptCommand = new RelayCommand(ExecuteAcceptCommand);
                }

                return acceptCommand;
            }
        }

        public ICommand LookupCommand
        {
            get
            {
                if (lookupCommand == null)
                {
                    lookupCommand = new RelayCommand(ExecuteLookupCommand);
                }

                return lookupCommand;
            }
        }

        public ICommand DoneCommand
        {
            get
            {
                if (doneCommand == null)
                {
                    // Done reuses the close path, raising RequestClose without changing any
                    // values.
                    doneCommand = new RelayCommand(ExecuteCancelCommand);
                }

                return doneCommand;
            }
        }

        private void ExecuteLookupCommand(object parameter)
        {
            // The first lookup constructs the list view model, which loads and searches by itself.
            // Later lookups copy the current text and rerun the search on the cached instance.
            if (itemDisplayViewModel == null)
            {
                itemDisplayViewModel = new ItemDisplayViewModel(this)
                {
                    SearchValue = SearchValue
                };
            }
            else
            {
                itemDisplayViewModel.SearchValue = SearchValue;
                itemDisplayViewModel.SearchCommand.Execute(null);
            }
            var itemLookupView = new ItemListView(itemDisplayViewModel);
            // ShowDialog blocks until the list closes. By then OK or Cancel has already updated
            // SearchValue and SelectedItem.
            itemLookupView.ShowDialog();
        }

        private void ExecuteCancelCommand(object parameter)
        {
            RequestClose?.Invoke(this, EventArgs.Empty);
        }
        private void ClearInputValues()
        {
            // Clearing the text also clears SelectedItem through the setter, and the quantity goes
            // back to 1.
            SearchValue = string.Empty;
            Quantity = 1;
        }
    }
}
