/*
 * Exposes the transaction's current customer to the customer info view and offers a command that
 * opens the global purchase history. The constructor subscribes to three customer events of the
 * transaction, and their handlers feed the private Customer setter so bindings are notified;
 * OnDispose removes them again. The history command raises the transaction's history request while
 * TransactionViewModel.IsBusy is set, and shows any exception's message in a dialog.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Input;

using SelneRia.POS.Core.Shared;
using SelneRia.POS.Contracts;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;

namespace SelneRia.POS.Views.InfoPanel.ViewModels
{
    public class CustomerInfoViewModel : BaseViewModel
    {
        #region Core Members

        public CustomerInfoViewModel()
        {
            this.Transaction.CustomerEvent_Selected += new CustomerEventSelectedHandler(Transaction_CustomerEvent_Selected);
            this.Transaction.CustomerEvent_Updated += new CustomerEventUpdatedHandler(Transaction_CustomerEvent_Updated);
            this.Transaction.CustomerEvent_Cleared += new CustomerEventClearedHandler(Transaction_CustomerEvent_Cleared);
        }

        /// <summary>
        /// Created lazily on first read and then reused, so bindings get the same command instance
        /// each time.
        /// </summary>
        private ICommand showGlobalHistoryCommand;
        public ICommand ShowGlobalHistoryCommand
        {
            get
            {
                if (this.showGlobalHistoryCommand == null)
                {
                    this.showGlobalHistoryCommand = new DelegateCommand(this.OnExecuteShowGlobalHistoryCommand);
                }

                return this.showGlobalHistoryCommand;
            }
        }

        #endregion

        #region Public Members

        private ICustomer customer = null;
        public ICustomer Customer
        {
            get
            {
                // When the cached value is null, a read falls back to Transaction.Customer, so
                // after the cleared event sets null the next read returns whatever the transaction
                // holds then.
                if (this.customer == null && this.Transaction != null)
                {
                    this.customer = this.Transaction.Customer;
                }

                return this.customer;
            }
            private set
            {
                // Compares references, so assigning the same customer again raises no change
                // notification.
                if (this.customer != value)
                {
                    this.customer = value;
                    this.NotifyPropertyChanged("Customer");
                }
            }
        }

        #endregion

        #region Dispose

        protected override void OnDispose()
        {
            // Each removal matches a delegate added in the constructor by target and method, so
            // the transaction no longer calls into a disposed view model.
            this.Transaction.CustomerEvent_Selected -= new CustomerEventSelectedHandler(Transaction_CustomerEvent_Selected);
            this.Transaction.CustomerEvent_Updated -= new CustomerEventUpdatedHandler(Transaction_CustomerEvent_Updated);
            this.Transaction.CustomerEvent_Cleared -= new CustomerEventClearedHandler(Transaction_CustomerEvent_Cleared);

            base.OnDispose();
        }

        #endregion

        #region Transaction Events

        private void Transaction_CustomerEvent_Selected(ICustomer customer, EventArgs e)
        {
            // Ignores the event argument and reads the transaction's current customer instead.
            this.Customer = this.Transaction.Customer;
        }

        private void Transaction_CustomerEvent_Updated(ICustomer oldCustomer, ICustomer newCustomer, EventArgs e)
        {
            this.Customer = newCustomer;
        }

        private void Transaction_CustomerEvent_Cleared(EventArgs e)
        {
            this.Customer = null;
        }

        #endregion

        #region Custom Events

        private void OnExecuteShowGlobalHistoryCommand()
        {
            // Does nothing when the transaction has no customer.
            if (this.Transaction.Customer != null)
            {
                // The finally block resets IsBusy even when the history request throws.
                this.TransactionViewModel.IsBusy = true;

                try
                {
                    this.Transaction.OnCustomerEvent_InvokeGlobalPurchaseHistoryView(this.Transaction.Customer);
                }
                catch (System.Exception ex)
                {
                    // Shows the exception message with an OK button and Hand image rather than
                    // letting it escape from the command.
                    Core.BaseDialogs.SelvaRel.Show(ex.Message, Core.Shared.SharedConstants.GLOBAL_RMHPOS_TITLE, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand, false);
                }
                finally
                {
                    this.TransactionViewModel.IsBusy = false;
                }
            }
        }

        #endregion
    }
}
