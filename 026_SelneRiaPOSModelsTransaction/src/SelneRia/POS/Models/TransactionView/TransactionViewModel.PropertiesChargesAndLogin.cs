/*
 * Holds the state and commands that the POS transaction screen binds to, and hands most of the
 * work to the shared ITransaction and ISecurity services found through ServiceProvider.Instance.
 * The constructor must run first: it registers this instance, resolves the transaction, security
 * and layout services, and subscribes to the transaction's type and item events, which refresh
 * bindings, set change flags and can veto deletions. Properties mostly forward to the transaction
 * or its POS profile and raise PropertyChanged when a value changes. Commands are built lazily and
 * turn their exceptions into LastCommandErrorMessage. IsBusy keeps a nesting count and, once that
 * count drops to zero, asks for code-input focus through FocusOnCodeInputEvent.
 */
using System;
using System.Globalization;
using System.Linq;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using System.ComponentModel.Composition;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using System.ComponentModel;
using System.Collections.ObjectModel;
using SelneRia.POS.Contracts;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Models.Transaction;
using SelneRia.POS.Core.Shared.Extensions;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Input;
using SelneRia.POS.Core.Shared.Service.Logging;
using System.Security.Principal;
using System.Threading;
using SelneRia.POS.Resources;
using System.Windows.Controls;
using System.Reflection;
using SelneRia.POS.Core.Shared.Contracts.Views;
using System.Timers;

using System.ComponentModel.DataAnnotations;

namespace SelneRia.POS.Models.TransactionView
{
    public partial class TransactionViewModel : BaseViewModel, ITransactionViewModel
    {
        #region Constructors

        public TransactionViewModel()
        {
            // The provider is kept in a field because later members such as Dashboard,
            // TransactionView_Focus and the login commands resolve services from it again.
            serviceProvider = ServiceProvider.Instance;

            // The instance registers itself only if no ITransactionViewModel is registered yet, so
            // the first view model created stays the one the provider hands out.
            if (!serviceProvider.IsRegistered(typeof(ITransactionViewModel)))
            {
                serviceProvider.RegisterService(typeof(ITransactionViewModel), this);
            }

            if (serviceProvider.IsRegistered(typeof(ITransaction)))
            {
                // Transaction has to be assigned before Security, because the Security property
                // reads and writes Transaction.Security. With the steps reversed, that setter
                // would run against a null transaction.
                Transaction = (ITransaction)serviceProvider.GetService(typeof(ITransaction));
            }
            if (serviceProvider.IsRegistered(typeof(ISecurity)))
            {
                Security = (ISecurity)serviceProvider.GetService(typeof(ISecurity));
            }
            if (serviceProvider.IsRegistered(typeof(SelneRia.POS.Core.Shared.Contracts.Views.ILayoutView)))
            {
                LayoutView = (ILayoutView)serviceProvider.GetService(typeof(SelneRia.POS.Core.Shared.Contracts.Views.ILayoutView));
            }

            // These handlers need a non-null Transaction. If ITransaction is not registered, the
            // property is still null here and attaching them throws a NullReferenceException.
            this.Transaction.TransactionEvent_TypeChanged += new TransactionEventTypeChangedHandler(Transaction_TransactionTypeChanged);
            this.Transaction.ItemEvent_PriceChanged += new ItemEventPriceChangedHandler(Transaction_ItemEvent_PriceChanged);
            this.Transaction.ItemEvent_QuantityChanged += new ItemEventQuantityChangedHandler(Transaction_ItemEvent_QuantityChanged);
            this.Transaction.ItemEvent_Deleting += new ItemEventDeletingHandler(Transaction_ItemEvent_Deleting);
            
            // The type is set after the handlers are attached, so any type-change event that this
            // assignment raises already reaches Transaction_TransactionTypeChanged.
            this.Transaction.Transaction_TransactionType = TransactionType.Begin;

            // The backing fields are written directly, so no PropertyChanged is raised while the
            // object is still being built.
            _transactionHasQuantityChanged = false;
            _transactionHasPriceChanged = false;           

            // The URL and the browser switch are copied from the POS profile once. Later profile
            // changes do not reach these properties through this constructor.
            UrlString = this.Transaction.POSProfile.DefaultWebPage;
            IsWebBrowserEnabled = this.Transaction.POSProfile.IsWebBrowserEnabled;

            // The stats list starts with five fixed StatModel entries whose values are 1, 2, 3, 4
            // and 15.
            Stats_ItemList = new ObservableCollection<IStat>
            {
                new StatModel
                {
                    Value = 1.0m,
                    Name = "Test"
                },
                new StatModel
                {
                    Value = 2.0m,
                    Name = "Test1"
                },
                new StatModel
                {
                    Value = 3.0m,
                    Name = "Test2"
                },
                new StatModel
                {
                    Value = 4.0m,
                    Name = "Test3"
                },
                new StatModel
                {
                    Value = 15.0m,
                    Name = "Test4"
                }
            };
        }

