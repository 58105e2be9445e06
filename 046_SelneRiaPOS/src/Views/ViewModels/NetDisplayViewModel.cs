/*
 * Mirrors the current Transaction's tender state for a customer-facing display and rotates a
 * configured list of web pages in a WebView2 control. The constructor reads the register
 * configuration and subscribes to the Transaction tender and completion events and to a one-second
 * DispatcherTimer. Tender events refresh the currency-formatted properties and recompute the
 * change text that drives ShowChange. LoadWebBrowser must be called with the control before the
 * rotation runs, because it starts the timer and sets the browser and current URL entry that every
 * tick reads. The tick counter and current URL entry are shared between the timer handler and
 * ShowChannel, and OnDispose unhooks every handler and stops the timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Web.WebView2.Wpf;
using SelneRia.POS.Contracts;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;


namespace SelneRia.POS.Views.ViewModels
{
    public class NetDisplayViewModel : RHDialogViewModelBase
    {
        #region ******************** Variables ********************
        private IGridLayout gridLayout;

        private string balance;
        private bool isTender;
        private bool showChange;        
        private decimal amount;
        private decimal total;
        private string change;
        private bool isNetChannelEnabled;
        private INetDisplayChannel netDisplayChannel;
        /// <summary>
        /// Guards the assignment of the browser Source and currentUrl inside the idle-priority
        /// callback queued by ShowChannel.
        /// </summary>
        private object browserLock = new object();
        private DispatcherTimer dispatcherTimer;
        /// <summary>
        /// Last URL string sent to the browser; ShowChannel compares it with the next page so an
        /// unchanged page is not reloaded, e.g. when the list holds a single URL.
        /// </summary>
        private string currentUrl;
        /// <summary>
        /// Display duration in seconds of the current page, copied from the URL entry on every
        /// tick.
        /// </summary>
        private int time;
        private INetDisplayURL currentnetDisplayUrl;
        /// <summary>
        /// Seconds elapsed on the current page; 1 means the page was just reached and should be
        /// navigated to, and it is reset to 0 when the rotation advances.
        /// </summary>
        private int tick;
        private List<INetDisplayURL> netDisplatUrls;
        private WebView2 webBrowser;
        private bool showReceipt;
        private NetDisplayReceiptPositions receiptPosition;
        #endregion

         /// <summary>
         /// The channel counts as enabled only when the register configuration has a
         /// NetDisplayChannel. The timer is created here with a one-second interval but stays
         /// disabled until LoadWebBrowser; it must exist before AddEventhandlers, which subscribes
         /// to its Tick.
         /// </summary>
         public NetDisplayViewModel()
        {
            IsNetChannelEnabled = Transaction.Configuration.Register.NetDisplayChannel != null ? true : false;            
            ShowReceipt = Transaction.Configuration.Register.ShowReceipt;
            ReceiptPosition = Transaction.Configuration.Register.ReceiptPosition;
            dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Interval = TimeSpan.FromSeconds(1);
            AddEventhandlers();
        }

        public event EventHandler OnLoadWebBrowser;

        #region ******************** Properties ********************

        public bool IsNetChannelEnabled
        {
            get { return isNetChannelEnabled; }
            set
            {
                isNetChannelEnabled = value;
                NotifyPropertyChanged("IsNetChannelEnabled");
            }
        }
        

        /// <summary>
        /// Gets the total amount of the balance.
        /// </summary>
        /// <value>
        /// The balance.
        /// </value>
        public string Balance
        {
            // Formats the balance with the selected tender's culture when that tender is foreign,
            // otherwise with the current thread culture.
            get
            {
                if (Transaction.SelectedTenderEntry != null && Transaction.SelectedTenderEntry.Tender != null && Transaction.SelectedTenderEntry.Tender.IsForeign)
                {
                    return string.Format(Transaction.SelectedTenderEntry.Tender.TenderCulture, "{0:C}", Transaction.Transaction_Balance);
                }                    
                else
                {
                    return string.Format("{0:C}", Transaction.Transaction_Balance);
                }                   
            }
        }

        public string SalesTaxTotal
        {
            // For a foreign tender the total is multiplied by the currency exchange rate and
            // rounded to two decimals before formatting in the tender's culture; e.g. 8.00 at a
            // rate of 1.25 shows as 10.00 in that currency.
            get
            {
                decimal salesTaxTotal = Transaction.Transaction_SalesTaxTotal;
                if (Transaction.SelectedTenderEntry != null && Transaction.SelectedTenderEntry.Tender.IsForeign)
                {
                    salesTaxTotal = Math.Round(salesTaxTotal * (decimal)Transaction.SelectedTenderEntry.Tender.Currency.ExchangeRate.Value, 2);
                    return string.Format(Transaction.SelectedTenderEntry.Tender.TenderCulture, "{0:C}", salesTaxTotal);
                }

                return string.Format("{0:C}", salesTaxTotal);
            }
        }

        /// <summary>
        /// Gets the subtotal of transaction.
        /// </summary>
        public string SubTotal
        {
            get
            {
                decimal subTotal = Transaction.Transaction_SubTotal;
                if (Transaction.SelectedTenderEntry != null && Transaction.SelectedTenderEntry.Tender.IsForeign)
                {
                    subTotal = Math.Round(subTotal * (decimal)Transaction.SelectedTenderEntry.Tender.Currency.ExchangeRate.Value, 2);
                    return string.Format(Transaction.SelectedTenderEntry.Tender.TenderCulture, "{0:C}", subTotal);
                }

                return string.Format("{0:C}", subTotal);
            }
        }

        /// <summary>
        /// Gets the Change entered during tendering.
        /// </summary>
        public string Change
        {
            // Backed by the change field, which UpdateChange and the transaction-completed handler
            // write; there is no setter, so those callers raise the Change notification
            // themselves.
            get{ return change;}       
        }

        /// <summary>
        /// Gets the total tendered for the transaction.
        /// </summary>
        /// <value>
        /// The total tendered.
        /// </value>
        public string TotalTendered
        {
            get
            {
                decimal totalTendered = Transaction.Transaction_TotalTendered;
                if (Transaction.SelectedTenderEntry != null && Transaction.SelectedTenderEntry.Tender.IsForeign)
                {
                    totalTendered = Math.Round(totalTendered * (decimal)Transaction.SelectedTenderEntry.Tender.Currency.ExchangeRate.Value, 2);
                    return string.Format(Transaction.SelectedTenderEntry.Tender.TenderCulture, "{0:C}", totalTendered);
                }

                return string.Format("{0:C}", totalTendered);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is tender.
        /// </summary>
        public bool IsTender
        {
            get
            {
                return isTender;
            }
            set
            {
                isTender = value;
                NotifyPropertyChanged("IsTender");
            }
        }

        /// <summary>
        /// Gets a value indicating whether ShowChange.
        /// </summary>
        public bool ShowChange
        {
            get
            {
                return showChange;
            }
            set
            {
                showChange = value;
                NotifyPropertyChanged("ShowChange");
            }
        }

        /// <summary>
        /// Gets the transaction total.
        /// </summary>
        public decimal TransactionTotal
        {
            // The getter reads the live transaction total; the setter stores into the total field,
            // which the getter does not read, and raises the notification.
            get
            {
                return Transaction.Transaction_Total;
            }
            set
            {
                total = value;
                NotifyPropertyChanged("TransactionTotal");
            }
        }

        /// <summary>
        /// Gets the amount being tendered.
        /// </summary>
        public string Total
        {
            get
            {
                decimal total = Transaction.Transaction_TotalWillBeTendered;
                if (Transaction.SelectedTenderEntry != null && Transaction.SelectedTenderEntry.Tender.IsForeign)
                {
                    return string.Format(Transaction.SelectedTenderEntry.Tender.TenderCulture, "{0:C}", total);
                }
                else
                {
                    return string.Format("{0:C}", total);
                }

            }
        }

        public IGridLayout GridLayout
        {
            get
            {
                // Reads the layout from TransactionViewModel; the setter only updates the local
                // field and raises the notification.
                return TransactionViewModel.GridLayout;
            }
            set
            {
                if (gridLayout != value)
                {
                    gridLayout = value;
                    NotifyPropertyChanged("GridLayout");
                }
            }
        }

        public string CurrencyDecimalPointsFormatter
        {
            get
            {
                // Builds a currency format string from the thread culture, e.g. "C2" for a culture
                // with two currency decimal digits.
                return string.Format("C{0}",Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits.ToString());
            }
        }

        public bool ShowReceipt
        {
            get
            {
                return showReceipt;
            }
            set
            {
                if (showReceipt != value)
                {
                    showReceipt = value;
                    NotifyPropertyChanged("ShowReceipt");
                }
            }
        }

        public NetDisplayReceiptPositions ReceiptPosition
        {
            get
            {
                return receiptPosition;
            }
            set
            {
                if (receiptPosition != value)
                {
                    receiptPosition = value;
                    NotifyPropertyChanged("ReceiptPosition");
                }
            }
        }
        
       
        #endregion

        #region ******************** Public Methods ********************

        /// <summary>
        /// Starts the page rotation only when the channel is enabled and has at least one URL;
        /// otherwise the timer stays off and no tick ever runs. URLs are sorted by OrderPosition so
        /// the first tick navigates to the lowest position.
        /// </summary>
        internal void LoadWebBrowser(WebView2 webBrowser)
        {
            if (IsNetChannelEnabled)
            {
                netDisplayChannel = Transaction.Configuration.Register.NetDisplayChannel;
                if (netDisplayChannel != null)
                {
                    netDisplatUrls = netDisplayChannel.NetDisplayURLs.OrderBy(x => x.OrderPosition).ToList();
                    if (netDisplatUrls != null && netDisplatUrls.Any())
                    {
                        // The counter is reset before the timer starts so the first tick yields
                        // tick 1, which triggers navigation to the first page.
                        tick = 0;
                        dispatcherTimer.IsEnabled = true;
                        // The control is kept disabled while pages rotate; the navigation handler
                        // also leaves it disabled after each load.
                        webBrowser.IsEnabled = false;                        
                        webBrowser.NavigationCompleted += WebBrowser_NavigationCompleted;
                        this.webBrowser = webBrowser;
                        this.currentnetDisplayUrl = netDisplatUrls[0];
                    }
                }
            }
        }


        /// <summary>
        /// Handlers are removed before the browser and timer references are cleared, because
        /// RemoveEventHandlers dereferences the timer and the browser field to unsubscribe from
        /// them.
        /// </summary>
        protected override void OnDispose()
        {
            RemoveEventHandlers();
            webBrowser = null;
            dispatcherTimer.IsEnabled = false;
            dispatcherTimer = null;
            base.OnDispose();
        }

        #endregion ******************** Public Methods ********************

        #region ******************** Private Methods ********************

        /// <summary>
        /// Recomputes the change text from the tendered amount and the amount still to be tendered.
        /// Example with a domestic tender: 20.00 tendered against 13.50 gives 6.50 formatted in the
        /// current culture; 10.00 against 13.50 gives -3.50, so the text becomes empty.
        /// </summary>
        private void UpdateChange()
        {
            decimal totalTendered = Transaction.Transaction_TotalTendered;
            decimal totalWillBeTendered = Transaction.Transaction_TotalWillBeTendered;

            // BEGIN for international transaction currency we need to recalculate amount  
            if (Transaction.SelectedTenderEntry != null && Transaction.SelectedTenderEntry.Tender.IsForeign)
            {
                // Only the tendered total is converted by the exchange rate; the amount to be
                // tendered is subtracted as read, e.g. 10.00 at a rate of 1.25 becomes 12.50
                // before the subtraction.
                totalTendered = Math.Round(totalTendered * (decimal)Transaction.SelectedTenderEntry.Tender.Currency.ExchangeRate.Value, 2);
            }
            // END

            decimal updatedChange = totalTendered - totalWillBeTendered;
            // Zero or negative change leaves an empty string, which UpdateShowChangeValue turns
            // into ShowChange false.
            if (updatedChange <= 0)
            {
                change = string.Empty;
                return;
            }

            if (Transaction.SelectedTenderEntry != null && Transaction.SelectedTenderEntry.Tender != null && Transaction.SelectedTenderEntry.Tender.IsForeign)
            {
                change = string.Format(Transaction.SelectedTenderEntry.Tender.TenderCulture, "{0:C}", updatedChange);
            }
            else
            {
                change = string.Format("{0:C}", updatedChange);
            }
        }

        /// <summary>
        /// Called from the constructor, so the view model listens to tender events from creation
        /// until OnDispose calls RemoveEventHandlers.
        /// </summary>
        private void AddEventhandlers()
        {
            Transaction.TenderEvent_ActiveTenderChanged += new TenderEventActiveTenderChangedHandler(Transaction_TenderEvent_ActiveTenderChanged);
            Transaction.TenderEvent_AmountChanged += new TenderEventAmountChangedHandler(Transaction_TenderEvent_AmountChanged);
            Transaction.TenderEvent_Completed += new TenderEventCompletedHandler(Transaction_TenderEvent_Completed);
            Transaction.TransactionEvent_Completed += new TransactionEventCompletedHandler(Transaction_TransactionEvent_Completed);
            
            dispatcherTimer.Tick += DispatcherTimer_Tick;

        }


        /// <summary>
        /// Removal uses new delegate instances for the same methods; delegate equality on target
        /// and method lets them match the ones added in AddEventhandlers.
        /// </summary>
        private void RemoveEventHandlers()
        {
            Transaction.TenderEvent_ActiveTenderChanged -= new TenderEventActiveTenderChangedHandler(Transaction_TenderEvent_ActiveTenderChanged);
            Transaction.TenderEvent_AmountChanged -= new TenderEventAmountChangedHandler(Transaction_TenderEvent_AmountChanged);
            Transaction.TenderEvent_Completed -= new TenderEventCompletedHandler(Transaction_TenderEvent_Completed);
            Transaction.TransactionEvent_Completed -= new TransactionEventCompletedHandler(Transaction_TransactionEvent_Completed);
            
            dispatcherTimer.Tick -= DispatcherTimer_Tick;
            // The browser field is only set once LoadWebBrowser found URLs, so without that call
            // there is no navigation handler to remove.
            if (webBrowser != null)
            {
                webBrowser.NavigationCompleted -= WebBrowser_NavigationCompleted;
            }
        }


        /// <summary>
        /// Method to be fired when the web browser has completed a navigation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WebBrowser_NavigationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2NavigationCompletedEventArgs e)
        {            
            // The control is briefly enabled and then disabled again, so it ends each load
            // disabled as LoadWebBrowser left it, and Transaction.ForceGC runs after every
            // completed page load.
            webBrowser.IsEnabled = true;            
            webBrowser.IsEnabled = false;
            Transaction.ForceGC();
        }

        /// <summary>
        /// Method to be fired when Dispatcher Timer ticks
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            // Advances the seconds counter for the current page and lets ShowChannel decide
            // whether to navigate or move to the next entry.
            tick++;
            ShowChannel(currentnetDisplayUrl.URL, currentnetDisplayUrl.Seconds);               
        }

        /// <summary>
        /// Method to show net display channel contents
        /// </summary>
        /// <param name="url">url to be show</param>
        /// <param name="time">Time in seconds the url should be displayed</param>
        private void ShowChannel(string url, int time)
        {
            // Runs once per timer tick. Example with a valid URL and Seconds of 5: on tick 1 the
            // page is loaded, on tick 5 the rotation moves to the next entry and resets tick to 0,
            // so the next tick is tick 1 of the new page.
            this.time = time;
            Uri uriResult = null;
            
            // Navigation happens only on the first tick of a page and only when the string parses
            // as an absolute URI.
            if (tick == 1 && Uri.TryCreate(url, UriKind.Absolute, out uriResult))
            {
                // The page is loaded when the browser has no source yet or when the URL differs
                // from the last one set, so a repeated URL keeps the page already shown.
                if (webBrowser.Source == null || currentUrl != uriResult.OriginalString)
                {
                    // The Source change is queued at ApplicationIdle priority on the current
                    // dispatcher, so it runs after pending higher-priority UI work.
                    System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                        new Action(() =>
                        {
                            {
                                lock (browserLock)
                                {
                                    webBrowser.Source = uriResult;
                                    currentUrl = url;
                                }
                            }
                        }));
                }
            }

            // An entry whose URL does not parse is skipped on its first tick. A valid entry
            // advances once tick reaches its Seconds, and when Seconds is zero or negative the
            // rotation stays on that page.
            if ((tick == 1 && uriResult == null) || (this.time > 0 && tick >= this.time))
            {
                var nextIndex = netDisplatUrls.IndexOf(currentnetDisplayUrl);
                // After the last entry the index wraps to 0, e.g. with three URLs the order is 0,
                // 1, 2, 0.
                if (nextIndex + 1 == netDisplatUrls.Count)
                {
                    nextIndex = 0;
                }
                else
                {
                    nextIndex = nextIndex + 1;
                }

                currentnetDisplayUrl = netDisplatUrls[nextIndex];
                tick = 0;
            }
        }

        #endregion ******************** Private Methods ********************

        #region ******************** Events ********************

        /// <summary>
        /// A null entry means no tender is active, so only IsTender is cleared; otherwise every
        /// amount property is refreshed for the newly selected tender. In both cases the change is
        /// recomputed and its notifications raised.
        /// </summary>
        private void Transaction_TenderEvent_ActiveTenderChanged(ITenderEntry selectedTenderEntry)
        {
            if (selectedTenderEntry == null)
            {
                IsTender = false;
            }
            else
            {  
                IsTender = true;
                NotifyPropertyChanged("Total"); 
                NotifyPropertyChanged("TransactionTotal"); 
                NotifyPropertyChanged("TotalTendered"); 
                NotifyPropertyChanged("Balance");         
                NotifyPropertyChanged("SalesTaxTotal");
                NotifyPropertyChanged("SubTotal"); 
            }
            UpdateShowChangeValue();
            NotifyPropertyChanged("ShowChange");
            NotifyPropertyChanged("Change");           
        }

        private void Transaction_TenderEvent_AmountChanged(ITenderEntry tender, EventArgs e)
        {
            if (tender != null)
            {
                // The last seen amount is cached in the amount field, so repeated events with an
                // unchanged amount raise no notifications; because the field starts at 0, an
                // initial amount of 0 also causes no refresh.
                if (tender.Amount != amount)
                {
                    amount = tender.Amount;
                    UpdateShowChangeValue();
                    NotifyPropertyChanged("TotalTendered");
                    NotifyPropertyChanged("Balance");
                    NotifyPropertyChanged("ShowChange");
                    NotifyPropertyChanged("Change");
                    NotifyPropertyChanged("SalesTaxTotal");
                    NotifyPropertyChanged("SubTotal"); 
                }
            }
        }

        /// <summary>
        /// Clears the change text and hides it once the whole transaction is done.
        /// </summary>
        private void Transaction_TransactionEvent_Completed()
        {      
            change = string.Empty;
            ShowChange = false;   
            NotifyPropertyChanged("ShowChange");
            NotifyPropertyChanged("Change");           
        }

        /// <summary>
        /// Completing a tender only clears IsTender; the change text stays visible until the
        /// transaction itself completes.
        /// </summary>
        private void Transaction_TenderEvent_Completed(ITenderEntry tender, EventArgs e)
        {
            IsTender = false;
        }

        /// <summary>
        /// ShowChange is true only when UpdateChange produced a positive change, since every other
        /// case leaves the text empty.
        /// </summary>
        private void UpdateShowChangeValue()
        {
            UpdateChange();
            ShowChange = !string.IsNullOrWhiteSpace(Change);
        }

        #endregion
    }
}
