/*
 * Exposes the pole display to the host as an IDevice exported through MEF and keeps it in step
 * with the transaction model. The constructor resolves the transaction and configuration services
 * from the shared ServiceProvider and hooks the application start and shutdown events. Start runs
 * Init, which connects a PoleDisplay, loads the configured default message, shows it, and hooks
 * the item, tender and transaction events. Each handler maps its event onto one of the Show
 * methods, and every drawing method first checks that the display is enabled and connected.
 * Between events the service keeps the last item, the selected tender entry and the default
 * message.
 */
using SelneRia.POS.Contracts;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Core.Shared.Services;
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;

namespace SelneRia.POS.Device.PoleDisplay
{
    [Export(typeof(IDevice))]
    [ExtensionMetadata("PoleDisplayService", "PoleDisplayService", "SelneRia", "84983C02-3A32-435C-9E8A-63CCCF5FC216", 1, 0, 0)]
    public class PoleDisplayService : IDevice
    {
        private ITransaction transactionModel;
        private IConfiguration configuration;
        private PoleDisplay poleDisplay;
        /// <summary>
        /// Null when the register has no message ID set, and ShowDefaultMessage then blanks the
        /// display instead.
        /// </summary>
        private DefaultMessage defaultMessage;
        
        /// <summary>
        /// The newest item with a non-null Item in the collection, redrawn when the tender
        /// selection is cleared; set to null when the display is first set up.
        /// </summary>
        private ITransactionItem lastItem;
        /// <summary>
        /// Set when a tender is selected and cleared when a transaction begins; it decides the
        /// culture and foreign conversion used for totals and change.
        /// </summary>
        private ITenderEntry _selectedTenderEntry;

        private ServiceProvider serviceProvider = ServiceProvider.Instance;

        public PoleDisplayService()
        {
            if (serviceProvider.IsRegistered(typeof(ITransaction)))
            {
                this.transactionModel = (ITransaction)serviceProvider.GetService(typeof(ITransaction));
            }

            if (serviceProvider.IsRegistered(typeof(IConfiguration)))
            {
                this.configuration = (IConfiguration)serviceProvider.GetService(typeof(IConfiguration));
            }
            
            // Returns early only when a register is configured with the display turned off; with
            // no configuration or no register, the start and shutdown events are still hooked.
            if (configuration?.Register != null && !configuration.Register.PoleDisplayEnabled)
            {
                return;
            }

            transactionModel.TransactionEvent_InvokeStartApplication += new TransactionEventInvokeStartApplicationHandler(this.TransactionModel_TransactionEvent_InvokeStartApplication);
            transactionModel.TransactionEvent_InvokeShutdownApplication += new TransactionEventInvokeShutdownApplicationHandler(this.TransactionModel_TransactionEvent_InvokeShutdownApplication);
        }

