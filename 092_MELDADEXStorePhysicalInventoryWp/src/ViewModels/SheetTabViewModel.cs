/*
 * Holds the open tabs for the main window and the selected tab, raising Changed on each selection
 * so listeners can react. Closing a tab may first offer to save it through the count view's
 * OkCommand; otherwise the tab is removed and the first tab is selected.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using SelneRia.POS.Core.Shared.Commands;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Models;
using Telerik.Windows.Data;

using System.Windows;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Base;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.ViewModels
{
    public class SheetTabViewModel : SelneRia.POS.Core.Shared.BaseClasses.BaseViewModel
    {
        #region EVENTS

        /// <summary>
        /// Starts with an empty handler so Invoke can be called without a null check.
        /// </summary>
        public event EventHandler Changed = delegate { };

        #endregion

        #region FIELDS

        private SelneRia.POS.Core.Shared.BaseClasses.BaseViewModel selectedTabItem;
        private MainViewModel mainViewModel;
        private RelayCommand closeCommand;

        #endregion

        #region CONSTRUCTOR
        public SheetTabViewModel(MainViewModel mainViewModel)
        {
            this.mainViewModel = mainViewModel;
        }

        #endregion

        #region PROPERTIES

        private ObservableCollection<SelneRia.POS.Core.Shared.BaseClasses.BaseViewModel> tabItemCollection = new ObservableCollection<SelneRia.POS.Core.Shared.BaseClasses.BaseViewModel>();
        public ObservableCollection<SelneRia.POS.Core.Shared.BaseClasses.BaseViewModel> TabItemCollection
        {
            get
            {
                return tabItemCollection;
            }
            set
            {
                tabItemCollection = value;
                NotifyPropertyChanged("TabItemCollection");
            }
        }

        public SelneRia.POS.Core.Shared.BaseClasses.BaseViewModel SelectedTabItem
        {
            get
            {
                return selectedTabItem;
            }
            set
            {
                selectedTabItem = value;
                NotifyPropertyChanged("SelectedTabItem");
                // Raised after the property notification on every assignment, even when the same
                // tab is assigned again.
                Changed.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion

        #region COMMANDS

        public ICommand CloseCommand
        {
            get
            {
                if (closeCommand == null)
                {
                    closeCommand = new RelayCommand(ExecuteCloseCommand);
                }

                return closeCommand;
            }
        }

        void ExecuteCloseCommand(object parameter = null)
        {
            // In view-only mode no save is offered and the tab closes directly.
            if (!MainFactory.Instance.ViewOnly)
            {
                // On Yes the selected count view's OkCommand runs and the tab stays open; on No
                // the tab is closed without saving.
                if (System.Windows.MessageBox.Show(UXResources.SaveChangesMessage, UXResources.MELDADEXStoreMngCaption, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    (SelectedTabItem as PhysicalInventoryCountViewModel).OkCommand.Execute(this);
                    return;
                }
            }

            TabItemCollection.Remove(SelectedTabItem);
            // After removal the first tab is selected, so the collection must still hold at least
            // one tab.
            SelectedTabItem = TabItemCollection[0];
        }

        #endregion

    }
}
