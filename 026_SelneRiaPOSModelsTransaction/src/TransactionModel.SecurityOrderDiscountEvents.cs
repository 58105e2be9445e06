/*
 * Saves the current transaction's items as hold entries, and declares the events this model raises
 * for dialogs, security, cashier, charge, tax, food stamp, order and discount actions. Each event
 * has an On... method that checks for subscribers and then raises or invokes it, so callers need
 * no null checks of their own. Some On... methods return a subscriber's answer, with a fixed
 * fallback when there are no subscribers. Two dialog methods return early while
 * TransactionViewModel.IsBusy is set. The cancelable order and discount methods turn any exception
 * into false after recording its message on TransactionViewModel and logging it.
 */
using SelneRia.POS.Contracts;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Models.Transaction.Factories;
using SelneRia.POS.Models.Transaction.TransactionEvents;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Transactions;

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel : BaseModel, ITransaction
    #region ITransactionModel Members

    {
        #region Encapsulated Methods

        /// <summary>
        /// Builds one TransactionHoldEntryModel per line returned by GetCurrentTransactionItemView,
        /// all tied to transactionHoldID. It then passes the whole list to the
        /// TransactionHoldEntryFactory singleton in a single Save call. The method does not create
        /// the hold itself; it only stamps each entry with the ID it is given.
        /// </summary>
        private void InsertTransactionHoldEntry(int transactionHoldID)
        {
            // Entries are collected first so the factory is called once for the whole batch rather
            // than once per line.
            List<ITransactionHoldEntry> transactionHoldEntries = new List<ITransactionHoldEntry>();
            foreach (ITransactionItem item in GetCurrentTransactionItemView())
            {
                // A new model is filled for every line. Fields with no source on the transaction
                // item, such as EntryKey and DetailID, get fixed defaults here.
                var transactionHoldEntry = new TransactionHoldEntryModel();
                transactionHoldEntry.EntryKey = "";
                transactionHoldEntry.StoreID = Configuration.StoreID;
                transactionHoldEntry.TransactionHoldID = transactionHoldID;
                // RecallID holds the recalled transaction's number when this sale came from a
                // recall, and 0 otherwise.
                transactionHoldEntry.RecallID = RecallTransaction != null ? RecallTransaction.TransactionNumber : 0;
                transactionHoldEntry.Description = item.CurrentDescription;
                transactionHoldEntry.ExtendedDescription = item.ExtendedDescription;

                // The item quantity is cast to double and written both here and to
                // QuantityReserved, so a held line reserves exactly what it sells. For example,
                // quantity 3 gives 3 purchased and 3 reserved.
                transactionHoldEntry.QuantityPurchased = (double)item.Quantity;
                transactionHoldEntry.QuantityOnOrder = item.QuantityOnOrder;
                transactionHoldEntry.QuantityRTD = item.QuantityRTD;
                transactionHoldEntry.QuantityReserved = (double)item.Quantity;

                // Both prices are kept: Price takes EffectivePrice and FullPrice takes item.Price.
                // For example, an item priced 10 with an effective price of 8 stores Price 8 and
                // FullPrice 10.
                transactionHoldEntry.Price = item.EffectivePrice;
                transactionHoldEntry.FullPrice = item.Price;

                transactionHoldEntry.PriceSource = item.PriceSource;

                transactionHoldEntry.Comment = item.Comment;
                transactionHoldEntry.DetailID = 0;
                transactionHoldEntry.Taxable = item.IsTaxed;
                // Each optional reference on the line collapses to its ID, or to 0 when it is
                // null. This holds for the item, sales rep, reason codes and item tax, so the
                // entry never holds object references and 0 stands for none.
                transactionHoldEntry.ItemID = item.Item != null ? item.Item.ID : 0;
                transactionHoldEntry.SalesRepID = item.SalesRep != null ? item.SalesRep.ID : 0;

                // With no serial attached, all three serial number fields become empty strings
                // rather than null.
                transactionHoldEntry.SerialNumber1 = item.Serial != null ? item.Serial.SerialNumber : "";
                transactionHoldEntry.SerialNumber2 = item.Serial != null ? item.Serial.SerialNumber2 : "";
                transactionHoldEntry.SerialNumber3 = item.Serial != null ? item.Serial.SerialNumber3 : "";

                // Voucher data is never carried by entries built here. The number is empty, the
                // expiry is null, VoucherID is 0 and IsAddMoney is false.
                transactionHoldEntry.VoucherNumber = "";
                transactionHoldEntry.VoucherExpirationDate = null;

                transactionHoldEntry.DiscountReasonCodeID = item.DiscountReasonCode != null ? item.DiscountReasonCode.ID : 0;
                transactionHoldEntry.ReturnReasonCodeID = item.ReturnReasonCode != null ? item.ReturnReasonCode.ID : 0;
                transactionHoldEntry.TaxChangeReasonCodeID = item.TaxChangeReasonCode != null ? item.TaxChangeReasonCode.ID : 0;
                transactionHoldEntry.ItemTaxID = item.ItemTax != null ? item.ItemTax.ID : 0;
                transactionHoldEntry.ComponentQuantityReserved = 0;
                // DateTime.Now is read per entry, so entries in one hold can differ slightly in
                // time and use the machine's local clock.
                transactionHoldEntry.TransactionTime = DateTime.Now;
                transactionHoldEntry.IsAddMoney = false;            
                transactionHoldEntry.VoucherID = 0;
            
                transactionHoldEntries.Add(transactionHoldEntry);
            }
            // When the item view yields no lines, the factory is not called and nothing is
            // written.
            if (transactionHoldEntries.Any())
            {
                IFactory<ITransactionHoldEntry> transactionHoldEntryFactory = TransactionHoldEntryFactory.Instance;
                transactionHoldEntryFactory.Save(transactionHoldEntries);
            }
        }

        #endregion
    }

    #endregion

    #region Transaction Events Interface

    #region Event Classes

    #region TransactionEvent

    #region TransactionEvent_InvokeLostConnection

    public partial class TransactionModel
    {
        #region Transaction Events

        /// <summary>
        /// Handlers of this event return a bool, which is passed back through
        /// OnTransactionEvent_InvokeLostConnectionHandler.
        /// </summary>
        public event TransactionEventInvokeLostConnectionHandler TransactionEvent_InvokeLostConnectionHandler;

        /// <summary>
        /// Copies the delegate to a local before the null check, so a concurrent unsubscribe cannot
        /// leave a null between the check and the call. With several subscribers, the multicast
        /// call returns only the last handler's result.
        /// </summary>
        public bool OnTransactionEvent_InvokeLostConnectionHandler()
        {
            // Stays false when nobody has subscribed.
            bool onTransactionEvent_InvokeLostConnectionHandler = false;
            var handler = TransactionEvent_InvokeLostConnectionHandler;
            if (handler != null)
            {
                onTransactionEvent_InvokeLostConnectionHandler = handler();
            }
            return onTransactionEvent_InvokeLostConnectionHandler;
        }

        /// <summary>
        /// Public entry point that forwards to the On... method and returns its result unchanged.
        /// </summary>
        public bool Transaction_LostConnectionHandler()
        {
            return OnTransactionEvent_InvokeLostConnectionHandler();
        }

        #endregion
    }

    #endregion TransactionEvent_InvokeLostConnection

    #region TransactionModel_CustomActionEvent

    public partial class TransactionModel
    {
        #region Transaction Events

        /// <summary>
        /// Custom action notification. Subscribers receive the caller's parameter together with a
        /// newly created EventArgs.
        /// </summary>
        public event CustomActionEventHandler CustomActionEvent;

        public void OnCustomActionEvent(object parameter, EventArgs e)
        {            
            if (CustomActionEvent != null)
            {
                CustomActionEvent.RaiseEvent(parameter, new EventArgs());
            }
        }

        #endregion
    }

    #endregion TransactionModel_CustomActionEvent

    #region UserPreferencesEvent_Load

    public partial class TransactionModel
    {
        #region Transaction Events

        public event UserPreferencesEventLoadedHandler UserPreferencesEvent_Loaded;

        /// <summary>
        /// Notifies subscribers that user preferences have been loaded. Nothing happens when there
        /// are no subscribers.
        /// </summary>
        public void OnUserPreferencesEvent_Loaded()
        {
            if (UserPreferencesEvent_Loaded != null)
            {
                UserPreferencesEvent_Loaded.RaiseEvent();
            }
        }

        #endregion
    }

    #endregion UserPreferencesEvent_Load

    #region WAMEvent_InvokeWebAccessMasterIntegrationDialog

    public partial class TransactionModel
    {
        #region Transaction Events

        public event InvokeWAMInformationDialogHandler WAMEvent_InvokeWAMInformationDialog;

        /// <summary>
        /// Raised with a fresh EventArgs, so subscribers get no data beyond the notification
        /// itself.
        /// </summary>
        public void OnWAMEvent_InvokeWAMInformationDialog()
        {           
            if (WAMEvent_InvokeWAMInformationDialog != null)
            {
                WAMEvent_InvokeWAMInformationDialog.RaiseEvent(new EventArgs());
            }
        }

        #endregion
    }

    #endregion WAMEvent_InvokeWebAccessMasterIntegrationDialog

    #region VoucherEvent_InvokeVoucher

    public partial class TransactionModel
    {
        #region Transaction Events

        public event VoucherEventInvokeBalanceCheckDialogHandler VoucherEvent_InvokeBalanceCheckDialogHandler;

        /// <summary>
        /// Returns without raising while TransactionViewModel.IsBusy is set, so the balance check
        /// dialog cannot open over a running command. Otherwise it invokes the delegate directly.
        /// </summary>
        public void OnVoucherEvent_InvokeBalanceCheckDialogHandler()
        {
            if (TransactionViewModel.IsBusy)
            {
                return;
            }
            if (VoucherEvent_InvokeBalanceCheckDialogHandler != null)
            {
                VoucherEvent_InvokeBalanceCheckDialogHandler();
            }
        }

        public event VoucherEventInvokeBalanceInfoDialogHandler VoucherEvent_InvokeBalanceInfoDialogHandler;

        /// <summary>
        /// Passes the voucher straight to subscribers, which are called directly rather than
        /// through RaiseEvent.
        /// </summary>
        public void OnVoucherEvent_InvokeBalanceInfoDialogHandler(IVoucher voucher)
        {
            if (VoucherEvent_InvokeBalanceInfoDialogHandler != null)
            {
                VoucherEvent_InvokeBalanceInfoDialogHandler(voucher);
            }
        }

        public event VoucherEventInvokeSelectItemDialogHandler VoucherEvent_InvokeSelectItemDialogHandler;

        /// <summary>
        /// Returns the item the subscriber picks from voucherItems, or null when there is no
        /// subscriber. Callers must therefore handle null as well as a cancelled choice.
        /// </summary>
        public IBaseItem OnVoucherEvent_InvokeSelectItemDialogHandler(System.Collections.ObjectModel.ObservableCollection<IBaseItem> voucherItems)
        {
            if (VoucherEvent_InvokeSelectItemDialogHandler != null)
            {
                return VoucherEvent_InvokeSelectItemDialogHandler(voucherItems);
            }
            return null;
        }

        public event VoucherEventInvokeVerificationDialogHandler VoucherEvent_InvokeVerificationDialogHandler;

        public bool OnVoucherEvent_InvokeVerificationDialogHandler(ITenderEntry voucherTenderEntry)
        {
            // Starts at true, so with no subscriber the voucher tender counts as verified.
            // Otherwise the subscriber's answer (the last one, if several) replaces it.
            bool onVoucherEvent_InvokeVerificationDialogHandler = true;
            if (VoucherEvent_InvokeVerificationDialogHandler != null)
            {
                onVoucherEvent_InvokeVerificationDialogHandler = VoucherEvent_InvokeVerificationDialogHandler(voucherTenderEntry);
            }
            return onVoucherEvent_InvokeVerificationDialogHandler;
        }

        #endregion
    }

    #endregion VoucherEvent_InvokeVoucher

    #endregion TransactionEvent

    #region SecurityEvent

    #region SecurityEvent_InvokeLoginDialog

    public partial class TransactionModel
    {
        #region Transaction Events 
        public event SecurityEventInvokeLoginDialogHandler SecurityEvent_InvokeLoginDialog;

        /// <summary>
        /// canClose defaults to true and is passed unchanged to subscribers of the login dialog
        /// event.
        /// </summary>
        public void OnSecurityEvent_InvokeLoginDialog(bool canClose = true)
        {
            if (SecurityEvent_InvokeLoginDialog != null)
            {
                SecurityEvent_InvokeLoginDialog.RaiseEvent(canClose);
            }
        }

        public event SecurityEventInvokeLicenseDialogHandler SecurityEvent_InvokeLicenseDialog;

        /// <summary>
        /// showSwitchMessage defaults to true and is passed unchanged to subscribers of the license
        /// dialog event.
        /// </summary>
        public void OnSecurityEvent_InvokeLicenseDialog(bool showSwitchMessage = true)
        {
            if (SecurityEvent_InvokeLicenseDialog != null)
            {
                SecurityEvent_InvokeLicenseDialog.RaiseEvent(showSwitchMessage);
            }
        }

        #endregion
    }

    #endregion SecurityEvent_InvokeLoginDialog

    #region SecurityEvent_LoginSuccessEvent

    public partial class TransactionModel
    {
        #region Transaction Events

        public event SecurityEventLoginSuccessEventHandler SecurityEvent_LoginSuccess;
        /// <summary>
        /// Raises SecurityEvent_ShutDown, which is declared further down this class. Declaration
        /// order inside a C# class does not affect use.
        /// </summary>
        public void OnSecurityEvent_ShutDown()
        {
            if (SecurityEvent_ShutDown != null)
            {
                SecurityEvent_ShutDown.RaiseEvent();
            }
        }

        public event SecurityEventLogoutSuccessHandler SecurityEvent_LogoutSuccess;

        /// <summary>
        /// Passes the cashier who logged in to subscribers.
        /// </summary>
        public void OnSecurityEvent_LoginSuccess(ICashier cashier)
        {
            if (SecurityEvent_LoginSuccess != null)
            {
                SecurityEvent_LoginSuccess.RaiseEvent(cashier);
            }
        }

        public event SecurityEventShutDownHandler SecurityEvent_ShutDown;

        /// <summary>
        /// Passes the cashier who logged out to subscribers.
        /// </summary>
        public void OnSecurityEvent_LogoutSuccess(ICashier cashier)
        {
            if (SecurityEvent_LogoutSuccess != null)
            {
                SecurityEvent_LogoutSuccess.RaiseEvent(cashier);
            }
        }
        #endregion
    }

    #endregion SecurityEvent_LoginSuccessEvent

    #region SecurityEvent_LoginFailedEvent

    public partial class TransactionModel
    {
        #region Transaction Events

        public event SecurityEventLockedAccountHandler SecurityEvent_LockedAccount;

        /// <summary>
        /// Passes the cashier whose account is locked to subscribers.
        /// </summary>
        public void OnSecurityEvent_LockedAccount(ICashier cashier)
        {
            if (SecurityEvent_LockedAccount != null)
            {
                SecurityEvent_LockedAccount.RaiseEvent(cashier);
            }
        }

        public event SecurityEventLoginFailedEventHandler SecurityEvent_LoginFailed;

        /// <summary>
        /// Passes the cashier whose login failed to subscribers.
        /// </summary>
        public void OnSecurityEvent_LoginFailed(ICashier cashier)
        {
            if (SecurityEvent_LoginFailed != null)
            {
                SecurityEvent_LoginFailed.RaiseEvent(cashier);
            }
        }

        #endregion
    }

    #endregion SecurityEvent_LoginFailedEvent

    #region SecurityEvent_InvalidLoginEvent

    public partial class TransactionModel
    {
        #region Transaction Events

        public event SecurityEventInvalidLoginEventHandler SecurityEvent_InvalidLogin;

        /// <summary>
        /// Carries only the entered user name as a string, unlike the other login notifications,
        /// which carry an ICashier.
        /// </summary>
        public void OnSecurityEvent_InvalidLogin(String userName)
        {
            if (SecurityEvent_InvalidLogin != null)
            {
                SecurityEvent_InvalidLogin.RaiseEvent(userName);
            }
        }

        #endregion
    }

    #endregion SecurityEvent_InvalidLoginEvent

    #region SecurityEvent_CashierOverride

    public partial class TransactionModel
    {
        #region Transaction Events

        public event SecurityEventInvokeCashierOverrideLoginDialogHandler SecurityEvent_InvokeCashierOverrideLoginDialog;

        /// <summary>
        /// Raised with no arguments. The cashier override login dialog subscribers decide what to
        /// show.
        /// </summary>
        public void OnSecurityEvent_InvokeCashierOverrideLoginDialog()
        {
            if (SecurityEvent_InvokeCashierOverrideLoginDialog != null)
            {
                SecurityEvent_InvokeCashierOverrideLoginDialog.RaiseEvent();
            }
        }

        #endregion
    }

    #endregion SecurityEvent_CashierOverride

    #region SecurityEvent_CashierOverride_LoginSuccessEvent

    public partial class TransactionModel
    {
        #region Transaction Events

        public event SecurityEventCashierOverrideLoginSuccessHandler SecurityEvent_CashierOverride_LoginSuccess;

        /// <summary>
        /// Passes the overriding cashier after a successful override login.
        /// </summary>
        public void OnSecurityEvent_CashierOverride_LoginSuccess(ICashier cashier)
        {
            if (SecurityEvent_CashierOverride_LoginSuccess != null)
            {
                SecurityEvent_CashierOverride_LoginSuccess.RaiseEvent(cashier);
            }
        }

        #endregion
    }

    public partial class TransactionModel
    {
        #region Transaction Events

        public event SecurityEventCashierOverrideLogoutSuccessHandler SecurityEvent_CashierOverride_LogoutSuccess;

        /// <summary>
        /// Passes the overriding cashier when the override session logs out.
        /// </summary>
        public void OnSecurityEvent_CashierOverride_LogoutSuccess(ICashier cashier)
        {
            if (SecurityEvent_CashierOverride_LogoutSuccess != null)
            {
                SecurityEvent_CashierOverride_LogoutSuccess.RaiseEvent(cashier);
            }
        }

        #endregion
    }

    #endregion SecurityEvent_CashierOverride_LoginSuccessEvent

    #endregion SecurityEvent

    #region CashierEvent

    #region CashierEvent_UpdatedPassword

    public partial class TransactionModel
    {
        #region Transaction Events

        public event CashierEventUpdatedPasswordHandler CashierEvent_UpdatedPassword;

        /// <summary>
        /// Passes the cashier whose password was changed.
        /// </summary>
        public void OnCashierEvent_UpdatedPassword(ICashier cashier)
        {
            if (CashierEvent_UpdatedPassword != null)
            {
                CashierEvent_UpdatedPassword.RaiseEvent(cashier);
            }
        }

        #endregion
    }

    #endregion CashierEvent_UpdatedPassword

    #endregion CashierEvent

    #region ChargeEvent

    #region ChargeEvent_InvokeLookupDialog

    public partial class TransactionModel
    {
        #region Transaction Events

        public event ChargeEventInvokeLookupDialogHandler ChargeEvent_InvokeLookupDialog;
        /// <summary>
        /// price defaults to 0 when the caller does not supply one, and is passed as is to the
        /// lookup dialog subscribers.
        /// </summary>
        public void OnChargeEvent_InvokeLookupDialog(decimal price = 0)
        {
            if (ChargeEvent_InvokeLookupDialog != null)
            {
                ChargeEvent_InvokeLookupDialog.RaiseEvent(price);
            }
        }

        #endregion
    }

    #endregion ChargeEvent_InvokeLookupDialog

    #region ChargeEvent_Added

    public partial class TransactionModel
    {
        #region Transaction Events

        public event ChargeEventAddedHandler ChargeEvent_Added;

        /// <summary>
        /// Passes the newly added charge to subscribers.
        /// </summary>
        public void OnChargeEvent_Added(ICharge charge)
        {
            if (ChargeEvent_Added != null)
            {
                ChargeEvent_Added.RaiseEvent(charge);
            }
        }

        #endregion
    }

    #endregion ChargeEvent_Added

    #endregion ChargeEvent

    #region ItemTaxEvent

    #region ItemTaxEvent_Changed

    public partial class TransactionModel
    {
        #region Transaction Events

        public event ItemTaxEventChangedHandler ItemTaxEvent_Changed;

        /// <summary>
        /// Passes both the transaction item and the tax now applied to it.
        /// </summary>
        public void OnItemTaxEvent_Changed(ITransactionItem item, IItemTax itemTax)
        {
            if (ItemTaxEvent_Changed != null)
            {
                ItemTaxEvent_Changed.RaiseEvent(item, itemTax);
            }
        }

        #endregion
    }

    #endregion ItemTaxEvent_Changed

    #region ItemTaxEvent_TransactionTaxChanged

    public partial class TransactionModel
    {
        #region Transaction Events

        public event ItemTaxEventTransactionTaxChangedHandler ItemTaxEvent_TransactionTaxChanged;

        /// <summary>
        /// Passes the tax that now applies to the whole transaction rather than to one item.
        /// </summary>
        public void OnItemTaxEvent_TransactionTaxChanged(IItemTax itemItax)
        {
            if (ItemTaxEvent_TransactionTaxChanged != null)
            {
                ItemTaxEvent_TransactionTaxChanged.RaiseEvent(itemItax);
            }
        }

        #endregion
    }

    #endregion ItemTaxEvent_TransactionTaxChanged

    #region ItemTaxEvent_InvokeLookupDialog

    public partial class TransactionModel
    {
        #region Transaction Events

        public event ItemTaxEventInvokeLookupDialogHandler ItemTaxEvent_InvokeLookupDialog;

        /// <summary>
        /// applyToTransaction is passed through unchanged to the lookup dialog subscribers.
        /// </summary>
        public void OnItemTaxEvent_InvokeLookupDialog(bool applyToTransaction)
        {
            if (ItemTaxEvent_InvokeLookupDialog != null)
            {
                ItemTaxEvent_InvokeLookupDialog.RaiseEvent(applyToTransaction);
            }
        }

        #endregion
    }

    #endregion ItemTaxEvent_InvokeLookupDialog

    #region ItemTaxEvent_InvokeSelectSalesTaxesDialog

    public partial class TransactionModel
    {
        #region Transaction Events

        public event ItemTaxEventInvokeSelectSalesTaxesDialogHandler ItemTaxEvent_InvokeSelectSalesTaxesDialog;

        /// <summary>
        /// Raised with no arguments for the sales taxes selection dialog.
        /// </summary>
        public void OnItemTaxEvent_InvokeSelectSalesTaxesDialog()
        {
            if (ItemTaxEvent_InvokeSelectSalesTaxesDialog != null)
            {
                ItemTaxEvent_InvokeSelectSalesTaxesDialog.RaiseEvent();
            }
        }

        #endregion
    }

    #endregion ItemTaxEvent_InvokeSelectSalesTaxesDialog

    #endregion ItemTaxEvent

    #region FoodstampEvent

    #region FoodstampEvent_InvokeCalculatingTaxExempt

    public partial class TransactionModel
    {
        #region Transaction Events

        public event FoodstampEventInvokeCalculatingTaxExemptHandler FoodstampEvent_InvokeCalculatingTaxExemptHandler;

        /// <summary>
        /// Passes the tender entry to subscribers of the tax exempt calculation event.
        /// </summary>
        public void OnFoodstampEvent_InvokeCalculatingTaxExempt(ITenderEntry tenderEntry)
        {
            if (FoodstampEvent_InvokeCalculatingTaxExemptHandler != null)
            {
                FoodstampEvent_InvokeCalculatingTaxExemptHandler.RaiseEvent(tenderEntry);
            }
        }

        #endregion
    }

    #endregion FoodstampEvent_InvokeCalculatingTaxExempt

    #endregion FoodstampEvent

    #region OrderEvent

    #region OrderEvent_CancelCancelled

    public partial class TransactionModel
    {
        #region Transaction Events

        public event OrderEvent_CancelCancelled OrderEvent_CancelCancelled;
        /// <summary>
        /// Subscribers of this event receive this TransactionModel instance as the argument.
        /// </summary>
        public void OnOrderEvent_CancelCancelled(IOrder order)
        {
            if (OrderEvent_CancelCancelled != null)
            {
                OrderEvent_CancelCancelled.RaiseEvent(this);
            }
        }

        #endregion
    }

    #endregion OrderEvent_CancelCancelled

    #region OrderEvent_CancelAfter

    public partial class TransactionModel
    {
        #region Transaction Events

        public event OrderEvent_CancelAfter OrderEvent_CancelAfter;
        /// <summary>
        /// Returns false when there are no subscribers. Otherwise it returns what
        /// RaiseCancelableEvent yields for a fresh CancelEventArgs. Any exception also yields
        /// false, after its message is stored in TransactionViewModel.LastCommandErrorMessage and
        /// the exception is logged.
        /// </summary>
        public bool OnOrderEvent_CancelAfter(IOrder order)
        {
            try
            {
                if (OrderEvent_CancelAfter == null)
                {
                    return false;
                }
                var cancelEvent = new System.ComponentModel.CancelEventArgs();
                return OrderEvent_CancelAfter.RaiseCancelableEvent(this, cancelEvent);
            }
            catch (Exception ex)
            {
                TransactionViewModel.LastCommandErrorMessage = ex.Message;
                Logger.WriteException(ex);
                return false;
            }
        }

        #endregion
    }

    #endregion OrderEvent_CancelAfter

    #region OrderEvent_CancelBefore

    public partial class TransactionModel
    {
        #region Transaction Events

        public event OrderEvent_CancelBefore OrderEvent_CancelBefore;
        /// <summary>
        /// Same pattern as OnOrderEvent_CancelAfter. There is no subscriber or an exception gives
        /// false, and exceptions leave their message in LastCommandErrorMessage and the log.
        /// </summary>
        public bool OnOrderEvent_CancelBefore(IOrder order)
        {
            try
            {
                if (OrderEvent_CancelBefore == null)
                {
                    return false;
                }
                var cancelEvent = new System.ComponentModel.CancelEventArgs();
                return OrderEvent_CancelBefore.RaiseCancelableEvent(this, cancelEvent);
            }
            catch (Exception ex)
            {
                TransactionViewModel.LastCommandErrorMessage = ex.Message;
                Logger.WriteException(ex);
                return false;
            }
        }

        #endregion
    }

    #endregion OrderEvent_CancelBefore

    #region OrderEvent_WorkOrderToggle

    public partial class TransactionModel
    {
        #region Transaction Events

        public event OrderEventWorkOrderToggleHandler OrderEvent_WorkOrderToggle;

        /// <summary>
        /// Raised with a fresh EventArgs for the work order toggle.
        /// </summary>
        public void OnOrderEvent_WorkOrderToggle()
        {
            if (OrderEvent_WorkOrderToggle != null)
            {
                OrderEvent_WorkOrderToggle.RaiseEvent(new EventArgs());
            }
        }

        #endregion
    }

    #endregion OrderEvent_WorkOrderToggle

    #region OrderEvent_DepositOverridden

    public partial class TransactionModel
    {
        #region Transaction Events

        public event OrderEventDepositOverriddenHandler OrderEvent_DepositOverriden;

        /// <summary>
        /// Passes the order and the new deposit amount to subscribers.
        /// </summary>
        public void OnOrderEvent_DepositOverriden(IOrder order, decimal newDeposit)
        {
            if (OrderEvent_DepositOverriden != null)
            {
                OrderEvent_DepositOverriden.RaiseEvent(order, newDeposit);
            }
        }

        #endregion
    }

    #endregion OrderEvent_DepositOverridden

    #region OrderEvent_InvokeDepositOrder

    public partial class TransactionModel
    {
        #region Transaction Events

        public event OrderEventInvokeOrderDepositHandler OrderEvent_InvokeOrderDepositDialog;

        /// <summary>
        /// Passes the order whose deposit dialog should be shown.
        /// </summary>
        public void OnOrderEvent_InvokeOrderDepositDialog(IOrder order)
        {
            if (OrderEvent_InvokeOrderDepositDialog != null)
            {
                OrderEvent_InvokeOrderDepositDialog.RaiseEvent(order);
            }
        }

        #endregion
    }

    #endregion OrderEvent_InvokeDepositOrder

    #region OrderEvent_InvokeRecallDialog

    public partial class TransactionModel
    {
        #region Transaction Events

        public event OrderEventInvokeRecallDialogHandler OrderEvent_InvokeRecallDialog;
        /// <summary>
        /// Calls Transaction_CancelTransaction(false) first, and raises the recall dialog only if
        /// it returns true. If the current transaction is not cancelled, no recall dialog is
        /// requested.
        /// </summary>
        public void OnOrderEvent_InvokeRecallDialog(TransactionType transactionType)
        {
            if (Transaction_CancelTransaction(false))
            {
                if (OrderEvent_InvokeRecallDialog != null)
                {
                    OrderEvent_InvokeRecallDialog.RaiseEvent(transactionType);
                }
            }
        }

        #endregion
    }

    #endregion OrderEvent_InvokeRecallDialog

    #region OrderEvent_InvokeExpiredOrderDialog

    public partial class TransactionModel
    {
        #region Transaction Events

        public event OrderEventInvokeExpiredOrderDialogHandler OrderEvent_InvokeExpiredOrderDialog;

        /// <summary>
        /// Invokes the delegate directly and returns its result, or false when nobody has
        /// subscribed. With several subscribers, only the last result is returned.
        /// </summary>
        public bool OnOrderEvent_InvokeExpiredOrderDialog(IOrder order, TransactionType transactionType)
        {
            if (OrderEvent_InvokeExpiredOrderDialog != null)
            {
                return OrderEvent_InvokeExpiredOrderDialog(order, transactionType);
            }
            return false;
        }

        #endregion
    }

    #endregion OrderEvent_InvokeExpiredOrderDialog

    #region OrderEvent_RecallSelected

    public partial class TransactionModel
    {
        #region Transaction Events

        public event OrderEventRecallSelectedHandler OrderEvent_RecallSelected;

        /// <summary>
        /// Returns the subscriber's result for the selected order, or false when there is no
        /// subscriber.
        /// </summary>
        public bool OnOrderEvent_RecallSelected(IOrder order, TransactionType transactionType)
        {
            if (OrderEvent_RecallSelected != null)
            {
                return OrderEvent_RecallSelected(order, transactionType);
            }
            return false;
        }

        #endregion
    }

    #endregion OrderEvent_RecallSelected

    #region Order Recall, Order Pickup

    #region OrderEvent_InvokePickupOrderDialog OrderEvent_InvokeSelectSaveModeForRecbraneNiaderDialog

    public partial class TransactionModel
    {
        #region Transaction Events

        public event OrderEventInvokePickupOrderDialogHandler OrderEvent_InvokePickupOrderDialog;

        /// <summary>
        /// Returns the pickup dialog subscriber's result, or false when there is no subscriber.
        /// </summary>
        public bool OnOrderEvent_InvokePickupOrderDialog(TransactionType transactionType)
        {
            if (OrderEvent_InvokePickupOrderDialog != null)
            {
                return OrderEvent_InvokePickupOrderDialog(transactionType);
            }
            return false;
        }

        public event OrderEventInvokeSelectSaveModeForRecbraneNiaderDialogHandler OrderEvent_InvokeSelectSaveModeForRecbraneNiaderDialog;

        /// <summary>
        /// Returns the subscriber's result for the RecbraneNiader save mode dialog, or false when
        /// there is no subscriber.
        /// </summary>
        public bool OnOrderEvent_InvokeSelectSaveModeForRecbraneNiaderDialog(TransactionType transactionType)
        {
            if (OrderEvent_InvokeSelectSaveModeForRecbraneNiaderDialog != null)
            {
                return OrderEvent_InvokeSelectSaveModeForRecbraneNiaderDialog(transactionType);
            }
            return false;
        }
        #endregion
    }

    #endregion OrderEvent_InvokePickupOrderDialog OrderEvent_InvokeSelectSaveModeForRecbraneNiaderDialog

    #endregion

    #region OrderEvent_InvokeViewOrderHistoryDialog

    public partial class TransactionModel
    {
        #region Transaction Events

        public event OrderEventInvokeViewOrderHistoryDialogHandler OrderEvent_InvokeViewOrderHistoryDialog;

        /// <summary>
        /// Raised with no arguments for the order history dialog.
        /// </summary>
        public void OnOrderEvent_InvokeViewOrderHistoryDialog()
        {
            if (OrderEvent_InvokeViewOrderHistoryDialog != null)
            {
                OrderEvent_InvokeViewOrderHistoryDialog.RaiseEvent();
            }
        }

        #endregion
    }

    #endregion OrderEvent_InvokeViewOrderHistoryDialog

    #region OrderEvent_Posted

    public partial class TransactionModel
    {
        #region Transaction Events

        public event OrderEventPostedHandler OrderEvent_Posted;

        /// <summary>
        /// Virtual, so a derived model can change how posting is announced. The base version raises
        /// with the order and a fresh EventArgs.
        /// </summary>
        public virtual void OnOrderEvent_Posted(IOrder order)
        {
            if (OrderEvent_Posted != null)
            {
                OrderEvent_Posted.RaiseEvent(order, new EventArgs());
            }
        }

        #endregion
    }

    #endregion OrderEvent_Posted

    #region OrderEvent_InvokeOrderDue

    public partial class TransactionModel
    {
        #region Transaction Events

        public event OrderEventInvokeOrderDueHandler OrderEvent_InvokeOrderDueDialog;

        /// <summary>
        /// Raised with no arguments for the order due dialog.
        /// </summary>
        public void OnOrderEvent_InvokeOrderDueDialog()
        {
            if (OrderEvent_InvokeOrderDueDialog != null)
            {
                OrderEvent_InvokeOrderDueDialog.RaiseEvent();
            }
        }

        #endregion
    }

    #endregion OrderEvent_InvokeOrderDue

    #endregion OrderEvent

    #region DiscountEvent

    #region DiscountEvent_InvokeDiscountTransactionDialog

    public partial class TransactionModel
    {
        #region Transaction Events

        public event DiscountEventInvokeDiscountTransactionDialogHandler DiscountEvent_InvokeDiscountTransactionDialog;

        /// <summary>
        /// Raised with no arguments for the transaction discount dialog.
        /// </summary>
        public void OnDiscountEvent_InvokeDiscountTransactionDialog()
        {
            if (DiscountEvent_InvokeDiscountTransactionDialog != null)
            {
                DiscountEvent_InvokeDiscountTransactionDialog.RaiseEvent();
            }
        }

        #endregion
    }

    #endregion DiscountEvent_InvokeDiscountTransactionDialog

    #region DiscountEvent_InvokeDiscountItemDialog

    public partial class TransactionModel
    {
        #region Transaction Events

        public event DiscountEventInvokeDiscountItemDialogHandler DiscountEvent_InvokeDiscountItemDialog;

        /// <summary>
        /// Passes the current item discount method together with the item to be discounted.
        /// </summary>
        public void OnTransactionEvent_InvokeDiscountItemDialog(DiscountItemMethod currentItemDiscount, ITransactionItem item)
        {
            if (DiscountEvent_InvokeDiscountItemDialog != null)
            {
                DiscountEvent_InvokeDiscountItemDialog.RaiseEvent(currentItemDiscount, item);
            }
        }

        #endregion
    }

    #endregion DiscountEvent_InvokeDiscountItemDialog

    #region DiscountEvent_InvokeDiscountAllItemDialog

    public partial class TransactionModel
    {
        #region Transaction Events

        public event DiscountEventInvokeDiscountAllItemsDialogHandler DiscountEvent_InvokeDiscountAllItemsDialog;

        /// <summary>
        /// Passes the all-items discount method to the dialog subscribers.
        /// </summary>
        public void OnDiscountEvent_InvokeDiscountAllItemsDialog(DiscountAllItemsMethod allItemsDiscount)
        {
            if (DiscountEvent_InvokeDiscountAllItemsDialog != null)
            {
                DiscountEvent_InvokeDiscountAllItemsDialog.RaiseEvent(allItemsDiscount);
            }
        }

        #endregion
    }

    #endregion DiscountEvent_InvokeDiscountAllItemDialog

    #region DiscountEvent_TransactionDiscount

    public partial class TransactionModel
    {
        #region Transaction Events

        public event DiscountEventTransactionDiscountClearedHandler DiscountEvent_TransactionDiscountCleared;

        /// <summary>
        /// Notifies subscribers that the transaction discount was cleared, with no arguments.
        /// </summary>
        public void OnDiscountEvent_TransactionDiscountCleared()
        {
            if (DiscountEvent_TransactionDiscountCleared != null)
            {
                DiscountEvent_TransactionDiscountCleared.RaiseEvent();
            }
        }

        public event DiscountEventAppliedTransactionDiscount DiscountEvent_AppliedTransactionDiscount;

        /// <summary>
        /// Invokes the delegate directly with the discount type.
        /// </summary>
        public void OnDiscountEvent_AppliedTransactionDiscount(TransactionDiscountType transactionDiscountType)
        {
            if (DiscountEvent_AppliedTransactionDiscount != null)
            {
                DiscountEvent_AppliedTransactionDiscount(transactionDiscountType);
            }
        }

        public event DiscountEventTransactionDiscountAppliedHandler DiscountEvent_TransactionDiscountApplied;

        /// <summary>
        /// Argument-free notification sent through RaiseEvent.
        /// </summary>
        public void OnDiscountEvent_TransactionDiscountApplied()
        {
            if (DiscountEvent_TransactionDiscountApplied != null)
            {
                DiscountEvent_TransactionDiscountApplied.RaiseEvent();
            }
        }

        #endregion
    }

    #endregion DiscountEvent_TransactionDiscount

    #region DiscountEvent_ItemDiscount

    public partial class TransactionModel
    {
        #region Transaction Events

        public event DiscountEventAppliedItemDiscountHandler DiscountEvent_AppliedItemDiscount;

        /// <summary>
        /// Notifies in a fixed order: ItemDiscountApplied first, then AppliedItemDiscount with the
        /// method, then OnItemEvent_Changed for the item. The first and last calls do not depend on
        /// this method's own null check, so the item change notification fires even with no
        /// discount subscribers.
        /// </summary>
        public void OnDiscountEvent_AppliedItemDiscount(ITransactionItem item, DiscountItemMethod discountItemMethod)
        {
            OnDiscountEvent_ItemDiscountApplied(item);
            if (DiscountEvent_AppliedItemDiscount != null)
            {
                DiscountEvent_AppliedItemDiscount(item, discountItemMethod);
            }
            OnItemEvent_Changed(item);
        }

        public event DiscountEventItemDiscountAppliedHandler DiscountEvent_ItemDiscountApplied;

        /// <summary>
        /// Passes only the item, without the discount method.
        /// </summary>
        public void OnDiscountEvent_ItemDiscountApplied(ITransactionItem item)
        {
            if (DiscountEvent_ItemDiscountApplied != null)
            {
                DiscountEvent_ItemDiscountApplied.RaiseEvent(item);
            }
        }

        #endregion
    }

    #endregion DiscountEvent_ItemDiscount

    #region DiscountEvent_AllItemsDiscount

    public partial class TransactionModel
    {
        #region Transaction Events

        public event DiscountEventAppliedAllItemsDiscount DiscountEvent_AppliedAllItemsDiscount;

        /// <summary>
        /// Invokes the delegate directly with the all-items discount method.
        /// </summary>
        public void OnDiscountEvent_AppliedAllItemsDiscount(DiscountAllItemsMethod discountAllItemsMethod)
        {
            if (DiscountEvent_AppliedAllItemsDiscount != null)
            {
                DiscountEvent_AppliedAllItemsDiscount(discountAllItemsMethod);
            }
        }

        public event DiscountEventAllItemsDiscountAppliedHandler DiscountEvent_AllItemsDiscountApplied;

        /// <summary>
        /// Argument-free notification sent through RaiseEvent after an all-items discount.
        /// </summary>
        public void OnDiscountEvent_AllItemsDiscountApplied()
        {
            if (DiscountEvent_AllItemsDiscountApplied != null)
            {
                DiscountEvent_AllItemsDiscountApplied.RaiseEvent();
            }
        }

        #endregion
    }

    #endregion DiscountEvent_AllItemsDiscount

    #region DiscountEvent_InvokeSummaryDiscountOrPriceLevelDialog

    public partial class TransactionModel
    {
        #region Transaction Events

        public event DiscountEventInvokeSummaryDiscountOrPriceLevelDialogHandler DiscountEvent_InvokeSummaryDiscountOrPriceLevelDialog;

        /// <summary>
        /// Like the balance check dialog, this returns early while TransactionViewModel.IsBusy is
        /// set, so the dialog is not requested during a running command.
        /// </summary>
        public void OnDiscountEvent_InvokeSummaryDiscountOrPriceLevelDialog()
        {
            if (TransactionViewModel.IsBusy)
            {
                return;
            }
            if (DiscountEvent_InvokeSummaryDiscountOrPriceLevelDialog != null)
            {
                DiscountEvent_InvokeSummaryDiscountOrPriceLevelDialog.RaiseEvent();
            }
        }

        #endregion
    }

    #endregion DiscountEvent_InvokeSummaryDiscountOrPriceLevelDialog

    #region DiscountEvent_Before

    public partial class TransactionModel
    {
        #region Transaction Events

        public event DiscountEventBeforeHandler DiscountEvent_Before;
     
        /// <summary>
        /// A cancel-discount line whose item is of type Discounts returns true at once, without
        /// asking subscribers. Because of the short-circuit &amp;&amp;, transactionItem.Item is
        /// only read when IsCancelDiscount is true, but transactionItem itself must not be null.
        /// Other lines follow the cancelable pattern: false with no subscribers, the
        /// RaiseCancelableEvent result with the item and method otherwise, and false after
        /// recording and logging any exception.
        /// </summary>
        public bool OnDiscountEvent_Before(ITransactionItem transactionItem, DiscountMethodEnum discountMethod)
        {
            if (transactionItem.IsCancelDiscount && transactionItem.Item.ItemType == Core.Shared.Enumerations.ItemType.Discounts)
            {
                return true;
            }

            try
            {
                if (DiscountEvent_Before == null)
                {
                    return false;
                }
                var cancelEvent = new System.ComponentModel.CancelEventArgs();
                return DiscountEvent_Before.RaiseCancelableEvent(this, cancelEvent, transactionItem, discountMethod);
            }
            catch (Exception ex)
            {
                TransactionViewModel.LastCommandErrorMessage = ex.Message;
                Logger.WriteException(ex);
                return false;
            }
        }

        #endregion
    }

    #endregion DiscountEvent_Before

    #endregion DiscountEvent

    #endregion Event Classes

    #endregion Transaction Events Interface
}
