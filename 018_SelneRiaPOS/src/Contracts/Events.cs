/*
 * Declares the delegate types that the POS events use, grouped by prefix: items, taxes, orders,
 * reason codes, receipts, register, sales reps, security, tenders, time clock, transactions,
 * vouchers and receipt email. Several come in Before and After pairs with matching parameters.
 * Delegates whose last parameter is a CancelEventArgs give a subscriber a Cancel flag to ask that
 * the step not go ahead. Delegates that return bool or an item hand an answer back to whoever
 * raised the event.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Mail;
namespace SelneRia.POS.Contracts
{
    /// <summary>
    /// Passes both the old and the new quantity so a handler can compare them: 2 to 5 is an
    /// increase of 3. Quantities are double, so fractional amounts such as 1.5 can pass. Setting
    /// e.Cancel to true asks the raiser not to keep the new value.
    /// </summary>
    public delegate void ItemEventQuantityChangedHandler(ITransactionItem changedItem, double oldItemQuantity, double newItemQuantity, CancelEventArgs e);
    public delegate void ItemEventSelectionChangedHandler(ITransactionItem item, EventArgs e);
    /// <summary>
    /// Same shape as the quantity change but for the quantity on order, so a subscriber to one does
    /// not receive the other.
    /// </summary>
    public delegate void ItemEventQuantityOnOrderChangedHandler(ITransactionItem changedItem, double oldItemQuantityOnOrder, double newItemQuantityOnOrder, CancelEventArgs e);
    /// <summary>
    /// Carries the price and its PriceSource both before and after, so a handler can tell a change
    /// of amount from a change of source, for instance the same 9.99 now marked with a different
    /// PriceSource.
    /// </summary>
    public delegate void ItemEventPriceChangedHandler(ITransactionItem changedItem, decimal oldItemPrice, decimal newItemPrice, PriceSource oldItemPriceSource, PriceSource newItemPriceSource, CancelEventArgs e);

    /// <summary>
    /// Gives the item together with its tax, while the transaction-level variant below receives
    /// only the tax.
    /// </summary>
    public delegate void ItemTaxEventChangedHandler(ITransactionItem item, IItemTax itemItax);
    public delegate void ItemTaxEventInvokeLookupDialogHandler(bool applyToTransaction);
    public delegate void ItemTaxEventInvokeSelectSalesTaxesDialogHandler();
    public delegate void ItemTaxEventTransactionTaxChangedHandler(IItemTax itemItax);

    public delegate void LayawayInvokePaymentDialogHandler();

    public delegate void LicenseEventInvokeDialogHandler();

    public delegate void OfflineEventSyncProgressChanged(int value);
    public delegate void OfflineEventTranferDataProgressChanged(string value);

    public delegate void OpeningAmountsEventTenderCompleted();
    public delegate void OpeningAmountsEventTenderEntryChanged(ITenderEntry tenderEntry);

    public delegate void OrderEventDepositOverriddenHandler(IOrder order, decimal newDeposit);
    /// <summary>
    /// With several subscribers, a bool delegate returns only the last subscriber's result, so a
    /// raiser that needs every answer must walk GetInvocationList.
    /// </summary>
    public delegate bool OrderEventInvokeExpiredOrderDialogHandler(IOrder order, TransactionType transactionType);
    public delegate void OrderEventInvokeOrderDepositHandler(IOrder order);
    public delegate void OrderEventInvokeOrderDueHandler();
    public delegate bool OrderEventInvokePickupOrderDialogHandler(TransactionType transactionType);
    public delegate void OrderEventInvokeViewOrderHistoryDialogHandler();
    public delegate void OrderEventInvokeRecallDialogHandler(TransactionType transactionType);
    public delegate void OrderEventPostedHandler(IOrder order, EventArgs e);
    public delegate bool OrderEventRecallSelectedHandler(IOrder order, TransactionType transactionType);
    public delegate bool OrderEventInvokeSelectSaveModeForRecbraneNiaderDialogHandler(TransactionType transactionType);
    public delegate void OrderEventWorkOrderToggleHandler(EventArgs e);
    /// <summary>
    /// The Before and After cancel delegates both carry CancelEventArgs, while CancelCancelled
    /// below receives just the order and so offers no Cancel flag.
    /// </summary>
    public delegate void OrderEvent_CancelAfter(IOrder order, CancelEventArgs e);
    public delegate void OrderEvent_CancelBefore(IOrder order, CancelEventArgs e);
    public delegate void OrderEvent_CancelCancelled(IOrder order);

    /// <summary>
    /// Optional parameters apply when the delegate is invoked, so a raiser can pass only the reason
    /// code types and isRequired. The rest default to false, null and false, and callbackAction is
    /// an Action&lt;Object&gt; that defaults to null.
    /// </summary>
    public delegate void ReasonCodeEventInvokeDiscountReasonCodeDialogHandler(List<ReasonCodeType> type, bool isRequired, bool IsApplyingAllItemsReasonCode = false, ITransactionItem item = null, bool IsApplyingMultipleItem = false, Action<Object> callbackAction = null);
    public delegate void ReasonCodeEventInvokeTaxChangeReasonCodeDialogHandler(List<ReasonCodeType> type, bool isRequired, bool IsApplyingAllItemsReasonCode = false, ITransactionItem item = null, bool IsApplyingMultipleItem = false, Action<Object> callbackAction = null);
    /// <summary>
    /// Differs from the discount and tax variants by carrying a nullable newPriceToApply instead of
    /// the item flags; the default is null, meaning no price is passed.
    /// </summary>
    public delegate void ReasonCodeEventInvokePriceOverrideReasonCodeDialogHandler(List<ReasonCodeType> type, bool isRequired, decimal? newPriceToApply = null, Action<Object> callbackAction = null);
    public delegate void ReasonCodeEventInvokeReasonCodeDialogHandler(List<ReasonCodeType> type, bool isRequired, ITransactionItem item = null, Action<Object> callbackAction = null);

    /// <summary>
    /// The item and transaction variants differ only in whether the ITransactionItem is passed
    /// along with the new IReasonCode.
    /// </summary>
    public delegate void ReasonCodeEventItemReasonCodeAppliedHandler(ITransactionItem item, IReasonCode newReasonCode);
    public delegate void ReasonCodeEventTransactionReasonCodeAppliedHandler(IReasonCode newReasonCode);

    public delegate void ReceiptEventBeforePrintHandler();
    /// <summary>
    /// Unlike the parameterless before-print delegate, the reprint variant receives an IJournal.
    /// </summary>
    public delegate void ReceiptEventBeforeReprintHandler(IJournal journal);

    public delegate void ReceiptEventInvokeJournalViewedHandler(int transactionNumber);

    public delegate void ReceiptEventInvokeSelectJournalControlHandler();

    public delegate void ReceiptEventInvokeSelectReceiptPrinterDialogHandler(IJournal journal);

    /// <summary>
    /// Identifies the reprint by journalID rather than by transaction number, with flags for gift
    /// and for template selection.
    /// </summary>
    public delegate void ReceiptEventInvokeSelectReceiptPrinterForReprintDialogHandler(bool isGift, bool isSelectTemplate, int journalID);

    public delegate void ReceiptEventInvokeViewCurrentDialogHandler(int printerNumber, EventArgs e);

    /// <summary>
    /// JournalSavedBefore, JournalSaved and PrintedBefore share the (transactionNumber,
    /// printerNumber, receiptTemplateID) shape, while ReceiptEventPrintedHandler carries only the
    /// transaction number.
    /// </summary>
    public delegate void ReceiptEventJournalSavedBeforeHandler(int transactionNumber, int printerNumber, int receiptTemplateID);
    public delegate void ReceiptEventJournalSavedHandler(int transactionNumber, int printerNumber, int receiptTemplateID);
    public delegate void ReceiptEventPrintHandler();
    public delegate void ReceiptEventPrintedBeforeHandler(int transactionNumber, int printerNumber, int receiptTemplateID);
    public delegate void ReceiptEventPrintedHandler(int transactionNumber);
    public delegate void ReceiptEventXReportPrintedHandler();
    public delegate void ReceiptEventZReportPrintedHandler();
    public delegate void ReceiptEventZZReportPrintedHandler();

    public delegate bool RegisterEventInvokeDropAmountDialogEvent();
    public delegate bool RegisterEventInvokePayoutDialogEvent();

    public delegate void SalesRepEventInvokeLookupDialogHandler(bool applyToTransaction);
    public delegate void SalesRepEventItemSalesRepApplied(ISalesRep salesRep, ITransactionItem transactionItem);
    public delegate void SalesRepEventItemSalesRepCleared(ITransactionItem transactionItem);
    public delegate void SalesRepEventTransactionSalesRepApplied(ISalesRep salesRep);
    public delegate void SalesRepEventTransactionSalesRepCleared();

    public delegate void SecurityEventCashierOverrideLoginSuccessHandler(ICashier cashier);
    public delegate void SecurityEventCashierOverrideLogoutSuccessHandler(ICashier cashier);
    public delegate void SecurityEventInvalidLoginEventHandler(string userName);
    public delegate void SecurityEventInvokeCashierOverrideLoginDialogHandler();
    /// <summary>
    /// The default of true applies when the delegate is invoked without an argument, so the login
    /// dialog handler gets canClose true unless false is passed.
    /// </summary>
    public delegate void SecurityEventInvokeLicenseDialogHandler(bool showSwitchMessage = true);
    public delegate void SecurityEventInvokeLoginDialogHandler(bool canClose = true);
    public delegate void SecurityEventLockedAccountHandler(ICashier cashier);
    public delegate void SecurityEventLoginFailedEventHandler(ICashier cashier);
    public delegate void SecurityEventLoginSuccessEventHandler(ICashier cashier);
    public delegate void SecurityEventLogoutSuccessHandler(ICashier cashier);
    public delegate void SecurityEventShutDownHandler();

    /// <summary>
    /// Pay and void each have a cancellable Before taking the amount and a CancelEventArgs, an
    /// After with the same amount, and a Cancelled delegate that gets only the tender.
    /// </summary>
    public delegate void SequentialTenderEventAfterPayHandler(ITenderEntry tender, decimal amountToPay);
    public delegate void SequentialTenderEventAfterVoidHandler(ITenderEntry tender, decimal amountToVoid);
    public delegate void SequentialTenderEventBeforePayHandler(ITenderEntry tender, decimal amountToPay, CancelEventArgs e);
    public delegate void SequentialTenderEventBeforeVoidHandler(ITenderEntry tender, decimal amountToVoid, CancelEventArgs e);
    /// <summary>
    /// ForceCancel carries only the CancelEventArgs, with no tender or amount.
    /// </summary>
    public delegate void SequentialTenderEventForceCancelHandler(CancelEventArgs e);
    public delegate void SequentialTenderEventInvokeDialogHandler(ITenderEntry tender);
    public delegate void SequentialTenderEventPayCancelledHandler(ITenderEntry tender);
    public delegate void SequentialTenderEventVoidCancelledHandler(ITenderEntry tender);

    public delegate void ShipToEventAddedHandler(IShippingAddress shippingAddress);
    /// <summary>
    /// Passes both the original and the edited address, so a handler can compare them.
    /// </summary>
    public delegate void ShipToEventEditedHandler(IShippingAddress originalShippingAddress, IShippingAddress editedShippingAddress);
    public delegate void ShipToEventRemovedHandler(IShippingAddress shippingAddress);

    public delegate void TenderEventActiveTenderChangedHandler(ITenderEntry selectedTenderEntry);
    public delegate void TenderEventAfterHandler();
    public delegate void TenderEventAmountChangedHandler(ITenderEntry tender, EventArgs e);
    public delegate void TenderEventBeforeHandler();
    public delegate void TenderEventBeginHandler();
    public delegate void TenderEventCancelledHandler();
    public delegate void TenderEventCompletedHandler(ITenderEntry tender, EventArgs e);
    public delegate void TenderEventInsufficientAmountOccurred();
    public delegate bool TenderEventInvokeDialogHandler(TransactionType transactionType);
    public delegate void TenderEventInvokedHandler(EventArgs e);
    public delegate void TenderEventZeroTotalOccurred();

    public delegate void TimeClockEventInvokeDialogHandler();
    public delegate void TimeClockEventPunchInHandler(ITimeClock timeClock);
    public delegate void TimeClockEventPunchOutHandler(ITimeCard timeCard);
    public delegate void TimeClockEventUpdatePunchInHandler(ITimeClock timeClock);
    /// <summary>
    /// The parameter is named timeClock but is an ITimeCard, the same type that the punch-out
    /// delegate takes.
    /// </summary>
    public delegate void TimeClockEventUpdatePunchOutHandler(ITimeCard timeClock);

    public delegate void TransactionEventAppLaunchedHandler();
    public delegate void TransactionEventBeginHandler();
    public delegate void TransactionEventCancelledHandler();
    public delegate void TransactionEventCompletedHandler();

    public delegate void TransactionEventInvokeEReceiptDialogHandler(bool bUseCurrentCustomer);
    public delegate void TransactionEventInvokeEmailJournalHandler(int journalID, string htmlContent);
    public delegate void TransactionEventInvokeEnterTransactionHoldCommentDialogHandler();
    public delegate void TransactionEventInvokeFinishedDialogHandler();
    public delegate void TransactionEventInvokeInfoDialogHandler(string title);
    public delegate void TransactionEventInvokeJournalViewerDialogHandler(int journalID, int batchNumber);
    public delegate bool TransactionEventInvokeLostConnectionHandler();
    /// <summary>
    /// The on/off state arrives as a string, not a bool.
    /// </summary>
    public delegate void TransactionEventInvokeNetDisplayHandler(string onOff);
    public delegate void TransactionEventInvokeOfflineSyncDataDialogForMakeOfflineDatabaseHandler();
    public delegate void TransactionEventInvokeOfflineSyncDataDialogHandler();
    public delegate void TransactionEventInvokeProcessingDialogHandler();
    public delegate void TransactionEventInvokeRecallDialogHandler(RecallType recallType);
    public delegate void TransactionEventInvokeShutdownApplicationHandler();
    public delegate void TransactionEventInvokeStartApplicationHandler();
    /// <summary>
    /// Its argument type is written fully qualified, from the Core.Shared.Contracts.Arguments
    /// namespace, which this file does not import.
    /// </summary>
    public delegate void TransactionEventNonTenderTransactionPostedHandler(SelneRia.POS.Core.Shared.Contracts.Arguments.TransactionEventNonTenderTransactionPostedArgs args);
    public delegate void TransactionEventOrderRecalledHandler(int orderId, RecallType recallType);
    public delegate void TransactionEventPostCancelledHandler();
    public delegate void TransactionEventPostFailed();
    public delegate void TransactionEventPostedAfterHandler();
    /// <summary>
    /// Reports the posted transaction by number together with its TransactionType.
    /// </summary>
    public delegate void TransactionEventPostingCompleted(int transactionNumber, TransactionType transactionType);
    public delegate void TransactionEventPutOnHold(ITransactionHold transactionHold);
    /// <summary>
    /// The weight is a double, with no unit attached.
    /// </summary>
    public delegate void TransactionEventReadWeight(double weight);
    /// <summary>
    /// Hands the raw scanned string to subscribers, and e.Cancel lets a subscriber flag that the
    /// scan should not be handled further.
    /// </summary>
    public delegate void TransactionEventScanCompleted(string input, CancelEventArgs e);

    /// <summary>
    /// toogleOn tells the handler whether return mode is being switched on or off.
    /// </summary>
    public delegate void TransactionEventToggleReturnModeHandler(bool toogleOn, EventArgs e);
    public delegate void TransactionEventToggleSalesTransactionHandler(EventArgs e);
    public delegate void TransactionEventTransactionRecalledHandler(int transactionNumber, RecallType recallType);
    public delegate void TransactionEventTransactionSyncJobCreatedHandler();
    public delegate void TransactionEventTypeChangedHandler(TransactionType transactionType);
    public delegate void TransactionPostedBeforeEventHandler();

    public delegate void UserPreferencesEventLoadedHandler();

    public delegate void VoucherEventInvokeBalanceCheckDialogHandler();
    public delegate void VoucherEventInvokeBalanceInfoDialogHandler(IVoucher voucher);
    /// <summary>
    /// Returns one IBaseItem picked from the voucher items; with several subscribers, only the last
    /// one's pick comes back.
    /// </summary>
    public delegate IBaseItem VoucherEventInvokeSelectItemDialogHandler(System.Collections.ObjectModel.ObservableCollection<IBaseItem> voucherItems);
    public delegate bool VoucherEventInvokeVerificationDialogHandler(ITenderEntry voucherTenderEntry);

    public delegate void WebBrowserEventNavigate(string url);

    /// <summary>
    /// The failure and success delegates both carry the text and the email address; only failure
    /// adds an error string.
    /// </summary>
    public delegate void ReceiptEmailEventSendFailedHandler(string text, string email, string error);
    public delegate void ReceiptEmailEventSendRequestedHandler(int transactionNumber, int printerNumber);
    /// <summary>
    /// The Extend variant adds a journalId between the transaction number and the printer number,
    /// so its argument order differs from the plain request.
    /// </summary>
    public delegate void ReceiptEmailEventSendRequestedExtendHandler(int transactionNumber, int journalId, int printerNumber);
    public delegate void ReceiptEmailEventSendSuccessHandler(string text, string email);
    /// <summary>
    /// MailMessage is a reference type, so changes a subscriber makes to it are seen by the raiser,
    /// which holds the same message.
    /// </summary>
    public delegate void ReceiptEmailEventBeforeSendHandler(MailMessage mailMessage);
}
