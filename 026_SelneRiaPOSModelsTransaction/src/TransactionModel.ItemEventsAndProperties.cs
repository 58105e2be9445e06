/*
 * Raises item-level events to subscribers and holds the transaction model's user-preference,
 * scale, UI-state and lookup-list properties. Each On… method checks whether a handler is attached
 * before raising the matching event. The bool and nullable results carry a subscriber's answer
 * back to the caller, with a fixed default when no handler is attached. Several of the methods
 * wrap the raise in a try/catch that logs the exception and stores its message on
 * TransactionViewModel. Preference setters write through to UserPreferences before notifying, and
 * Utility_LoadUserPreferences reads the values back through those same setters. Setting ActiveView
 * drives TransactionState, and most setters raise NotifyPropertyChanged so bound views refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelneRia.POS.Contracts;
using SelneRia.POS.Core;
using SelneRia.POS.Models;
using SelneRia.POS.Models.Transaction.TransactionEvents;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Contracts.Views;
using System.Windows;
using System.ComponentModel.Composition;
using System.Collections.ObjectModel;
using SelneRia.POS.Core.Shared.BaseClasses;
using System.Windows.Controls;
using SelneRia.POS.Resources;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Contracts;
using System.Runtime.InteropServices;
using SelneRia.POS.Core.Shared;

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel : BaseModel, ITransaction
    {
        #region Transaction events

        #region Item Event Invokes

        /// <summary>
        /// Invokes related events
        /// </summary>
        public bool OnItemEvent_InvokeOutOfStockDialog(IItem item, double requestedQuantity = 1, decimal? price = null, PriceSource priceSource = PriceSource.ItemMaster, bool isIgnoreRollUp = true, bool _isIncreaseItemQuantity = false, ITransactionItem currentTransactionItem = null)
        {
            // The delegate is called directly so its bool result comes back to the caller; by C#
            // multicast rules, with several subscribers only the last handler's return value
            // survives. All seven arguments pass through unchanged, including the optional
            // defaults (quantity 1, item-master price source, roll-up ignored).
            if (ItemEvent_InvokeOutOfStockDialog != null)
            {
                return ItemEvent_InvokeOutOfStockDialog(item, requestedQuantity, price, priceSource, isIgnoreRollUp, _isIncreaseItemQuantity, currentTransactionItem);
            }
            else
            {
                // With no subscriber the answer is false.
                return false;
            }
        }
        public event SelneRia.POS.Contracts.ItemEventInvokeEnterPriceDialogHandler ItemEvent_InvokeEnterPriceDialog;
        /// <summary>
        /// Unlike the out-of-stock invoker, the no-subscriber result here is true, so the caller
        /// sees the same outcome as a handler that returned true. Exceptions from handlers are not
        /// caught and reach the caller.
        /// </summary>
        public bool OnItemEvent_InvokeEnterPriceDialog(ITransactionItem transactionItem)
        {
            if (ItemEvent_InvokeEnterPriceDialog != null)
            {
                return ItemEvent_InvokeEnterPriceDialog(transactionItem);
            }
            else
            {
                return true;
            }
        }
        public event ItemEventInvokeItemPriceCheckerDialogHandler ItemEvent_InvokeItemPriceCheckerDialog;
        /// <summary>
        /// Raises the request with no arguments and returns nothing, so any outcome of the
        /// price-checker dialog cannot come back through this call.
        /// </summary>
        public void OnItemEvent_InvokeItemPriceCheckerDialog()
        {
            if (ItemEvent_InvokeItemPriceCheckerDialog != null)
            {
                ItemEvent_InvokeItemPriceCheckerDialog.RaiseEvent();
            }
        }
        public event ItemEventInvokeItemActionsDialogHandler ItemEvent_InvokeItemActionsDialog;
        /// <summary>
        /// Passes the selected transaction item to the handlers; there is no return value and no
        /// exception handling.
        /// </summary>
        public void OnItemEvent_InvokeItemActionsDialog(ITransactionItem item)
        {
            if (ItemEvent_InvokeItemActionsDialog != null)
            {
                ItemEvent_InvokeItemActionsDialog.RaiseEvent(item);
            }
        }

        public event ItemEventDescriptionOverrideHandler ItemEvent_DescriptionOverride;
        /// <summary>
        /// Hands the item and the new description text to the handlers along with a fresh
        /// EventArgs; this method does not change the item itself.
        /// </summary>
        public void OnItemEvent_DescriptionOverride(ITransactionItem item, string newDescription)
        {
            if (ItemEvent_DescriptionOverride != null)
            {
                ItemEvent_DescriptionOverride.RaiseEvent(item, newDescription, new EventArgs());
            }
        }
        #endregion

        #region Items Events
        public event ItemEventAddedHandler ItemEvent_Added;
        /// <summary>
        /// Virtual, so a derived model can replace the notification; an override that skips the
        /// base call stops subscribers from hearing about added items.
        /// </summary>
        public virtual void OnItemEvent_Added(ITransactionItem newItem)
        {
            if (ItemEvent_Added != null)
            {
                ItemEvent_Added.RaiseEvent(newItem, new EventArgs());
            }
        }
        /// <summary>
        /// On the item deleted item event        
        /// </summary>
        public event ItemEventDeletedHandler ItemEvent_Deleted;
        /// <summary>
        /// Virtual like the added-item raiser, with the removed item passed as the sender.
        /// </summary>
        public virtual void OnItemEvent_Deleted(ITransactionItem deletedItem)
        {
            if (ItemEvent_Deleted != null)
            {
                ItemEvent_Deleted.RaiseEvent(deletedItem, new EventArgs());
            }
        }
        /// <summary>
        /// On the item changed event        
        /// </summary>
        public event ItemEventChangedHandler ItemEvent_Changed;
        /// <summary>
        /// Virtual; handler exceptions are not caught here and reach whoever reported the change.
        /// </summary>
        public virtual void OnItemEvent_Changed(ITransactionItem item)
        {
            if (ItemEvent_Changed != null)
            {
                ItemEvent_Changed.RaiseEvent(item, new EventArgs());
            }
        }
        /// <summary>
        /// On the item selection changed        
        /// </summary>
        public event ItemEventSelectionChangedHandler ItemEvent_SelectionChanged;
        /// <summary>
        /// Raised with the newly selected item; there is no cancellation and no return value.
        /// </summary>
        public virtual void OnItemEvent_SelectionChanged(ITransactionItem item)
        {
            if (ItemEvent_SelectionChanged != null)
            {
                ItemEvent_SelectionChanged.RaiseEvent(item, new EventArgs());
            }
        }

        public event EventHandler ItemEvent_CancelledMultiply;
        public void OnItemEvent_CancelledMultiply()
        {
            // Handler exceptions do not reach the caller: the message is stored in
            // TransactionViewModel.LastCommandErrorMessage and the exception is written to the
            // log.
            try
            {
                if (ItemEvent_CancelledMultiply != null)
                {
                    ItemEvent_CancelledMultiply.RaiseEvent(this, new EventArgs());
                }
            }
            catch (Exception ex)
            {
                TransactionViewModel.LastCommandErrorMessage = ex.Message;
                Logger.WriteException(ex);
            }
        }
        public event System.ComponentModel.CancelEventHandler ItemEvent_ActionMultiple;
        /// <summary>
        /// Returns whatever RaiseCancelableEvent reports for a fresh CancelEventArgs. It returns
        /// false both when no handler is attached and when a handler throws, so a false result
        /// alone cannot tell these cases apart.
        /// </summary>
        public bool OnItemEvent_ActionMultiple()
        {
            try
            {
                if (ItemEvent_ActionMultiple != null)
                {
                    System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
                    return ItemEvent_ActionMultiple.RaiseCancelableEvent(this, e);
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                TransactionViewModel.LastCommandErrorMessage = ex.Message;
                Logger.WriteException(ex);
                return false;
            }
        }
        public event ItemEventActionDuplicateHandler ItemEvent_ActionDuplicate;
        /// <summary>
        /// Same pattern as the multiply check, but the item being duplicated is the sender; a false
        /// result also covers the no-subscriber and exception cases.
        /// </summary>
        public bool OnItemEvent_ActionDuplicate(ITransactionItem duplicatingItem)
        {
            try
            {
                if (ItemEvent_ActionDuplicate != null)
                {
                    System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
                    return ItemEvent_ActionDuplicate.RaiseCancelableEvent(duplicatingItem, e);
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                TransactionViewModel.LastCommandErrorMessage = ex.Message;
                Logger.WriteException(ex);
                return false;
            }
        }
        public event ItemEventDuplicatedHandler ItemEvent_Duplicated;
        /// <summary>
        /// Follows the duplicate check above: the copy that was produced is passed on, and handler
        /// exceptions are logged instead of propagated.
        /// </summary>
        public void OnItemEvent_Duplicated(ITransactionItem duplicatedItem)
        {
            try
            { 
                if (ItemEvent_Duplicated != null)
                {
                    ItemEvent_Duplicated.RaiseEvent(duplicatedItem);
                }
            }
            catch (Exception ex)
            {
                TransactionViewModel.LastCommandErrorMessage = ex.Message;
                Logger.WriteException(ex);
            }
        }
        /// <summary>
        /// On the item price changed event
        /// </summary>
        public event ItemEventPriceChangedHandler ItemEvent_PriceChanged;
        [Obsolete("This is a faulty method, please dont use it")]
        public virtual void OnItemEvent_PriceChanged(ITransactionItem changedItem, decimal oldItemPrice, decimal newItemPrice, PriceSource oldItemPriceSource, PriceSource newItemPriceSource)
        {
        }
        /// <summary>
        /// This function triggers Event for item price changed
        /// </summary>
        public bool OnItemEvent_BeforePriceChanged(ITransactionItem changedItem, decimal oldItemPrice, decimal newItemPrice, PriceSource oldItemPriceSource, PriceSource newItemPriceSource)
        {
            // Raised on the ItemEvent_PriceChanged event before the new price is applied, with the
            // CancelEventArgs placed first in the argument list. The result is false when no
            // handler is attached, and handler exceptions reach the caller.
            if (ItemEvent_PriceChanged != null)
            {
                System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
                return ItemEvent_PriceChanged.RaiseCancelableEvent(e, changedItem, oldItemPrice, newItemPrice, oldItemPriceSource, newItemPriceSource);
            }
            else
            {
                return false;
            }
        }
        public event ItemEventPriceChangeCancelledHandler ItemEvent_PriceChangeCancelled;
        /// <summary>
        /// Carries the same five values as the before-change call, so a handler can match it to the
        /// earlier notification. Exceptions from handlers are logged and the message is stored on
        /// the view model.
        /// </summary>
        public void OnItemEvent_PriceChangeCancelled(ITransactionItem changedItem, decimal oldItemPrice, decimal newItemPrice, PriceSource oldItemPriceSource, PriceSource newItemPriceSource)
        {
            try
            { 
                if (ItemEvent_PriceChangeCancelled != null)
                {
                    ItemEvent_PriceChangeCancelled.RaiseEvent(changedItem, oldItemPrice, newItemPrice, oldItemPriceSource, newItemPriceSource);
                }
            }
            catch (Exception ex)
            {
                TransactionViewModel.LastCommandErrorMessage = ex.Message;
                Logger.WriteException(ex);
            }
        }
        /// <summary>
        /// ItemEvent_QuantityChanged
        /// </summary>
        public event ItemEventQuantityChangedHandler ItemEvent_QuantityChanged;
        /// <summary>
        /// OnItemEvent_QuantityChanged
        /// </summary>
        public void OnItemEvent_QuantityChanged(ITransactionItem changedItem, double oldItemQuantity, double newItemQuantity)
        {
            // Each raise gets a new CancelEventArgs that starts as not cancelled. The method
            // returns nothing and does not read the args back afterward.
            if (ItemEvent_QuantityChanged != null)
            {
                ItemEvent_QuantityChanged.RaiseEvent(changedItem, oldItemQuantity, newItemQuantity, new System.ComponentModel.CancelEventArgs(false));
            }
        }
        /// <summary>
        /// ItemEvent_QuantityOnOrderChanged
        /// </summary>
        public event ItemEventQuantityOnOrderChangedHandler ItemEvent_QuantityOnOrderChanged;
        /// <summary>
        /// OnItemEvent_QuantityOnOrderChanged
        /// </summary>
        public void OnItemEvent_QuantityOnOrderChanged(ITransactionItem changedItem, double oldItemQuantityOnOrder, double newItemQuantityOnOrder)
        {
            // Mirrors the quantity-change raiser, but for the on-order quantity, with the old and
            // new values passed in that order.
            if (ItemEvent_QuantityOnOrderChanged != null)
            {
                ItemEvent_QuantityOnOrderChanged.RaiseEvent(changedItem, oldItemQuantityOnOrder, newItemQuantityOnOrder, new System.ComponentModel.CancelEventArgs(false));
            }
        }

        public event ItemEventItemsClearedHandler ItemEvent_ItemsCleared;
        /// <summary>
        /// Virtual; raised with only a fresh EventArgs, so handlers receive no item.
        /// </summary>
        public virtual void OnItemEvent_ItemsCleared()
        {
            if (ItemEvent_ItemsCleared != null)
            {
                ItemEvent_ItemsCleared.RaiseEvent(new EventArgs());
            }
        }
        public event ItemEventInvokeApplyItemCommentHandler ItemEvent_InvokeApplyItemComment;
        public void OnItemEvent_InvokeApplyItemComment()
        {
            // Does nothing while TransactionViewModel.IsBusy is true, so a request made during a
            // running command is dropped, not queued.
            if (TransactionViewModel.IsBusy)
                return;
            if (ItemEvent_InvokeApplyItemComment != null)
            {
                ItemEvent_InvokeApplyItemComment.RaiseEvent();
            }
        }
        public event ItemEventDeletingHandler ItemEvent_Deleting;
        /// <summary>
        /// No item is passed; the sender is the model itself. The result is false when no handler
        /// is attached.
        /// </summary>
        public bool OnItemEvent_Deleting()
        {
            if (ItemEvent_Deleting != null)
            {
                System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
                return ItemEvent_Deleting.RaiseCancelableEvent(this, e);
            }
            else
            {
                return false;
            }
        }
        public event InvokeSelectTareDialogHandler ItemEvent_InvokeSelectTareDialog;
        /// <summary>
        /// Passes the item needing a tare to the handlers and returns nothing.
        /// </summary>
        public void OnItemEvent_InvokeSelectTareDialog(ITransactionItem transactionItem)
        {
            if (ItemEvent_InvokeSelectTareDialog != null)
            {
                ItemEvent_InvokeSelectTareDialog.RaiseEvent(transactionItem);
            }
        }
        public event ItemEventInvokeEnterOpenTareHandler ItemEvent_InvokeEnterOpenTareDialog;
        /// <summary>
        /// Returns the handler's nullable result, which may be null. With no handler attached it
        /// returns 0, not null, so the caller gets a zero value instead of a missing answer.
        /// </summary>
        public double? OnItemEvent_InvokeEnterOpenTareDialog(ITransactionItem transactionItem)
        {
            if (ItemEvent_InvokeEnterOpenTareDialog != null)
            {
                return ItemEvent_InvokeEnterOpenTareDialog(transactionItem);
            }
            else
            {
                return 0;
            }
        }
        public event System.ComponentModel.CancelEventHandler ItemEvent_AddedBefore;
        /// <summary>
        /// The item about to be added is the sender; the result is false without subscribers, as in
        /// the other cancelable raisers.
        /// </summary>
        public bool OnItemEvent_AddedBefore(ITransactionItem transactionItem)
        {
            if (ItemEvent_AddedBefore != null)
            {
                System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
                return ItemEvent_AddedBefore.RaiseCancelableEvent(transactionItem, e);
            }
            else
            {
                return false;
            }
        }
        public event System.ComponentModel.CancelEventHandler ItemEvent_NotFound;
        /// <summary>
        /// Handlers receive the unmatched input string as the sender object.
        /// </summary>
        public bool OnItemEvent_NotFound(string input)
        {
            if (ItemEvent_NotFound != null)
            {
                System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
                return ItemEvent_NotFound.RaiseCancelableEvent(input, e);
            }
            else
            {
                return false;
            }
        }
        public event System.ComponentModel.CancelEventHandler ItemEvent_EmptyItemCode;
        /// <summary>
        /// The model is the sender and no input is passed; the result is false when no handler is
        /// attached.
        /// </summary>
        public bool OnItemEvent_EmptyItemCode()
        {
            if (ItemEvent_EmptyItemCode != null)
            {
                System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
                return ItemEvent_EmptyItemCode.RaiseCancelableEvent(this, e);
            }
            else
            {
                return false;
            }
        }

        #endregion
        #endregion

        #region User Preference events
        /// <summary>
        /// Persists to UserPreferences on every set, even when the value is unchanged, and then
        /// notifies. Utility_LoadUserPreferences also goes through this setter, so a loaded value
        /// is written straight back.
        /// </summary>
        public bool Preference_ItemRollUp
        {
            get
            {
                return _preferenceItemRollUp;
            }
            set
            {
                _preferenceItemRollUp = value;
                POS.Core.Shared.UserPreferences.Set<bool>(SelneRia.POS.Core.Shared.SharedConstants.PREFERENCE_ITEM_ROLLUP, value);
                NotifyPropertyChanged("Preference_ItemRollUp");
            }
        }
        public EReceiptPrintType EReceiptPrintTypeResult { get; set; }
        /// <summary>
        /// Besides persisting and notifying, this asks the transaction view to take focus whenever
        /// a TransactionViewModel is available.
        /// </summary>
        public bool Preference_IsCustomPanelExpanded
        {
            get
            {
                return _preferenceIsCustomPanelExpanded;
            }
            set
            {
                _preferenceIsCustomPanelExpanded = value;
                POS.Core.Shared.UserPreferences.Set<bool>(SelneRia.POS.Core.Shared.SharedConstants.PREFERENCE_CUSTOMCONTROL_EXPANDED, value);
                NotifyPropertyChanged("Preference_IsCustomPanelExpanded");

                if (TransactionViewModel != null)
                {
                    this.TransactionViewModel.TransactionView_Focus();
                }
            }
        }

        /// <summary>
        /// Plain backing-field storage with no change notification.
        /// </summary>
        public string Version
        {
            get
            {
                return _version;
            }
            set
            {
                _version = value;
            }
        }

        /// <summary>
        /// Like the other WAM_ string properties except WAM_NTEPValue, this raises no change
        /// notification, so bound controls do not refresh when it is set.
        /// </summary>
        public string WAM_Version
        {
            get
            {
                return _WamVersion;
            }
            set
            {
                _WamVersion = value;
            }
        }

        /// <summary>
        /// This is the only WAM_ string property that notifies, and it does so only when the new
        /// string differs from the stored one.
        /// </summary>
        public string WAM_NTEPValue
        {
            set
            {
                if (_wamNtepValue != value)
                {
                    _wamNtepValue = value;
                    NotifyPropertyChanged("WAM_NTEPValue");
                }
            }
            get
            {
                return _wamNtepValue;
            }
        }
        
        public WAMRegion WAM_Region { get; set; }

        public string WAM_Checksum
        {
            get
            {
                return _wamChecksum;
            }
            set
            {
                _wamChecksum = value;
            }
        }

        public string WAM_Assembly
        {
            get
            {
                return _wamAssembly;
            }
            set
            {
                _wamAssembly = value;
            }
        }
        /// <summary>
        /// WAM_ScaleManufactureName
        /// </summary>
        public string WAM_ScaleManufactureName
        {
            get
            {
                return _wam_ScaleManufactureName;
            }
            set
            {
                _wam_ScaleManufactureName = value;
            }
        }
        /// <summary>
        /// WAM_ScaleSerialNumber
        /// </summary>
        public string WAM_ScaleSerialNumber
        {
            get
            {
                return _wam_ScaleSerialNumber;
            }
            set
            {
                _wam_ScaleSerialNumber = value;
            }
        }
        /// <summary>
        /// WAM_ScaleManufactureYear
        /// </summary>
        public string WAM_ScaleManufactureYear
        {
            get
            {
                return _wam_ScaleManufactureYear;
            }
            set
            {
                _wam_ScaleManufactureYear = value;
            }
        }
        /// <summary>
        /// POSProfile
        /// </summary>
        public POSProfile POSProfile
        {
            // Prefers the profile on the configured register; if Configuration, its Register or
            // that profile is null, it falls back to _newPofile.
            get
            {
                if (Configuration != null &&
                    Configuration.Register != null &&
                    Configuration.Register.POSProfile != null)
                {
                    return Configuration.Register.POSProfile;
                }
                else
                {
                    return _newPofile;
                }
            }

        }
        #endregion

        #region Transaction Properties
        public bool Transaction_HasVoucherItem
        {
            get
            {
                // A null or empty item collection yields false before the Any scan runs.
                if(TransactionItemCollection == null || !TransactionItemCollection.Any())
                {
                    return false;
                }
                // Entries whose Item is null are skipped rather than dereferenced; any single
                // voucher-type item makes the result true.
                return TransactionItemCollection.Any(x => x.Item != null && x.Item.ItemType == ItemType.Voucher);
            }
        }

        /// <summary>
        /// Transaction custom data
        /// </summary>
        private ObservableDictionary<Guid, string> _customData = null;
        /// <summary>
        /// Notifies only when a different dictionary reference is assigned; adding or removing
        /// entries in the current dictionary does not pass through this setter.
        /// </summary>
        public ObservableDictionary<Guid, string> CustomData
        {
            set
            {
                if (_customData != value)
                {
                    _customData = value;
                    NotifyPropertyChanged("CustomData");
                }
            }
            get
            {
                return _customData;
            }
        }

        #endregion
        
        #region User perefernces

        /// <summary>
        /// The same persist-then-notify pattern as the other preference setters, with no equality
        /// check.
        /// </summary>
        public bool Preference_GridSort
        {
            get
            {
                return _preferenceGridSort;
            }
            set
            {
                _preferenceGridSort = value;
                POS.Core.Shared.UserPreferences.Set<bool>(SelneRia.POS.Core.Shared.SharedConstants.PREFERENCE_GRID_SORT, value);
                NotifyPropertyChanged("Preference_GridSort");
            }
        }

        #endregion

        #region Transaction UI
        public object ActiveView
        {
            get
            {
                return activeView;
            }
            set
            {
                // TransactionState changes only when a different view reference is assigned. For
                // example, assigning a tender control sets Closed, a transaction view sets Open,
                // and any other object or null sets None.
                if (activeView != value)
                {
                    activeView = value;
                    NotifyPropertyChanged("ActiveView");
                    //updating transaction state whenever a new view set 
                    if (activeView is ITransactionView)
                    {
                        // The checks run in this order, so an object implementing both
                        // ITransactionView and ITenderControl counts as Open.
                        TransactionState = TransactionState.Open;
                    }
                    else if (activeView is ITenderControl)
                    {
                        TransactionState = TransactionState.Closed;
                    }
                    else
                    {
                        TransactionState = TransactionState.None;
                    }
                }
            }
        }

        /// <summary>
        /// Set directly or through ActiveView; notification fires only when the state actually
        /// changes.
        /// </summary>
        public TransactionState TransactionState
        {
            get { return transactionState; }
            set
            {
                if (transactionState != value)
                {
                    transactionState = value;
                    NotifyPropertyChanged("TransactionState");
                }
            }
        }

        /// <summary>
        /// Reads the three stored flags and assigns them through their setters, so each is
        /// persisted again, each raises change notification, and the panel setter may move focus.
        /// </summary>
        public void Utility_LoadUserPreferences()
        {
            Preference_ItemRollUp = POS.Core.Shared.UserPreferences.Get<bool>(SelneRia.POS.Core.Shared.SharedConstants.PREFERENCE_ITEM_ROLLUP);
            Preference_GridSort = POS.Core.Shared.UserPreferences.Get<bool>(SelneRia.POS.Core.Shared.SharedConstants.PREFERENCE_GRID_SORT);
            Preference_IsCustomPanelExpanded = POS.Core.Shared.UserPreferences.Get<bool>(SelneRia.POS.Core.Shared.SharedConstants.PREFERENCE_CUSTOMCONTROL_EXPANDED);
            // Raised only after all three preferences have been assigned, so handlers see the
            // loaded values.
            OnUserPreferencesEvent_Loaded();
        }
        #endregion

        #region Member Variables

        public ObservableCollectionEx<ITransactionItem> PickUpItemCollection { get; set; }


        public IEnumerable<SelneRia.POS.Core.Shared.Contracts.Extensions.IExtensionInfo> ExtensionRegistry { get; set; }


        private bool _isEvaluationMode;
        /// <summary>
        /// The setter is private, so only this model can switch the mode; notification fires only
        /// on a real change.
        /// </summary>
        public bool IsEvaluationMode
        {
            private set
            {
                if (_isEvaluationMode != value)
                {
                    _isEvaluationMode = value;
                    NotifyPropertyChanged("IsEvaluationMode");
                }
            }
            get
            {
                return _isEvaluationMode;
            }
        }
        /// <summary>
        /// Resolved from serviceProvider on every read, with nothing cached. It returns null when
        /// no ITransactionViewModel is registered.
        /// </summary>
        private SelneRia.POS.Core.Shared.Contracts.ViewModels.ITransactionViewModel _transactionViewModel
        {
            get
            {
                if (serviceProvider.IsRegistered(typeof(SelneRia.POS.Core.Shared.Contracts.ViewModels.ITransactionViewModel)))
                {
                    return (SelneRia.POS.Core.Shared.Contracts.ViewModels.ITransactionViewModel)serviceProvider.GetService(typeof(SelneRia.POS.Core.Shared.Contracts.ViewModels.ITransactionViewModel));
                }
                else
                {
                    return null;
                }
            }
        }

        public double Weight
        {
            get
            {
                // Rounds only on read and only when WeighedDecimalPoints is positive. For example,
                // with 2 decimal points a stored 1.2345 reads as 1.23, while 0 or fewer returns
                // the raw value.
                if (GlobalParameters.WeighedDecimalPoints > 0)
                {
                    return Math.Round(_weight, GlobalParameters.WeighedDecimalPoints);
                }
                else
                {

                    return _weight;
                }
            }
            set
            {
                // The comparison uses the unrounded backing value, so a value that differs only
                // beyond the rounding digits still notifies.
                if (_weight != value)
                {
                    // Values beyond ±1,000,000 show the invalid-quantity message and leave the
                    // weight unchanged. For example, 1000001 is rejected, but exactly 1000000 is
                    // accepted because the bounds are exclusive.
                    if (value > 1000000 || value < -1000000)
                    {
                        SelneRia.POS.Core.BaseDialogs.SelvaRel.Show(Strings.ITEM_NOTAVALIDQUANTITY, Strings.GLOBAL_RMHPOS_TITLE);
                        return;
                    }
                    _weight = value;
                    NotifyPropertyChanged("Weight");
                }
            }
        }
        public string WeightUnit
        {
            get
            {
                return _weightUnit;
            }
            set
            {
                // Notifies only when the unit string changes.
                if (_weightUnit != value)
                {
                    _weightUnit = value;
                    NotifyPropertyChanged("WeightUnit");
                }
            }
        }

        public bool IsAsyncWeightScale { get; set; }
        /// <summary>
        /// Returns false when Configuration is null.
        /// </summary>
        public bool IsWeightScaleEnabled
        {
            get
            {
                if (Configuration == null)
                {
                    return false;
                }
                else
                {
                    bool isEnabled;
                    // Any exception while reading ScaleEnabled, such as one from a missing
                    // Register, is swallowed and reported as disabled.
                    try
                    {
                        isEnabled = Configuration.Register.ScaleEnabled;
                    }
                    catch
                    {
                        isEnabled = false;
                    }
                    return isEnabled;
                }
            }
        }

        public bool IsWeightAutomatic
        {
            get
            {
                return _isWeightAutomatic;
            }
            set
            {
                // Notifies only on a real change.
                if (_isWeightAutomatic != value)
                {
                    _isWeightAutomatic = value;
                    NotifyPropertyChanged("IsWeightAutomatic");
                }
            }
        }

        public int Number
        {
            get
            {
                // A read-only alias for Transaction_Number.
                return Transaction_Number;
            }
        }
        public IShippingAddress Transaction_ShipTo
        {
            get
            {
                // Yields null when no customer is attached, so callers need not check Customer
                // first.
                return Customer == null ? null : Customer.ShipTo;
            }
        }

        /// <summary>
        /// Maps the transaction type to a holder category. Receipt maps to Transaction; Suspended,
        /// Pickup, Delivery and Shipment map to Retrieval; the supplier, production, exchange and
        /// inventory-adjustment types map to Inventory; every other type stays None.
        /// </summary>
        private TransactionHolderType _transactionHolderType
        {
            get
            {
                TransactionHolderType enuTransactionHolderType = TransactionHolderType.None;
                if (Transaction_TransactionType == TransactionType.Receipt)
                {
                    enuTransactionHolderType = TransactionHolderType.Transaction;
                }
                else if (Transaction_TransactionType == TransactionType.Suspended || Transaction_TransactionType == TransactionType.Pickup || Transaction_TransactionType == TransactionType.Delivery
                    || Transaction_TransactionType == TransactionType.Shipment)
                {
                    enuTransactionHolderType = TransactionHolderType.Retrieval;
                }
                else if (Transaction_TransactionType == TransactionType.SupplierInvoice || Transaction_TransactionType == TransactionType.SupplierCredit 
                    || Transaction_TransactionType == TransactionType.ProductionOutput || Transaction_TransactionType == TransactionType.ExchangeOut 
                    || Transaction_TransactionType == TransactionType.ExchangeIn || Transaction_TransactionType == TransactionType.InventoryAdjustment )
                {
                    enuTransactionHolderType = TransactionHolderType.Inventory;
                }
                return enuTransactionHolderType;
            }
        }

        public bool IsOrder
        {
            get
            {
                // Tests the same four types that the holder mapping treats as Retrieval.
                return this.Transaction_TransactionType == TransactionType.Suspended || this.Transaction_TransactionType == TransactionType.Pickup ||
                    this.Transaction_TransactionType == TransactionType.Delivery || this.Transaction_TransactionType == TransactionType.Shipment;
            }
        }

        public bool IsCustomerSelected
        {
            get
            {
                return Customer != null;
            }
        }

        private ObservableCollection<IBaseItem> _itemLookupCollection;
        public ObservableCollection<IBaseItem> ItemLookupCollection
        {
            get
            {
                return _itemLookupCollection;
            }
            set
            {
                if (_itemLookupCollection != value)
                {
                    // A null value is stored as-is. Otherwise only active items that are not
                    // flagged as unsellable are kept: a null ItemCannotBeSold counts as sellable,
                    // so an active item with a null flag stays, while an inactive item or one
                    // flagged true is dropped.
                    if (value != null)
                    {
                        var availableItems = value.Where(x => !x.Inactive && (!x.ItemCannotBeSold.HasValue || x.ItemCannotBeSold == false));
                        if (availableItems != null)
                        {
                            // The filtered items are copied into a new collection, so the stored
                            // reference never equals the one passed in, and reassigning the same
                            // source collection filters and notifies again.
                            _itemLookupCollection = new ObservableCollection<IBaseItem>(availableItems);
                        }
                        else
                        {
                            _itemLookupCollection = new ObservableCollection<IBaseItem>();
                        }
                    }
                    else
                    {
                        _itemLookupCollection = value;
                    }

                    NotifyPropertyChanged("ItemLookupCollection");
                }
            }
        }
        private ObservableCollection<ICharge> _chargeLookupCollection;
        public ObservableCollection<ICharge> ChargeLookupCollection
        {
            get
            {
                return _chargeLookupCollection;
            }
            set
            {
                // Notifies only when a different collection reference is assigned.
                if (_chargeLookupCollection != value)
                {
                    _chargeLookupCollection = value;
                    NotifyPropertyChanged("ChargeLookupCollection");
                }
            }
        }
        private ObservableCollection<IItemClass> _itemMatrixLookupCollection;
        public ObservableCollection<IItemClass> ItemMatrixLookupCollection
        {
            get
            {
                return _itemMatrixLookupCollection;
            }
            set
            {
                // Unlike the item and charge lookups, this setter notifies on every assignment,
                // even with the same reference.
                _itemMatrixLookupCollection = value;
                NotifyPropertyChanged("ItemMatrixLookupCollection");
            }
        }
        private ObservableCollection<ISalesRep> _salesRepLookupCollection;
        public ObservableCollection<ISalesRep> SalesRepLookupCollection
        {
            get
            {
                return _salesRepLookupCollection;
            }
            set
            {
                // Stores and notifies on every assignment, with no equality check.
                _salesRepLookupCollection = value;
                NotifyPropertyChanged("SalesRepLookupCollection");
            }
        }
        private ObservableCollection<IItemTax> _taxLookupCollection;
        public ObservableCollection<IItemTax> TaxLookupCollection
        {
            get
            {
                return _taxLookupCollection;
            }
            set
            {
                // Stores and notifies on every assignment, with no equality check.
                _taxLookupCollection = value;
                NotifyPropertyChanged("TaxLookupCollection");
            }
        }
        /// <summary>
        /// A plain list with no change notification; bound views do not refresh when it is
        /// replaced.
        /// </summary>
        public List<ISalesTax> SalesTaxDisabledCollection { get; set; }

        /// <summary>
        /// A plain list with no change notification.
        /// </summary>
        public List<IDailySales> DailySalesList { get; set; }

        private ObservableCollection<ISalesTax> _salesTaxLookupCollection;
        public ObservableCollection<ISalesTax> SalesTaxLookupCollection
        {
            get
            {
                return _salesTaxLookupCollection;
            }
            set
            {
                // Stores and notifies on every assignment, with no equality check.
                _salesTaxLookupCollection = value;
                NotifyPropertyChanged("SalesTaxLookupCollection");
            }
        }
        private ObservableCollection<IBaseCustomer> _customerLookupCollection;
        public ObservableCollection<IBaseCustomer> CustomerLookupCollection
        {
            get
            {
                return _customerLookupCollection;
            }
            set
            {
                // Notifies only when a different collection reference is assigned.
                if (_customerLookupCollection != value)
                {
                    _customerLookupCollection = value;
                    NotifyPropertyChanged("CustomerLookupCollection");
                }
            }
        }

        private ObservableCollection<IOrderHistory> _orderHistoryCollection;
        public ObservableCollection<IOrderHistory> OrderHistoryCollection
        {
            get
            {
                return _orderHistoryCollection;
            }
            set
            {
                // Notifies only when a different collection reference is assigned; changes inside
                // the current collection are reported by the collection itself.
                if (_orderHistoryCollection != value)
                {
                    _orderHistoryCollection = value;
                    NotifyPropertyChanged("OrderHistoryCollection");
                }
            }
        }
        #endregion
    }
}
