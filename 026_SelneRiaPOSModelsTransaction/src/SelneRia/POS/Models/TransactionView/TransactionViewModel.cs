/*
 * Serves as the MEF-exported view model behind the point-of-sale transaction screen, holding
 * bindable state for the task pad, the info panel and its content lists, sales statistics and an
 * embedded web browser. Property setters report changes through NotifyPropertyChanged from
 * BaseViewModel. Commands are built lazily the first time their property is read, and most hand
 * their work to the Transaction object. ChainCommand runs several of this class's own command
 * properties, found by reflection, from one semicolon-separated string. Any change to the
 * group-by, period or date selection immediately re-queries Transaction for a new statistics list.
 */
using SelneRia.POS.Core.Helpers;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Service.Logging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SelneRia.POS.Models.TransactionView
{
    [Export(typeof(ITransactionViewModel))]
    public partial class TransactionViewModel : BaseViewModel, ITransactionViewModel
    {
        #region Properties
        private UIElement taskpadContent;
        /// <summary>
        /// Notifies only when a different element instance is assigned; assigning the same instance
        /// again raises nothing.
        /// </summary>
        public UIElement TaskPadContent { get { return this.taskpadContent; } set { if (taskpadContent != value) { taskpadContent = value; NotifyPropertyChanged(); } } }

        private bool showInfoPanel;
        public bool ShowInfoPanel
        {
            get
            {
                return showInfoPanel;
            }
            set
            {
                if (showInfoPanel != value)
                {
                    // OR-ing with RHSettings.InfoPanelOn means the panel cannot be hidden while
                    // that setting is on. For example, with the field true and the setting on,
                    // assigning false passes the inequality check, stores false || true = true,
                    // and still raises a notification. With the setting off, the value is stored
                    // as given.
                    showInfoPanel = value || RHSettings.InfoPanelOn;
                    NotifyPropertyChanged();
                }
            }

        }

        /// <summary>
        /// Compared by reference only, so adding to or removing from the same sequence instance
        /// raises no notification; a new instance must be assigned for bindings to refresh.
        /// </summary>
        private IEnumerable<ICustomInfoPanelContent> customInfoPanelContents;
        public IEnumerable<ICustomInfoPanelContent> CustomInfoPanelContents
        {
            get
            {
                return customInfoPanelContents;
            }
            set
            {
                if (customInfoPanelContents != value)
                {
                    customInfoPanelContents = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private IEnumerable<ICustomInfoExtendPanelContent> customInfoExtendPanelContents;
        public IEnumerable<ICustomInfoExtendPanelContent> CustomInfoExtendPanelContents
        {
            get
            {
                return customInfoExtendPanelContents;
            }
            set
            {
                if (customInfoExtendPanelContents != value)
                {
                    customInfoExtendPanelContents = value;
                    NotifyPropertyChanged();
                }
            }
        }


        /// <summary>
        /// Uses the same element type as CustomInfoExtendPanelContents and follows the same
        /// reference-equality notification rule.
        /// </summary>
        private IEnumerable<ICustomInfoExtendPanelContent> customInfoTabPanelContents;
        public IEnumerable<ICustomInfoExtendPanelContent> CustomInfoTabPanelContents
        {
            get
            {
                return customInfoTabPanelContents;
            }
            set
            {
                if (customInfoTabPanelContents != value)
                {
                    customInfoTabPanelContents = value;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// The title of the info panel selected by the cashier
        /// </summary>
        public string SelectedInfoPanelTitle
        {
            get
            {
                // Has no backing field: every get reads the shared user preference stored under
                // "SelectedInfoPanel", so the value is shared through UserPreferences rather than
                // held per instance.
                return UserPreferences.GetShared<string>("SelectedInfoPanel");
            }
            set
            {
                // Comparing against the stored value first avoids rewriting the preference and
                // raising a notification when the title has not changed.
                if (UserPreferences.GetShared<string>("SelectedInfoPanel") != value)
                {
                    UserPreferences.SetShared<string>("SelectedInfoPanel", value);
                    NotifyPropertyChanged();
                }
            }
        }
        #endregion Properties
       
        #region Commands

        private RelayCommand _chainCommand;
        public ICommand ChainCommand
        {
            get
            {
                // Creating the command on first access keeps one instance for the life of the view
                // model, so bindings always see the same command object.
                if (null == _chainCommand)
                {
                    _chainCommand = new RelayCommand(ExecuteChainCommand);
                }
                return _chainCommand;
            }
        }
        /// <summary>
        /// Splits the parameter on ';' and lets PosCommandParser turn each piece into a property
        /// name and an argument. Each name is then looked up as a public property on the runtime
        /// type, and if that property holds an ICommand whose CanExecute accepts the argument, the
        /// command runs. For example, a two-piece string "X;Y" runs X first and then Y, each with
        /// its own parsed argument. A null parameter throws on ToString, but the finally block
        /// still runs.
        /// </summary>
        private void ExecuteChainCommand(object parameter)
        {
            try
            {
                string methodName, methodParameter;
                string[] commands = parameter.ToString().Split(';');
                foreach (string cmd in commands)
                {
                    try
                    {
                        PosCommandParser.Parse(cmd, out methodName, out methodParameter);
                        // When no property has the parsed name, the name is blanked so the piece
                        // is skipped without any error.
                        if(this.GetType().GetProperty(methodName) == null)
                        {
                            methodName = string.Empty;
                            parameter = null;
                        }
                        if (!string.IsNullOrWhiteSpace(methodName))
                        {
                            // The property is read even when it is not a command; the 'as' cast
                            // below then gives null and the piece does nothing.
                            var pi = this.GetType().GetProperty(methodName).GetValue(this);

                            ICommand command = pi as ICommand;
                            if (null != command && command.CanExecute(methodParameter))
                            {
                                // Only the argument parsed from this piece is passed, not the
                                // whole chain string.
                                command.Execute(methodParameter);
                            }
                        }
                    }
                    catch (Exception)
                    { throw; }
                }
            }
            catch (Exception ex)
            { throw ex; }
            finally
            {
                // Runs once after all pieces, whether they succeeded or threw, so the busy state
                // is cleared and the transaction view gets focus back in every case.
                ResetBusy();
                TransactionViewModel.TransactionView_Focus();
            }
        }

        private RelayCommand _license_InvokeDialogCommand;
        public ICommand License_InvokeDialogCommand
        {
            get
            {
                if (null == _license_InvokeDialogCommand)
                {
                    // CanExecuteInvokeLicense always returns true, so the command is enabled at
                    // all times.
                    _license_InvokeDialogCommand = new RelayCommand(ExecuteInvokeLicense, CanExecuteInvokeLicense);
                }
                return _license_InvokeDialogCommand;
            }
        }
        private void ExecuteInvokeLicense(object parameter)
        {
            // Only raises the license dialog event on Transaction; the dialog itself is not
            // handled here.
            Transaction.OnLicenseEvent_InvokeDialog();
        }
        private bool CanExecuteInvokeLicense(object parameter)
        {
            return true;
        }

        // test exception
        private RelayCommand _test_InvokeTestExceptionCommand;
        /// <summary>
        /// Executing this command always throws, which gives a way to trigger an exception on
        /// demand from a bound control or a chained command string.
        /// </summary>
        public ICommand Test_InvokeTestExceptionCommand
        {
            get
            {
                if (null == _test_InvokeTestExceptionCommand)
                {
                    _test_InvokeTestExceptionCommand = new RelayCommand(ExecuteTestExceptionCommand);
                }
                return _test_InvokeTestExceptionCommand;
            }
        }
        private void ExecuteTestExceptionCommand(object parameter)
        {
            throw new Exception("This is test exception.");
        }

        private RelayCommand _timeClock_InvokeDialogCommand;
        public ICommand TimeClock_InvokeDialogCommand
        {
            get
            {
                if (null == _timeClock_InvokeDialogCommand)
                {
                    // Always enabled, like the license command; execution only raises the time
                    // clock dialog event on Transaction.
                    _timeClock_InvokeDialogCommand = new RelayCommand(ExecuteInvokeTimeClock, CanExecuteInvokeTimeClock);
                }
                return _timeClock_InvokeDialogCommand;
            }
        }
        private void ExecuteInvokeTimeClock(object parameter)
        {
            Transaction.OnTimeClockEvent_InvokeDialog();
        }
        private bool CanExecuteInvokeTimeClock(object parameter)
        {
            return true;
        }

        #endregion Commands

        #region Stats

        /// <summary>
        /// The three current filter selections, passed together to Stats_PopulateStats whenever any
        /// one of them is set. Until a selection is set, it holds its type default, such as
        /// default(DateTime) for the date.
        /// </summary>
        StatsGroupBy _stats_SelectedGroupBy;
        StatsPeriod _stats_SelectedPeriod;
        DateTime _stats_SelectedDate;
        ObservableCollection<IStat> _statsItemList;
        /// <summary>
        /// Replaced as a whole by Stats_PopulateStats rather than edited in place, so the
        /// inequality check decides whether bindings refresh.
        /// </summary>
        public ObservableCollection<IStat> Stats_ItemList
        {
            get
            {
                return _statsItemList;
            }
            set
            {
                if (_statsItemList != value)
                {
                    _statsItemList = value;
                    NotifyPropertyChanged();
                }
            }
        }


        /// <summary>
        /// Builds a new dictionary on every read, pairing each period value with its display text
        /// for a picker; callers get a fresh instance each time.
        /// </summary>
        public Dictionary<StatsPeriod, string> Stats_PeriodCollection
        {
            get
            {
                return new Dictionary<StatsPeriod, string>
                {
                    { StatsPeriod.Day,      "Day" },
                    { StatsPeriod.Week,     "Week" },
                    { StatsPeriod.Month,    "Month" },
                    { StatsPeriod.Month3,   "3 Months" },
                    { StatsPeriod.Month6,   "6 Months" },
                    { StatsPeriod.Month12,  "12 Months" }
                };

            }
        }

        /// <summary>
        /// Like the period list, this is rebuilt on every read and pairs each grouping value with
        /// its display label.
        /// </summary>
        public Dictionary<StatsGroupBy, string> Stats_GroupByCollection
        {
            get
            {
                return new Dictionary<StatsGroupBy, string>
                {
                    { StatsGroupBy.Department,   "Department" },
                    { StatsGroupBy.Category,     "Category" },
                    { StatsGroupBy.Supplier,     "Supplier" },
                    { StatsGroupBy.Register,     "Register" },
                    { StatsGroupBy.Cashier,      "Cashier" },
                    { StatsGroupBy.SalesRep,     "Sales Rep" },
                    { StatsGroupBy.Hour,         "Hour" },
                    { StatsGroupBy.HourlyCounts, "Hourly Counts" }
                };

            }
        }

        public StatsGroupBy Stats_SelectedGroupBy
        {
            get
            {
                return _stats_SelectedGroupBy;
            }
            // There is no equality guard: setting the same value again still re-queries the stats
            // and notifies. The query runs before this property's notification, so Stats_ItemList
            // may report its change first.
            set
            {
                _stats_SelectedGroupBy = value;
                Stats_PopulateStats(_stats_SelectedGroupBy, _stats_SelectedPeriod, _stats_SelectedDate);
                NotifyPropertyChanged();
            }
        }
        public StatsPeriod Stats_SelectedPeriod
        {
            get
            {
                return _stats_SelectedPeriod;
            }
            // Same pattern as the group-by setter: store the value, re-query using all three
            // current selections, then notify.
            set
            {
                _stats_SelectedPeriod = value;
                Stats_PopulateStats(_stats_SelectedGroupBy, _stats_SelectedPeriod, _stats_SelectedDate);
                NotifyPropertyChanged();
            }
        }
        public DateTime Stats_SelectedDate
        {
            get
            {
                return _stats_SelectedDate;
            }
            // Each date change triggers a query, so binding a date picker here means one
            // Transaction lookup per change.
            set
            {
                _stats_SelectedDate = value;
                Stats_PopulateStats(_stats_SelectedGroupBy, _stats_SelectedPeriod, _stats_SelectedDate);
                NotifyPropertyChanged();
            }
        }

        private void Stats_PopulateStats(StatsGroupBy groupBy, StatsPeriod period, DateTime dateTime)
        {
            // Assigning through the property, not the field, lets the list binding refresh when
            // Transaction returns a new collection instance.
            Stats_ItemList = Transaction.Stats_GetStatsByFilter(groupBy, period, dateTime);
        }

        #endregion Stats

        #region Plugin Web Browser
        private bool _isWebBrowserEnabled;
        public bool IsWebBrowserEnabled
        {
            get
            {
                return _isWebBrowserEnabled;
            }
            // Unlike most setters here, this notifies on every assignment, even when the value is
            // unchanged.
            set
            { 
                _isWebBrowserEnabled = value;
                NotifyPropertyChanged();
            }
        }

        private string _urlString;
        public string UrlString
        {
            get
            {
                return _urlString;
            }
            set
            {
                // Holds the normalized URL produced by ExecuteWebNavigate, not the raw command
                // parameter.
                if (_urlString != value)
                {
                    _urlString = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private RelayCommand _controlWebNavigateCommand;
        public ICommand WebBrowser_NavigateCommand
        {
            get
            {
                if (null == _controlWebNavigateCommand)
                {
                    // Enabled only when CanExecuteWebNavigate accepts the parameter as an absolute
                    // http or https address.
                    _controlWebNavigateCommand = new RelayCommand(ExecuteWebNavigate, CanExecuteWebNavigate);
                }
                return _controlWebNavigateCommand;
            }
        }

        /// <summary>
        /// Ignores non-string or blank parameters. It trims the “ character and straight double
        /// quotes from both ends. Text starting with neither the HTTP nor the HTTPS prefix constant
        /// gets the HTTP constant prepended. The result is stored in UrlString and then raised to
        /// Transaction, in that order, so listeners of either see the same address.
        /// </summary>
        private void ExecuteWebNavigate(object parameter)
        {
            if (parameter is string)
            {
                string url = parameter as string;
                if (string.IsNullOrWhiteSpace(url))
                {
                    return;
                }
                // The two trims run in sequence: “ first, then ". A double quote that sits outside
                // a “ at the same end is removed by the second trim, but a “ left exposed by it
                // stays.
                url = url.Trim('“').Trim('"');
                if (!url.StartsWith(SharedConstants.CONTROL_ACTION_HTTP_MESSAGE) && !url.StartsWith(SharedConstants.CONTROL_ACTION_HTTPS_MESSAGE))
                {
                    url = SharedConstants.CONTROL_ACTION_HTTP_MESSAGE + url;
                }

                UrlString = url;
                Transaction.OnWebBrowserEvent_Navigate(UrlString);
            }
        }

        /// <summary>
        /// Repeats the same trimming and prefixing as ExecuteWebNavigate and then requires
        /// Uri.TryCreate to give an absolute URI with an http or https scheme. The command is
        /// therefore disabled for blank text, non-string parameters and text that still fails to
        /// parse after the prefix is added.
        /// </summary>
        private bool CanExecuteWebNavigate(object parameter)
        {
            string url = parameter as string;
            if (string.IsNullOrWhiteSpace(url))
            {
                return false;
            }
            url = url.Trim('“').Trim('"');
            if (!url.StartsWith(SharedConstants.CONTROL_ACTION_HTTP_MESSAGE) && !url.StartsWith(SharedConstants.CONTROL_ACTION_HTTPS_MESSAGE))
            {
                url = SharedConstants.CONTROL_ACTION_HTTP_MESSAGE + url;
            }

            Uri webUri = null;
            return Uri.TryCreate(url, UriKind.Absolute, out webUri) &&
                   (webUri.Scheme == Uri.UriSchemeHttp || webUri.Scheme == Uri.UriSchemeHttps);
        }
        #endregion Plugin Web Browser

        #region Info panel Commands
        ICommand toggleInfoPanelCommand;
        public ICommand ToggleInfoPanelCommand
        {
            get
            {
                if (toggleInfoPanelCommand == null)
                {
                    // Uses DelegateCommand<string> rather than RelayCommand, so the bound
                    // parameter reaches the handler already typed as a string.
                    toggleInfoPanelCommand = new DelegateCommand<string>(ExecuteToggleInfoPanelCommand);
                }
                return toggleInfoPanelCommand;
            }
        }
        /// <summary>
        /// A "true" or "false" parameter, compared case-insensitively, names the final state:
        /// "false" first sets the panel shown and the toggle below then hides it; "true" first
        /// hides it and the toggle then shows it. Any other text, or a blank parameter, just flips
        /// the current state. Because the ShowInfoPanel setter ORs in RHSettings.InfoPanelOn, the
        /// panel stays shown whenever that setting is on.
        /// </summary>
        private void ExecuteToggleInfoPanelCommand(string parameter)
        {
            if(!string.IsNullOrWhiteSpace(parameter))
            {
                if(parameter.ToLower()=="false")
                {
                    ShowInfoPanel = true;
                }
                else if (parameter.ToLower() == "true")
                {
                    ShowInfoPanel = false;
                }
            }
            ShowInfoPanel = !ShowInfoPanel;
        }
        #endregion Info panel Commands

        #region Custom actions

        private RelayCommand _customActionCommand;
        public ICommand CustomActionCommand
        {
            get
            {
                if (null == _customActionCommand)
                {
                    // CanExecuteCustomAction always returns true, so the command is always
                    // enabled.
                    _customActionCommand = new RelayCommand(ExecuteCustomAction, CanExecuteCustomAction);
                }
                return _customActionCommand;
            }
        }
        /// <summary>
        /// The command parameter is passed as the event's sender together with an empty EventArgs.
        /// Exceptions are logged and swallowed here, unlike ChainCommand, which lets them
        /// propagate.
        /// </summary>
        private void ExecuteCustomAction(object parameter)
        {
            try
            {
                Transaction.OnCustomActionEvent(parameter, new EventArgs());
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
        }
        private bool CanExecuteCustomAction(object parameter)
        {
            return true;
        }

        #endregion Custom actions

        private ILayoutView LayoutView;

        #region Drawer

        private RelayCommand _drawer_CashDropCommand;
        private RelayCommand _drawer_CashPayoutCommand;
        public ICommand Drawer_CashDropCommand
        {
            get
            {
                if (null == _drawer_CashDropCommand)
                {

                    // Enablement depends on Transaction.IsOfflineMode, so the bound control
                    // disables while the transaction is offline.
                    _drawer_CashDropCommand = new RelayCommand(ExecuteCashDropCommand, CanExecuteCashDropCommand);
                }
                return _drawer_CashDropCommand;
            }
        }
        /// <summary>
        /// A failure is reported by storing its message in LastCommandErrorMessage rather than by
        /// throwing, so the caller sees no exception.
        /// </summary>
        private void ExecuteCashDropCommand(object obj)
        {
            try
            {
                Transaction.Drawer_CashDrop();
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }
        /// <summary>
        /// Queries Transaction on every CanExecute call, so the result follows the current offline
        /// state.
        /// </summary>
        private bool CanExecuteCashDropCommand(object obj)
        {
            return !Transaction.IsOfflineMode;
        }

        #endregion Drawer

        #region Item Service

        private RelayCommand itemTax_SetForTransactionCommand;
        private RelayCommand itemTax_SetForCurrentItemCommand;
        private RelayCommand itemTax_SetNoItemTaxForTransactionCommand;
        private RelayCommand toggleItemTaxForTransactionTaxCommand;
        private RelayCommand applyDestinationTaxCommand;
        private RelayCommand toggleItemTaxForItemTaxCommand;
        private RelayCommand itemTax_SelectSalesTaxesCommand;
        private RelayCommand keyboardCommand;
        private bool _isKeyboardVisible;
        #endregion Item Service

        #region Order Commands

        private RelayCommand _order_CancelCommand;
        private RelayCommand _transaction_changeToQuoteCommand;
        private RelayCommand _transaction_changeToWorkOrderCommand;
        private RelayCommand _transaction_ChangeToLayawayCommand;
        private RelayCommand _quote_recallQuoteCommand;
        private RelayCommand _workOrder_RecallCommand;
        private RelayCommand _backOrder_RecallCommand;
        private RelayCommand _layway_RecallCommand;

        private RelayCommand _orderAddCommentCommand;
        private RelayCommand _changeOrderDueDateCommand;
        private RelayCommand _orderDepositCommand;
        private RelayCommand _orderHistoryCommand;
        private RelayCommand _orderOverrideDepositPercentageCommand;
        private RelayCommand _orderOverrideDepositAmountCommand;
        private ICommand showWAMInformationCommand;

        #endregion Order Commands

        #region Reason Codes Commands
        private RelayCommand _applyReasonCodeToItemCommand;
        private RelayCommand _applyReasonCodeToTransactionCommand;
        private RelayCommand _applyReasonCodeToCurrentItemCommand;
        private RelayCommand _applyReasonCodeToAllItemsCommand;
        #endregion Reason Codes Commands

        #region Receipt Commands
        private RelayCommand receiptMessage_SetCustomMessageCommand;
        private RelayCommand receiptMessage_RemoveCustomMessageCommand;
        #endregion Receipt Commands

        #region SalesRep
        private RelayCommand salesRep_ClearFromTransactionCommand;
        private RelayCommand salesRep_SetForTransactionCommand;
        private RelayCommand salesRep_SetForCurrentItemCommand;
        private RelayCommand salesRep_ClearFromCurrentItemCommand;
        #endregion SalesRep

        #region Tender Commands
        private RelayCommand tenderFixedAmountCommand;
        private RelayCommand tenderCommand;
        private RelayCommand transactionNetDisplayCommand;
        #endregion Tender Commands

        #region Transaction
        private RelayCommand transactionAddCommentCommand;
        private RelayCommand toggleReturnModeCommand;
        private RelayCommand enterReturnModeCommand;
        private RelayCommand enterSalesModeCommand;
        private RelayCommand recallForVoidCommand;
        private RelayCommand recallForReturnCommand;
        private RelayCommand recallFromHoldCommand;

        private RelayCommand _closeTransactionCommand;
        private RelayCommand _noSaleCommand;
        private RelayCommand _transaction_SetOnHoldCommand;
        private RelayCommand _transaction_InvokeTenderDialogCommand;
        private RelayCommand _transaction_ExactTenderAmountCommand;
        private RelayCommand _voucher_InvokeBalanceCheckDialogCommand;
        private RelayCommand _transaction_SetChannelTypeCommand;
        private RelayCommand receipt_PreviewCommand;

        private RelayCommand xReportPrintCommand;
        private RelayCommand zReportPrintCommand;
        private RelayCommand zzReportPrintCommand;
        private RelayCommand journalCommand;

        private RelayCommand receipt_ReprintCommand;
        private RelayCommand receipt_ReprintWithTemplateCommand;
        private RelayCommand receipt_ReprintGiftCommand;
        #endregion Transaction

        #region Discount
        private RelayCommand _discount_InvokeDiscountMenuCommand;
        private RelayCommand setTransactionDiscountMethod_NoDiscountCommand;
        private RelayCommand setTransactionDiscountMethod_DiscountFromRetailPriceCommand;
        private RelayCommand setTransactionDiscountMethod_DiscountFromMinimumPriceCommand;
        private RelayCommand setTransactionDiscountMethod_MarkupFromCostCommand;
        private RelayCommand setTransactionDiscountMethod_SetProfitMarginCommand;
        private RelayCommand setTransactionPriceLevel_DefaultPriceCommand;
        private RelayCommand setTransactionPriceLevel_PriceLevelACommand;
        private RelayCommand setTransactionPriceLevel_PriceLevelBCommand;
        private RelayCommand setTransactionPriceLevel_PriceLevelCCommand;

        private RelayCommand discountCurrentItemCommand;
        private RelayCommand discountItem_NoDiscountCommand;
        private RelayCommand discountItem_PercentageFromCurrentPriceCommand;
        private RelayCommand discountItem_PercentageFromRetailPriceCommand;
        private RelayCommand discountItem_MarkupFromCostCommand;
        private RelayCommand discountItem_SetProfitMarginCommand;
        private RelayCommand discountItem_DollarAmountFromCurrentPriceCommand;

        private RelayCommand discountAllItemsCommand;
        private RelayCommand discountAllItems_PercentageFromCurrentPriceCommand;
        private RelayCommand discountAllItems_DiscountDollarAmountFromCurrentPriceCommand;
        private RelayCommand discountAllItems_SetSubtotalAmountCommand;
        private RelayCommand discountAllItems_SetNoDiscountCommand;
        private RelayCommand discountAllItems_SetPriceLevelACommand;
        private RelayCommand discountAllItems_SetPriceLevelBCommand;
        private RelayCommand discountAllItems_SetPriceLevelCCommand;
        private RelayCommand discountAllItems_SetPriceLevelDefaultCommand;

        private RelayCommand discountCurrentItem_SetNoDiscountCommand;
        private RelayCommand discountCurrentItem_SetPercentFromCurrentPriceCommand;
        private RelayCommand discountCurrentItem_SetPercentFromRetailPriceCommand;
        private RelayCommand discountCurrentItem_SetMarkupFromCostCommand;
        private RelayCommand discountCurrentItem_SetProfitMarginCommand;
        private RelayCommand discountCurrentItem__SetPriceLevelACommand;
        private RelayCommand discountCurrentItem__SetPriceLevelBCommand;
        private RelayCommand discountCurrentItem__SetPriceLevelCCommand;
        private RelayCommand discountCurrentItem__SetPriceLevelDefaultCommand;
        private RelayCommand discountCurrentItem_SetAmountFromCurrentPriceCommand;
        #endregion Discount

        #region Customer Commands
        private RelayCommand _customerLookupCommand;
        private RelayCommand _customerPaymentOnAccountCommand;

        private RelayCommand customerItemSalesHistoryCommand;
        #endregion Customer Commands

        #region Close Batch Commands
        private RelayCommand _performBlindCloseoutCommand;
        private RelayCommand enterOpeningAmountsCommand;
        private RelayCommand closingAmountsCommand;
        private RelayCommand closeBatchCommand;
        private RelayCommand xReportViewCommand;
        #endregion Close Batch Commands

        #region Item Commands

        private RelayCommand _itemAddOrLookupCommand;

        private RelayCommand itemClearAllCommand;
        private RelayCommand _chargeAddCommand;
        private RelayCommand _chargeAddNoTemplateCommand;
        private ICommand itemCommentCommand;

        private RelayCommand _item_LookupDepByCodeCommand;
        private RelayCommand _item_LookupCatByCodeCommand;
        #endregion Item Commands

        #region Layaway
        private RelayCommand layaway_PaymentCommand;
        #endregion Layaway

        #region Cashier Commands
        private RelayCommand loginCommand;
        private RelayCommand security_CashierOverrideCommand;
        #endregion Cashier Commands

        private SelneRia.POS.Core.Shared.Services.ServiceProvider serviceProvider;
        private ITransaction _transaction;
        private ICustomer _selectedCustomer;
        private bool _isLastCommandError;
        private bool _isBusy;
        /// <summary>
        /// The only instance field here with an explicit initializer; all the others start at their
        /// type defaults (null, false, zero).
        /// </summary>
        private int busyCount = 0;
        private bool _isShowing;
        private string _codeInput;
        private bool _isWorkOrder;
        private bool _isTouchModeEnabled;
        private bool _isVisibilitySalesGraph;
        private IPOSMainWindow _mainWindow;

        #region WAM
        private const int MinimumPOSFontSizeForWAM = 11;
        #endregion WAM

        #region Dashboard
        private bool _isDashboardVisible;
        private ContentControl _dashboard;
        #endregion Dashboard

        private double _baseFontSize;

        #region Change detection
        private bool _transactionHasPriceChanged;
        private bool _transactionHasQuantityChanged;
        #endregion

        private IGridLayout _gridLayout;

        string _busyMessage;
    }
}
