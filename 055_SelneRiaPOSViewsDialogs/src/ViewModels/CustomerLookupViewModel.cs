namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    using SelneRia.POS.Core.BaseDialogs;
    using SelneRia.POS.Core.Shared;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Commands;
    using SelneRia.POS.Core.Shared.Contracts.Arguments;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.Enumerations;
    using System;
    using Resources = SelneRia.POS.Resources;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// View model for Customer Lookup dialog.
    /// </summary>
    public class CustomerLookupViewModel : RHLookupDialogViewModelBase
    {
        /// <summary>
        /// Flag indicate if this is journal customer lookup.
        /// </summary>
        private bool _isJournalCustomerLookup;

        /// <summary>
        /// The currently selected customer.
        /// </summary>
        private IBaseCustomer _selectedCustomer;

        /// <summary>
        /// Declare find customer command.
        /// </summary>
        private DelegateCommand findCustomerCommand;

        /// <summary>
        /// Declare find customer on central command.
        /// </summary>
        private DelegateCommand _findCustomerOnCentralCommand;

        /// <summary>
        /// Flag indicate if this is central customer search.
        /// </summary>
        private bool _isCentralSearch;

        /// <summary>
        /// Declare edit customer command.
        /// </summary>
        private DelegateCommand editCustomerCommand;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomerLookupViewModel"/> class.
        /// </summary>
        public CustomerLookupViewModel()
        {
            // The matching unsubscribe is in OnDispose, so the handler is removed when the dialog
            // is disposed.
            this.RequestClose += this.CustomerLookupViewModel_RequestClose;
        }

        /// <summary>
        /// Gets the edit customer command.
        /// </summary>
        /// <value>
        /// The edit customer command.
        /// </value>
        public DelegateCommand EditCustomerCommand
        {
            get
            {
                if (this.editCustomerCommand == null)
                {
                    // Created on first access, so bindings always get the same command instance;
                    // editing is gated by CanExecuteEditCustomerCommand.
                    this.editCustomerCommand = new DelegateCommand(this.ExecuteEditCustomerCommand, this.CanExecuteEditCustomerCommand);
                }

                return this.editCustomerCommand;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether customers may be looked up on central.
        /// </summary>
        private bool AllowCentralCustomer { get; set; } = true;

        /// <summary>
        /// Gets or sets the selected customer.
        /// </summary>
        /// <value>
        /// The selected customer.
        /// </value>
        public IBaseCustomer SelectedCustomer
        {
            get
            {
                return this._selectedCustomer;
            }

            set
            {
                this._selectedCustomer = value;
                this.NotifyPropertyChanged("SelectedCustomer");
            }
        }

        /// <summary>
        /// Gets or sets try if this is customer lookup for Journal function
        /// </summary>
        public bool IsJournalCustomerLookup
        {
            get
            {
                return this._isJournalCustomerLookup;
            }

            set
            {
                this._isJournalCustomerLookup = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is force.
        /// </summary>
        /// <value>
        /// true if this instance is force; otherwise, false.
        /// </value>
        public bool IsForce { get; set; }

        /// <summary>
        /// Gets find customer command.
        /// </summary>
        public ICommand FindCustomerCommand
        {
            get
            {
                if (this.findCustomerCommand == null)
                {
                    this.findCustomerCommand = new DelegateCommand(this.ExecuteFindCustomerCommand);
                }

                return this.findCustomerCommand;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is central search.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is central search; otherwise, <c>false</c>.
        /// </value>
        public bool IsCentralSearch
        {
            get
            {
                return this._isCentralSearch;
            }

            set
            {
                if (this._isCentralSearch != value)
                {
                    this._isCentralSearch = value;
                    this.NotifyPropertyChanged("IsCentralSearch");
                }
            }
        }

        /// <summary>
        /// Gets the find customer on central command.
        /// </summary>
        public ICommand FindCustomerOnCentralCommand
        {
            get
            {
                if (this._findCustomerOnCentralCommand == null)
                {
                    this._findCustomerOnCentralCommand = new DelegateCommand(
                        this.ExecuteFindCustomerOnCentralCommand,
                        this.OnCanExecuteFindCentralCustomerCommand);
                }

                return this._findCustomerOnCentralCommand;
            }
        }

        /// <summary>
        /// Gets the customers.
        /// </summary>
        public async void GetCustomers()
        {
            try
            {
                this.IsBusy = true;
                // Filter records the criteria being searched before the search starts.
                this.Filter = this.SearchCriteria;
                // Clearing the selection disables Ok while the search runs, so a customer from the
                // previous results cannot be confirmed.
                this.SelectedCustomer = null;
                // The lookup runs on a thread-pool thread, so the SelectedCustomer change below is
                // raised off the UI thread.
                await Task.Run(() =>
                {
                    base.Transaction.Customer_LookupSearch(this.SearchCriteria);

                    // The first match is preselected only for a non-blank search; a blank search
                    // lists customers with nothing selected.
                    if (base.Transaction.CustomerLookupCollection.Any() && !string.IsNullOrWhiteSpace(this.SearchCriteria))
                    {
                        this.SelectedCustomer = this.Transaction.CustomerLookupCollection.FirstOrDefault();
                    }
                    else
                    {
                        this.SelectedCustomer = null;
                    }
                });
            }
            catch (Exception ex)
            {
                // Because the method is async void, an exception cannot reach the caller, so it
                // is shown to the user here. The finally block still clears IsBusy.
                SelvaRel.Show(ex.Message, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Error, false);
            }
            finally
            {
                this.IsBusy = false;
            }
        }

        /// <summary>
        /// Gets the customers online.
        /// </summary>
        private async void GetCustomersOnline()
        {
            this.IsBusy = true;
            this.Filter = this.SearchCriteria;
            try
            {
                // With blank criteria no central search runs and the current list stays as it is.
                if (!string.IsNullOrWhiteSpace(this.SearchCriteria))
                {
                    // clear search result
                    this.SelectedCustomer = null;
                    var search = await Task.Run(() =>
                    {
                        return base.Transaction.OnCustomerEvent_OnRequestSearchingCustomerOnline(this.SearchCriteria);
                    });

                    // The collection is replaced before the result is checked, so a null result
                    // leaves an empty list and no selection rather than the earlier local results.
                    base.Transaction.CustomerLookupCollection = new System.Collections.ObjectModel.ObservableCollection<IBaseCustomer>();
                    if (search != null)
                    {
                        // add search result
                        base.Transaction.CustomerLookupCollection = new System.Collections.ObjectModel.ObservableCollection<IBaseCustomer>(search);

                        if (base.Transaction.CustomerLookupCollection.Any())
                        {
                            this.SelectedCustomer = this.Transaction.CustomerLookupCollection.FirstOrDefault();
                        }
                        else
                        {
                            this.SelectedCustomer = null;
                        }
                    }
                }
            }
            catch (AggregateException)
            {
                SelvaRel.Show(Resources.Strings.REST_CUSTOMER_ONLINE_LOOKUP_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Error, false);
            }
            catch (Exception ex)
            {
                SelvaRel.Show(ex.Message, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Error, false);
            }
            finally
            {
                this.IsBusy = false;
            }
        }

        /// <summary>
        /// Called when [initialize].
        /// </summary>
        /// <param name="argument">The argument.</param>
        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);
            // Each time the dialog opens it starts in local search mode.
            this.IsCentralSearch = false;
            this.AllowCentralCustomer = !this.Configuration.ConfigurationOptions.Customer_DoNotAllowLookupInCentral;

            if (argument is InitCustomerLookupControlArgs lookupControlArgs)
            {
                this.IsForce = lookupControlArgs.IsForce;

                // Empty criteria from the arguments keep the current SearchCriteria.
                if (!string.IsNullOrEmpty(lookupControlArgs.Criteria))
                {
                    base.SearchCriteria = lookupControlArgs.Criteria;
                }
            }

            // Every open runs a local search; with empty criteria this lists customers without
            // preselecting one.
            this.GetCustomers();
        }

        /// <summary>
        /// The on can execute find central customer command.
        /// </summary>
        /// <returns>
        /// success boolean.
        /// </returns>
        protected bool OnCanExecuteFindCentralCustomerCommand()
        {
            // Only an exactly empty criteria string disables the command. Whitespace passes here,
            // and GetCustomersOnline then skips the search.
            return this.AllowCentralCustomer
                        && base.SearchCriteria != string.Empty
                        && base.Transaction.IsMELDADEXCentralEnabled;
        }

        /// <summary>
        /// Execute find customer on central command.
        /// </summary>
        private void ExecuteFindCustomerOnCentralCommand()
        {
            // Set before the search so that Ok adds the selection as a central customer and Edit
            // stays disabled.
            this.IsCentralSearch = true;

            this.GetCustomersOnline();
        }

        /// <summary>
        /// Called when [execute Ok command].
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void OnExecuteOkCommand(object parameter)
        {
            if (base.TransactionViewModel.IsDashboardVisible)
            {
                base.TransactionViewModel.IsDashboardVisible = false;
            }

            // A journal lookup adds nothing to the transaction; it only resets the search state
            // and closes.
            if (!this.IsJournalCustomerLookup)
            {
                if (!this.IsCentralSearch)
                {
                    // A local customer is added by account number. A central customer is passed as
                    // an object so it can be added locally.
                    base.Transaction.Customer_Add(this.SelectedCustomer.AccountNumber, true);
                }
                else
                {
                    base.Transaction.OnCustomerEvent_AddCentralCustomerToLocal(this._selectedCustomer);
                }
            }

            // Reset so the next open starts with no criteria and no selection.
            this.Filter = this.SearchCriteria = string.Empty;
            this.SelectedCustomer = null;
            this.Close(true);
        }

        /// <summary>
        /// Return whether it's able to execute Ok commnand
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        protected override bool OnCanExecuteOkCommand(object parameter)
        {
            // Ok needs both a selection and a non-empty result list.
            return this.SelectedCustomer != null && base.Transaction.CustomerLookupCollection.Any();
        }

        /// <summary>
        /// Execute Cancel button
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void OnExecuteCancelCommand(object parameter)
        {
            // In central mode Cancel does not close. It goes back to local results for empty
            // criteria.
            if (this.IsCentralSearch)
            {
                // fetch customer and switch flag back
                this.IsCentralSearch = false;
                this.SearchCriteria = string.Empty;
                this.GetCustomers();
            }
            else
            {
                // In local mode Cancel has two stages: the first press clears non-blank criteria,
                // and a press with blank criteria closes the dialog.
                if (string.IsNullOrWhiteSpace(this.SearchCriteria))
                {
                    if (base.TransactionViewModel.IsDashboardVisible)
                    {
                        base.TransactionViewModel.IsDashboardVisible = false;
                    }

                    base.Close(false);
                }
                else
                {
                    this.SearchCriteria = string.Empty;
                }
            }
        }

        protected override void OnExecuteSearchCommand()
        {
            // A typed search always runs locally, even after a central search.
            this.IsCentralSearch = false;
            this.GetCustomers();
        }

        /// <inheritdoc />
        protected override void OnExecuteClearSearchCommand()
        {
            base.OnExecuteClearSearchCommand();
            this.IsCentralSearch = false;
            this.GetCustomers();
        }

        /// <summary>
        /// Status method to indicat if it's able to execute edit customer command.
        /// </summary>
        /// <returns> Boolean status. </returns>
        private bool CanExecuteEditCustomerCommand()
        {
            // Only local customers can be edited, only with a selection, and never in offline
            // mode.
            return this.IsCentralSearch == false && this.SelectedCustomer != null && base.Transaction.IsOfflineMode == false;
        }

        /// <summary>
        /// Execute edit customer command.
        /// </summary>
        private void ExecuteEditCustomerCommand()
        {
            // The full customer is fetched by ID because the lookup list holds IBaseCustomer
            // entries.
            var customer = base.Transaction.Customer_Get(this.SelectedCustomer.ID);
            base.Transaction.OnCustomerEvent_Edit(customer);
        }

        /// <inheritdoc />
        protected override void OnDispose()
        {
            base.OnDispose();
            this.RequestClose -= this.CustomerLookupViewModel_RequestClose;
        }

        /// <summary>
        /// Opens Customer Find dialog.
        /// </summary>
        private void ExecuteFindCustomerCommand()
        {
            // The lookup closes only when the find dialog reports true; otherwise it stays open.
            if (base.Transaction.OnCustomerEvent_InvokeFindDialog(string.Empty))
            {
                if (base.TransactionViewModel.IsDashboardVisible)
                {
                    base.TransactionViewModel.IsDashboardVisible = false;
                }

                this.Close(false);
            }
        }

        /// <summary>
        /// Customers the lookup view model request close.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void CustomerLookupViewModel_RequestClose(object sender, object e)
        {
        }

        #region Event

        /// <summary>
        /// Customer selection changed.
        /// </summary>
        public event EventHandler SelectedCustomerChange;

        #endregion Event
    }
}
