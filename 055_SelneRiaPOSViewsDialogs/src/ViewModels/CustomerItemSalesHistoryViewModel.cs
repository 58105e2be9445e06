/*
 * Lets the cashier pick a past sale of the selected item to the current customer and apply its
 * price. OnInit loads that history only when both a customer and a selected item exist. OK is
 * enabled only while an entry is selected; it sets the selected transaction item's price from that
 * entry and closes with true. Cancel closes with false. Either outcome then hides the transaction
 * dashboard if it is showing.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Collections.ObjectModel;
using SelneRia.POS.Core.Shared.Contracts.Arguments;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class CustomerItemSalesHistoryViewModel : RHLookupDialogViewModelBase
    {
        #region Member variables
        private ObservableCollection<ICustomerItemSaleHistory> customerItemHistoryCollection;
        private ICustomerItemSaleHistory selectedCustomerItemHistory;
        #endregion

        #region "Override's"

        /// <summary>
        /// Performs actions when OK button is clicked.
        /// </summary>
        protected override void OnExecuteOkCommand(object parameter)
        {
            if (SelectedCustomerItemHistory != null)
            {
                // Reads the price through the backing field, which holds the same instance the
                // property check just tested.
                Transaction.TransactionItem_SetPrice(Transaction.SelectedItem, selectedCustomerItemHistory.Price);
                Close(true);
                if (TransactionViewModel.IsDashboardVisible)
                {
                    TransactionViewModel.IsDashboardVisible = false;
                }
            }
        }

        /// <summary>
        /// Performs actions before performs OK action
        /// </summary>
        protected override bool OnCanExecuteOkCommand(object parameter)
        {
            return SelectedCustomerItemHistory != null;
        }

        /// <summary>
        /// Performs actions when "Cancel" button is clicked.
        /// </summary>
        protected override void OnExecuteCancelCommand(object parameter)
        {
            // Closes first and hides the dashboard afterwards, the same order as the OK path.
            Close(false);
            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
        }

        #endregion

        #region Properties

        public ObservableCollection<ICustomerItemSaleHistory> CustomerItemHistoryCollection
        {
            get
            {
                return customerItemHistoryCollection;
            }
            set
            {
                if (customerItemHistoryCollection != value)
                {
                    customerItemHistoryCollection = value;
                    NotifyPropertyChanged("CustomerItemHistoryCollection");
                }
            }
        }

        /// <summary>
        /// Assigning the same instance again raises no notification.
        /// </summary>
        public ICustomerItemSaleHistory SelectedCustomerItemHistory
        {
            get { return selectedCustomerItemHistory; }
            set
            {
                if (selectedCustomerItemHistory != value)
                {
                    selectedCustomerItemHistory = value;
                    NotifyPropertyChanged("SelectedCustomerItemHistory");
                }
            }
        }
        #endregion
        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);
            if (Transaction.Customer != null && Transaction.SelectedItem != null)
            {
                // Without a customer or a selected item, the collection stays null and the list
                // has nothing to show.
                customerItemHistoryCollection = Transaction.Item_GetItemHistoryByItemIDAndCustomerID(Transaction.SelectedItem.ID, Transaction.Customer.ID);
            }
        }
    }
}
