/*
 * Backs a price-check dialog: the user types a code, ItemLookupCommand resolves it through the
 * transaction's free search, and the result is shown through CurrentItem and also stored in
 * Transaction.CurrentItemPriceChecker. ClearCommand and disposal both empty that shared slot
 * again, so it holds an item only while this dialog shows one. Cancel closes the dialog and hides
 * a visible dashboard.
 */
using System;
using System.Windows.Input;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Resources;
using System.ComponentModel.Composition;
using Telerik.Windows.Controls.Navigation;
using Telerik.Windows.Controls;


namespace SelneRia.POS.Views.Dialogs.ViewModels
{

    public class ItemPriceCheckerViewModel : RHDialogViewModelBase
    {

        #region fields
        private string _codeInput;
        private IItem _currentItem;
        private RelayCommand _itemLookupCommand;
        private RelayCommand _clearCommand;

        #endregion

        #region properties

        public string CodeInput
        {
            get { return _codeInput; }
            set
            {
                // Notifies only on a real change, so assigning the same text again raises no
                // event.
                if (_codeInput != value)
                {
                    _codeInput = value;
                    NotifyPropertyChanged("CodeInput");
                }
            }
        }

        public IItem CurrentItem
        {
            get { return _currentItem; }
            set
            {
                if (_currentItem != value)
                {
                    _currentItem = value;
                    NotifyPropertyChanged("CurrentItem");
                }
            }
        }
        #endregion


    

        #region execute methods

        protected override void OnExecuteCancelCommand(object parameter)
        {
            Close(false);
            if (this.TransactionViewModel.IsDashboardVisible)
            {
                this.TransactionViewModel.IsDashboardVisible = false;
            }
        }

        #endregion

        protected override void OnDispose()
        {
            base.OnDispose();
            // Clears the shared slot so the transaction keeps no item from a price checker that is
            // gone.
            Transaction.CurrentItemPriceChecker = null;

        }
        #region Item Lookup

        public ICommand ItemLookupCommand
        {
            get
            {
                // Created on first access and reused afterwards, so every binding gets the same
                // command instance.
                if (_itemLookupCommand == null) _itemLookupCommand = new RelayCommand(ExecuteItemAddOrLookup);
                return _itemLookupCommand;
            }
        }


        private void ExecuteItemAddOrLookup(Object obj)
        {
            // Blank or whitespace-only input does nothing and leaves the previous item on screen;
            // otherwise the search result replaces CurrentItem and the shared slot together.
            if (!string.IsNullOrWhiteSpace(_codeInput))
            {
                var item = Transaction.TransactionItem_GetByUsingFreeSearch(_codeInput);
                CurrentItem = item;
                Transaction.CurrentItemPriceChecker = CurrentItem;
            }
        }
        #endregion

        #region Clear

        public ICommand ClearCommand
        {
            get
            {
                if (_clearCommand == null) _clearCommand = new RelayCommand(ExecuteClearCommand);
                return _clearCommand;
            }
        }


        private void ExecuteClearCommand(Object obj)
        {
            // Resets the input, the shown item and the shared slot together, matching the state of
            // a freshly opened dialog.
            CodeInput = string.Empty;
            CurrentItem = null;
            Transaction.CurrentItemPriceChecker = null;
        }
        #endregion
    }
}
