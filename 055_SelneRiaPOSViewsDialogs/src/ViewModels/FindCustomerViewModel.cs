using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Models.Transaction;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    /// <summary>
    /// Dialog model for finding a customer, either in the local store or on the central server, and
    /// attaching the chosen one to the current sale. It stores checked attribute IDs and recent
    /// search texts in user preferences.
    /// </summary>
    public class FindCustomerViewModel : RHLookupDialogViewModelBase
    {
        #region Properties Section

        /// <summary>
        /// The is show ar account only checked
        /// </summary>
        private bool _isShowARAccountOnlyChecked;

        /// <summary>
        /// Customer search result
        /// </summary>
        private IBaseCustomer _selectedCustomer;

        /// <summary>
        /// The customer attribute list
        /// </summary>
        private ObservableCollection<IFindCustomerColumn> customerAttributeList;

        /// <summary>
        /// The customer lookup collection
        /// </summary>
        private ObservableCollection<IBaseCustomer> customerLookupCollection;

        /// <summary>
        /// The customer previous search strings
        /// </summary>
        private ObservableCollection<string> searchedTextList;

        /// <summary>
        /// The find customer on central command
        /// </summary>
        private DelegateCommand _findCustomerOnCentralCommand;

        private RelayCommand selectAllCommand;

        private RelayCommand noneCommand;

        private RelayCommand attributeCheckedCommand;

        /// <summary>
        /// To control require search type (searching local or searching center)
        /// </summary>
        private bool _isCentralSearch;

        /// <summary>
        /// Gets or sets a value indicating whether [allow central customer].
        /// </summary>
        /// <value><c>true</c> if [allow central customer]; otherwise, <c>false</c>.</value>
        private bool AllowCentralCustomer { get; set; } = true;

        /// <summary>
        /// Represents the class constructor initializing all the property values
        /// </summary>
        public FindCustomerViewModel()
        {
            SearchCriteria = string.Empty;

            // Created empty before the try block, so the list is never null even when reading
            // preferences fails; the Search command calls Contains on it without a null check.
            SearchedTextList = new ObservableCollection<string>();
            try
            {
                CustomerAttributeList = Transaction.Customer_GetAllAttribute();

                // Checked attribute IDs are stored as one ';'-joined string, e.g. "3;7;99",
                // matched against each attribute's ID.ToString().
                var SelectedAttributeString = UserPreferences.Get<string>(SharedConstants.PREFERENCE_CUSTOMER_CUSTOMERATTRIBUTES);

                if (!string.IsNullOrEmpty(SelectedAttributeString) && CustomerAttributeList != null)
                {
                    var selectedAttributeIds = SelectedAttributeString.Split(';').ToList();

                    foreach (var attribute in CustomerAttributeList.Where(a => selectedAttributeIds.Contains(a.ID.ToString())))
                        attribute.IsChecked = true;

                    // ID 99 is the entry that OK and Cancel add for the AR-only checkbox, so
                    // finding "99" in the saved string restores that checkbox.
                    if (SelectedAttributeString.Contains("99"))
                        IsShowARAccountOnlyChecked = true;
                }

                var previousSearchStrings = UserPreferences.Get<string>(SharedConstants.PREFERENCE_CUSTOMER_PREVIOUSCUSTOMERSEARCHSTRINGS);
                if (!string.IsNullOrEmpty(previousSearchStrings))
                {
                    // Stored newest first, e.g. "smith;1002;jones" becomes three entries in that
                    // order.
                    var previousSearchStringList = previousSearchStrings.Split(';').ToList();
                    SearchedTextList = new ObservableCollection<string>(previousSearchStringList);
                }
            }
            catch (Exception ex)
            {
                // Preference or attribute load failures are logged without a popup, so the dialog
                // still opens with whatever was loaded before the failure.
                Logger.WriteErrorWithoutPopError(ex, true);
            }
        }

        /// <summary>
        /// Gets or sets the is show ar account only checked.
        /// </summary>
        /// <value>The is show ar account only checked.</value>
        public bool IsShowARAccountOnlyChecked
        {
            get => _isShowARAccountOnlyChecked;
            set
            {
                if (value != _isShowARAccountOnlyChecked)
                {
                    _isShowARAccountOnlyChecked = value;
                    NotifyPropertyChanged(nameof(IsShowARAccountOnlyChecked));
                }
            }
        }

        /// <summary>
        /// Customer search result
        /// </summary>
        public IBaseCustomer SelectedCustomer
        {
            get => _selectedCustomer;
            set
            {
                // Null is ignored, so a grid deselect never clears the current choice. Code that
                // must clear it assigns the field directly.
                if (value != null)
                {
                    _selectedCustomer = value;
                    NotifyPropertyChanged(nameof(SelectedCustomer));
                }
            }
        }

        /// <summary>
        /// Gets or sets the customer attribute list.
        /// </summary>
        /// <value>The customer attribute list.</value>
        public ObservableCollection<IFindCustomerColumn> CustomerAttributeList
        {
            get { return customerAttributeList; }
            set
            {
                if (customerAttributeList != value)
                {
                    customerAttributeList = value;
                    NotifyPropertyChanged(nameof(CustomerAttributeList));
                }
            }
        }

        /// <summary>
        /// Gets or sets the customer lookup collection.
        /// </summary>
        /// <value>The customer lookup collection.</value>
        public ObservableCollection<IBaseCustomer> CustomerLookupCollection
        {
            get { return customerLookupCollection; }
            set
            {
                if (customerLookupCollection != value)
                {
                    customerLookupCollection = value;
                    NotifyPropertyChanged(nameof(CustomerLookupCollection));
                }
            }
        }

        /// <summary>
        /// Gets or sets the customer previous search strings.
        /// </summary>
        /// <value>The customer previous search strings.</value>
        public ObservableCollection<string> SearchedTextList
        {
            get { return searchedTextList; }
            set
            {
                if (searchedTextList != value)
                {
                    searchedTextList = value;
                    NotifyPropertyChanged("PreviousCustomerSearchStrings");
                }
            }
        }

        /// <summary>
        /// Defines the logic to be executed when OK Command Executes
        /// </summary>
        /// <param name="parameter">Default Parameter</param>
        protected override void OnExecuteOkCommand(object parameter)
        {
            // The dashboard is hidden before the customer is attached.
            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }

            // A central result is first copied into the local store. A local result is attached by
            // account number, so SelectedCustomer must not be null here; OnCanExecuteOkCommand
            // guards that.
            if (_isCentralSearch)
            {
                /* Add central selected customer to local store */
                Transaction.OnCustomerEvent_AddCentralCustomerToLocal(this._selectedCustomer);
            }
            else
            {
                Transaction.Customer_Add(SelectedCustomer.AccountNumber, true);
            }
            // The dialog is closed before preferences are written, so a failure while saving does
            // not keep it open.
            Close(true);
            // save atrribute for next time

            if (IsShowARAccountOnlyChecked)
                CustomerAttributeList.Add(new FindCustomerColumnModel { ColumnName = "ARAccountOnly", ID = 99, IsChecked = true });

            // Only checked IDs are saved, joined by ';', including 99 when AR-only is checked.
            UserPreferences.Set(SharedConstants.PREFERENCE_CUSTOMER_CUSTOMERATTRIBUTES, string.Join(";", CustomerAttributeList.Where(a => a.IsChecked).Select(a => a.ID)));
        }

        /// <summary>
        /// Defines whether the OK Command can execute
        /// </summary>
        /// <param name="parameter">Default Parameter</param>
        /// <returns>Whether the OK Command can execute</returns>
        protected override bool OnCanExecuteOkCommand(object parameter)
        {
            return SelectedCustomer != null;
        }

        /// <summary>
        /// Defines the logic to be executed when Close Command Executes
        /// </summary>
        /// <param name="parameter">Default Parameter</param>
        protected override void OnExecuteCancelCommand(object parameter)
        {
            // Cancel during a central search does not close the dialog. It goes back to a local
            // search with empty criteria and returns before saving attributes.
            if (_isCentralSearch)
            {
                _isCentralSearch = false;
                SearchCriteria = string.Empty;
                GetCustomers();
                return;
            }
            else
            {
                // Cancel with no text closes the dialog. With text, it only clears the text and
                // the dialog stays open. Both paths then save the attribute choice.
                if (string.IsNullOrWhiteSpace(SearchCriteria))
                {
                    if (TransactionViewModel.IsDashboardVisible)
                    {
                        TransactionViewModel.IsDashboardVisible = false;
                    }

                    Close(false);
                }
                else
                {
                    SearchCriteria = string.Empty;
                }
            }

            try
            {
                var checkedIds = CustomerAttributeList.Where(a => a.IsChecked).Select(a => a.ID.ToString()).ToList();
                if (IsShowARAccountOnlyChecked)
                    checkedIds.Add("99");

                UserPreferences.Set(SharedConstants.PREFERENCE_CUSTOMER_CUSTOMERATTRIBUTES,
                    string.Join(";", checkedIds));
            }
            catch (Exception ex)
            {
                Logger.WriteErrorWithoutPopError(ex, true);
            }
        }

        /// <summary>
        /// Called when [execute clear search command].
        /// </summary>
        protected override void OnExecuteClearSearchCommand()
        {
            var showMessage = SelvaRel.Show(
                SharedConstants.CUSTOMER_ACTION_CLEARCURRENTSEARCH,
                SharedConstants.GLOBAL_RMHPOS_TITLE,
                MessageBoxButton.OKCancel,
                MessageBoxImage.Exclamation,
                false);

            // Only an explicit OK clears the results. Clearing also leaves central mode, so the
            // next OK attaches by account number.
            if (showMessage == MessageBoxResult.OK)
            {
                _isCentralSearch = false;
                SearchCriteria = string.Empty;
                Filter = string.Empty;
                if (CustomerLookupCollection != null && CustomerLookupCollection.Any())
                    CustomerLookupCollection.Clear();
            }
        }

        /// <summary>
        /// Execute Search Command
        /// </summary>
        protected override void OnExecuteSearchCommand()
        {
            // The search button always searches locally, even after a central search.
            _isCentralSearch = false;
            // The filter is set to the criteria only when the button is pressed, not while typing.
            Filter = SearchCriteria; // Set filter when pressing search button
            GetCustomers();

            // New texts go to the front and duplicates are skipped, so a repeated search keeps its
            // old position.
            if (!string.IsNullOrEmpty(SearchCriteria) && !SearchedTextList.Contains(SearchCriteria))
                SearchedTextList.Insert(0, SearchCriteria);

            try
            {
                // Only the 10 newest entries are saved, but the in-memory list keeps growing for
                // this session. With 12 entries, the last two are not saved.
                UserPreferences.Set(SharedConstants.PREFERENCE_CUSTOMER_PREVIOUSCUSTOMERSEARCHSTRINGS, string.Join(";", SearchedTextList.Take(10)));
            }
            catch (Exception ex)
            {
                Logger.WriteErrorWithoutPopError(ex, true);
            }
        }

        /// <summary>
        /// Can Execute Search Command
        /// </summary>
        /// <returns></returns>
        protected override bool OnCanExecuteSearchCommand()
        {
            return true;
        }

        #region SelectAll

        /// <summary>
        /// Gets the select all command.
        /// </summary>
        /// <value>The select all command.</value>
        public ICommand SelectAllCommand
        {
            get
            {
                if (selectAllCommand == null)
                {
                    selectAllCommand = new RelayCommand(ExecuteSelectAllCommand, CanExecuteSelectAllCommand);
                }

                return selectAllCommand;
            }
        }

        /// <summary>
        /// Executes the select all command.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ExecuteSelectAllCommand(object parameter)
        {
            // Does nothing when no attributes were loaded.
            if (CustomerAttributeList != null && CustomerAttributeList.Any())
            {
                // Changes each item's IsChecked, then raises a change on the list property so list
                // bindings refresh.
                CustomerAttributeList.ToList().ForEach(a => a.IsChecked = true);
                NotifyPropertyChanged(nameof(CustomerAttributeList));
            }
        }

        /// <summary>
        /// Determines whether this instance [can execute select all command] the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns><c>true</c> if this instance [can execute select all command] the specified
        /// parameter; otherwise, <c>false</c>.</returns>
        private bool CanExecuteSelectAllCommand(object parameter)
        {
            return true;
        }

        #endregion SelectAll

        #region None

        /// <summary>
        /// Gets the none command.
        /// </summary>
        /// <value>The none command.</value>
        public ICommand NoneCommand
        {
            get
            {
                if (noneCommand == null)
                {
                    noneCommand = new RelayCommand(ExecuteNoneCommand, CanExecuteNoneCommand);
                }

                return noneCommand;
            }
        }

        /// <summary>
        /// Executes the none command.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ExecuteNoneCommand(object parameter)
        {
            if (CustomerAttributeList != null && CustomerAttributeList.Any())
            {
                customerAttributeList.ToList().ForEach(a => a.IsChecked = false);
            }
        }

        /// <summary>
        /// Determines whether this instance [can execute none command] the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns><c>true</c> if this instance [can execute none command] the specified parameter;
        /// otherwise, <c>false</c>.</returns>
        private bool CanExecuteNoneCommand(object parameter)
        {
            return true;
        }

        #endregion None

        #region Attribute Checked

        /// <summary>
        /// Gets the attribute checked command.
        /// </summary>
        /// <value>The attribute checked command.</value>
        public ICommand AttributeCheckedCommand
        {
            get
            {
                if (attributeCheckedCommand == null)
                {
                    attributeCheckedCommand = new RelayCommand(ExecuteAttributeCheckedCommand, CanExecuteAttributeCheckedCommand);
                }

                return attributeCheckedCommand;
            }
        }

        /// <summary>
        /// Executes the attribute checked command.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ExecuteAttributeCheckedCommand(object parameter)
        {
        }

        /// <summary>
        /// Determines whether this instance [can execute attribute checked command] the specified
        /// parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns><c>true</c> if this instance [can execute attribute checked command] the specified
        /// parameter; otherwise, <c>false</c>.</returns>
        private bool CanExecuteAttributeCheckedCommand(object parameter)
        {
            return true;
        }

        #endregion Attribute Checked

        #region FindCustomerOnCentral

        /// <summary>
        /// Gets the find customer on central command.
        /// </summary>
        /// <value>The find customer on central command.</value>
        public ICommand FindCustomerOnCentralCommand
        {
            get { return _findCustomerOnCentralCommand ?? (_findCustomerOnCentralCommand = new DelegateCommand(ExecuteFindCustomerOnCentralCommand, OnCanExecuteFindCentralCustomerCommand)); }
        }

        /// <summary>
        /// Called when [can execute find central customer command].
        /// </summary>
        /// <returns><c>true</c> if central lookup is allowed and a search criteria is entered, <c>false</c> otherwise.</returns>
        protected bool OnCanExecuteFindCentralCustomerCommand()
        {
            // Central lookup needs it allowed by configuration, enabled for the transaction, and
            // non-empty criteria.
            return AllowCentralCustomer && SearchCriteria != string.Empty
                                        && Transaction.IsMELDADEXCentralEnabled;
        }

        /// <summary>
        /// Called when [execute find customer on central command].
        /// </summary>
        private void ExecuteFindCustomerOnCentralCommand()
        {
            // Set before the lookup, so OK and Cancel treat the results as central even if the
            // lookup fails or returns nothing.
            _isCentralSearch = true;
            GetCustomersOnline();
        }

        #endregion FindCustomerOnCentral

        #endregion Properties Section

        #region Override Methods Section

        /// <summary>
        /// Handles the opening intialization
        /// </summary>
        /// <param name="argument"></param>
        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);

            var arg = argument as InitCustomerLookupControlArgs;
            // Read on every init, so the central command follows the current configuration option.
            AllowCentralCustomer = !Configuration.ConfigurationOptions.Customer_DoNotAllowLookupInCentral;
            // Preset criteria both fill the box and become the filter. An automatic search runs
            // only when central lookup is disabled for the transaction, and then over all
            // attributes regardless of the checkboxes.
            if (arg != null && !string.IsNullOrEmpty(arg.Criteria))
            {
                SearchCriteria = arg.Criteria;
                Filter = SearchCriteria;// Set filter when initializing criteria

                switch (Transaction.IsMELDADEXCentralEnabled)
                {
                    case false:
                        GetCustomers(true);
                        break;
                }
            }
        }

        #endregion Override Methods Section

        /// <summary>
        /// Gets the list of the customers
        /// </summary>
        public async void GetCustomers(bool isAllAttribute = false)
        {
            IsBusy = true;

            try
            {
                // With no attributes loaded, no search runs and the previous results stay as they
                // are.
                if (CustomerAttributeList != null && CustomerAttributeList.Any())
                {
                    var selectedAttributeList = new List<string>();
                    // isAllAttribute ignores the checkboxes and searches every attribute column.
                    // Otherwise only checked columns are used, which may be none.
                    if (!isAllAttribute)
                    {
                        selectedAttributeList = CustomerAttributeList.Where(a => a.IsChecked).Select(a => a.ColumnName).ToList();
                    }
                    else
                    {
                        selectedAttributeList = CustomerAttributeList.Select(a => a.ColumnName).ToList();
                    }

                    // AR-only is passed as an extra pseudo-column name, not as a separate flag.
                    if (IsShowARAccountOnlyChecked)
                        selectedAttributeList.Add("ARAccountOnly");

                    CustomerLookupCollection = Transaction.Customer_SearchBaseCustomerByCriteriaAndListAttribute(this.SearchCriteria, selectedAttributeList);

                    if (CustomerLookupCollection == null || !CustomerLookupCollection.Contains(_selectedCustomer))
                    {
                        // The field is written directly because the setter ignores null; no change
                        // notification is raised.
                        _selectedCustomer = null;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                IsBusy = false;
            }
        }

        public async void GetCustomersOnline()
        {
            IsBusy = true;

            try
            {
                if (CustomerAttributeList != null && CustomerAttributeList.Any())
                {
                    var selectedAttributeList = new List<string>();
                    // Unlike the local search, no checked attributes means searching every column.
                    selectedAttributeList = CustomerAttributeList.Where(a => a.IsChecked).Select(a => a.ColumnName).ToList();

                    if (!selectedAttributeList.Any())
                    {
                        selectedAttributeList = CustomerAttributeList.Select(a => a.ColumnName).ToList();
                    }

                    if (IsShowARAccountOnlyChecked)
                        selectedAttributeList.Add("ARAccountOnly");

                    var customerList = Transaction.OnCustomerEvent_OnRequestFindingCustomerOnline(SearchCriteria, selectedAttributeList);
                    // A null result leaves the previous results shown, while a list replaces them
                    // and clears a selection that it does not hold.
                    if (customerList != null)
                    {
                        CustomerLookupCollection = new ObservableCollection<IBaseCustomer>(customerList);
                        if (!CustomerLookupCollection.Contains(_selectedCustomer))
                        {
                            _selectedCustomer = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Central lookup errors are shown to the user and not rethrown, so the dialog
                // stays open in central mode.
                SelvaRel.Show(ex.Message, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Error, false);
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
