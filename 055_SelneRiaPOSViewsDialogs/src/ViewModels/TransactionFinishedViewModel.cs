/*
 * Drives the dialog shown once a transaction completes: it lists the change owed, shows the
 * tendered total and the transaction total in local or foreign currency, and decides whether the
 * operator may close the dialog now or must wait for cash drawers to shut. OnInit sets the
 * defaults, builds the change list from negative tender entries, resolves the cash drawer device
 * and subscribes to the transaction's drawer-closed event. OnDialogLoaded then either runs the
 * drawer checks in LoadChangeScreen or tries to close at once. The two drawer flags and
 * IsEnabledClose carry the waiting state between LoadChangeScreen, the drawer-closed handler and
 * cancel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SelneRia.POS.Contracts;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Windows.Threading;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class TransactionFinishedViewModel : RHDialogViewModelBase
    {
        /// <summary>
        /// First device from the registered drawer services, assigned in OnInit; while it is null,
        /// OnDialogLoaded skips the drawer checks.
        /// </summary>
        private IDeviceCashDrawer cashDrawerService;

        private DispatcherTimer _startTimer;

        private bool _isEnabledClose;
        /// <summary>
        /// Set by LoadChangeScreen: true when the drawer is disabled, is not configured to be
        /// waited on, or already reports closed. Cancel resets it to false.
        /// </summary>
        private bool _isCashdrawer1Closed = false;
        private bool _isCashdrawer2Closed = false;
        private bool _isShowChangeDataGrid;
        private bool _isShowChangeTender;
        private bool _isShowTenderPanel;
        private string _status;
        private ITender _changeTender;
        private ObservableCollection<ITenderEntry> _changeTenderCollection;
        /// <summary>
        /// Stays null until the first successful resolve in OnInit, and that null check keeps the
        /// drawer-closed event from being subscribed twice.
        /// </summary>
        private IEnumerable<IDeviceCashDrawer> _cashdrawers;

        public TransactionFinishedViewModel()
        {
            
        }

        /// <summary>
        /// True only when the transaction's change is above zero; zero or negative change hides the
        /// cash view.
        /// </summary>
        public bool IsCashVisibility
        {
            get
            {
                return Transaction.Transaction_Change > 0;
            }
        }

        public string Status
        {
            get { return _status; }
            set
            {
                _status = value;
                NotifyPropertyChanged("Status");
            }
        }

        public ObservableCollection<ITenderEntry> ChangeTenderCollection
        {
            get { return _changeTenderCollection; }
            set
            {
                _changeTenderCollection = value;
                NotifyPropertyChanged("ChangeTenderCollection");
            }
        }

        public ITender ChangeTender
        {
            get { return _changeTender; }
            set
            {
                _changeTender = value;
                NotifyPropertyChanged("ChangeTender");
            }
        }

        public bool IsEnabledClose
        {
            get { return _isEnabledClose; }
            set
            {
                _isEnabledClose = value;
                NotifyPropertyChanged("IsEnabledClose");
            }
        }

        public bool IsShowChangeDataGrid
        {
            get { return _isShowChangeDataGrid; }
            set
            {
                _isShowChangeDataGrid = value;
                NotifyPropertyChanged("IsShowChangeDataGrid");
            }
        }

        public bool IsShowChangeTender
        {
            get { return _isShowChangeTender; }
            set
            {
                _isShowChangeTender = value;
                NotifyPropertyChanged("IsShowChangeTender");
            }
        }

        public bool IsShowTenderPanel
        {
            get { return _isShowTenderPanel; }
            set
            {
                _isShowTenderPanel = value;
                NotifyPropertyChanged("IsShowTenderPanel");
            }
        }

        /// <summary>
        /// With no foreign tender selected, this is the sum of positive entries in local currency,
        /// falling back to Transaction_TotalWillBeTendered when the collection is null or holds no
        /// positive entry.
        /// </summary>
        public string TotalTendered
        {
            get
            {
                decimal _totalAmount = Transaction.Transaction_TotalWillBeTendered;

                //check in the foreign currency
                if (Transaction.SelectedTenderEntry != null && Transaction.SelectedTenderEntry.Tender.IsForeign)
                {

                    // Example: local entries 10.00, no other foreign entries, rate 0.9, selected
                    // foreign amount 20: Round(10.00 * 0.9, 2) = 9.00, plus 20 gives 29.00. Only
                    // the converted part is rounded; the selected entry's foreign amount is added
                    // as it stands.
                    _totalAmount = Math.Round((Transaction.TenderEntryCollection.Where(x => !x.Tender.IsForeign).Sum(x => x.AmountInCurrentCulture)
                                             + Transaction.TenderEntryCollection.Where(x => x.Tender.IsForeign && x!= Transaction.SelectedTenderEntry).Sum(x => x.Amount)) * (decimal)Transaction.SelectedTenderEntry.Tender.Currency.ExchangeRate.Value, 2)
                                                    + Transaction.SelectedTenderEntry.AmountForeign;

                    // The tender's own culture supplies the foreign currency symbol and format,
                    // while the local branch below uses the current culture.
                    return string.Format(Transaction.SelectedTenderEntry.Tender.TenderCulture, "{0:C}", _totalAmount);
                }
                else
                {
                    if (Transaction.TenderEntryCollection != null)
                    {
                        // Negative entries are change given back, so only positive amounts count
                        // as tendered.
                        if (Transaction.TenderEntryCollection.Any(x => x.Amount > 0))
                        {
                            _totalAmount = Transaction.TenderEntryCollection.Where(x => x.Amount > 0).Sum(x => x.AmountInCurrentCulture);
                        }
                    }
                }

                return string.Format("{0:C}", _totalAmount);
            }
        }

        public string Total
        {
            get
            {
                decimal _totalAmount = Transaction.Transaction_TotalWillBeTendered;

                //check in the foreign currency
                if (Transaction.SelectedTenderEntry != null && Transaction.SelectedTenderEntry.Tender.IsForeign)
                {
                    // Example: a total of 50.00 at rate 1.25 gives 62.50, shown in the foreign
                    // tender's culture.
                    _totalAmount = Math.Round(_totalAmount * (decimal)Transaction.SelectedTenderEntry.Tender.Currency.ExchangeRate.Value, 2);

                    return string.Format(Transaction.SelectedTenderEntry.Tender.TenderCulture, "{0:C}", _totalAmount);
                }
               
                return string.Format("{0:C}", _totalAmount);
            }
        }

        /// <summary>
        /// Decides between closing at once, waiting for drawers, and showing the completed state
        /// with Close enabled.
        /// </summary>
        private void LoadChangeScreen()
        {

            // && binds tighter than ||, so waiting is needed when either drawer is both enabled
            // and configured to wait for close.
            bool waitForClose = Configuration.Register.CashDrawer1Enabled && Configuration.Register.CashDrawer1WaitForClose || Configuration.Register.CashDrawer2Enabled && Configuration.Register.CashDrawer2WaitForClose;
            
            if (waitForClose)
            {
                // For sales-type transactions paid with a tender marked not to pop the drawer, no
                // drawer opened, so waiting is dropped. Cash in, cash out, X reading and Z reading
                // keep waiting even with such a tender.
                if (Transaction.Transaction_TransactionType != Core.Shared.Enumerations.TransactionType.CashIn &&
                Transaction.Transaction_TransactionType != Core.Shared.Enumerations.TransactionType.CashOut &&
                Transaction.Transaction_TransactionType != Core.Shared.Enumerations.TransactionType.XReading &&
                Transaction.Transaction_TransactionType != Core.Shared.Enumerations.TransactionType.ZReading && 
                Transaction.SelectedTenderEntry != null && Transaction.SelectedTenderEntry.Tender != null && Transaction.SelectedTenderEntry.Tender.DoNotPopCashDrawer)
                {
                    waitForClose = false;
                }
            }

            // Closes only when the option is on and nothing must be waited for; otherwise each
            // drawer's current state is read below.
            if (Transaction.Configuration.ConfigurationOptions.POS_AutomaticallyCloseChangeScreen && !waitForClose)
            {
                AutomaticallyCloseChangeScreen();
            }
            else
            {
                // A drawer counts as still open only if it is enabled, configured to wait, and the
                // device reports it opened; every other combination marks it closed.
                if (Configuration.Register.CashDrawer1Enabled)
                {
                    if (Configuration.Register.CashDrawer1WaitForClose)
                    {
                        if (cashDrawerService.CashDrawer1IsOpened)
                        {
                            _isCashdrawer1Closed = false;
                        }
                        else
                        {
                            _isCashdrawer1Closed = true;
                        }
                    }
                    else
                    {
                        _isCashdrawer1Closed = true;
                    }
                }
                else
                {
                    _isCashdrawer1Closed = true;
                }

                if (Configuration.Register.CashDrawer2Enabled)
                {
                    if (Configuration.Register.CashDrawer2WaitForClose)
                    {
                        if (cashDrawerService.CashDrawer2IsOpened)
                        {
                            _isCashdrawer2Closed = false;
                        }
                        else
                        {
                            _isCashdrawer2Closed = true;
                        }
                    }
                    else
                    {
                        _isCashdrawer2Closed = true;
                    }
                }
                else
                {
                    _isCashdrawer2Closed = true;
                }

                // Example: drawer 1 enabled, set to wait and open gives false for drawer 1, so
                // Close is disabled until Transaction_CashDrawerEvent_Closed sees both drawers
                // shut.
                if (!_isCashdrawer1Closed || !_isCashdrawer2Closed)
                {
                    Status = SharedConstants.CASHDRAWER_ACTION_WAITTINGFORDRAWERTOCLOSE_MESSAGE;
                    IsEnabledClose = false;
                }
                else
                {
                    // Reaching this with the option on means waiting was required but the drawers
                    // were already closed, so the screen can close now.
                    if (Transaction.Configuration.ConfigurationOptions.POS_AutomaticallyCloseChangeScreen)
                    {
                        AutomaticallyCloseChangeScreen();
                    }
                    else
                    {
                        //All Drawers Closed
                        Status = SharedConstants.TRANSACTION_ACTION_TRANSACTIONCOMPLETED_MESSAGE;
                        IsEnabledClose = true;
                    }
                }
            }
        }
        
        /// <summary>
        /// Must run before OnDialogLoaded, which relies on cashDrawerService and the event
        /// subscription set here.
        /// </summary>
        protected override void OnInit(InitRHDialogArgument argument)
        {
            try
            {
                base.OnInit(argument);
                // Defaults to a completed, closable state; LoadChangeScreen may later replace both
                // when a drawer is still open.
                IsEnabledClose = true;
                Status = SharedConstants.TRANSACTION_ACTION_TRANSACTIONCOMPLETED_MESSAGE;
                ChangeTender = Transaction.Tender_GetDefaultTender();

                ChangeTenderCollection = new ObservableCollection<ITenderEntry>();

                // Negative tender entries are change owed; each is cloned and its sign flipped so
                // the change list holds positive amounts. Example: an entry of -5.00 appears as
                // 5.00.
                foreach (var item in Transaction.TenderEntryCollection)
                {
                    if (item.Amount < 0)
                    {
                        var tender = item.Clone();
                        tender.ChangeAmount(tender.Amount * -1);
                        ChangeTenderCollection.Add(tender);
                    }
                }

                // The change grid is shown only when change exists and the transaction is neither
                // a payout nor a drop; otherwise the single default change tender is shown.
                IsShowChangeDataGrid = ChangeTenderCollection.Any() &&
                                  (Transaction.Transaction_TransactionType != Core.Shared.Enumerations.TransactionType.Payout &&
                                   Transaction.Transaction_TransactionType != Core.Shared.Enumerations.TransactionType.Drop);

                IsShowChangeTender = !IsShowChangeDataGrid;

                // The tender panel is shown only for sales.
                IsShowTenderPanel = Transaction.Transaction_TransactionType == Core.Shared.Enumerations.TransactionType.Sale;

                foreach (var item in ChangeTenderCollection)
                {
                    if (item.Tender != null && item.Tender.IsForeign)
                    {
                        if (item.AmountForeign < 0)
                        {
                            // change is paid in the same foreign currency the customer used to pay
                            item.ChangeAmount(item.AmountForeign * -1);
                        }
                        else
                        {
                            // A non-negative foreign amount is copied into Amount so the entry's
                            // amount is expressed in the foreign currency.
                            item.Amount = item.AmountForeign;
                        }

                    }
                }

                // Runs only once per instance, because _cashdrawers is null only until the first
                // resolve.
                if (ServiceProvider.IsRegistered(typeof(IDeviceCashDrawer)) && _cashdrawers==null)
                {
                    // GetService is cast to a collection here, and only its first device is used
                    // for the open and closed checks.
                    _cashdrawers = (IEnumerable<IDeviceCashDrawer>)ServiceProvider.GetService(typeof(IDeviceCashDrawer));
                    cashDrawerService = _cashdrawers.FirstOrDefault();


                    Transaction.CashDrawerEvent_Closed += Transaction_CashDrawerEvent_Closed;
                }
            }
            catch (Exception ex)
            {
                // The dialog is closed with a null result before the exception is rethrown, so a
                // failed init does not leave it open.
                Close(null);
                throw ex;
            }
        }

        /// <summary>
        /// Stops the timer if it exists, closes with a false result, hides the dashboard and clears
        /// both drawer flags.
        /// </summary>
        protected override void OnExecuteCancelCommand(object parameter)
        {
            base.OnExecuteCancelCommand(parameter);
            
            if (_startTimer != null)
            {
                _startTimer.Stop();
                _startTimer=null;
            }
            Close(false);

            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }

            _isCashdrawer1Closed=false;
            _isCashdrawer2Closed=false;
        }

        /// <summary>
        /// Runs after OnInit, once the dialog is shown.
        /// </summary>
        protected override void OnDialogLoaded()
        {
            try
            {
                base.OnDialogLoaded();

                // The drawer checks run only when a device was resolved and it reports at least
                // one enabled drawer; otherwise the dialog closes at once if configured, or keeps
                // the closable defaults from OnInit.
                if (cashDrawerService != null && (cashDrawerService.CashDrawer1IsEnabled || cashDrawerService.CashDrawer2IsEnabled))
                {
                    LoadChangeScreen();
                }
                else
                {
                    AutomaticallyCloseChangeScreen();
                }
            }
            catch (Exception ex)
            {
                // As in OnInit, the dialog is closed with a null result before the exception
                // propagates.
                Close(null);
                throw ex;
            }
        }

        private void Transaction_CashDrawerEvent_Closed(int cashDrawerNumber)
        {
            // Both drawers are checked whichever one raised the event. One drawer closing while
            // the other is still open leaves Close disabled and the screen open.
            if (!cashDrawerService.CashDrawer1IsOpened &&
                !cashDrawerService.CashDrawer2IsOpened)
            {

                //All Drawers Closed
                Status = SharedConstants.TRANSACTION_ACTION_TRANSACTIONCOMPLETED_MESSAGE;
                IsEnabledClose = true;

                // Close is already enabled at this point, so if auto-close is off the operator
                // closes the dialog manually.
                AutomaticallyCloseChangeScreen();
            }
        }
        
        /// <summary>
        /// Does nothing when the auto-close option is off, leaving the dialog open with whatever
        /// status and Close state the caller set. Otherwise it closes with a false result, the same
        /// result cancel uses, and hides the dashboard if it is visible.
        /// </summary>
        private void AutomaticallyCloseChangeScreen()
        { 
            if (Transaction.Configuration.ConfigurationOptions.POS_AutomaticallyCloseChangeScreen)
            {
                Close(false);

                if (TransactionViewModel.IsDashboardVisible)
                {
                    TransactionViewModel.IsDashboardVisible = false;
                }
            }
        }
    }
}
