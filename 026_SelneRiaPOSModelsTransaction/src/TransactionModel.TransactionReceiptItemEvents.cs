/*
 * Declares the transaction model's notification surface: each event is paired with an On… method
 * that fires it only when something has subscribed, so calling a raiser with no listeners is a
 * harmless no-op. Most raisers go through the RaiseEvent or RaiseCancelableEvent extensions, while
 * a few invoke the delegate directly to get its bool result back. Several raisers act before or
 * instead of firing: they check user privileges through Security and show a message box on
 * refusal, check state such as _isOfflineModeAvailable, Configuration.Register.NetDisplayEnabled
 * or TransactionViewModel.IsBusy, or refresh BaseItemFactory's cache. Bool-returning raisers
 * report false when no handler is attached, which callers cannot tell apart from a handler
 * answering false.
 */
using System;
using System.ComponentModel;
using System.Windows;
using SelneRia.POS.Contracts;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Models.Transaction.Factories;
using SelneRia.POS.Models.Transaction.TransactionEvents;

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel : BaseModel, ITransaction
    {
        #region Transaction Events

        public event TransactionEventPostCancelledHandler TransactionEvent_PostCancelled;

        /// <summary>
        /// Transaction_IsCancel is set before the event fires, so handlers already see the
        /// transaction as cancelled. The flag is set even when nobody subscribes, so the model's
        /// state changes whether or not the event is raised.
        /// </summary>
        public void OnTransactionEvent_PostCancelled()
        {
            Transaction_IsCancel = true;
            if (TransactionEvent_PostCancelled != null)
            {
                TransactionEvent_PostCancelled.RaiseEvent();
            }
        }

        public event TransactionEventInvokeFinishedDialogHandler TransactionEvent_InvokeFinishedDialog;

        /// <summary>
        /// Plain forwarder with no arguments and no preconditions; it does nothing if no handler is
        /// attached.
        /// </summary>
        public void OnTransactionEvent_InvokeFinishedDialog()
        {
            if (TransactionEvent_InvokeFinishedDialog != null)
            {
                TransactionEvent_InvokeFinishedDialog.RaiseEvent();
            }
        }

        public event TransactionEventInvokeProcessingDialogHandler TransactionEvent_InvokeProcessingDialog;

        /// <summary>
        /// Same subscriber-guarded pattern as the finished-dialog raiser. It has no busy or
        /// permission check of its own, so callers decide when it is appropriate.
        /// </summary>
        public void OnTransactionEvent_InvokeProcessingDialog()
        {
            if (TransactionEvent_InvokeProcessingDialog != null)
            {
                TransactionEvent_InvokeProcessingDialog.RaiseEvent();
            }
        }

        public event TransactionEventInvokeInfoDialogHandler TransactionEvent_InvokeInfoDialog;

        /// <summary>
        /// The title is handed to handlers as given. Null or empty titles are not filtered here.
        /// </summary>
        public void OnTransactionEvent_InvokeInfoDialog(string title)
        {
            if (TransactionEvent_InvokeInfoDialog != null)
            {
                TransactionEvent_InvokeInfoDialog.RaiseEvent(title);
            }
        }

        public event TransactionEventInvokeJournalViewerDialogHandler TransactionEvent_InvokeJournalViewerDialog;

        /// <summary>
        /// The VIEW_JOURNAL privilege is checked before anything else. Without it the user gets an
        /// exclamation message box and the event is never raised, even if handlers exist. With the
        /// privilege but no subscriber, nothing happens and no message is shown.
        /// </summary>
        public void OnTransactionEvent_InvokeJournalViewerDialog(int journalID, int batchNumber)
        {
            if (Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.VIEW_JOURNAL))
            {
                if (TransactionEvent_InvokeJournalViewerDialog != null)
                {
                    TransactionEvent_InvokeJournalViewerDialog.RaiseEvent(journalID, batchNumber);
                }
            }
            else
            {
                SelvaRel.Show(SharedConstants.PRINT_ACTION_DONOTHAVEPERMISSIONVIEWJOURNAL_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        public event CancelEventHandler TransactionEvent_PostedAfter;

        public event CancelEventHandler TransactionEvent_PostedBefore;

        /// <summary>
        /// Builds a new CancelEventArgs for each call, so a Cancel flag set by handlers in one
        /// raise cannot carry into the next. The result of RaiseCancelableEvent is returned as is,
        /// with this model as sender. With no subscriber the method returns false.
        /// </summary>
        public bool OnTransactionEvent_PostedAfter()
        {
            if (TransactionEvent_PostedAfter != null)
            {
                CancelEventArgs e = new CancelEventArgs();
                return TransactionEvent_PostedAfter.RaiseCancelableEvent(this, e);
            }

            return false;
        }

        /// <summary>
        /// Mirrors the after-post raiser: a fresh CancelEventArgs per call and false when
        /// unsubscribed. A caller that reads false as "not cancelled" will also proceed when no
        /// handler is listening.
        /// </summary>
        public bool OnTransactionEvent_PostedBefore()
        {
            if (TransactionEvent_PostedBefore != null)
            {
                CancelEventArgs e = new CancelEventArgs();
                return TransactionEvent_PostedBefore.RaiseCancelableEvent(this, e);
            }

            return false;
        }

        public event TransactionEventTypeChangedHandler TransactionEvent_TypeChanged;

        /// <summary>
        /// Forwards the new transaction type to handlers. This method does not store the type, so
        /// the model's own state is left to the caller.
        /// </summary>
        public void OnTransactionEvent_TypeChanged(TransactionType transactionType)
        {
            if (TransactionEvent_TypeChanged != null)
            {
                TransactionEvent_TypeChanged.RaiseEvent(transactionType);
            }
        }

        public event TransactionEventToggleReturnModeHandler TransactionEvent_ToggleReturnMode;

        /// <summary>
        /// The toggle state travels as the first argument, together with a new, empty EventArgs
        /// created for every call.
        /// </summary>
        public void OnTransactionEvent_ToggleReturnMode(bool toggleOn)
        {
            if (TransactionEvent_ToggleReturnMode != null)
            {
                TransactionEvent_ToggleReturnMode.RaiseEvent(toggleOn, new EventArgs());
            }
        }

        public event TransactionEventPutOnHold TransactionEvent_PutOnHold;

        /// <summary>
        /// Invokes the delegate directly instead of going through RaiseEvent. The hold object,
        /// including a null one, is passed through unchanged.
        /// </summary>
        public void OnTransactionEvent_PutOnHold(ITransactionHold transactionHold)
        {
            if (TransactionEvent_PutOnHold != null)
            {
                TransactionEvent_PutOnHold(transactionHold);
            }
        }

        public event TransactionEventInvokeEnterTransactionHoldCommentDialogHandler TransactionEvent_InvokeEnterTransactionHoldCommentDialog;

        /// <summary>
        /// The checks run in a fixed order. A missing PLACE_ON_HOLD privilege shows a message and
        /// stops. A busy TransactionViewModel then returns silently. Only after both checks does
        /// the comment dialog event fire. A user without the privilege therefore sees the message
        /// even while the view model is busy.
        /// </summary>
        public void OnTransactionEvent_InvokeTransactionHoldDialog()
        {
            if (!Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.PLACE_ON_HOLD))
            {
                SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_DONOTHAVEPERMISSIONPLACETRANSACTIONONHOLD_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            if (TransactionViewModel.IsBusy)
            {
                return;
            }

            if (TransactionEvent_InvokeEnterTransactionHoldCommentDialog != null)
            {
                TransactionEvent_InvokeEnterTransactionHoldCommentDialog.RaiseEvent();
            }
        }

        public event TransactionEventInvokeOfflineSyncDataDialogForMakeOfflineDatabaseHandler TransactionEvent_InvokeOfflineSyncDataDialogForMakeOfflineDatabase;

        /// <summary>
        /// Both conditions must hold. When offline mode is not available the call does nothing and
        /// gives the user no feedback, even if a handler is subscribed.
        /// </summary>
        public void OnTransactionEvent_InvokeOfflineSyncDataDialogForMakeOfflineDatabase()
        {
            if (_isOfflineModeAvailable && TransactionEvent_InvokeOfflineSyncDataDialogForMakeOfflineDatabase != null)
            {
                TransactionEvent_InvokeOfflineSyncDataDialogForMakeOfflineDatabase();
            }
        }

        public event TransactionEventInvokeOfflineSyncDataDialogHandler TransactionEvent_InvokeOfflineSyncDataDialog;

        /// <summary>
        /// Unlike the make-offline-database variant, this raiser does not consult
        /// _isOfflineModeAvailable.
        /// </summary>
        public void OnTransactionEvent_InvokeOfflineSyncDataDialog()
        {
            if (TransactionEvent_InvokeOfflineSyncDataDialog != null)
            {
                TransactionEvent_InvokeOfflineSyncDataDialog.RaiseEvent();
            }
        }

        public event CancelEventHandler TransactionEvent_InvokeEReceiptDialog;

        /// <summary>
        /// Same cancelable pattern as the posting events: a new CancelEventArgs per call, with the
        /// raise result returned, or false when nobody subscribes. Handlers receive only the sender
        /// and the args, so the boolean argument does not reach them through this call.
        /// </summary>
        public bool OnTransactionEvent_InvokeEReceiptDialog(bool bUseCurrentCustomer)
        {
            if (TransactionEvent_InvokeEReceiptDialog != null)
            {
                CancelEventArgs e = new CancelEventArgs();
                return TransactionEvent_InvokeEReceiptDialog.RaiseCancelableEvent(this, e);
            }

            return false;
        }

        public event TransactionEventInvokeStartApplicationHandler TransactionEvent_InvokeStartApplication;

        /// <summary>
        /// Start, launched and shutdown are three separate events. Raising one does not raise the
        /// others.
        /// </summary>
        public void OnTransactionEvent_InvokeStartApplication()
        {
            if (TransactionEvent_InvokeStartApplication != null)
            {
                TransactionEvent_InvokeStartApplication.RaiseEvent();
            }
        }

        public event TransactionEventAppLaunchedHandler TransactionEvent_AppLaunched;

        public void OnTransactionEvent_AppLaunched()
        {
            if (TransactionEvent_AppLaunched != null)
            {
                TransactionEvent_AppLaunched.RaiseEvent();
            }
        }

        public event TransactionEventInvokeShutdownApplicationHandler TransactionEvent_InvokeShutdownApplication;

        public void OnTransactionEvent_InvokeShutdownApplication()
        {
            if (TransactionEvent_InvokeShutdownApplication != null)
            {
                TransactionEvent_InvokeShutdownApplication.RaiseEvent();
            }
        }

        public event TransactionEventInvokeNetDisplayHandler TransactionEvent_InvokeNetDisplayDialog;

        /// <summary>
        /// The &amp;&amp; chain short-circuits from left to right, so a null Configuration or
        /// Register stops the evaluation before NetDisplayEnabled is read, and nothing throws. A
        /// register with NetDisplayEnabled false suppresses the event entirely.
        /// </summary>
        public void OnTransactionEvent_InvokeNetDisplayDialog(string parameter)
        {
            if (Configuration != null && Configuration.Register != null && this.Configuration.Register.NetDisplayEnabled && TransactionEvent_InvokeNetDisplayDialog != null)
            {
                TransactionEvent_InvokeNetDisplayDialog(parameter);
            }
        }

        /// <summary>
        /// Convenience overload: it forwards an empty parameter through the full overload, so the
        /// same configuration and subscriber checks apply.
        /// </summary>
        public void OnTransactionEvent_InvokeNetDisplayDialog()
        {
            this.OnTransactionEvent_InvokeNetDisplayDialog(string.Empty);
        }

        public event CashDrawerEventClosedHandler CashDrawerEvent_Closed;

        /// <summary>
        /// Passes the closed drawer's number to handlers. The number is not validated here.
        /// </summary>
        public void OnCashDrawerEventClosed(int cashdrawerNumber)
        {
            if (CashDrawerEvent_Closed != null)
            {
                CashDrawerEvent_Closed.RaiseEvent(cashdrawerNumber);
            }
        }

        public event ReceiptEventInvokeJournalViewedHandler ReceiptEvent_InvokeJournalViewed;

        public void OnReceiptEvent_InvokeJournalViewed(int transactionNumber)
        {
            if (ReceiptEvent_InvokeJournalViewed != null)
            {
                ReceiptEvent_InvokeJournalViewed.RaiseEvent(transactionNumber);
            }
        }

        public event TransactionEventInvokeEmailJournalHandler TransactionEvent_InvokeEmailJournal;

        /// <summary>
        /// The journal id and HTML content are forwarded together. Neither is checked for null or
        /// range in this method.
        /// </summary>
        public void OnTransactionEvent_InvokeEmailJournal(int journalID, string htmlContent)
        {
            if (TransactionEvent_InvokeEmailJournal != null)
            {
                TransactionEvent_InvokeEmailJournal.RaiseEvent(journalID, htmlContent);
            }
        }

        public event DeviceEventOpenCashDrawerHandler DeviceEvent_OpenCashDrawer;

        /// <summary>
        /// Returns false when unsubscribed; otherwise it returns the delegate's own bool. With
        /// several handlers attached, C# multicast invocation returns the last handler's result,
        /// and earlier results are discarded.
        /// </summary>
        public bool OnDeviceEvent_OpenCashDrawer()
        {
            return DeviceEvent_OpenCashDrawer != null && DeviceEvent_OpenCashDrawer();
        }

        public event DeviceEventOpenCashDrawerByCashierConfigHandler DeviceEvent_OpenCashDrawer_ByCashierConfig;

        /// <summary>
        /// Same short-circuit pattern as the plain cash drawer raiser, with the same
        /// last-handler-wins result for multicast delegates.
        /// </summary>
        public bool OnDeviceEvent_OpenCashDrawer_ByCashierConfig()
        {
            return DeviceEvent_OpenCashDrawer_ByCashierConfig != null && DeviceEvent_OpenCashDrawer_ByCashierConfig();
        }

        public event WebBrowserEventNavigate WebBrowserEvent_Navigate;

        /// <summary>
        /// The URL is passed to handlers unchanged.
        /// </summary>
        public void OnWebBrowserEvent_Navigate(string url)
        {
            if (WebBrowserEvent_Navigate != null)
            {
                WebBrowserEvent_Navigate.RaiseEvent(url);
            }
        }

        public event TransactionEventNonTenderTransactionPostedHandler TransactionEvent_NonTenderTransactionPosted;

        /// <summary>
        /// The shortest overload: batch and purchase history default to null by chaining through
        /// the longer overloads. For example, calling it with a transaction yields args whose Batch
        /// and PurchaseHistory are both null.
        /// </summary>
        public void OnTransactionEvent_NonTenderTransactionPosted(INonTenderTransaction nonTenderTransaction)
        {
            this.OnTransactionEvent_NonTenderTransactionPosted(nonTenderTransaction, null);
        }

        /// <summary>
        /// The middle overload supplies only the purchase-history default and then delegates to the
        /// full version.
        /// </summary>
        public void OnTransactionEvent_NonTenderTransactionPosted(INonTenderTransaction nonTenderTransaction, IBatch batch)
        {
            this.OnTransactionEvent_NonTenderTransactionPosted(nonTenderTransaction, batch, null);
        }

        /// <summary>
        /// Every overload ends here, so this is the single place where the args object is assembled
        /// and the event fired.
        /// </summary>
        public void OnTransactionEvent_NonTenderTransactionPosted(INonTenderTransaction nonTenderTransaction, IBatch batch, IPurchaseHistory purchaseHistory)
        {
            if (TransactionEvent_NonTenderTransactionPosted != null)
            {
                // A new args instance is built for each raise and handed to the delegate directly.
                TransactionEvent_NonTenderTransactionPosted(new TransactionEventNonTenderTransactionPostedArgs
                {
                    NonTenderTransaction = nonTenderTransaction,
                    PurchaseHistory = purchaseHistory,
                    Batch = batch
                });
            }
        }

        public event TransactionEventTransactionRecalledHandler TransactionEvent_TransactionRecalled;

        /// <summary>
        /// Passes the transaction number and the recall type. The order-recall raiser below uses
        /// the same shape with an order id.
        /// </summary>
        public void OnTransactionEvent_TransactionRecalled(int transactionNumber, RecallType recallType)
        {
            if (TransactionEvent_TransactionRecalled != null)
            {
                TransactionEvent_TransactionRecalled.RaiseEvent(transactionNumber, recallType);
            }
        }

        public event TransactionEventOrderRecalledHandler TransactionEvent_OrderRecalled;

        public void OnTransactionEvent_OrderRecalled(int orderId, RecallType recallType)
        {
            if (TransactionEvent_OrderRecalled != null)
            {
                TransactionEvent_OrderRecalled.RaiseEvent(orderId, recallType);
            }
        }

        public event LayawayInvokePaymentDialogHandler Layaway_InvokePaymentDialog;

        public void OnLayaway_InvokePaymentDialog()
        {
            if (Layaway_InvokePaymentDialog != null)
            {
                Layaway_InvokePaymentDialog.RaiseEvent();
            }
        }

        public event ReceiptEventPrintedBeforeHandler ReceiptEvent_PrintedBefore;

        /// <summary>
        /// Printed-before, journal-saved-before and journal-saved all carry the same three values:
        /// transaction, printer and template ids.
        /// </summary>
        public void OnReceiptEvent_PrintedBefore(int transactionNumber, int printerNumber, int receiptTemplateID)
        {
            if (ReceiptEvent_PrintedBefore != null)
            {
                ReceiptEvent_PrintedBefore.RaiseEvent(transactionNumber, printerNumber, receiptTemplateID);
            }
        }

        public event ReceiptEventJournalSavedBeforeHandler ReceiptEvent_JournalSavedBefore;

        public void OnReceiptEvent_JournalSavedBefore(int transactionNumber, int printerNumber, int receiptTemplateID)
        {
            if (ReceiptEvent_JournalSavedBefore != null)
            {
                ReceiptEvent_JournalSavedBefore.RaiseEvent(transactionNumber, printerNumber, receiptTemplateID);
            }
        }

        public event ReceiptEventJournalSavedHandler ReceiptEvent_JournalSaved;

        public void OnReceiptEvent_JournalSaved(int transactionNumber, int printerNumber, int receiptTemplateID)
        {
            if (ReceiptEvent_JournalSaved != null)
            {
                ReceiptEvent_JournalSaved.RaiseEvent(transactionNumber, printerNumber, receiptTemplateID);
            }
        }

        public event ReceiptEventBeforeReprintHandler ReceiptEvent_BeforeReprint;

        /// <summary>
        /// The journal object goes to handlers before a reprint. Null is not filtered.
        /// </summary>
        public void OnReceiptEvent_BeforeReprint(IJournal journal)
        {
            if (ReceiptEvent_BeforeReprint != null)
            {
                ReceiptEvent_BeforeReprint.RaiseEvent(journal);
            }
        }

        public event ReceiptEventBeforePrintHandler ReceiptEvent_BeforePrint;

        /// <summary>
        /// Before-print and print carry no data, unlike ReceiptEvent_Printed, which carries the
        /// transaction number.
        /// </summary>
        public void OnReceiptEvent_BeforePrint()
        {
            if (ReceiptEvent_BeforePrint != null)
            {
                ReceiptEvent_BeforePrint.RaiseEvent();
            }
        }

        public event ReceiptEventPrintedHandler ReceiptEvent_Printed;

        public void OnReceiptEvent_Printed(int transactionNumber)
        {
            if (ReceiptEvent_Printed != null)
            {
                ReceiptEvent_Printed.RaiseEvent(transactionNumber);
            }
        }

        public event ReceiptEventPrintHandler ReceiptEvent_Print;

        public void OnReceiptEvent_Print()
        {
            if (ReceiptEvent_Print != null)
            {
                ReceiptEvent_Print.RaiseEvent();
            }
        }

        public event ReceiptEventInvokeViewCurrentDialogHandler ReceiptEvent_InvokeViewCurrentDialog;

        /// <summary>
        /// The method name drops "Invoke", but it raises ReceiptEvent_InvokeViewCurrentDialog
        /// directly, with the printer number and a new, empty EventArgs.
        /// </summary>
        public void OnReceiptEvent_ViewCurrentDialog(int printerNumber)
        {
            if (ReceiptEvent_InvokeViewCurrentDialog != null)
            {
                ReceiptEvent_InvokeViewCurrentDialog(printerNumber, new EventArgs());
            }
        }

        public event ReceiptEventXReportPrintedHandler ReceiptEvent_XReportPrinted;

        public void OnReceiptEvent_XReportPrinted()
        {
            if (ReceiptEvent_XReportPrinted != null)
            {
                ReceiptEvent_XReportPrinted.RaiseEvent();
            }
        }

        /// <summary>
        /// This obsolete event shares its handler type with ReceiptEvent_ZReportPrinted. Its name
        /// starts with "On", as the raiser methods' names do.
        /// </summary>
        [Obsolete]
        public event ReceiptEventZReportPrintedHandler OnReceiptEvent_ZReportPrinted;

        public event ReceiptEventZReportPrintedHandler ReceiptEvent_ZReportPrinted;

        /// <summary>
        /// Fires the obsolete event first and the current one second, each guarded on its own. A
        /// handler attached to both events runs twice for one completed Z report. A handler
        /// attached to only one runs once.
        /// </summary>
        public void OnBatchEvent_PrintZReportCompleted()
        {
            if (this.OnReceiptEvent_ZReportPrinted != null)
            {
                this.OnReceiptEvent_ZReportPrinted.RaiseEvent();
            }

            if (this.ReceiptEvent_ZReportPrinted != null)
            {
                this.ReceiptEvent_ZReportPrinted.RaiseEvent();
            }
        }

        public event ReceiptEventZZReportPrintedHandler ReceiptEvent_ZZReportPrinted;

        /// <summary>
        /// Raises the ZZ event only. The Z report events are left untouched.
        /// </summary>
        public void OnReceiptEvent_ZZReportPrinted()
        {
            if (ReceiptEvent_ZZReportPrinted != null)
            {
                ReceiptEvent_ZZReportPrinted.RaiseEvent();
            }
        }

        public event ReceiptEventInvokeSelectReceiptPrinterDialogHandler ReceiptEvent_InvokeSelectReceiptPrinterDialog;

        /// <summary>
        /// Forwards the journal for printer selection. The reprint variant below instead takes
        /// flags and a journal id.
        /// </summary>
        public void OnReceiptEvent_InvokeSelectReceiptPrinterDialog(IJournal journal)
        {
            if (ReceiptEvent_InvokeSelectReceiptPrinterDialog != null)
            {
                ReceiptEvent_InvokeSelectReceiptPrinterDialog.RaiseEvent(journal);
            }
        }

        public event ReceiptEventInvokeSelectReceiptPrinterForReprintDialogHandler ReceiptEvent_InvokeSelectReceiptPrinterForReprintDialog;

        /// <summary>
        /// The gift and template-selection flags are passed in the order given, followed by the
        /// journal id. No combination is rejected here.
        /// </summary>
        public void OnReceiptEvent_InvokeSelectReceiptPrinterForReprintDialog(bool isGift, bool isSelectTemplate, int journalID)
        {
            if (ReceiptEvent_InvokeSelectReceiptPrinterForReprintDialog != null)
            {
                ReceiptEvent_InvokeSelectReceiptPrinterForReprintDialog.RaiseEvent(isGift, isSelectTemplate, journalID);
            }
        }

        public event ReceiptEventInvokeSelectJournalControlHandler ReceiptEvent_InvokeSelectJournalControl;

        public void OnReceiptEvent_InvokeSelectJournalControl()
        {
            if (ReceiptEvent_InvokeSelectJournalControl != null)
            {
                ReceiptEvent_InvokeSelectJournalControl.RaiseEvent();
            }
        }

        public event ItemEventInvokeCatCodeLookupDialogHandler ItemEvent_InvokeCatCodeLookupDialog;

        /// <summary>
        /// BaseItemFactory's cache is refreshed before the lookup dialog is raised, and the refresh
        /// runs even when nobody subscribes. The category, department, department-category,
        /// general, substitute, matrix, item-matrix and lot-matrix lookups below follow the same
        /// order.
        /// </summary>
        public void OnItemEvent_InvokeCatCodeLookupDialog(string catCode)
        {
            BaseItemFactory.Instance.ForceUpdateCached();
            if (ItemEvent_InvokeCatCodeLookupDialog != null)
            {
                ItemEvent_InvokeCatCodeLookupDialog.RaiseEvent(catCode);
            }
        }

        public event ItemEventInvokeDepCodeLookupDialogHandler ItemEvent_InvokeDepCodeLookupDialog;

        /// <summary>
        /// Same refresh-then-raise order as the category lookup. Only the code passed differs.
        /// </summary>
        public void OnItemEvent_InvokeDepCodeLookupDialog(string depCode)
        {
            BaseItemFactory.Instance.ForceUpdateCached();
            if (ItemEvent_InvokeDepCodeLookupDialog != null)
            {
                ItemEvent_InvokeDepCodeLookupDialog.RaiseEvent(depCode);
            }
        }

        public event ItemEventInvokeDepCatLookupDialogHandler ItemEvent_InvokeDepCatLookupDialog;

        public void OnItemEvent_InvokeDepCatLookupDialog(string depCat)
        {
            BaseItemFactory.Instance.ForceUpdateCached();
            if (ItemEvent_InvokeDepCatLookupDialog != null)
            {
                ItemEvent_InvokeDepCatLookupDialog.RaiseEvent(depCat);
            }
        }

        public event ItemEventInvokeLookupDialogHandler ItemEvent_InvokeLookupDialog;

        /// <summary>
        /// The search text is forwarded as is after the cache refresh.
        /// </summary>
        public void OnItemEvent_InvokeLookupDialog(string searchCriteria)
        {
            BaseItemFactory.Instance.ForceUpdateCached();
            if (ItemEvent_InvokeLookupDialog != null)
            {
                ItemEvent_InvokeLookupDialog.RaiseEvent(searchCriteria);
            }
        }

        public event ItemEventInvokeLookupSubstituteDialogHandler ItemEvent_InvokeLookupSubstituteDialog;

        /// <summary>
        /// The refresh also precedes the substitute lookup. The item itself is forwarded unchanged.
        /// </summary>
        public void OnItemEvent_InvokeLookupSubstituteDialog(IItem item)
        {
            BaseItemFactory.Instance.ForceUpdateCached();
            if (ItemEvent_InvokeLookupSubstituteDialog != null)
            {
                ItemEvent_InvokeLookupSubstituteDialog.RaiseEvent(item);
            }
        }

        public event ItemEventInvokeLookupSerialDialogHandler ItemEvent_InvokeLookupSerialDialog;

        /// <summary>
        /// Unlike the other lookups, there is no cache refresh here, and the handler's bool is
        /// returned. With no subscriber the method returns false.
        /// </summary>
        public bool OnItemEvent_InvokeLookupSerialDialog(ITransactionItem item)
        {
            return ItemEvent_InvokeLookupSerialDialog != null && ItemEvent_InvokeLookupSerialDialog(item);
        }

        public event ItemEventInvokeLookupMatrixDialogHandler ItemEvent_InvokeLookupMatrixDialog;

        public void OnItemEvent_InvokeLookupMatrixDialog(string searchCriteria)
        {
            BaseItemFactory.Instance.ForceUpdateCached();
            if (ItemEvent_InvokeLookupMatrixDialog != null)
            {
                ItemEvent_InvokeLookupMatrixDialog.RaiseEvent(searchCriteria);
            }
        }

        public event ItemEventInvokeItemMatrixDialogHandler ItemEvent_InvokeItemMatrixDialog;

        /// <summary>
        /// The matrix item class is passed through after the cache refresh. The lot-matrix raiser
        /// below does the same with its own event.
        /// </summary>
        public void OnItemEvent_InvokeItemMatrixDialog(IItemClass matrixItemClass)
        {
            BaseItemFactory.Instance.ForceUpdateCached();
            if (ItemEvent_InvokeItemMatrixDialog != null)
            {
                ItemEvent_InvokeItemMatrixDialog.RaiseEvent(matrixItemClass);
            }
        }

        public event ItemEventInvokeLotMatrixSelectionDialogHandler ItemEvent_InvokeLotMatrixSelectionDialog;

        public void OnItemEvent_InvokeLotMatrixSelectionDialog(IItemClass itemClass)
        {
            BaseItemFactory.Instance.ForceUpdateCached();
            if (ItemEvent_InvokeLotMatrixSelectionDialog != null)
            {
                ItemEvent_InvokeLotMatrixSelectionDialog.RaiseEvent(itemClass);
            }
        }

        public event ItemEventInvokeEnterWeightDialog ItemEvent_InvokeEnterWeightDialog;

        /// <summary>
        /// The weight prompt does not refresh the cache. It returns the handler's result, or false
        /// when nobody listens.
        /// </summary>
        public bool OnItemEvent_InvokeEnterWeightDialog(ITransactionItem transactionItem, string unit)
        {
            return ItemEvent_InvokeEnterWeightDialog != null && ItemEvent_InvokeEnterWeightDialog(transactionItem, unit);
        }

        public event ItemEventEnteredWeightHandler ItemEvent_EnteredWeight;

        /// <summary>
        /// Forwards the entered weight as a double. Zero or negative values are not checked here.
        /// </summary>
        public void OnItemEvent_EnteredWeight(ITransactionItem transactionItem, double weight)
        {
            if (ItemEvent_EnteredWeight != null)
            {
                ItemEvent_EnteredWeight.RaiseEvent(transactionItem, weight);
            }
        }

        public event ItemEventInvokeOutOfStockDialogHandler ItemEvent_InvokeOutOfStockDialog;

        /// <summary>
        /// Defaults fill the optional arguments, and a null is always passed as the seventh
        /// delegate argument. For example, calling it with only an item passes a quantity of 1, a
        /// null price, PriceSource.None, true, false and then null. With no subscriber it returns
        /// false without showing anything.
        /// </summary>
        public bool OnItemEvent_InvokeOutOfStockDialog(IItem item, double requestedQuantity = 1D, decimal? price = null, PriceSource priceSource = PriceSource.None, bool isIgnoreRollUp = true, bool _isIncreaseItemQuantity = false)
        {
            return ItemEvent_InvokeOutOfStockDialog != null && ItemEvent_InvokeOutOfStockDialog(item, requestedQuantity, price, priceSource, isIgnoreRollUp, _isIncreaseItemQuantity, null);
        }

        #endregion Transaction Events
    }
}