        /// <summary>
        /// Runs before an item is deleted. Deletion goes ahead unless the current user lacks the
        /// DeleteEntireTransactionEntries privilege. With no security object at all, no check is
        /// made and the delete is allowed.
        /// </summary>
        private void Transaction_ItemEvent_Deleting(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (Security != null)
            {
                if (!Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.DeleteEntireTransactionEntries))
                {
                    // The warning is shown through SelvaRel.Show with an OK button and an
                    // exclamation icon before the delete is cancelled.
                    SelvaRel.Show(
                        SharedConstants.ITEM_ACTION_DONOTHAVEPRIVILEGETODELETETRANSACTIONENTRIES_MESSAGE,
                        SharedConstants.GLOBAL_RMHPOS_TITLE, System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Exclamation);
                    // Setting Cancel tells the transaction that raised the event to stop this
                    // deletion.
                    e.Cancel = true;
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating if detail row is enable
        /// </summary>
        public bool IsDetailRowEnabled
        {
            // Read straight from the POS profile on every call. No PropertyChanged is raised here
            // when the profile value changes.
            get { return this.Transaction.POSProfile.IsDetailRowEnabled; }
        }

        /// <summary>
        /// Gets the culture name for the globalization.
        /// </summary>
        public string Language
        {
            get
            {
                // Gives the two-letter language of the current thread culture, for example "fr"
                // for fr-FR.
                return Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName;
            }
        }

        /// <summary>
        /// Gets the format string for weighed in transaction view quantity column
        /// </summary>
        public string WeighedDecimalPointsFormatter
        {
            get
            {
                // Builds a fixed-point format string from the configured weighed decimal places.
                // For example, 3 gives "F3", which shows a quantity of 1.5 as "1.500".
                return string.Format("F{0}", GlobalParameters.WeighedDecimalPoints);
            }
        }

        /// <summary>
        /// Gets the format string for currency.
        /// </summary>
        public string CurrencyDecimalPointsFormatter
        {
            get
            {
                // Builds a currency format string with the digit count of the current culture. For
                // en-US that count is 2, which gives "C2".
                return string.Format("C{0}", Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits.ToString());
            }
        }

        /// <summary>
        /// Gets or sets a value indicating direction flow of the transaction view.
        /// </summary>
        public System.Windows.FlowDirection FlowDirection
        {
            get
            {
                // The direction follows the culture's text direction, so a right-to-left culture
                // such as ar-SA gives RightToLeft. There is no setter, so the value can only
                // change through the culture.
                if (Thread.CurrentThread.CurrentCulture.TextInfo.IsRightToLeft)
                {
                    return System.Windows.FlowDirection.RightToLeft;
                }
                else
                {
                    return System.Windows.FlowDirection.LeftToRight;
                }
            }
        }

        /// <summary>
        /// Gets or sets a view dashboard visibility
        /// </summary>
        public bool IsDashboardVisible
        {
            get
            {
                return _isDashboardVisible;
            }
            set
            {
                // No equality check is made, so every assignment raises PropertyChanged, even when
                // the value is the same.
                _isDashboardVisible = value;
                if (!value)
                {
                    // Hiding the dashboard sends focus back to code input before the change is
                    // announced.
                    TransactionView_Focus();
                }
                NotifyPropertyChanged("IsDashboardVisible");
            }
        }

        /// <summary>
        /// Gets or sets the Dashboard <see cref="ContentControl"/> from the AppStylePackage.
        /// </summary>
        public ContentControl Dashboard
        {
            get
            {
                // LayoutView is resolved again here if the constructor could not get it, so the
                // dashboard still works when ILayoutView is registered after this object was
                // created.
                if (LayoutView == null)
                {
                    if (serviceProvider.IsRegistered(typeof(ILayoutView)))
                    {
                        LayoutView = (ILayoutView)serviceProvider.GetService(typeof(ILayoutView));
                    }
                }

                // The getter always re-reads the layout view's dashboard, so _dashboard just
                // mirrors LayoutView.Dashboard and is never a separate cache.
                _dashboard = LayoutView.Dashboard;
                return _dashboard;
            }


            set
            {
                _dashboard = value;
                // The new value is written through to the layout view, so the getter will return
                // it on the next read.
                LayoutView.Dashboard = _dashboard;
                NotifyPropertyChanged("Dashboard");
            }
        }

        /// <summary>
        /// Gets or sets the base font size transaction
        /// </summary>
        public double BaseFontSize
        {
            get
            {
                return _baseFontSize;
            }
            set
            {
                _baseFontSize = value;

                //Fix for PC433-1103 - Auto resize for the items when WAM is enable
                if (Transaction.POSProfile.IsWAMEnabled)
                {
                    // When WAM is enabled the font size has a floor of 11. Setting 9 stores 11,
                    // while setting 14 stores 14.
                    _baseFontSize = Math.Max(_baseFontSize, 11);
                }
                NotifyPropertyChanged("BaseFontSize");
            }
        }

        /// <summary>
        /// Supports changing the busy message on the action panel.
        /// </summary>
        public string BusyMessage
        {
            get
            {
                return _busyMessage;
            }
            set
            {
                if (_busyMessage != value)
                {
                    _busyMessage = value;
                    // A null or whitespace message is replaced by the default please-wait text. So
                    // clearing the message, as IsBusy does, actually shows that default text.
                    if (string.IsNullOrWhiteSpace(_busyMessage))
                    {
                        _busyMessage = Strings.GLOBAL_BUSYMESSAGE_PLEASEWAIT;
                    }
                    // DoEvents is called on the current dispatcher before the change is announced.
                    Dispatcher.CurrentDispatcher.DoEvents();
                    NotifyPropertyChanged("BusyMessage");
                }
            }
        }

        /// <summary>
        /// A reference to the current cashier, needed for login/logout override display updating.
        /// </summary>
        public ICashier Cashier
        {
            get
            {
                // The cashier lives on the transaction, so this property and Transaction.Cashier
                // always agree. Only a real change raises PropertyChanged.
                return Transaction.Cashier;
            }
            set
            {
                if (Transaction.Cashier != value)
                {
                    Transaction.Cashier = value;
                    NotifyPropertyChanged("Cashier");
                }
            }
        }

        /// <summary>
        /// A reference to the security from the transaction model
        /// </summary>
        ISecurity Security
        {
            get
            {
                // Security is also stored on the transaction, so this property returns null until
                // Transaction.Security has been set.
                return Transaction.Security;
            }
            set
            {
                if (Transaction.Security != value)
                {
                    Transaction.Security = value;
                    NotifyPropertyChanged("Security");
                }
            }
        }

        /// <summary>
        /// Used to display the busy screen portion of the transaction screen to prevent user input.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                //handle nested calls to the function
                if (value == false)
                {
                    if (busyCount > 0)
                    {
                        busyCount--;
                    }
                }
                else
                {
                    busyCount++;
                }

                bool _setBusyState = busyCount > 0;
                // PropertyChanged, DoEvents and the refocus happen only when the visible busy
                // state actually flips, not on every nested call.
                if (_isBusy != _setBusyState)
                {
                    _isBusy = _setBusyState;
                    NotifyPropertyChanged("IsBusy");
                    Dispatcher.CurrentDispatcher.DoEvents();
                    if (!_setBusyState)
                    {
                        //Fix Defect ID : 1367 - CODE INPUT DISABLED SOMETIMES AFTER A TILE IS CLICKED 
                        //parent or run from tile...
                        Dispatcher.CurrentDispatcher.Invoke(new Action(() =>
                        {
                            TransactionView_Focus();
                        }), System.Windows.Threading.DispatcherPriority.Background);
                    }
                }
                if (!_isBusy)
                {
                    // Whenever the screen is not busy, the message is reset. Because of the
                    // BusyMessage setter, this stores the default please-wait text rather than an
                    // empty string.
                    BusyMessage = string.Empty;
                }
            }
        }

