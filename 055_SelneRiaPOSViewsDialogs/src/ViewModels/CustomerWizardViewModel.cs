/*
 * Drives a dialog that creates or edits one customer, with its shipping addresses, aliases, AR
 * account flag and purchase history. OnInit receives the customer in InitCustomerWizardControlArgs
 * and loads customer policy tuples from Transaction; those tuples set the phone mask and the
 * mandatory-field rules. Address and alias edits stay in memory until OK: new items are marked
 * Added, and removed items that were not Added wait in the deleted lists. OnExecuteOkCommand runs
 * a chain of checks, writes everything through Transaction and closes the dialog only when
 * Customer_Save reports saveOrder. Phone-format errors live in _validationErrors and reach the
 * view through INotifyDataErrorInfo, while other field errors go into the base Errors dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Models.Transaction;
using SelneRia.POS.Resources;
using SelneRia.POS.Views.Dialogs.Views;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    /// <summary>
    /// Keeps two error stores: the inherited Errors dictionary for account number and email, and
    /// its own _validationErrors for the phone number, which is the store that GetErrors, HasErrors
    /// and ErrorsChanged expose.
    /// </summary>
    public class CustomerWizardViewModel : ValidatableViewModelBase, INotifyDataErrorInfo
    {
        #region Variables and Properties
        /// <summary>
        /// Written only through the Customer setter, which clears HasChanged on each new instance;
        /// it is null before OnInit and after OnDispose.
        /// </summary>
        private ICustomer _customer;
        private ObservableCollection<string> _priceLevelCollection;
        private IShippingAddress _selectedShippingAddress;
        private bool _isShowShippingAddressForm;
        /// <summary>
        /// True while the shipping form edits a copy of an existing address, so that
        /// OnOKShippingAddress replaces the selected entry instead of adding a second one.
        /// </summary>
        private bool _viewShippingAddressProperty;

        /// <summary>
        /// The address bound to the shipping form; when an existing address is edited this is a
        /// copy, so Cancel leaves the original untouched.
        /// </summary>
        private IShippingAddress _currentShippingAddress;
        /// <summary>
        /// Addresses removed from the customer that were not in the Added state, and so may already
        /// be stored; OnExecuteOkCommand deletes each of them through
        /// Transaction.ShippingAddress_Delete.
        /// </summary>
        private List<IShippingAddress> _deletedShippingAddressList = new List<IShippingAddress>();

        private IPurchaseHistoryEntry _selectedPurchaseHistoryEntry;
        private bool _isNewCustomer;

        /// <summary>
        /// Gets or sets a boolean value that indicates whether the PhoneNumber has an initial value or not 
        /// </summary>
        private bool hasPhoneNumberAtLoad { get; set; } = true;

        /// <summary>
        /// Aliases removed from the customer that were not in the Added state; OnExecuteOkCommand
        /// deletes each of them through Transaction.CustomerAlias_Delete.
        /// </summary>
        private List<ICustomerAlias> _deletedCustomerAliasList = new List<ICustomerAlias>();
        public delegate void Event_NewCustomerAliasAdded();
        /// <summary>
        /// Raised only at the end of ExecuteNewCustomerAliasCommand, after the new alias has been
        /// added to the collection and selected.
        /// </summary>
        public event Event_NewCustomerAliasAdded Event_NewCustomerAliasAddedHandler;

        #endregion Variables and Properties

        /// <summary>
        /// Customer stays null until OnInit, so the constructor fills only the lookup lists: one
        /// string per PriceLevel enum member in declaration order, and the country names from
        /// Transaction.CountryCollection.
        /// </summary>
        public CustomerWizardViewModel()
        {
            PriceLevelCollection = new ObservableCollection<string>(Enum.GetValues(typeof(Core.Shared.Enumerations.PriceLevel)).Cast<Core.Shared.Enumerations.PriceLevel>().Select(e => e.ToString()));
            _deletedShippingAddressList = new List<IShippingAddress>();

            // Get country Collection.
            List<string> countries = Transaction.CountryCollection.Select(x => x.CountryName).ToList();
            // Built once here, so later changes to Transaction.CountryCollection are not reflected
            // in this list.
            countryCollection = new ObservableCollection<string>(countries);
        }

        /// <summary>
        /// Gets or sets the selected shipped to.
        /// </summary>
        public IShippingAddress SelectedShippingAddress
        {
            get { return _selectedShippingAddress; }
            set
            {
                _selectedShippingAddress = value;
                NotifyPropertyChanged("SelectedShippingAddress");
            }
        }

        /// <summary>
        ///  Gets or sets the current shipping address
        /// </summary>
        public IShippingAddress CurrentShippingAddress
        {
            get { return _currentShippingAddress; }
            set
            {
                _currentShippingAddress = value;
                NotifyPropertyChanged("CurrentShippingAddress");
            }
        }

        /// <summary>
        ///  Gets or sets the current customer model
        /// </summary>
        public ICustomer Customer
        {
            get { return _customer; }
            set
            {
                // Resetting HasChanged makes OnCanExecuteOkCommand treat the freshly assigned
                // customer as unedited; a null value is accepted, as OnDispose relies on.
                _customer = value;
                if (_customer != null)
                    _customer.HasChanged = false;
                NotifyPropertyChanged("Customer");
            }
        }

        /// <summary>
        /// Returns or gets selected purchase history entry object.
        /// </summary>
        public IPurchaseHistoryEntry SelectedPurchaseHistoryEntry
        {
            get { return _selectedPurchaseHistoryEntry; }
            set
            {
                _selectedPurchaseHistoryEntry = value;
                NotifyPropertyChanged("SelectedPurchaseHistoryEntry");
            }
        }

        /// <summary>
        /// Returns Current Customer alias.
        /// </summary>
        private ICustomerAlias _currentCustomerAlias;

        public ICustomerAlias CurrentCustomerAlias
        {
            get { return _currentCustomerAlias; }
            set
            {
                // The comparison is by reference on the interface, so assigning the same instance
                // again raises no notification.
                if (_currentCustomerAlias == value) return;
                _currentCustomerAlias = value;
                NotifyPropertyChanged("CurrentCustomerAlias");
            }
        }

        /// <summary>
        /// Gets or sets the selected customer alias
        /// </summary>
        private ICustomerAlias _selectedCustomerAlias;

        public ICustomerAlias SelectedCustomerAlias
        {
            get { return _selectedCustomerAlias; }
            set
            {
                if (_selectedCustomerAlias == value) return;
                _selectedCustomerAlias = value;
                NotifyPropertyChanged("SelectedCustomerAlias");
            }
        }

        /// <summary>
        /// Gets or sets a boolean value that iondicates whether or not the shipping address form is shown
        /// </summary>
        public bool IsShowShippingAddressForm
        {
            get { return _isShowShippingAddressForm; }
            set
            {
                _isShowShippingAddressForm = value;
                NotifyPropertyChanged("IsShowShippingAddressForm");
            }
        }

        /// <summary>
        /// Gets or sets the price level collection.
        /// </summary>
        public ObservableCollection<string> PriceLevelCollection
        {
            get { return _priceLevelCollection; }
            set
            {
                _priceLevelCollection = value;
                NotifyPropertyChanged("PriceLevelCollection");
            }
        }

        /// <summary>Gets the dialog title.</summary>
        /// <returns>The dialog title.</returns>
        public string Title
        {
            get
            {
                // ID 0 marks a customer that is not stored yet; IsNewCustomer in OnInit and the
                // save branch in OnExecuteOkCommand use the same test.
                if (Customer == null || Customer.ID == 0)
                    return SharedConstants.CUSTOMER_ACTION_CREATENEWCUSTOMERWIZARD_MESSAGE;
                else
                    return SharedConstants.CUSTOMER_ACTION_EDITCUSTOMERWIZARD_MESSAGE;
            }
        }

        private ICreateAsARAccountControl _createAsARAcc;
        /// <summary>
        /// Gets or sets the create as ar account control
        /// </summary>
        public ICreateAsARAccountControl CreateAsARAccountControl
        {
            get
            {
                // Created on first read, from ServiceProvider when the interface is registered and
                // otherwise directly. It dereferences _customer, so the first read needs a
                // customer to be set.
                if (_createAsARAcc == null)
                {
                    if (ServiceProvider.IsRegistered(typeof(ICreateAsARAccountControl)))
                        _createAsARAcc = (ICreateAsARAccountControl)ServiceProvider.GetService(typeof(ICreateAsARAccountControl));
                    else
                        _createAsARAcc = new CreateAsARAccountControl();

                    // Seeded only when the control is created; OnInit then sets IsArCustomer again
                    // together with AccountID.
                    _createAsARAcc.ViewModel.IsArCustomer = _customer.IsARCustomer;
                }
                return _createAsARAcc;
            }
        }

        /// <summary>
        /// Account number normalization text
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessageResourceType = typeof(Resources.Strings), ErrorMessageResourceName = "CustomerModel_AccountNumber_Blank")]
        public string Customer_AccountNumber
        {
            // The setter writes to Customer before validating, so the model keeps even a blank
            // value. A blank value goes through Validator.ValidateProperty, where the Required
            // attribute throws and the catch records the message; a non-blank value clears the
            // entry.
            get { return Customer == null ? string.Empty : Customer.AccountNumber; }
            set
            {
                try
                {
                    Customer.AccountNumber = value;
                    NotifyPropertyChanged("Customer_AccountNumber");
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "Customer_AccountNumber" });
                    }
                    else if (Errors.ContainsKey("Customer_AccountNumber"))
                        Errors.Remove("Customer_AccountNumber");
                }
                catch (ValidationException validationException)
                {
                    // Only the first message is kept for the key; a repeated failure leaves the
                    // existing entry as it is.
                    if (!Errors.ContainsKey("Customer_AccountNumber"))
                        Errors.Add("Customer_AccountNumber", validationException.ValidationResult.ErrorMessage);
                }
            }
        }

        /// <summary>
        /// Phone number normalization text
        /// </summary>
        public string Customer_PhoneNumber
        {
            // Writes the value to Customer and then runs ValidatePhoneNumber, which records format
            // errors in _validationErrors rather than in Errors.
            get { return Customer == null ? string.Empty : Customer.PhoneNumber; }
            set
            {
                try
                {
                    Customer.PhoneNumber = value;
                    NotifyPropertyChanged("Customer_PhoneNumber");

                    ValidatePhoneNumber(Customer_PhoneNumber);
                }
                catch (ValidationException validationException)
                {
                    if (!Errors.ContainsKey("Customer_PhoneNumber"))
                        Errors.Add("Customer_PhoneNumber", validationException.ValidationResult.ErrorMessage);
                }
            }
        }

        /// <summary>
        /// Email number normalization text
        /// </summary>
        [RegularExpression(@"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$", ErrorMessageResourceType = typeof(Strings), ErrorMessageResourceName = "CustomerModel_EmailAddress_Invalid_Email")]
        public string Customer_EmailAddress
        {
            // Works the opposite way to the account number: a blank email clears any error, and a
            // non-blank one is checked against the RegularExpression attribute.
            get { return Customer == null ? string.Empty : Customer.EmailAddress; }
            set
            {
                try
                {
                    Customer.EmailAddress = value;
                    NotifyPropertyChanged("Customer_EmailAddress");
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "Customer_EmailAddress" });
                    }
                    else if (Errors.ContainsKey("Customer_EmailAddress"))
                        Errors.Remove("Customer_EmailAddress");
                }
                catch (ValidationException validationException)
                {
                    if (!Errors.ContainsKey("Customer_EmailAddress"))
                        Errors.Add("Customer_EmailAddress", validationException.ValidationResult.ErrorMessage);
                }
            }
        }

        /// <summary>
        /// Holds display text such as "5 %", not a number; OnExecuteOkCommand parses it back into
        /// Customer.CurrentDiscount.
        /// </summary>
        private string _customerCustomerDiscount;

        /// <summary>
        /// Customer discount normalization text
        /// </summary>
        public string Customer_CurrentDiscount
        {
            get { return _customerCustomerDiscount; }
            set
            {
                _customerCustomerDiscount = value;
                NotifyPropertyChanged("Customer_CurrentDiscount");
                // Every assignment marks the customer changed, including the one made in OnInit,
                // which is why OnInit resets HasChanged afterwards.
                Customer.HasChanged = true;
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether this is a new customer or not.
        /// </summary>
        public bool IsNewCustomer
        {
            get { return _isNewCustomer; }
            [DebuggerStepThrough]
            set
            {
                _isNewCustomer = value;
                NotifyPropertyChanged("IsNewCustomer");
            }
        }

        /// <summary>
        /// Execute retrieve purchase history from selected customer.
        /// </summary>
        public void LoadPurchaseHistory()
        {
            if (Customer != null)
            {
                // History is fetched only when the collection is null or empty, so a customer that
                // already carries entries skips the query.
                if (Customer.PurchaseHistoryEntryCollection == null || !Customer.PurchaseHistoryEntryCollection.Any())
                {
                    DispatcherExtensions.DoEvents(Dispatcher.CurrentDispatcher);
                    IsBusy = true;
                    // DoWork runs on a worker thread and assigns the collection directly.
                    // RunWorkerCompleted clears IsBusy and detaches both handlers.
                    var backgroundWorker = new BackgroundWorker { WorkerReportsProgress = true };
                    backgroundWorker.DoWork += BackgroundWorker_DoWork;
                    backgroundWorker.RunWorkerCompleted += BackgroundWorker_RunWorkerCompleted;
                    backgroundWorker.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Execute action to init data when load view.
        /// </summary>
        /// <param name="argument"></param>
        protected override void OnInit(InitRHDialogArgument argument)
        {
            // Only InitCustomerWizardControlArgs is handled; any other argument leaves the view
            // model without a customer. arg.Customer must be non-null because its ID is read
            // directly.
            base.OnInit(argument);

            if (argument is InitCustomerWizardControlArgs arg)
            {
                this.Customer = arg.Customer;
                IsNewCustomer = arg.Customer.ID == 0;
                DisplayHistory = arg.DisplayHistory;
                if (arg.DisplayHistory)
                    this.LoadPurchaseHistory();

                // Turns a discount of 5 into the text "5 %".
                Customer_CurrentDiscount = string.Format("{0} %", arg.Customer.CurrentDiscount);


                // First access here creates the AR control, so the customer must already be
                // assigned above.
                CreateAsARAccountControl.ViewModel.IsArCustomer = Customer.IsARCustomer;
                CreateAsARAccountControl.ViewModel.AccountID = Customer.AccountID;

                // Reset after the setup assignments above and before hooking PropertyChanged, so
                // that setup does not count as a user edit.
                Customer.HasChanged = false;
                ((INotifyPropertyChanged)Customer).PropertyChanged += Customer_PropertyChanged;


                // Reports init completion to Transaction with the customer's sync GUID, after the
                // change handler is attached.
                Transaction.Customer_InitCompleted(Customer.GetSyncGuid());

                if (Customer != null)
                {
                    // True only when the loaded phone number contains at least one digit once
                    // formatting is stripped.
                    hasPhoneNumberAtLoad = string.IsNullOrWhiteSpace(GetPhoneNumberWithoutFormat(Customer.PhoneNumber)) ? false : true;
                }

                // Order matters: GetPhoneMaskConfig reads the policy list loaded here, and
                // GetStatusPhoneNumberIsMandatoryField then resets the mandatory-phone flag to
                // false.
                customerPolicyCollection = GetListCustomerPolicy();
                GetPhoneMaskConfig();
                GetStatusPhoneNumberIsMandatoryField();
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the purchase history is loaded and shown.
        /// </summary>
        public bool DisplayHistory { get; set; }

        /// <summary>
        /// Unhooks the change handler before nulling the customer. Clearing
        /// PurchaseHistoryEntryCollection makes a later LoadPurchaseHistory query again. A second
        /// call does nothing beyond base.OnDispose because Customer is null by then.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();

            if (Customer != null)
            {
                ((INotifyPropertyChanged)Customer).PropertyChanged -= Customer_PropertyChanged;
                Customer.PurchaseHistoryEntryCollection = null;
                Customer = null;
                PhoneMask = string.Empty;
                _validationErrors.Clear();
            }
        }

        #region Customer Operation Events

        void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after DoWork ends; removing the handlers leaves the worker holding no reference
            // back to this view model.
            IsBusy = false;
            (sender as BackgroundWorker).DoWork -= BackgroundWorker_DoWork;
            (sender as BackgroundWorker).RunWorkerCompleted -= BackgroundWorker_RunWorkerCompleted;
        }

        void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Customers with ID 0 are not stored yet, so no history is requested for them.
            if (Customer != null && Customer.ID != 0)
                Customer.PurchaseHistoryEntryCollection = Transaction.PurchaseHistoryEntry_GetCollectionByCustomerID(Customer.ID);
        }

        /// <summary>
        /// An AccountNumber change re-checks the AR state for the new number. A Country change
        /// raises StateCollectionByCountryCode so that the state list is rebuilt for the new
        /// country.
        /// </summary>
        private void Customer_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "AccountNumber")
            {
                CheckIsArCustomer(Customer);
            }

            if (e.PropertyName.Equals("Country"))
            {
                NotifyPropertyChanged("StateCollectionByCountryCode");
            }
        }
        private void CheckIsArCustomer(ICustomer customer)
        {
            // Only stored customers are checked; for a new customer the control keeps whatever the
            // user selected.
            if (customer != null && customer.ID != 0)
            {
                CreateAsARAccountControl.ViewModel.IsArCustomer = Transaction.Customer_IsCreatedARAccount(customer.AccountNumber);
            }
        }

        #endregion Customer Operation Events

        /// <summary>
        /// Each failed check shows a message and returns, which leaves the dialog open. Address
        /// deletions and saves, alias deletions and non-duplicate alias saves are written before
        /// the account-number checks, and an early return after them does not undo them.
        /// </summary>
        protected override void OnExecuteOkCommand(Object parameter)
        {
            #region *** Ar Customer ***
            // create ar account
            bool is_ar_customer = CreateAsARAccountControl.ViewModel.IsArCustomer;
            // The AR flag is copied onto the customer before any validation runs.
            Customer.IsARCustomer = is_ar_customer;

            int account_id =  CreateAsARAccountControl.ViewModel.AccountID;
            // Blocks the save when AR is requested, the control holds no AR account ID yet, and
            // Transaction reports that an AR account already exists for this customer.
            if (is_ar_customer && account_id == 0 && Transaction.IsCreatedARAccount(this.Customer))
            {
                SelvaRel.Show(Strings.CUSTOMERWIZARD_ACCOUNTMUSTBEUNIQUE_MESSAGE, Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            #endregion

            #region *** Validate Phone Number ***
            // Removes underscore characters, so "555-12_-____" becomes "555-12-".
            Customer_PhoneNumberText = Customer_PhoneNumberText.Replace("_","");
            // Falls back to the stored model phone when the typed text is blank.
            string phoneNumberText = string.IsNullOrWhiteSpace(Customer_PhoneNumberText) ? Customer.PhoneNumber : Customer_PhoneNumberText;
            if (!ValidatePhoneNumber(phoneNumberText))
            {
                return;
            }
            else
            {
                // When the text equals the mask with its '#' slots removed, no digit was entered.
                // For example, mask "(###) ###-####" gives "() -", and text "() -" is then stored
                // as an empty phone.
                if (this.PhoneMask.Replace("#", string.Empty).Equals(phoneNumberText))
                {
                    this.Customer.PhoneNumber = string.Empty;
                }
                else
                {
                    this.Customer.PhoneNumber = phoneNumberText;
                }
            }
            #endregion

            #region *** Validate Mandatory Field ***
            // Policy-driven required-field check; ValidateMandatoryField shows no message of its
            // own.
            bool isInputValid = ValidateMandatoryField();
            if (!isInputValid)
                return;

            #endregion Validate Mandatory Field

            #region *** Check valid at control level ***
            // Blocks on errors that HasError reports for this view model, such as the account
            // number and email entries.
            if (HasError())
            {
                SelvaRel.Show(SharedConstants.GLOBAL_WARNING_ERRORINPUT_MESSAGE
                    , SharedConstants.GLOBAL_RMHPOS_TITLE
                    , MessageBoxButton.OK
                    , MessageBoxImage.Exclamation);
                return;
            }
            #endregion

            // ----------------------------------------------------------------

            if (IsShowShippingAddressForm && CanExecuteOKShippingAddress(null))
                OnOKShippingAddress(null);

            // "12.5 %" is trimmed to "12.5" and parsed as 12.5. Text that float.TryParse cannot
            // read under the current culture leaves CurrentDiscount unchanged, with no message.
            float customerDiscount = this.Customer.CurrentDiscount;
            _customerCustomerDiscount = _customerCustomerDiscount.Trim('%').Trim();
            if (float.TryParse(_customerCustomerDiscount, out customerDiscount))
            {
                this.Customer.CurrentDiscount = customerDiscount;
                // The parsed value is already written to the customer when the 0 to 100 range
                // check fails.
                if (this.Customer.CurrentDiscount < 0.0f || this.Customer.CurrentDiscount > 100.0f)
                {
                    SelvaRel.Show(SharedConstants.GLOBAL_WARNING_PERCENTAGEVALUEINRANGE_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
            }

            // New aliases take the customer's current account number, because the number may have
            // been edited after the alias was created.
            foreach (var model in this.Customer.CustomerAliasCollection)
            {
                if (model.ID == 0)
                {
                    model.AccountNumber = this.Customer.AccountNumber;
                }
            }

            // handle removed shipped to
            if (_deletedShippingAddressList.Any())
            {
                foreach (IShippingAddress cModel in this._deletedShippingAddressList)
                    Transaction.ShippingAddress_Delete(cModel);
            }

            // update database for modified ship tos
            foreach (IShippingAddress cModel in Customer.ShippingAddressCollection)
            {
                if (cModel.GetModelState() != Core.Shared.Enumerations.ModelState.Unchanged)
                {
                    cModel.LastUpdated = DateTime.Now;
                    Transaction.ShippingAddress_Save(cModel);
                }
            }

            if (_deletedCustomerAliasList.Any())
            {
                foreach (ICustomerAlias cModel in this._deletedCustomerAliasList)
                    Transaction.CustomerAlias_Delete(cModel);
            }

            // Validate for duplicated customer alias
            List<ICustomerAlias> lstAliasDuplicated = new List<ICustomerAlias>();
            List<ICustomerAlias> lstNoDuplicatedAlias = new List<ICustomerAlias>();
            foreach (ICustomerAlias customerAlias in Customer.CustomerAliasCollection)
            {
                if (customerAlias.GetModelState() != Core.Shared.Enumerations.ModelState.Unchanged && !string.IsNullOrWhiteSpace(customerAlias.AccountAlias))
                {
                    if (Transaction.CustomerAlias_CheckDuplicatedAlias(this.Customer.AccountNumber, customerAlias.AccountAlias) ||
                        Customer.CustomerAliasCollection.FirstOrDefault(a => a.ID != customerAlias.ID && a.AccountAlias == customerAlias.AccountAlias) != null)
                    {
                        lstAliasDuplicated.Add(customerAlias);
                    }
                    else
                    {
                        Transaction.CustomerAlias_Save(customerAlias);
                        lstNoDuplicatedAlias.Add(customerAlias);
                    }
                }
            }

            if (lstAliasDuplicated.Any())
            {
                // With duplicates A and B, the list is "\"A\", \"B\"". The duplicates are removed
                // from the collection and the dialog stays open, so the user must press OK again.
                string aliasDuplicated = string.Join(", ", from x in lstAliasDuplicated select $"\"{x.AccountAlias}\"");
                SelvaRel.Show(string.Format(SharedConstants.CUSTOMER_ACTION_ALIASDUPLICATED_MESSAGE, aliasDuplicated), SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                foreach (ICustomerAlias item in lstAliasDuplicated)
                    Customer.CustomerAliasCollection.Remove(item);
                return;
            }

            // The first address flagged IsPrimary supplies PrimaryShipToID.
            IShippingAddress primarySHip = Customer.ShippingAddressCollection.FirstOrDefault(x => x.IsPrimary);
            if (primarySHip != null)
            {
                Customer.PrimaryShipToID = primarySHip.ID;
            }

            // update database with new customer info
            if (Customer.ID == 0)
            {
                // For a new customer whose account number is taken, the number is replaced only if
                // it is still the generated default; the new default is pushed through
                // Customer_AccountNumber so the bound field updates. A number the user typed is
                // left for them to change.
                Customer.IsNewCustomer = true;
                // Check duplicate account number in case new customer.
                if (!Transaction.Customer_CheckAccountNumberIsUnique(Customer.AccountNumber))
                {
                    SelvaRel.Show(Strings.CUSTOMERWIZARD_ACCOUNTMUSTBEUNIQUE_MESSAGE, Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);

                    if (Customer.DefaultAccountNumber == Customer.AccountNumber) // Check default account number for a new customer?
                    {
                        Customer.DefaultAccountNumber = Customer.AccountNumber = Transaction.Customer_GetDefaultAccountNumber();
                        Customer_AccountNumber = Customer.AccountNumber;
                    }
                    return;
                }
            }
            else
            {
                // Check duplicate account number in case update customer don't change account number (is duplicate with other record in database).
                ICustomer customer = Transaction.Customer_GetSkinny(Customer.AccountNumber);
                if (customer != null && customer.ID != Customer.ID)
                {
                    SelvaRel.Show(Strings.CUSTOMERWIZARD_ACCOUNTMUSTBEUNIQUE_MESSAGE, Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
            }
            // Remove Empty Alias
            Customer.CustomerAliasCollection =
                new ObservableCollection<ICustomerAlias>(Customer.CustomerAliasCollection.Where(x => !string.IsNullOrWhiteSpace(x.AccountAlias)));

            // Save customer            
            bool saveOrder = true; // Default value

            // The second argument is true for a new customer, or when the account number matches
            // the customer held by Transaction. The out value saveOrder decides below whether the
            // dialog closes.
            Transaction.Customer_Save(Customer, Customer.IsNewCustomer || (Transaction.Customer != null && Transaction.Customer.AccountNumber == Customer.AccountNumber), true, out saveOrder);

            // after save completed, save ShipTo and update relationship between Customer and ShipTo on database
            if (Customer.ShippingAddressCollection.Any())
            {
                foreach (IShippingAddress cModel in Customer.ShippingAddressCollection)
                {
                    // After the save, IsNewCustomer forces every address to be written, so each
                    // one gets CustomerID from Customer.ID as read after Customer_Save.
                    if (cModel.GetModelState() != Core.Shared.Enumerations.ModelState.Unchanged || IsNewCustomer)
                    {
                        cModel.LastUpdated = DateTime.Now;
                        cModel.CustomerID = Customer.ID; // Update relation to Customer Table
                        Transaction.ShippingAddress_Save(cModel);
                    }
                }
                // finally, reload shipped to list by current customerCollection because it may be deleted shipped to
                if (Transaction.Customer != null)
                    Transaction.Customer.ShippingAddressCollection = Transaction.ShippingAddress_GetCollectionByCustomerID(Transaction.Customer.ID);
            }

            // The selected address becomes the transaction's ship-to only when the edited customer
            // has the same account number as Transaction.Customer.
            if (SelectedShippingAddress != null && Transaction.Customer != null && Transaction.Customer.AccountNumber == Customer.AccountNumber)
            {
                Transaction.Customer_SetShipTo(SelectedShippingAddress);
            }

            // check save as ar account
            if (is_ar_customer && account_id == 0 && !Transaction.Customer_IsCreatedARAccount(Customer.AccountNumber))
            {
                bool save_ar_account = Transaction.ARAccount_Save(Customer);
                if (!save_ar_account)
                {
                    SelvaRel.Show(Strings.CUSTOMERWIZARD_ACCOUNTMUSTBEUNIQUE_MESSAGE, Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
            }

            // When saveOrder is false the dialog stays open with no message from this method.
            if (saveOrder)
            {
                // Check if app is showing dashboard
                // if dashboard is showing, turn it off
                if (TransactionViewModel.IsDashboardVisible)
                    TransactionViewModel.IsDashboardVisible = false;

                // closing this dialog
                Close(null);
            }
        }

        /// <summary>
        /// Order of rules: no customer gives false; failed mandatory fields or a recorded phone
        /// error give false; a new customer without changes gives true; a changed customer needs no
        /// errors on the model or here; otherwise true only if some address is not Unchanged.
        /// </summary>
        protected override bool OnCanExecuteOkCommand(Object parameter)
        {
            if (Customer != null)
            {
                if (!ValidateMandatoryField())
                    return false;

                //PhoneNumber not setted in DBMS.
                if(!ValidatePhoneNumberError())
                {
                    return false;
                }

                // if not changed and New Customer --> enable button OK
                // Enabling the OK button if no changes are made to new customers because they are likely to
                // saved with the data populated from the Customer_Defaults table (cleasned)
                if (Customer.HasChanged == false && Customer.ID == 0)
                    return true;
                else if (Customer.HasChanged)
                    return !Customer.HasError() && !HasError();
                else if (Customer.ShippingAddressCollection != null)
                    return Customer.ShippingAddressCollection.Any(x => x.GetModelState() != Core.Shared.Enumerations.ModelState.Unchanged);
                else
                    return false;
            }
            return false;
        }

        #region Customer ShipTo
        private ICommand cancelShippingAddressCommand;
        public ICommand CancelShippingAddressCommand
        {
            get
            {
                if (cancelShippingAddressCommand == null)
                {
                    cancelShippingAddressCommand = new RelayCommand(OnCancelShippingAddress, CanExecuteCancelShippingAddress);
                }

                return cancelShippingAddressCommand;
            }
        }

        /// <summary>
        /// Drops the form's address and leaves edit mode; a copy being edited is discarded, and the
        /// original address stays as it was.
        /// </summary>
        public void OnCancelShippingAddress(object parameter)
        {
            CurrentShippingAddress = null;
            _viewShippingAddressProperty = false;
            IsShowShippingAddressForm = false;
        }

        private bool CanExecuteCancelShippingAddress(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Returns OKShippedToCommand command.
        /// </summary>
        private ICommand okShippingAddressCommand;
        public ICommand OKShippingAddressCommand
        {
            get
            {

                if (okShippingAddressCommand == null)
                {
                    okShippingAddressCommand = new RelayCommand(OnOKShippingAddress, CanExecuteOKShippingAddress);
                }

                return okShippingAddressCommand;
            }
        }

        /// <summary>
        /// Rejects an address whose ten text fields are all blank. In edit mode the original entry
        /// is removed and the copy is added in its place, so the edited address moves to the end of
        /// the list. The collection must exist, which OnNewShippingAddress ensures for new
        /// addresses.
        /// </summary>
        public void OnOKShippingAddress(object parameter)
        {
            //Check if the user have entered at least a field value
            if (string.IsNullOrWhiteSpace(CurrentShippingAddress.Name) && string.IsNullOrWhiteSpace(CurrentShippingAddress.Address2) &&
                string.IsNullOrWhiteSpace(CurrentShippingAddress.Address) && string.IsNullOrWhiteSpace(CurrentShippingAddress.City) &&
                string.IsNullOrWhiteSpace(CurrentShippingAddress.Country) && string.IsNullOrWhiteSpace(CurrentShippingAddress.EmailAddress) &&
                string.IsNullOrWhiteSpace(CurrentShippingAddress.FaxNumber) && string.IsNullOrWhiteSpace(CurrentShippingAddress.PhoneNumber) &&
                string.IsNullOrWhiteSpace(CurrentShippingAddress.State) && string.IsNullOrWhiteSpace(CurrentShippingAddress.Zip))
            {
                SelvaRel.Show(SharedConstants.CUSTOMER_ACTION_FIELDMUSTNOTBEBLANKORCONTAINONLYSPACES_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            if (_viewShippingAddressProperty)
            {
                Customer.ShippingAddressCollection.Remove(SelectedShippingAddress);

                // The copy is marked Modified unless Equals reports it equal to the original.
                if (!Object.Equals(CurrentShippingAddress, SelectedShippingAddress))
                    CurrentShippingAddress.SetModelState(Core.Shared.Enumerations.ModelState.Modified);

                SelectedShippingAddress = null;
                _viewShippingAddressProperty = false;
            }

            Customer.ShippingAddressCollection.Add(CurrentShippingAddress);
            SelectedShippingAddress = CurrentShippingAddress;

            // With addresses A (primary) and B, confirming B as primary clears A, sets B and
            // copies B.ID into PrimaryShipToID, which is still 0 for an address that is not stored
            // yet.
            if (SelectedShippingAddress.IsPrimary)
            {
                foreach (IShippingAddress cModel in Customer.ShippingAddressCollection)
                {
                    cModel.IsPrimary = false;
                }

                Customer.PrimaryShipToID = SelectedShippingAddress.ID;
                SelectedShippingAddress.IsPrimary = true;
            }

            IsShowShippingAddressForm = false;
        }

        private bool CanExecuteOKShippingAddress(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Returns NewShippedTo command.
        /// </summary>
        private ICommand newShippingAddressCommand;
        public ICommand NewShippingAddressCommand
        {
            get
            {
                if (newShippingAddressCommand == null)
                {
                    newShippingAddressCommand = new RelayCommand(OnNewShippingAddress, CanExecuteNewShippingAddress);
                }

                return newShippingAddressCommand;
            }
        }

        /// <summary>
        /// Create new ship to and execute action show popup to do edit.
        /// </summary>
        /// <param name="parameter"></param>
        public void OnNewShippingAddress(object parameter)
        {
            // The first address triggers a Yes/No prompt: Yes fills it through
            // ShippingAddress_CreateFull, No creates an empty one, and either way it becomes
            // primary. Later addresses start empty and not primary.
            if (Customer.ShippingAddressCollection == null || !Customer.ShippingAddressCollection.Any())
            {
                Customer.ShippingAddressCollection = new ObservableCollection<IShippingAddress>();

                if (SelvaRel.Show(SharedConstants.CUSTOMER_ACTION_USEEXISTINGBILLINGINFORMATION_MESSAGE,
                      SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
                {
                    IShippingAddress newShippingAddress = Transaction.ShippingAddress_CreateFull(Customer);
                    CurrentShippingAddress = newShippingAddress;
                }
                else
                {
                    CurrentShippingAddress = Transaction.ShippingAddress_Create(Customer);
                }

                CurrentShippingAddress.IsPrimary = true;
            }
            else
            {
                CurrentShippingAddress = Transaction.ShippingAddress_Create(Customer);
            }

            // The Added state makes a later remove skip the delete list and makes the save passes
            // write this address.
            CurrentShippingAddress.SetModelState(Core.Shared.Enumerations.ModelState.Added);

            CurrentShippingAddress.CustomerID = Customer.ID;
            CurrentShippingAddress.HQID = 0; // indicate that value of HQID field is updated by remote service

            IsShowShippingAddressForm = true;
        }

        /// <summary>
        /// New, remove, view and set-primary for addresses are all disabled in offline mode.
        /// </summary>
        private bool CanExecuteNewShippingAddress(object parameter)
        {
            return !Transaction.IsOfflineMode;
        }

        /// <summary>
        /// Returns RemoveShippedToCommand command.
        /// </summary>
        private ICommand removeShippingAddressCommand;
        public ICommand RemoveShippingAddressCommand
        {
            get
            {
                if (removeShippingAddressCommand == null)
                {
                    removeShippingAddressCommand = new RelayCommand(OnRemoveShippingAddress, CanExecuteRemoveShippingAddress);
                }

                return removeShippingAddressCommand;
            }
        }

        public void OnRemoveShippingAddress(object parameter)
        {
            if (SelectedShippingAddress != null)
            {
                // Added addresses were never stored, so they are simply dropped; other addresses
                // are queued for deletion on OK.
                if (SelectedShippingAddress.GetModelState() != Core.Shared.Enumerations.ModelState.Added)
                {
                    _deletedShippingAddressList.Add(SelectedShippingAddress);
                }

                Customer.ShippingAddressCollection.Remove(SelectedShippingAddress);
                _customer.HasChanged = true;
            }
        }

        private bool CanExecuteRemoveShippingAddress(object parameter)
        {
            return SelectedShippingAddress != null && !Transaction.IsOfflineMode;
        }

        /// <summary>
        /// Returns ViewPropertiesShippedCommand command.
        /// </summary>
        private ICommand viewPropertiesShippingAddressCommand;
        public ICommand ViewPropertiesShippingAddressCommand
        {
            get
            {
                if (viewPropertiesShippingAddressCommand == null)
                {
                    viewPropertiesShippingAddressCommand = new RelayCommand(OnViewPropertiesShippingAddress, CanExecuteViewPropertiesShippingAddress);
                }

                return viewPropertiesShippingAddressCommand;
            }
        }

        /// <summary>
        /// The form edits a copy made with ShippingAddress_Create and CopyFrom; NotifyAll refreshes
        /// the bindings to the copied values.
        /// </summary>
        public void OnViewPropertiesShippingAddress(object parameter)
        {
            if (SelectedShippingAddress != null)
            {
                IsShowShippingAddressForm = true;
                _viewShippingAddressProperty = true;

                CurrentShippingAddress = Transaction.ShippingAddress_Create(Customer);
                CurrentShippingAddress.CopyFrom(SelectedShippingAddress);
                CurrentShippingAddress.NotifyAll();
            }
        }

        private bool CanExecuteViewPropertiesShippingAddress(object parameter)
        {
            return SelectedShippingAddress != null && !Transaction.IsOfflineMode;
        }

        /// <summary>
        /// Returns SetPrimaryShippedToCommand command.
        /// </summary>
        private ICommand setPrimaryShippingAddressCommand;
        public ICommand SetPrimaryShippingAddressCommand
        {
            get
            {
                if (setPrimaryShippingAddressCommand == null)
                {
                    setPrimaryShippingAddressCommand = new RelayCommand(OnSetPrimaryShippingAddress, CanExecuteSetPrimaryShippingAddress);
                }

                return setPrimaryShippingAddressCommand;
            }
        }

        /// <summary>
        /// Clears IsPrimary on every address and sets it on the selected one, so at most one
        /// address stays primary.
        /// </summary>
        public void OnSetPrimaryShippingAddress(object parameter)
        {
            if (SelectedShippingAddress != null)
            {
                foreach (IShippingAddress cModel in Customer.ShippingAddressCollection)
                {
                    cModel.IsPrimary = false;
                }

                Customer.PrimaryShipToID = SelectedShippingAddress.ID;
                SelectedShippingAddress.IsPrimary = true;
                _customer.HasChanged = true;
            }
        }

        private bool CanExecuteSetPrimaryShippingAddress(object parameter)
        {
            return SelectedShippingAddress != null && !Transaction.IsOfflineMode;
        }
        #endregion Customer ShipTo

        #region Customer Alias

        /// <summary>
        /// Returns newCustomerAlias 
        /// </summary>
        private ICommand newCustomerAliasCommand;
        public ICommand NewCustomerAliasCommand
        {
            get
            {
                if (newCustomerAliasCommand == null)
                {
                    newCustomerAliasCommand = new RelayCommand(ExecuteNewCustomerAliasCommand, CanExecuteNewCustomerAliasCommand);
                }
                return newCustomerAliasCommand;
            }
        }

        /// <summary>
        /// The alias is added to the collection at once, not on OK, so cancelling leaves it in the
        /// list. A blank one is then removed by the filter in OnExecuteOkCommand.
        /// </summary>
        private void ExecuteNewCustomerAliasCommand(object parameter)
        {
            if (Customer.CustomerAliasCollection == null)
                Customer.CustomerAliasCollection = new ObservableCollection<ICustomerAlias>();

            ICustomerAlias cCustomerAlias = Transaction.CustomerAlias_Create();
            cCustomerAlias.AccountNumber = Customer.AccountNumber;
            cCustomerAlias.SetModelState(Core.Shared.Enumerations.ModelState.Added);

            CurrentCustomerAlias = cCustomerAlias;
            // Select the new Alias in order to display it on screen
            // Add object in case user click OK button                
            Customer.CustomerAliasCollection.Add(cCustomerAlias);
            SelectedCustomerAlias = cCustomerAlias;

            // Notify the screen that the input changed
            _customer.HasChanged = true;

            if(Event_NewCustomerAliasAddedHandler != null)
            {
                Event_NewCustomerAliasAddedHandler();
            }
        }

        private bool CanExecuteNewCustomerAliasCommand(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Returns OKCustomerAlias 
        /// </summary>
        private ICommand okCustomerAliasCommand;
        public ICommand OKCustomerAliasCommand
        {
            get
            {
                if (okCustomerAliasCommand == null)
                {
                    okCustomerAliasCommand = new RelayCommand(OnOKCustomerAlias, CanExecuteOKCustomerAlias);
                }

                return okCustomerAliasCommand;
            }
        }

        /// <summary>
        /// Rejects a blank alias, or one that Transaction already finds for this account, or one
        /// whose text matches another instance in the collection. The Contains check stops a second
        /// add of an alias that the New command already inserted.
        /// </summary>
        public void OnOKCustomerAlias(object parameter)
        {
            //Check if the user have entered at least a field value
            if (string.IsNullOrWhiteSpace(CurrentCustomerAlias.AccountAlias))
            {
                SelvaRel.Show(SharedConstants.CUSTOMER_ACTION_FIELDMUSTNOTBEBLANKORCONTAINONLYSPACES_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // Check if Alias are duplicated
            if (Transaction.CustomerAlias_CheckDuplicatedAlias(Customer.AccountNumber, CurrentCustomerAlias.AccountAlias) || 
                Customer.CustomerAliasCollection.FirstOrDefault(a => a != CurrentCustomerAlias && a.AccountAlias == CurrentCustomerAlias.AccountAlias ) != null)
            {
                SelvaRel.Show(SharedConstants.CUSTOMER_ACTION_ALIASDUPLICATED_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // Add object in case user click OK button
            if (!Customer.CustomerAliasCollection.Contains(CurrentCustomerAlias))
                Customer.CustomerAliasCollection.Add(CurrentCustomerAlias);
            SelectedCustomerAlias = CurrentCustomerAlias;

            // Notify the screen that the input changed
            _customer.HasChanged = true;
        }

        private bool CanExecuteOKCustomerAlias(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Returns CancelCustomerAlias 
        /// </summary>
        private ICommand cancelCustomerAliasCommand;
        public ICommand CancelCustomerAliasCommand
        {
            get
            {
                if (cancelCustomerAliasCommand == null)
                {
                    cancelCustomerAliasCommand = new RelayCommand(OnCancelCustomerAlias, CanExecuteCancelCustomerAlias);
                }

                return cancelCustomerAliasCommand;
            }
        }

        public void OnCancelCustomerAlias(object parameter)
        {
            // Only the current alias reference is cleared; an alias already added by the New
            // command stays in the collection.
            CurrentCustomerAlias = null;
        }

        private bool CanExecuteCancelCustomerAlias(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Returns RemoveCustomerAlias.
        /// </summary>
        private ICommand _removeCustomerAliasCommand;
        public ICommand RemoveCustomerAliasCommand
        {
            get
            {
                if (_removeCustomerAliasCommand == null)
                {
                    _removeCustomerAliasCommand = new RelayCommand(ExecuteRemoveCustomerAliasCommand, CanExecuteRemoveCustomerAliasCommand);
                }
                return _removeCustomerAliasCommand;
            }
        }

        /// <summary>
        /// Removes the selected alias and marks the customer changed; nothing is removed when no
        /// alias is selected.
        /// </summary>
        private void ExecuteRemoveCustomerAliasCommand(object parameter)
        {
            if (SelectedCustomerAlias != null)
            {
                if (SelectedCustomerAlias.GetModelState() != Core.Shared.Enumerations.ModelState.Added) // Added + Removed --> do not save to Customer_Alias table
                    _deletedCustomerAliasList.Add(SelectedCustomerAlias);

                Customer.CustomerAliasCollection.Remove(SelectedCustomerAlias);

                // Notify the screen that the input changed
                _customer.HasChanged = true;
            }
        }

        private bool CanExecuteRemoveCustomerAliasCommand(object parameter)
        {
            return true;
        }

        #endregion Customer Alias


        private ICommand viewReceiptCommand;
        public ICommand ViewReceiptCommand
        {
            get
            {
                if (viewReceiptCommand == null)
                {
                    viewReceiptCommand = new RelayCommand(ExecuteViewReceiptCommand, CanExecuteViewReceiptCommand);
                }

                return viewReceiptCommand;
            }
        }

        /// <summary>
        /// Execute action to view receipt info.
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteViewReceiptCommand(object parameter)
        {
            // Any parameter that is not an IPurchaseHistoryEntry is ignored. The journal is looked
            // up by transaction number, and the viewer opens with its ID and the current batch
            // number only when it is found.
            if (parameter is IPurchaseHistoryEntry)
            {
                SelectedPurchaseHistoryEntry = parameter as IPurchaseHistoryEntry;
                IJournal cJournal = Transaction.Journal_GetByTransactionAndBackOrderType(SelectedPurchaseHistoryEntry.TransactionNumber);

                if (cJournal != null)
                    Transaction.OnTransactionEvent_InvokeJournalViewerDialog(cJournal.ID, Transaction.BatchCurrent.BatchNumber);
            }
        }

        private bool CanExecuteViewReceiptCommand(object parameter)
        {
            return true;
        }
        #region *** Customer Policy ***
        /// <summary>
        /// Each tuple pairs a policy name with a value: a bool flag for mandatory fields, or the
        /// mask text under "PhoneMask".
        /// </summary>
        private List<Tuple<string, object>> customerPolicyCollection;
        /// <summary>
        /// Gets the customer policy collection.
        /// </summary>
        public List<Tuple<string, object>> CustomerPolicyCollection
        {
            get { return customerPolicyCollection; }
        }

        /// <summary>
        /// Gets the list customer policy.
        /// </summary>
        /// <returns>
        /// List<Tuple<string, object>>.
        /// </returns>
        public List<Tuple<string, object>> GetListCustomerPolicy()
        {
            // Passes through Transaction.GetListCustomerPolicy.
            try
            {
                return Transaction.GetListCustomerPolicy();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion *** Customer Policy ***

        /// <summary>
        /// Validate mandatory field depend on setting in store setting
        /// </summary>
        /// <returns>true: input is valid</returns>
        private bool ValidateMandatoryField()
        {
            // No policies means valid. Every tuple except "PhoneMask" casts Item2 to bool, names
            // not listed in the switch are ignored, and the loop checks every tuple instead of
            // stopping at the first failure.
            try
            {
                string errorMessags = string.Empty;

                if (this.CustomerPolicyCollection == null || !this.CustomerPolicyCollection.Any())
                    return true;

                bool valid = true;
                foreach (Tuple<string, object> item in CustomerPolicyCollection)
                {
                    bool isMandatory = false;
                    // "PhoneMask" carries mask text rather than a flag, so it is excluded from the
                    // bool cast.
                    if (!item.Item1.Equals("PhoneMask"))
                    {
                        isMandatory = (bool)item.Item2;
                    }

                    bool isValid = true;
                    errorMessags = string.Empty;

                    switch (item.Item1)
                    {
                        case "Title":
                            if (isMandatory && string.IsNullOrWhiteSpace(Customer.Title))
                                isValid = false;
                            break;
                        case "FirstName":
                            if (isMandatory && string.IsNullOrWhiteSpace(Customer.FirstName))
                                isValid = false;
                            break;
                        case "LastName":
                            if (isMandatory && string.IsNullOrWhiteSpace(Customer.LastName))
                                isValid = false;
                            break;
                        case "Company":
                            if (isMandatory && string.IsNullOrWhiteSpace(Customer.Company))
                                isValid = false;
                            break;
                        case "Email":
                            if (isMandatory && string.IsNullOrWhiteSpace(Customer.EmailAddress))
                                isValid = false;
                            break;
                        case "PhoneNumber":
                            if (isMandatory)
                            {
                                // Digits only, so a value made of mask literals such as "() -"
                                // counts as empty.
                                string phoneNumber = GetPhoneNumberWithoutFormat(Customer.PhoneNumber);
                                if (string.IsNullOrWhiteSpace(phoneNumber))
                                    isValid = false;
                            }
                            break;
                        // Fails only when both email and phone digits are empty, and then sets
                        // PHONE_NUMBER_IS_MANDATORY_FIELD.
                        case "EmailOrPhone":
                            if (isMandatory)
                            {
                                string phoneNumber = GetPhoneNumberWithoutFormat(Customer.PhoneNumber);
                                if (string.IsNullOrWhiteSpace(Customer.EmailAddress) && string.IsNullOrWhiteSpace(phoneNumber))
                                {
                                    isValid = false;
                                    PHONE_NUMBER_IS_MANDATORY_FIELD = true;
                                }
                            }
                            break;
                        // Policy names are matched exactly as spelled, including "Adress1" and
                        // "Adress2".
                        case "Adress1":
                            if (isMandatory && string.IsNullOrWhiteSpace(Customer.Address))
                                isValid = false;
                            break;
                        case "Adress2":
                            if (isMandatory && string.IsNullOrWhiteSpace(Customer.Address2))
                                isValid = false;
                            break;
                        case "City":
                            if (isMandatory && string.IsNullOrWhiteSpace(Customer.City))
                                isValid = false;
                            break;
                        case "State":
                            if (isMandatory && string.IsNullOrWhiteSpace(Customer.State))
                                isValid = false;
                            break;
                        case "ZipCode":
                            if (isMandatory && string.IsNullOrWhiteSpace(Customer.Zip))
                                isValid = false;
                            break;
                        case "Country":
                            if (isMandatory && string.IsNullOrWhiteSpace(Customer.Country))
                                isValid = false;
                            break;
                    }

                    if (isValid == false)
                        valid = false;
                }

                return valid;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region Area for select country and state
        public string Customer_Country
        {
            get { return Customer == null ? string.Empty : Customer.Country; }
            set
            {
                // A null value, or no customer, leaves the country unchanged; otherwise the value
                // is passed through Truncate(20).
                if (value == null || Customer == null)
                    return;

                Customer.Country = value.Truncate(20);
                NotifyPropertyChanged("Customer_Country");
            }
        }
        public string Customer_State
        {
            get { return Customer == null ? string.Empty : Customer.State; }
            set
            {
                // Only a null value is ignored here; the customer is dereferenced without a check.
                if (value == null)
                    return;

                Customer.State = value.Truncate(20);
                NotifyPropertyChanged("Customer_State");
            }
        }

        private ObservableCollection<string> countryCollection;
        /// <summary>
        /// Gets or sets the country collection.
        /// </summary>
        public ObservableCollection<string> CountryCollection
        {
            get { return countryCollection; }
        }

        /// <summary>
        /// Gets the state collection by country code.
        /// </summary>
        public ObservableCollection<string> StateCollectionByCountryCode
        {
            get
            {
                // Matches the country by exact name and returns a new collection on each read,
                // which is empty when there is no country or no match.
                if (Customer != null && !string.IsNullOrWhiteSpace(Customer.Country))
                {
                    ICountry country = Transaction.CountryCollection.Where(x => x.CountryName == Customer.Country).FirstOrDefault();
                    if (country != null)
                    {
                        return new ObservableCollection<string>(country.States.Select(x => x.StateName).ToList());
                    }
                }
                return new ObservableCollection<string>();
            }
        }
        #endregion Area for select country and state

        #region PhoneMask
        private string _phoneMask;
        /// <summary>
        /// Set to false by GetStatusPhoneNumberIsMandatoryField and to true when the EmailOrPhone
        /// rule fails.
        /// </summary>
        private bool PHONE_NUMBER_IS_MANDATORY_FIELD;
        /// <summary>
        /// Gets or sets the phone marked.
        /// </summary>
        public string PhoneMask
        {
            get 
            {
                // Reads as empty while there is no customer, whatever _phoneMask holds.
                return Customer == null ? string.Empty : _phoneMask; 
            }
            set 
            { 
                _phoneMask = value;
                NotifyPropertyChanged("PhoneMask");
            }
        }

        private string _customer_PhoneNumberText;
        /// <summary>
        /// Its setter raises no change notification; OnExecuteOkCommand reads this text and removes
        /// underscores from it.
        /// </summary>
        public string Customer_PhoneNumberText
        {
            get { return _customer_PhoneNumberText; }
            set { _customer_PhoneNumberText = value; }
        }

        /// <summary>
        /// Gets the phone mask configuration.
        /// </summary>
        private void GetPhoneMaskConfig()
        {
            // When no policy named "PhoneMask" exists, the loop leaves _phoneMask unchanged;
            // otherwise the first such entry wins.
            if (Customer == null || this.CustomerPolicyCollection == null || !this.CustomerPolicyCollection.Any())
            {
                PhoneMask = string.Empty;
                return;
            }

            foreach (Tuple<string, object> item in this.CustomerPolicyCollection)
            {
                if (item.Item1.Equals("PhoneMask"))
                {
                    PhoneMask = item.Item2.ToString().Trim();
                    break;
                }
            }
        }
        #region Check If PhoneNumber is mandatory
        /// <summary>
        /// Gets the status if Phone Number is a mandatory field
        /// </summary>
        private void GetStatusPhoneNumberIsMandatoryField()
        {
            PHONE_NUMBER_IS_MANDATORY_FIELD = false;
        }
        #endregion Check If PhoneNumber is mandatory

        #region PhoneNumber Validation

        /// <summary>
        /// Checks if the PhoneNumber contains errors. It can have error in the database
        /// </summary>
        /// <returns></returns>
        private bool ValidatePhoneNumberError()
        {
            string phoneNumberId = "Customer_PhoneNumber";

            // True when no message is stored under the phone key.
            return !(_validationErrors.ContainsKey(phoneNumberId) && _validationErrors[phoneNumberId].Any());
        }

        private bool ValidatePhoneNumber(string phoneNumberText)
        {
            string phoneNumberId = "Customer_PhoneNumber";
            // The previous phone error is cleared first, and ErrorsChanged is raised so the view
            // drops it even when the new value passes.
            if (_validationErrors.ContainsKey(phoneNumberId))
            {
                _validationErrors.Remove(phoneNumberId);
                RaiseErrorsChanged(phoneNumberId);
            }

            try
            {
                // Passes when no mask is configured or the text is blank.
                if (string.IsNullOrWhiteSpace(_phoneMask) || string.IsNullOrWhiteSpace(phoneNumberText))
                {
                    return true;
                }

                //Check if it's the minimum format is filled
                if (!string.IsNullOrWhiteSpace(_phoneMask))
                {
                    // The digit count comes from Customer.PhoneNumber, not from the parameter. In
                    // OnExecuteOkCommand the model is updated only after this check.
                    string phoneNumber = GetPhoneNumberWithoutFormat(Customer.PhoneNumber);
                    if(string.IsNullOrWhiteSpace(phoneNumber) ) {
                        return true;
                    }

                    // Mask "(###) ###-####" has 10 slots: "(555) 123-45" leaves 8 digits and fails
                    // with "Wrong format", while "(555) 123-4567" leaves 10 and passes. The check
                    // is skipped while Customer_PhoneNumberText is null.
                    if (PhoneMask.Trim().Length > 0
                        && Customer_PhoneNumberText != null
                        && GetNumberOfDigitInFormat(PhoneMask.Trim()) != phoneNumber.Length)
                    {
                        List<string> messages = new List<string>();
                        messages.Add("Wrong format");
                        _validationErrors.Add(phoneNumberId, messages);
                        RaiseErrorsChanged(phoneNumberId);
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private string GetPhoneNumberWithoutFormat(string phoneNumberText)
        {
            // Keeps digits only and drops every other character. For example,
            // "(555)123-4567" becomes "5551234567". Blank or null input returns "".
            System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex("[^0-9]");
            if (!string.IsNullOrWhiteSpace(phoneNumberText))
            {
                return rgx.Replace(phoneNumberText, "");
            }
            return string.Empty;
        }

        private int GetNumberOfDigitInFormat(string phoneNumberFormat)
        {
            // Counts '#' slots only; for example "(###) ###-####" gives 10, and a blank format
            // gives 0.
            phoneNumberFormat = phoneNumberFormat.Trim();
            System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex("[^#]");
            if (!string.IsNullOrWhiteSpace(phoneNumberFormat))
            {
                return rgx.Replace(phoneNumberFormat, "").Length;
            }
            return 0;
        }
        #endregion PhoneNumber Validation

        #endregion

        #region INotifyDataErrorInfo implementation
        /// <summary>
        /// Raised only by RaiseErrorsChanged, which the phone validation calls.
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        private void RaiseErrorsChanged(string propertyName)
        {
            if(ErrorsChanged != null)
            {
                ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        public IEnumerable GetErrors(string propertyName)
        {
            // Returns null for an empty name or an unknown key, so errors for the whole object are
            // never reported, and entries in the base Errors store are not visible here.
            if (string.IsNullOrEmpty(propertyName) || !_validationErrors.ContainsKey(propertyName))
            {
                return null;
            }
            return _validationErrors[propertyName];
        }

        /// <summary>
        /// Keys are property names; in this class only "Customer_PhoneNumber" is written, and
        /// OnDispose clears it.
        /// </summary>
        private readonly Dictionary<string, ICollection<string>> _validationErrors = new Dictionary<string, ICollection<string>>();

        public bool HasErrors
        {
            get { return _validationErrors.Count > 0; }
        }
        #endregion

    }
}