        public void Init()
        {
            try
            {
                if (serviceProvider.IsRegistered(typeof(ITransaction)))
                {
                    this.transactionModel = (ITransaction)serviceProvider.GetService(typeof(ITransaction));
                }

                if (serviceProvider.IsRegistered(typeof(IConfiguration)))
                {
                    this.configuration = (IConfiguration)serviceProvider.GetService(typeof(IConfiguration));
                }

                // The device name is read before the enabled check, so a missing configuration or
                // register throws here and the catch below reports it.
                string poleDeviceName = configuration.Register.PoleDisplayName;
                
                if (PoleDisplayEnabled)
                {
                    poleDisplay = new PoleDisplay();
                    if (poleDisplay != null)
                    {
                        // Connecting comes first, because UpdateTransactionModel shows the default
                        // message only when IsConnected is true, and GetDefaultMessage has to run
                        // before it.
                        poleDisplay.ConnectToPoleDevice(poleDeviceName);
                        defaultMessage = GetDefaultMessage();
                        UpdateTransactionModel();
                        poleDisplay.SetUpPoleDisplay(transactionModel.Configuration.ConfigurationOptions.POS_ShowBinLocationOnPoleDisplay);
                    }
                }

                // These events are hooked even when the display is disabled; the Show methods then
                // stop at PoleDisplayEnabled, whose && keeps the still-null poleDisplay from being
                // touched.
                transactionModel.ItemEvent_Added += new ItemEventAddedHandler(this.TransactionModel_ItemEvent_Added);
                transactionModel.TenderEvent_Begin += new TenderEventBeginHandler(this.TransactionModelTenderEventBegin);
                transactionModel.TenderEvent_Completed += new TenderEventCompletedHandler(this.TransactionModel_TenderEvent_Completed);
                transactionModel.TransactionEvent_Completed += new TransactionEventCompletedHandler(this.TransactionModel_TransactionEvent_Completed);
                transactionModel.ItemEvent_Changed += new ItemEventChangedHandler(this.TransactionModel_ItemEvent_Changed);
                transactionModel.ItemEvent_SelectionChanged += new ItemEventSelectionChangedHandler(this.TransactionModel_ItemEvent_SelectionChanged);
                transactionModel.ItemEvent_Deleted += new ItemEventDeletedHandler(this.TransactionModel_ItemEvent_Deleted);
                transactionModel.TenderEvent_ActiveTenderChanged += new TenderEventActiveTenderChangedHandler(TransactionModel_TenderEvent_ActiveTenderChanged);
                transactionModel.TransactionEvent_Begin += new TransactionEventBeginHandler(TransactionModel_TransactionEvent_Begin);
            }
           
            catch (Exception e)
            {
                // An exception at any step ends Init here, and the events after that step stay
                // unhooked.
                SelvaRel.Show(SharedConstants.POLEDISPLAY_ACTION_UNABLECONNECTPOLEDISPLAY_MESSAGE + " : " + e.Message, SharedConstants.GLOBAL_RMHPOS_TITLE, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
        }

        private void TransactionModel_TransactionEvent_Begin()
        {
            // A new transaction forgets the previous tender, so totals use the current culture
            // until a tender is chosen again.
            _selectedTenderEntry = null;
            this.ShowDefaultMessage();
        }

        private void TransactionModel_TransactionEvent_InvokeStartApplication()
        {
            this.Init();
        }

        private void TransactionModel_TransactionEvent_InvokeShutdownApplication()
        {
            this.ShowRegisterClosed();
        }

        private void TransactionModel_TenderEvent_ActiveTenderChanged(ITenderEntry selectedTenderEntry)
        {
            if (selectedTenderEntry != null)
            {
                _selectedTenderEntry = selectedTenderEntry;
                // A foreign tender shows the total converted at its exchange rate and rounded to 2
                // places with Math.Round's default banker's rounding. For example, 10.00 at 1.2345
                // gives 12.345, shown as 12.34. The entry is kept for later formatting until the next
                // transaction begins, and a null selection does not clear it.
                decimal transactionTotal = selectedTenderEntry.Tender.IsForeign ? Math.Round(transactionModel.Transaction_Total * (decimal)selectedTenderEntry.Tender.Currency.ExchangeRate.Value, 2) : transactionModel.Transaction_Total;
                this.ShowTotal(transactionTotal);
            }
            else
            {
                // Clearing the tender selection returns the display to the last item, or to the
                // default message when there is none.
                this.ShowLastItem();
            }
        }

        private void TransactionModel_ItemEvent_Changed(ITransactionItem item, EventArgs e)
        {
            this.ShowSaleItem(item);
        }

        private void TransactionModel_ItemEvent_SelectionChanged(ITransactionItem item, EventArgs e)
        {
            this.ShowSaleItem(item);
        }

        private void TransactionModel_ItemEvent_Deleted(ITransactionItem item, EventArgs e)
        {
            // Deletion shows the default message only when no item is selected; otherwise this
            // handler leaves the display as it is.
            if (transactionModel.SelectedItem == null)
            {
                this.ShowDefaultMessage();
            }

        }

        private void TransactionModel_TransactionEvent_Completed()
        {
            this.ShowDefaultMessage();
        }

        private void TransactionModel_TenderEvent_Completed(ITenderEntry tender, EventArgs e)
        {
            this.ShowTenderedAndChange();
        }

        private void TransactionModelTenderEventBegin()
        {
            decimal transactionTotal = transactionModel.Transaction_Total;

            // In order creation, a deposit save shows the full Transaction_Total and any other
            // save type shows Transaction_TotalWillBeTendered; every other transaction type shows
            // Transaction_Total.
            if (transactionModel.Transaction_TransactionType == TransactionType.OrderCreation)
            {
                if(transactionModel.OrderSaveType == OrderSaveType.Deposit)
                {
                    transactionTotal = transactionModel.Transaction_Total;
                }
                else
                {
                    transactionTotal = transactionModel.Transaction_TotalWillBeTendered;
                }
            }
            
            this.ShowTotal(transactionTotal);
        }

        private void TransactionModel_ItemEvent_Added(ITransactionItem item, EventArgs e)
        {
            this.TransactionItems_CollectionChanged();
        }

        private void UpdateTransactionModel()
        {
            try
            {
                if (PoleDisplayEnabled && poleDisplay.IsConnected)
                {
                    // lastItem is reset before the default message is shown, so a later cleared
                    // tender selection shows the default message rather than an earlier item.
                    lastItem = null;
                    this.ShowDefaultMessage();
                }
            }
            catch
            {
                // label declined to show LastItem
            }
        }

        public void TransactionItems_CollectionChanged()
        {
            if (PoleDisplayEnabled && poleDisplay.IsConnected)
            {
                if (serviceProvider.IsRegistered(typeof(ITransaction)))
                {
                    this.transactionModel = (ITransaction)serviceProvider.GetService(typeof(ITransaction));
                }

                if (transactionModel.TransactionItemCollection != null)
                {
                    var collection = transactionModel.TransactionItemCollection;

                    // An empty collection shows the default message and leaves lastItem unchanged.
                    if (collection.Count == 0)
                    {
                        this.ShowDefaultMessage();

                        return;
                    }

                    foreach (ITransactionItem i in collection)
                    {
                        var notifyTransactionItem = (INotifyPropertyChanged)i;

                        // Removing before adding keeps one subscription per item however often
                        // this runs, since removing a handler that is not attached does nothing.
                        notifyTransactionItem.PropertyChanged -= lastItem_PropertyChanged;
                        notifyTransactionItem.PropertyChanged += lastItem_PropertyChanged;
                    }

                    // If no entry has a non-null Item, lastItem becomes null and ShowLastItem
                    // falls back to the default message.
                    lastItem = collection.Where(i => i.Item != null).LastOrDefault();
                    this.ShowLastItem();
                }
            }
        }

        private void lastItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Price and Quantity changes redraw, and they redraw the item that raised the
            // event, which need not be lastItem.
            if (e.PropertyName.Equals("Price") || e.PropertyName.Equals("Quantity"))
            {
                this.ShowSaleItem((ITransactionItem)sender);
            }
        }

        private DefaultMessage GetDefaultMessage()
        {
            var messageId = configuration.Register.PoleDisplayMessageID;
            // ID 0 means no default message, so ShowDefaultMessage blanks both rows instead.
            if (messageId == 0)
            {
                return null;
            }

            var message = transactionModel.PoleDisplayMessage_GetByID(messageId);

            var result = new DefaultMessage
            {
                FirstLine = new PoleLine
                {
                    Message = message.MessageLine1,
                    IsDateTime = message.DateAndTimeLine1,
                    Timing = message.UpdateRateLine1,
                    Row = 0,
                    Effect = (PoleEffects)message.EffectLine1
                },
                SecondLine = new PoleLine
                {
                    Message = message.MessageLine2,
                    IsDateTime = message.DateAndTimeLine2,
                    Timing = message.UpdateRateLine2,
                    Row = 1,
                    Effect = (PoleEffects)message.EffectLine2
                }
            };
            return result;
        }

        public void ShowTotal(decimal transactionTotal)
        {
            if (PoleDisplayEnabled && poleDisplay.IsConnected)
            {
                string transactionTotalText = "";

                if (_selectedTenderEntry != null)
                {
                    // Once a tender has been selected in this transaction, its culture sets the
                    // currency symbol and separators; before that, the current culture applies.
                    transactionTotalText = string.Format(_selectedTenderEntry.Tender.TenderCulture, "{0:C}", transactionTotal);
                }
                else
                {
                    transactionTotalText = string.Format("{0:C}", transactionTotal);
                }

                poleDisplay.ShowTotal(transactionTotalText);
            }
        }

        public void ShowSaleItem(ITransactionItem item)
        {
            // A null item is ignored.
            if (item != null && PoleDisplayEnabled && poleDisplay.IsConnected)
            {
                poleDisplay.ShowSaleItem(item);
            }
        }

        public void ShowLastItem()
        {
            if (PoleDisplayEnabled && poleDisplay.IsConnected)
            {
                if (lastItem == null)
                {
                    this.ShowDefaultMessage();
                    return;
                }

                poleDisplay.ShowSaleItem(lastItem);
            }
        }

        public void ShowTenderedAndChange()
        {
            if (PoleDisplayEnabled && poleDisplay.IsConnected)
            {
                string transactionTotalText = "";
                string transactionChangeText = "";

                if (_selectedTenderEntry != null)
                {
                    // As in ActiveTenderChanged, a foreign tender's total is converted at its
                    // exchange rate and rounded to 2 places. The change is not converted, only
                    // formatted in the tender's culture.
                    decimal transactionTotalAmount = _selectedTenderEntry.Tender.IsForeign ? Math.Round(transactionModel.Transaction_Total * (decimal)_selectedTenderEntry.Tender.Currency.ExchangeRate.Value, 2) : transactionModel.Transaction_Total;
                    transactionTotalText = string.Format(_selectedTenderEntry.Tender.TenderCulture, "{0:C}", transactionTotalAmount);
                    // Change is shown as its absolute value, so -5.00 and 5.00 both appear as 5.00
                    // in currency format.
                    transactionChangeText = string.Format(_selectedTenderEntry.Tender.TenderCulture, "{0:C}", Math.Abs(transactionModel.Transaction_Change));
                }
                else
                {
                    transactionTotalText = string.Format("{0:C}", transactionModel.Transaction_Total);
                    transactionChangeText = string.Format("{0:C}", Math.Abs(transactionModel.Transaction_Change));
                }

                poleDisplay.ShowTenderedAndChange(transactionTotalText, transactionChangeText);
            }
        }

        public void ShowDefaultMessage()
        {
            try
            {
                if (PoleDisplayEnabled && poleDisplay.IsConnected)
                {
                    // With no default message configured, both rows are filled with spaces.
                    if (defaultMessage == null)
                    {
                        poleDisplay.ShowEmpty();
                        return;
                    }

                    poleDisplay.ShowDefaultMessage(defaultMessage);
                }
            }
            catch
            {
                // PoleDisplay declined to ShowDefaultMessage
            }
        }

        public void ShowRegisterClosed()
        {
            try
            {
                if (PoleDisplayEnabled && poleDisplay.IsConnected)
                {
                    poleDisplay.ShowRegisterClosed();
                }
            }
            catch
            {
                // PoleDisplay declined to ShowRegisterClosed
            }
        }

        public void Shutdown()
        {
            // Disposing stops the default-message worker and releases and closes the device; when
            // the display is disabled poleDisplay stays null and nothing happens.
            if (poleDisplay != null)
            {
                poleDisplay.Dispose();
            }
        }

        // properties block

        #region Properties

        /// <summary>
        /// Gets a value indicating whether this instance is enabled.
        /// </summary>
        public bool PoleDisplayEnabled
        {
            get
            {
                // False when no register is configured; a null configuration throws here, and
                // IsEnabled turns that into false.
                return configuration.Register != null && configuration.Register.PoleDisplayEnabled;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is enabled.
        /// </summary>
        public bool IsEnabled { get { try { return PoleDisplayEnabled && poleDisplay != null && poleDisplay.IsConnected; } catch { return false; } } }

        /// <summary>
        /// The unique name of the device that is exposed by the DLL.
        /// </summary>
        public String DeviceName
        {
            get
            {
                // A fixed name that does not depend on the configured device name.
                return "PoleDisplay";
            }
        }

        #endregion Properties
    }
}