        /// <summary>
        /// Resets the busy/waiting message on the screen, call through the dispatcher.
        /// </summary>
        public void ResetBusy()
        {
            // The count is zeroed before IsBusy is set to false, so the setter sees zero and
            // clears the busy state no matter how many nested true calls came before.
            busyCount = 0;
            IsBusy = false;
            // The calling thread is blocked for 100 ms before DoEvents and the refocus run.
            Thread.Sleep(100);
            Dispatcher.CurrentDispatcher.DoEvents();
            //Fix Defect ID : 1367 - CODE INPUT DISABLED SOMETIMES AFTER A TILE IS CLICKED 
            Dispatcher.CurrentDispatcher.Invoke(new Action(() =>
            {
                TransactionView_Focus();
            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        /// <summary>
        /// This is the transaction that most members here read from. It is set once in the
        /// constructor from the registered ITransaction. Assigning a different instance raises
        /// PropertyChanged, but the constructor's event handlers stay attached to the old one.
        /// </summary>
        public ITransaction Transaction
        {
            get
            {
                return _transaction;
            }

            set
            {
                if (_transaction != value)
                {
                    _transaction = value;
                    NotifyPropertyChanged("Transaction");
                }
            }
        }

        /// <summary>
        /// Gets or sets the tax system name from configuration of the transaction
        /// </summary>
        public string TaxSystemName
        {
            get
            {
                // A null configuration, or a tax system other than Tax or VAT, falls back to the
                // tax message.
                if (this.Transaction.Configuration != null)
                {
                    switch (this.Transaction.Configuration.TaxSystem)
                    {
                        case TaxSystem.Tax:
                            {
                                return SharedConstants.TRANSACTION_ACTION_TAX_MESSAGE;
                                break;
                            }
                        case TaxSystem.VAT:
                            {
                                return SharedConstants.TRANSACTION_ACTION_VAT_MESSAGE;
                                break;
                            }
                    }
                }
                return SharedConstants.TRANSACTION_ACTION_TAX_MESSAGE;
            }
        }

        /// <summary>
        /// Gets and sets a string value in code input.
        /// </summary>
        public string CodeInput
        {
            get
            {
                return _codeInput;
            }
            set
            {
                if (_codeInput != value)
                {
                    _codeInput = value;
                    NotifyPropertyChanged("CodeInput");
                }
            }
        }


        /// <summary>
        /// Gets or sets a grid layout settings based on configuration
        /// </summary>
        public IGridLayout GridLayout
        {
            get
            {
                return _gridLayout;
            }
            set
            {
                if (_gridLayout != value)
                {
                    _gridLayout = value;
                    NotifyPropertyChanged("GridLayout");
                }
            }
        }

        /// <summary>
        /// Gets indicating if the last command resulted in an error state.
        /// </summary>
        public bool IsLastCommandError
        {
            get
            {
                // This reads the stored message directly. It is true whenever a non-empty message
                // is held, whatever _isLastCommandError says.
                return _lastCommandErrorMessage != string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets to display a caught error in trasaction view info area.
        /// </summary>
        string _lastCommandErrorMessage = string.Empty;

        public string LastCommandErrorMessage
        {
            get
            {
                // Reading the message clears it while _isLastCommandError is false. So the getter
                // returns a non-empty message only while that flag is set, and a cleared read also
                // raises both change notifications.
                if (!_isLastCommandError && _lastCommandErrorMessage != string.Empty)
                {
                    _lastCommandErrorMessage = string.Empty;
                    NotifyPropertyChanged("IsLastCommandError");
                    NotifyPropertyChanged("LastCommandErrorMessage");
                }

                return _lastCommandErrorMessage;
            }
            set
            {
                // Both notifications are raised on each change, so bindings to IsLastCommandError
                // update together with the message text.
                if (_lastCommandErrorMessage != value)
                {
                    _lastCommandErrorMessage = value;
                    NotifyPropertyChanged("IsLastCommandError");
                    NotifyPropertyChanged("LastCommandErrorMessage");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if graph button should be visible
        /// </summary>
        public bool IsVisibilitySalesGraph
        {
            get
            {
                // The getter ignores _isVisibilitySalesGraph and always asks Security for the
                // ViewMenu_SalesGraph privilege. Setting the property only raises PropertyChanged,
                // which makes bindings read the permission again.
                return Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.ViewMenu_SalesGraph);
            }
            set
            {
                if (_isVisibilitySalesGraph != value)
                {
                    _isVisibilitySalesGraph = value;
                    NotifyPropertyChanged("IsVisibilitySalesGraph");
                }
            }
        }

        string _transactionTypeIconToolTip = string.Empty;

        protected string _transactionTypeIcon = string.Empty;

        /// <summary>
        /// Gets or sets a value indicating is Touch mode enable in Transaction window
        /// </summary>
        public bool IsTouchModeEnabled
        {
            get
            {
                return _isTouchModeEnabled;
            }
            set
            {
                if (_isTouchModeEnabled != value)
                {
                    _isTouchModeEnabled = value;
                    NotifyPropertyChanged("IsTouchModeEnabled");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if transaction has price changed
        /// </summary>
        public bool Transaction_HasPriceChanged
        {
            // The item price-changed handler sets this flag through its backing field, so that
            // change raises no PropertyChanged.
            get { return _transactionHasPriceChanged; }
            set
            {
                if (_transactionHasPriceChanged != value)
                {
                    _transactionHasPriceChanged = value;
                    NotifyPropertyChanged("Transaction_HasPriceChanged");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if transaction has quantity changed
        /// </summary>
        public bool Transaction_HasQuantityChanged
        {
            // The item quantity-changed handler sets this flag through its backing field, so that
            // change raises no PropertyChanged.
            get { return _transactionHasQuantityChanged; }
            set
            {
                if (_transactionHasQuantityChanged != value)
                {
                    _transactionHasQuantityChanged = value;
                    NotifyPropertyChanged("Transaction_HasQuantityChanged");
                }
            }
        }

        /// <summary>
        /// Gets the main window of the POS.
        /// </summary>
        public IPOSMainWindow MainWindow
        {
            get
            {
                // The main window is resolved lazily and cached. If IPOSMainWindow is not
                // registered, the field stays null and the lookup is tried again on the next read.
                if (_mainWindow == null)
                {
                    ServiceProvider serviceProvider = ServiceProvider.Instance;
                    if (serviceProvider.IsRegistered(typeof(IPOSMainWindow)))
                    {
                        _mainWindow = (IPOSMainWindow)serviceProvider.GetService(typeof(IPOSMainWindow));
                    }
                }

                return _mainWindow;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets a value indicating if cashier has permission to return, void and delete transaction entries.
        /// </summary>
        /// <returns></returns>
        public bool CheckPermissionByUserPrivilegesForRecallTransaction()
        {
            try
            {
                // The result is false when no cashier is logged in or when the cashier is marked
                // DoNotAllowToReturnOrVoidEntriesFromTransaction. Otherwise it is true.
                var cashier = Security.Cashier;
                if (cashier == null)
                    return false;

                if (cashier.DoNotAllowToReturnOrVoidEntriesFromTransaction == true)
                    return false;

                return true;
            }
            catch (Exception ex)
            {
                // Any exception is thrown again to the caller instead of being turned into a false
                // result.
                throw ex;
            }
        }

        /// <summary>
        /// Sets a focus on the TransactionView.
        /// </summary>
        public void TransactionView_Focus()
        {
            // The transaction view is resolved only to confirm that one is registered. Focus is
            // requested through FocusOnCodeInputEvent, not by calling the view.
            ITransactionView _transactionView = null;

            if (serviceProvider.IsRegistered(typeof(ITransactionView)))
            {
                _transactionView = (ITransactionView)serviceProvider.GetService(typeof(ITransactionView));
            }

            // The event is raised only when a view is registered, a main window is available and
            // at least one handler is attached. Otherwise the call does nothing.
            if ((_transactionView != null) && MainWindow != null && this.FocusOnCodeInputEvent != null)
            {
                FocusOnCodeInputEvent(this, new EventArgs());
            }
        }
        #endregion

        #region Commands
        public ICommand Item_AddOrLookupCommand
        {
            get
            {
                // Each command is created on first read and then cached, so bindings always get
                // the same instance.
                if (_itemAddOrLookupCommand == null)
                {
                    _itemAddOrLookupCommand = new RelayCommand(ExecuteItemAddOrLookup, CanExecuteItemAddOrLookup);
                }
                return _itemAddOrLookupCommand;
            }
        }
        private void ExecuteItemAddOrLookup(object obj)
        {
            try
            {
                // Pressing enter with an empty code while input is enabled and a cashier is logged
                // in means tender rather than item lookup.
                if (string.IsNullOrWhiteSpace(_codeInput) && IsCodeInputEnable && Transaction.Cashier != null)
                {
                    // Tendering starts only when the transaction has items, neither this view
                    // model nor base.TransactionViewModel is busy, and OnItemEvent_EmptyItemCode
                    // returns false. If any check fails, the empty entry does nothing.
                    if (Transaction.TransactionItemCollection != null && Transaction.TransactionItemCollection.Any() && !IsBusy && !base.TransactionViewModel.IsBusy
                        //PC682-1319
                        && !Transaction.OnItemEvent_EmptyItemCode())
                    {
                        ExecuteTenderCommand(null);
                    }
                }
                else
                {
                    try
                    {
                        // Input is disabled during the lookup and turned back on in finally, even
                        // if the lookup throws.
                        IsCodeInputEnable = false;
                        string itemCode = _codeInput.Trim();
                        // CodeInput is cleared before the lookup, so the field is already empty
                        // while the item or customer is being resolved.
                        CodeInput = string.Empty;
                        this.Transaction.Transaction_LookupItemOrCustomer(itemCode);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                    finally
                    {
                        IsCodeInputEnable = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from either branch end up here as the error message shown in the info
                // area. They are not passed on to the caller.
                LastCommandErrorMessage = ex.Message;
            }
        }
        private bool CanExecuteItemAddOrLookup(object obj)
        {
            return true;
        }


        public ICommand Item_ClearAllCommand
        {
            get
            {
                if (itemClearAllCommand == null)
                {
                    itemClearAllCommand = new RelayCommand(ItemClearAll, CanExecuteItemClearAll);
                }
                return itemClearAllCommand;
            }
        }
        private void ItemClearAll(object parameter)
        {
            try
            {
                // The can-execute check is repeated here because the method may be called
                // directly. An empty transaction sets the cannot-clear message instead of removing
                // anything.
                if (CanExecuteItemClearAll(parameter))
                {
                    Transaction.TransactionItem_RemoveAll();
                }
                else
                {
                    LastCommandErrorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTCLEARTRANSACTION_MESSAGE;
                }
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }
        private bool CanExecuteItemClearAll(object parameter)
        {
            return Transaction.TransactionItemCollection.Any();
        }


        public ICommand Charge_AddCommand
        {
            get
            {
                if (_chargeAddCommand == null)
                {
                    _chargeAddCommand = new RelayCommand(ChargeAdd, CanExecuteChargeAdd);
                }
                return _chargeAddCommand;
            }
        }
        /// <summary>
        /// The parameter holds one value, or two values split by '|'. Null opens the charge lookup
        /// with 0. A single number, such as "25", opens the lookup with 25. A single non-number,
        /// such as "A", adds charge "A" with amount 0. A pair such as "A|12.50" adds charge "A" for
        /// 12.50 under an en-US culture. Three or more parts do nothing.
        /// </summary>
        private void ChargeAdd(object parameter)
        {
            try
            {
                if (parameter != null)
                {
                    string[] parts = parameter.ToString().Split('|');

                    //Account based Parameter
                    if ((parts.Count()) == 1)
                    {
                        decimal value;
                        // NumberStyles.Float allows a sign, a decimal point and an exponent but no
                        // thousands separators. So under en-US, "1,000" does not parse and is
                        // treated as a charge code.
                        if (decimal.TryParse(parts[0], NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                        {
                            Transaction.Charge_InvokeLookupEvent(value);
                        }
                        else
                        {
                            Transaction.Charge_Add(parts[0], 0);
                        }
                    }
                    else if ((parts.Count()) == 2)
                    {
                        decimal value;
                        // A pair whose amount does not parse shows the invalid-parameters prompt
                        // and adds nothing.
                        if (!decimal.TryParse(parts[1], NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                        {
                            SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_INVALIDPARAMETERS_PROMPT);
                            return;
                        }

                        Transaction.Charge_Add(parts[0], value);
                    }
                }
                else
                {
                    Transaction.Charge_InvokeLookupEvent(0);
                }
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }

        }
        private bool CanExecuteChargeAdd(object parameter)
        {
            return true;
        }

        public ICommand Charge_AddNoTemplateCommand
        {
            get
            {
                if (_chargeAddNoTemplateCommand == null)
                {
                    _chargeAddNoTemplateCommand = new RelayCommand(ChargeAddNoTemplate, CanExecuteChargeAddNoTemplate);
                }
                return _chargeAddNoTemplateCommand;
            }
        }
        /// <summary>
        /// Only the two-part "code|amount" form is acted on. A null parameter, or any other number
        /// of parts, is ignored without a message.
        /// </summary>
        private void ChargeAddNoTemplate(object parameter)
        {
            try
            {
                if (parameter != null)
                {
                    string[] parts = parameter.ToString().Split('|');

                    //Account based Parameter
                    if ((parts.Count()) == 2)
                    {
                        decimal value;
                        if (!decimal.TryParse(parts[1], NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                        {
                            SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_INVALIDPARAMETERS_PROMPT);
                            return;
                        }

                        Transaction.Charge_AddNoTemplate(parts[0], value);
                    }

                }
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }
        private bool CanExecuteChargeAddNoTemplate(object parameter)
        {
            return true;
        }


        #region ItemComment


        public ICommand ItemCommentCommand
        {
            get
            {
                if (itemCommentCommand == null)
                {
                    itemCommentCommand = new DelegateCommand(ExecuteItemCommentCommand, CanExecuteItemCommentCommand);
                }
                return itemCommentCommand;
            }
        }
        private void ExecuteItemCommentCommand()
        {
            // The comment dialog is raised only when an item is selected, which matches what
            // CanExecuteItemCommentCommand reports.
            if (Transaction.SelectedItem != null)
            {
                Transaction.OnItemEvent_InvokeApplyItemComment();
            }
        }
        private bool CanExecuteItemCommentCommand()
        {
            return Transaction.SelectedItem != null;
        }
        #endregion

        #region Item_LookupDepartmentByCode
        public ICommand Item_LookupDepByCodeCommand
        {
            get
            {
                if (_item_LookupDepByCodeCommand == null)
                {
                    _item_LookupDepByCodeCommand = new RelayCommand(Item_LookupDepByCode);
                }
                return _item_LookupDepByCodeCommand;
            }
        }
        private void Item_LookupDepByCode(object parameter)
        {
            try
            {
                string _itemCode = string.Empty;
                // A null parameter opens the department lookup with an empty code instead of
                // failing.
                if (parameter != null)
                {
                    _itemCode = parameter.ToString();
                }
                Transaction.OnItemEvent_InvokeDepCodeLookupDialog(_itemCode);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }
        #endregion

        #region Item_LookupCategoryByCode
        public ICommand Item_LookupCatByCodeCommand
        {
            get
            {
                if (_item_LookupCatByCodeCommand == null)
                {
                    _item_LookupCatByCodeCommand = new RelayCommand(Item_LookupCatByCode);
                }
                return _item_LookupCatByCodeCommand;
            }
        }
        private void Item_LookupCatByCode(object parameter)
        {
            try
            {
                string _itemCode = string.Empty;
                // A null parameter opens the category lookup with an empty code instead of
                // failing.
                if (parameter != null)
                {
                    _itemCode = parameter.ToString();
                }
                Transaction.OnItemEvent_InvokeCatCodeLookupDialog(_itemCode);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }
        #endregion

        #region Layaway_PaymentCommand


        public ICommand Layaway_PaymentCommand
        {
            get
            {
                if (layaway_PaymentCommand == null)
                {
                    layaway_PaymentCommand = new RelayCommand(ExecuteLayaway_PaymentCommand, CanExecuteLayaway_PaymentCommand);
                }
                return layaway_PaymentCommand;
            }
        }
        private void ExecuteLayaway_PaymentCommand(object obj)
        {
            try
            {
                // A failed layaway payment is both shown in the info area and written to the log.
                Transaction.Layaway_InvokePayment();
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
                Logger.WriteException(ex);
            }
        }
        private bool CanExecuteLayaway_PaymentCommand(object obj)
        {
            // Payment is allowed only for a layaway transaction whose total is not zero. A
            // negative total also counts.
            return (Transaction.Transaction_TransactionType == TransactionType.Layaway &&
                    Transaction.Transaction_Total != 0);
        }

        #endregion



        #region Login/Logout


        public ICommand Security_ChangeUserCommand
        {
            get
            {
                if (loginCommand == null)
                {
                    loginCommand = new RelayCommand(Login, CanExecuteLogin);
                }
                return loginCommand;
            }
        }
        private void Login(object parameter)
        {
            try
            {
                // A change of user is ignored while the busy screen is shown.
                if (IsBusy)
                {
                    return;
                }
                if (serviceProvider.IsRegistered(typeof(ISecurity)))
                {
                    ISecurity security = (ISecurity)serviceProvider.GetService(typeof(ISecurity));
                    if (security != null)
                    {
                        // The current user is logged out before the login dialog opens. If
                        // ISecurity is not registered, nothing happens at all.
                        security.Security_Logout();
                        security.Security_InvokeLoginDialog();
                    }
                    else
                    {
                        LastCommandErrorMessage = SharedConstants.TRANSACTION_ACTION_SECURITYMODELISNULLORCANNOTGET_MESSAGE;
                    }
                }
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }
        private bool CanExecuteLogin(object parameter)
        {
            return true;
        }


        public ICommand Security_CashierOverrideCommand
        {
            get
            {
                if (security_CashierOverrideCommand == null)
                {
                    security_CashierOverrideCommand = new RelayCommand(ExecuteSecurity_CashierOverrideCommand, CanExecuteSecurity_CashierOverrideCommand);
                }
                return security_CashierOverrideCommand;
            }
        }
        private void ExecuteSecurity_CashierOverrideCommand(object parameter)
        {
            try
            {
                if (IsBusy)
                {
                    return;
                }
                if (serviceProvider.IsRegistered(typeof(ISecurity)))
                {
                    ISecurity security = (ISecurity)serviceProvider.GetService(typeof(ISecurity));
                    if (security != null)
                    {
                        // The command works as a toggle. An active override is logged off and the
                        // flag cleared; otherwise the override login dialog opens.
                        if (Transaction.IsCashierOverride)
                        {
                            security.Security_CashierOverride_LogOff();
                            Transaction.IsCashierOverride = false;

                        }
                        else
                        {
                            // The current cashier is stored as PreviousCashier before the override
                            // dialog opens, so the security object knows which cashier is being
                            // overridden.
                            security.PreviousCashier = this.Cashier;
                            security.Security_CashierOverride_InvokeLoginDialog();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }
        private bool CanExecuteSecurity_CashierOverrideCommand(object parameter)
        {
            return true;
        }
        #endregion         
        
        /// <summary>
        /// Raised by TransactionView_Focus with empty EventArgs. Its handlers decide how focus
        /// moves to code input.
        /// </summary>
        public event EventHandler FocusOnCodeInputEvent;
        #endregion

        #region CustomerCheckdigit
        /// <summary>
        /// Returns the D3 Customer Check digit
        /// </summary>
        /// <param name="idWithoutCheckdigit">ID of the </param>
        /// <returns></returns>
        private static int D3CustomerCheckDigit(string idWithoutCheckdigit)
        {
            // The id is trimmed and uppercased first, so lowercase letters are accepted. A null id
            // throws at Trim.
            idWithoutCheckdigit = idWithoutCheckdigit.Trim().ToUpper();
            int sum = 0;
            for (int i = 0; i < idWithoutCheckdigit.Length; i++)
            {
                // Characters are read from the right. Every second one, starting with the
                // rightmost, is doubled and reduced by 9 when its value is 5 or more. For example,
                // for "12" the rightmost '2' gives 4 and '1' gives 1.
                char c = idWithoutCheckdigit[idWithoutCheckdigit.Length - i - 1];
                // Any character outside digits, uppercase letters and underscore throws an
                // exception that names that character.
                if ("0123456789ABCDEFGHIJKLMNOPQRSTUVYWXZ_".IndexOf(c) == -1)
                {
                    throw new Exception(c + " is an invalid character");
                }
                // Letters and underscore get their distance from '0' as their value, so 'A' is 17
                // and doubles to 34 - 3*9 = 7.
                int num = (int)(c - '0');
                int product;

                if (i % 2 == 0)
                {
                    product = (2 * num - (num / 5) * 9);
                }
                else
                {
                    product = num;
                }
                sum += product;
            }
            sum = Math.Abs(sum) + 10;
            // The result is always between 0 and 9. For "12", the sum 5 becomes 15, and (10 - 5) %
            // 10 gives check digit 5. An empty id gives 0.
            return (10 - sum % 10) % 10;
        }
        #endregion

        #region Security_LoginSucessEvent

        /// <summary>
        /// Invokes and call <see cref="ISecurity"/> loginsucess event
        /// </summary>
        /// <param name="cashier"></param>
        /// <param name="e"></param>
        void Security_LoginSuccessEvent(ICashier cashier, EventArgs e)
        {
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Invokes when transaction type is changed
        /// </summary>
        /// <param name="transactionType"></param>
        void Transaction_TransactionTypeChanged(TransactionType transactionType)
        {
            // A type change raises notifications for the type icon, its tooltip and the grid
            // layout, so bindings read them again for the new type.
            NotifyPropertyChanged("TransactionTypeIcon");
            NotifyPropertyChanged("TransactionTypeIconToolTip");
            NotifyPropertyChanged("GridLayout");
        }

        /// <summary>
        /// Calls every PropertyChanged event on this object, to update the whole transaction UI.  Made public for use in some UI 
        /// notifications.
        /// </summary>
        public void NotifyAll()
        {
            // Reflection raises PropertyChanged for every public property, including inherited
            // ones. Getters with side effects run again, such as Dashboard re-reading the layout
            // view and LastCommandErrorMessage possibly clearing itself.
            foreach (PropertyInfo _property in this.GetType().GetProperties())
            {
                NotifyPropertyChanged(_property.Name);
            }
        }
        #endregion

        #region TransactionEventHandler

        /// <summary>
        /// Invokes every time when an item quantity changed
        /// </summary>
        /// <param name="changedItem"></param>
        /// <param name="oldItemQuantity"></param>
        /// <param name="newItemQuantity"></param>
        /// <param name="e"></param>
        void Transaction_ItemEvent_QuantityChanged(ITransactionItem changedItem, double oldItemQuantity, double newItemQuantity, System.ComponentModel.CancelEventArgs e)
        {
            // Only the flag is set. The change is never cancelled, and no PropertyChanged is
            // raised for Transaction_HasQuantityChanged.
            _transactionHasQuantityChanged = true;
        }

        /// <summary>
        /// Invokes every time when an items prices change.
        /// </summary>
        /// <param name="changedItem"></param>
        /// <param name="oldItemPrice"></param>
        /// <param name="newItemPrice"></param>
        /// <param name="oldItemPriceSource"></param>
        /// <param name="newItemPriceSource"></param>
        /// <param name="e"></param>
        void Transaction_ItemEvent_PriceChanged(ITransactionItem changedItem, decimal oldItemPrice, decimal newItemPrice, PriceSource oldItemPriceSource, PriceSource newItemPriceSource, System.ComponentModel.CancelEventArgs e)
        {
            // Only the flag is set. The change is never cancelled, and no PropertyChanged is
            // raised for Transaction_HasPriceChanged.
            _transactionHasPriceChanged = true;
        }        
        #endregion        
    }

    /// <summary>
    /// Argument for the transaction discount command function.
    /// </summary>
    public class DiscountCommandArgs
    {
        /// <summary>
        /// ReasonCode, DiscountValue and IsValid are plain auto-properties. Nothing in this class
        /// checks them, so IsValid holds whatever the caller assigns.
        /// </summary>
        public string ReasonCode { get; set; }

        public decimal DiscountValue { get; set; }

        public bool IsValid { get; set; }

        public DiscountCommandArgs() { }
    }
}
