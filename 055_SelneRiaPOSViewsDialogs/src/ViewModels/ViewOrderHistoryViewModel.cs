/*
 * Backs a list of order history entries where the operator picks one to open in the journal
 * viewer. Viewing, OK and Cancel all close the dialog and hide the transaction dashboard if it is
 * visible. Only viewing then looks up the journal for SelectedOrderHistory and, if one is found,
 * raises the journal viewer event with its ID and batch number.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Service.Logging;
using System.Windows.Input;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class ViewOrderHistoryViewModel : RHDialogViewModelBase
    {

        #region Constructors

        public ViewOrderHistoryViewModel(){ }

        #endregion

        #region Properties

        #region CurrentOrderHistory

        private IOrderHistory _selectedOrderHistory;
        public IOrderHistory SelectedOrderHistory
        {
            get { return _selectedOrderHistory; }
            set
            {
                _selectedOrderHistory = value;
                NotifyPropertyChanged("SelectedOrderHistory");
            }
        }

        #endregion

        #endregion

        #region Commands

        #region ViewOrderHistoryCommand

        RelayCommand wiewOrderHistoryCommand;

        public ICommand ViewOrderHistoryCommand
        {
            get
            {
                if (wiewOrderHistoryCommand == null)
                {
                    // Created on first access and then reused.
                    wiewOrderHistoryCommand = new RelayCommand(this.OnView, this.CanExecuteView);
                }

                return wiewOrderHistoryCommand;
            }
        }

        public void OnView(object parameter)
        {
          
            // The dialog closes with true before the lookup. With no selection, or with no journal
            // found, viewing simply closes it.
            Close(true);
            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
            if (SelectedOrderHistory != null)
            {
                // The lookup uses the history entry's ID; a null result opens nothing.
                var journalInfo = Transaction.Journal_GetByOrderHistoryID(SelectedOrderHistory.ID);
                if (journalInfo != null)
                {
                    Transaction.OnTransactionEvent_InvokeJournalViewerDialog(journalInfo.ID, journalInfo.BatchNumber);
                }
            }
        }

        private bool CanExecuteView(object parameter)
        {
            // Always enabled, even with nothing selected; the null check in OnView covers that
            // case.
            return true;
        }
        #endregion

        #endregion

        #region Overriden Methods

        /// <summary>
        /// OK and Cancel differ only in the result passed to Close.
        /// </summary>
        protected override void OnExecuteOkCommand(object parameter)
        {
            Close(true);
            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
        }

        protected override void OnExecuteCancelCommand(object parameter)
        {
            Close(false);
            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
        }

        #endregion
    }
}
