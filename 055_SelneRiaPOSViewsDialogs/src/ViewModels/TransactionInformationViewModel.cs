/*
 * Lets the operator edit a transaction's reference number and comment and, for orders, the
 * deposit. OnInit picks the transaction, taking the dialog's own Transaction unless an
 * InitTransactionInformationControl argument supplies one. It copies reference, comment, due date
 * and previous deposit into bindable properties and sets the title from IsOrder. It then uses the
 * recall state and transaction type to decide whether order details and order history are visible.
 * OK closes the dialog and then writes the edited values back. The history command raises an order
 * event on the transaction.
 */
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Services;
using System;
using System.Windows;
using System.Windows.Input;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    /// <summary>
    /// Represents the business logic for the Transaction Information dialog.
    /// </summary>
    public class TransactionInformationViewModel : RHDialogViewModelBase
    {

        #region Constructors

        public TransactionInformationViewModel(){ }

        #endregion

        #region Overriden Methods


        protected override void OnExecuteOkCommand(object parameter)
        {
            // The dialog is closed first, and the edits are applied to the transaction objects
            // afterwards.
            Close(true);
            // Reference and comment go to CurrentTransaction, which may be the argument's
            // transaction rather than this.Transaction.
            CurrentTransaction.Transaction_SetTransactionInfo(this.ReferenceNumber, this.Comment);

            // The dialog's own Transaction also gets the reference number, but only when its value
            // differs.
            if (this.ReferenceNumber != Transaction.Transaction_ReferenceNumber)
            {
                Transaction.Transaction_ReferenceNumber = this.ReferenceNumber;
            }

            // Deposit is overridden only when the edited value differs from the previous deposit
            // and Order_RecbraneNiader is present. For example, 20.00 edited to 25.00 calls
            // Order_OverrideDeposit with 25.00, while leaving 20.00 unchanged does nothing.
            if ((this.Deposit != CurrentTransaction.Order_PreviousDeposit) && (CurrentTransaction.Order_RecbraneNiader != null))
            {
                CurrentTransaction.Order_OverrideDeposit(CurrentTransaction.Order_RecbraneNiader, this.Deposit);
            }

            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
            // Disposal is requested only after all the writes above.
            OnRequestDispose();

        }



        #endregion

        #region Public Properties

        #region CurrentTransaction

        private ITransaction currentTransaction;
        public ITransaction CurrentTransaction
        {
            get
            {
                return this.currentTransaction;
            }
            set
            {

                // Notifies only when a different transaction is assigned.
                if (this.currentTransaction != value)
                {
                    this.currentTransaction = value;
                    NotifyPropertyChanged(() => CurrentTransaction);
                }
            }
        }
        #endregion

        #region CurrentOrderHistory

        /// <summary>
        /// Not set by OnInit here.
        /// </summary>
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

        #region ReferenceNumber

        private String _referenceNumber;

        public String ReferenceNumber
        {
            get { return _referenceNumber; }
            set
            {
                _referenceNumber = value;
                NotifyPropertyChanged(() => ReferenceNumber);
            }
        }
        #endregion

        #region Comment

        private string _comment;

        public string Comment
        {
            get { return _comment; }
            set
            {
                _comment = value;
                NotifyPropertyChanged(() => Comment);
            }
        }

        #endregion

        #region Deposit

        private decimal deposit;

        public decimal Deposit
        {
            get { return deposit; }
            set
            {
                deposit = value;
                NotifyPropertyChanged(() => Deposit);
            }
        }


        #endregion

        #region TransactionInformationTitle

        private string _transactionInformationTitle;


        public string TransactionInformationTitle
        {
            get { return _transactionInformationTitle; }
            set
            {
                _transactionInformationTitle = value;
                NotifyPropertyChanged(() => TransactionInformationTitle);
            }
        }
        #endregion

        #region DueDate

        /// <summary>
        /// Loaded from the transaction in OnInit but not written back on OK.
        /// </summary>
        private DateTime dueDate;


        public DateTime DueDate
        {
            get { return dueDate; }
            set
            {
                dueDate = value;
                NotifyPropertyChanged(() => DueDate);
            }
        }


        #endregion

        #region CanShowOrderDetails


        /// <summary>
        /// The default Visibility value is Visible. A recalled transaction whose type is not one of
        /// those listed in OnInit keeps whatever value was here before.
        /// </summary>
        private Visibility canShowOrderDetails;

        public Visibility CanShowOrderDetails
        {
            get { return canShowOrderDetails; }
            set
            {
                canShowOrderDetails = value;
                NotifyPropertyChanged(() => CanShowOrderDetails);
            }
        }


        #endregion

        #region CanShowOrderHistory


        private Visibility canShowOrderHistory;

        public Visibility CanShowOrderHistory
        {
            get { return canShowOrderHistory; }
            set
            {
                canShowOrderHistory = value;
                NotifyPropertyChanged(() => CanShowOrderHistory);
            }
        }

        #endregion

        #endregion


        #region Commands

        #region ViewOrderHistoryCommand

        RelayCommand viewOrderHistoryCommand;

        public ICommand ViewOrderHistoryCommand
        {
            get
            {
                if (viewOrderHistoryCommand == null)
                {
                    // Created on first access; always enabled.
                    viewOrderHistoryCommand = new RelayCommand(this.OnView, this.CanExecuteView);
                }

                return viewOrderHistoryCommand;
            }
        }

        public void OnView(object parameter)
        {
            // Opening the history is handed to the transaction as an event, and this dialog stays
            // open.
            CurrentTransaction.OnOrderEvent_InvokeViewOrderHistoryDialog();
        }

        private bool CanExecuteView(object parameter)
        {
            return true;
        }
        #endregion

        #endregion

        #region Overriden Methods

        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);
            // Default to the dialog's transaction; it is replaced when the argument is of the
            // expected type.
            this.CurrentTransaction = this.Transaction;
            InitTransactionInformationControl initArg = argument as InitTransactionInformationControl;
            if (initArg != null)
            {
                this.CurrentTransaction = initArg.Transaction;
                // The IsOrder check below always overwrites this title.
                this.TransactionInformationTitle = initArg.Title;
            }

            // CurrentTransaction must be non-null from here on, whether it came from the base
            // Transaction or from initArg.Transaction.
            this.ReferenceNumber = this.CurrentTransaction.Transaction_ReferenceNumber;
            this.Comment = this.CurrentTransaction.Transaction_Comment;
            this.DueDate = this.CurrentTransaction.Order_DueDate;
            // Deposit starts equal to Order_PreviousDeposit, which is what lets OK detect an edit.
            this.Deposit = this.CurrentTransaction.Order_PreviousDeposit;

            if (CurrentTransaction.IsOrder)
            {
                TransactionInformationTitle = SharedConstants.TRANSACTION_INFORMATION_ORDERCOMMENT_CONTROLTITLE;
            }
            else
            {
                TransactionInformationTitle = SharedConstants.TRANSACTION_INFORMATION_TRANSACTIONCOMMENT_CONTROLTITLE;
            }
            
            // Recalled ParkedSale hides both sections; CustomerOrder shows details only;
            // LayByPayment, LayByPickup and SpecialOrder show both. Any other recalled type leaves
            // the earlier values, and a transaction that is not being recalled hides both.
            if ((CurrentTransaction.RecallType != RecallType.NotRecalling))
            {
                if (CurrentTransaction.Transaction_TransactionType == TransactionType.ParkedSale)
                {
                    this.CanShowOrderDetails = System.Windows.Visibility.Collapsed;
                    this.CanShowOrderHistory = System.Windows.Visibility.Collapsed;

                }
                else if (CurrentTransaction.Transaction_TransactionType == TransactionType.CustomerOrder)
                {
                    this.CanShowOrderDetails = System.Windows.Visibility.Visible;
                    this.CanShowOrderHistory = System.Windows.Visibility.Collapsed;
                }
                else if ((CurrentTransaction.Transaction_TransactionType == TransactionType.LayByPayment) ||
                    (CurrentTransaction.Transaction_TransactionType == TransactionType.LayByPickup) ||
                    (CurrentTransaction.Transaction_TransactionType == TransactionType.SpecialOrder))
                {
                    this.CanShowOrderDetails = System.Windows.Visibility.Visible;
                    this.CanShowOrderHistory = System.Windows.Visibility.Visible;
                }
            }
            else
            {
                this.CanShowOrderDetails = System.Windows.Visibility.Collapsed;
                this.CanShowOrderHistory = System.Windows.Visibility.Collapsed;
            }
        }
        #endregion

    }
}
