using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Extensions.AuditLog.Factories;
using SelneRia.POS.Extensions.AuditLog.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;

namespace SelneRia.POS.Extensions.AuditLog
{
    /// <summary>
    /// This class implements <see cref="SelneRia.POS.Core.Shared.Contracts.Extensions.ICustomExtension"/>.
    /// This class allows the POS Application to Export some events to the EventsManager used to extend its ability
    /// to do custom actions when an event is fired from the Engine.
    /// </summary>
    [Export(typeof(ICustomExtension))]
    [ExtensionMetadata("AuditLogController",
                       "AuditLogController",
                       "SelneRia",
                       "F2DAC854-851C-4B11-A358-4544D91103A4",
                       1,
                       0,
                       0)]
    public class AuditLogController: ICustomExtension
    {
        #region "Properties"
        /// <summary>
        /// Gets or sets the transaction.
        /// </summary>
        /// <value>
        /// The transaction.
        /// </value>
        private ITransaction Transaction { get; set; }
        #endregion "Properties"

        #region "Fields"
        /// <summary>
        /// Field initializers run before the constructor body, so this singleton is already set
        /// when the constructor checks the registration.
        /// </summary>
        ServiceProvider serviceProvider = ServiceProvider.Instance;
        /// <summary>
        /// One factory serves every audit row this controller writes.
        /// </summary>
        AuditLogFactory _auditLogFactory = new AuditLogFactory();
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="AuditLogController"/> class.
        /// This class will be the central point of the AuditLog Extension.
        /// It bind event through Transaction object and insert into DB what events are invoked.
        /// </summary>
        public AuditLogController()
        {
            // Transaction is assigned only when ITransaction is registered; otherwise it keeps its
            // default null. The subscriptions below are made only when Transaction is set, so
            // without a registered ITransaction this export loads but writes no audit rows.
            if (serviceProvider.IsRegistered(typeof(ITransaction)))
            {
                // The cast is direct, so a registered service that does not implement ITransaction
                // throws InvalidCastException here rather than leaving Transaction null.
                Transaction = (ITransaction)serviceProvider.GetService(typeof(ITransaction));
            }
            // Only these five events are subscribed, and each handler ends in
            // CreateAndSaveAuditLog, so each raise writes one audit row. The handlers are never
            // removed, so the Transaction keeps this controller reachable for as long as the
            // Transaction itself is alive.
            if (Transaction != null)
            {
                Transaction.ReceiptEvent_Printed += ReceiptEvent_Printed;
                Transaction.ReceiptEvent_InvokeJournalViewed += Transaction_ReceiptEvent_InvokeJournalViewed;
                Transaction.SecurityEvent_LoginFailed += Transaction_SecurityEvent_LoginFailed;            
                Transaction.SecurityEvent_LockedAccount += Transaction_SecurityEvent_LockedAccount;
                Transaction.SecurityEvent_InvalidLogin += Transaction_SecurityEvent_InvalidLogin;
            }
        }
        #region "Event Handlers"
        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the SecurityEvent_InvalidLogin control.
        /// </summary>
        /// <param name="userName">Entered username.</param>
        private void Transaction_SecurityEvent_InvalidLogin(string userName)
        {
            // No cashier is passed, so UserID falls back to the cashier on the current
            // transaction, or 0 if there is none. The entered user name is stored as the
            // additional info exactly as received, including null.
            CreateAndSaveAuditLog(AuditLogOperation.LoginError, userName);
        }
        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the SecurityEvent_LockedAccount control.
        /// </summary>
        /// <param name="cashier">Cashier object.</param>
        private void Transaction_SecurityEvent_LockedAccount(ICashier cashier)
        {
            // A null cashier writes nothing. A non-null one is logged as InvalidPassword, which
            // the switch stores as EmployeeLocked with "User locked" and RecordID 2; the "0"
            // passed here is not stored for that operation.
            if (cashier != null)
                CreateAndSaveAuditLog(AuditLogOperation.InvalidPassword, "0", cashier);
        }
        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the SecurityEvent_LoginFailed control.
        /// </summary>
        /// <param name="cashier">Cashier object.</param>
        private void Transaction_SecurityEvent_LoginFailed(ICashier cashier)
        {
            // A null cashier writes nothing. Supervisor is stored as AccessCode with "POS", and
            // the failed-login counter becomes the RecordID. For example, a counter of 3 gives
            // RecordID 3.
            if (cashier != null)
                CreateAndSaveAuditLog(AuditLogOperation.Supervisor, cashier.FailedLoginCounter.ToString(), cashier);
        }
        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ReceiptEvent_InvokeJournalViewed control.
        /// </summary>
        /// <param name="transactionNumber">Selected Transaction Number.</param>
        private void Transaction_ReceiptEvent_InvokeJournalViewed(int transactionNumber)
        {
            // The transaction number goes into AdditionalInfo as text, and RecordID takes the
            // current batch number. For example, receipt 1523 viewed in batch 42 gives "1523" and
            // 42.
            CreateAndSaveAuditLog(AuditLogOperation.ViewReceipt, transactionNumber.ToString());
        }
        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ReceiptEvent_Printed control.
        /// </summary>
        /// <param name="transactionNumber">The transaction number.</param>
        private void ReceiptEvent_Printed(int transactionNumber)
        {
            // Same mapping as a journal view: the transaction number is stored as text, and
            // RecordID is the current batch number.
            CreateAndSaveAuditLog(AuditLogOperation.PrintReceipt, transactionNumber.ToString());
        }
        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ItemEvent_QuantityChanged control.
        /// </summary>
        /// <param name="changedItem">The changed item.</param>
        /// <param name="oldItemQuantity">The old item quantity.</param>
        /// <param name="newItemQuantity">The new item quantity.</param>
        /// <param name="e">
        /// The <see cref="CancelEventArgs"/> instance containing the event data.
        /// </param>
        private void Transaction_ItemEvent_QuantityChanged(ITransactionItem changedItem, double oldItemQuantity, double newItemQuantity, CancelEventArgs e)
        {

        }
        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ItemEvent_PriceChanged control.
        /// </summary>
        /// <param name="changedItem">The changed item.</param>
        /// <param name="oldItemPrice">The old item price.</param>
        /// <param name="newItemPrice">The new item price.</param>
        /// <param name="oldItemPriceSource">The old item price source.</param>
        /// <param name="newItemPriceSource">The new item price source.</param>
        /// <param name="e">
        /// The <see cref="CancelEventArgs"/> instance containing the event data.
        /// </param>
        private void Transaction_ItemEvent_PriceChanged(ITransactionItem changedItem, decimal oldItemPrice, decimal newItemPrice, PriceSource oldItemPriceSource, PriceSource newItemPriceSource, CancelEventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ItemEvent_Changed control.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void Transaction_ItemEvent_Changed(ITransactionItem item, EventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ItemEvent_Deleted control.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void Transaction_ItemEvent_Deleted(ITransactionItem item, EventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ItemEvent_Added control.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void Transaction_ItemEvent_Added(ITransactionItem item, EventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the SalesRepEvent_SalesRepItemCleared control.
        /// </summary>
        /// <param name="transactionItem">The transaction item.</param>
        private void Transaction_SalesRepEvent_SalesRepItemCleared(ITransactionItem transactionItem) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the TenderEvent_Invoked control.
        /// </summary>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void Transaction_TenderEvent_Invoked(EventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the CustomerEvent_Changed control.
        /// </summary>
        /// <param name="oldCustomer">The old customer.</param>
        /// <param name="newCustomer">The new customer.</param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void Transaction_CustomerEvent_Changed(ICustomer oldCustomer, ICustomer newCustomer, EventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ItemEvent_DescriptionOverride control.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="newdescription">The newdescription.</param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void ItemEvent_DescriptionOverride(ITransactionItem item, string newdescription, EventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the CustomActionEvent control.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void CustomActionEvent(object parameter, EventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ItemEvent_QuantityOnOrderChanged control.
        /// </summary>
        /// <param name="changedItem">The changed item.</param>
        /// <param name="oldItemQuantityOnOrder">The old item quantity on order.</param>
        /// <param name="newItemQuantityOnOrder">The new item quantity on order.</param>
        /// <param name="e">
        /// The <see cref="CancelEventArgs"/> instance containing the event data.
        /// </param>
        private void ItemEvent_QuantityOnOrderChanged(ITransactionItem changedItem, double oldItemQuantityOnOrder, double newItemQuantityOnOrder, CancelEventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ItemEvent_ItemsCleared control.
        /// </summary>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void ItemEvent_ItemsCleared(EventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ItemEvent_InvokeLookupDialog control.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        private void ItemEvent_InvokeLookupDialog(string searchCriteria) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ItemEvent_InvokeLookupSubstituteDialog control.
        /// </summary>
        /// <param name="item">The item.</param>
        private void ItemEvent_InvokeLookupSubstituteDialog(IItem item) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ItemEvent_InvokeLookupSerialDialog control.
        /// </summary>
        /// <param name="item">The item.</param>
        private void ItemEvent_InvokeLookupSerialDialog(ITransactionItem item) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ItemEvent_InvokeLookupMatrixDialog control.
        /// </summary>
        private void ItemEvent_InvokeLookupMatrixDialog() { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ItemEvent_InvokeEnterWeightDialog control.
        /// </summary>
        /// <param name="transactionItem">The transaction item.</param>
        /// <param name="unit">The unit.</param>
        private void ItemEvent_InvokeEnterWeightDialog(ITransactionItem transactionItem, string unit) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ItemEvent_InvokeOutOfStockDialog control.
        /// </summary>
        /// <param name="item">The item.</param>
        private void ItemEvent_InvokeOutOfStockDialog(IItem item) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ItemEvent_InvokeEnterPriceDialog control.
        /// </summary>
        /// <param name="transactionItem">The transaction item.</param>
        private void ItemEvent_InvokeEnterPriceDialog(ITransactionItem transactionItem) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ItemEvent_InvokeItemActionsDialog control.
        /// </summary>
        /// <param name="item">The item.</param>
        private void ItemEvent_InvokeItemActionsDialog(ITransactionItem item) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the CustomerEvent_Cleared control.
        /// </summary>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void CustomerEvent_Cleared(EventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the CustomerEvent_InvokeLookupDialog control.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        /// <param name="isForce">if set to <c>true</c> [is force].</param>
        private void CustomerEvent_InvokeLookupDialog(EventArgs e, bool isForce = false) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the CustomerEvent_InvokeEnterAmountToPayDialog control.
        /// </summary>
        /// <param name="customer">The customer.</param>
        private void CustomerEvent_InvokeEnterAmountToPayDialog(ICustomer customer) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the CustomerEvent_InvokeNewDialog control.
        /// </summary>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void CustomerEvent_InvokeNewDialog(EventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the CustomerEvent_InvokeSelectShippingAddressDialog control.
        /// </summary>
        /// <param name="customer">The customer.</param>
        private void CustomerEvent_InvokeSelectShippingAddressDialog(ICustomer customer) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the CustomerEvent_InvokeEditDialog control.
        /// </summary>
        /// <param name="editCustomer">The edit customer.</param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void CustomerEvent_InvokeEditDialog(ICustomer editCustomer, EventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the CustomerEvent_SaveNew control.
        /// </summary>
        /// <param name="customer">The customer.</param>
        private void CustomerEvent_SaveNew(ICustomer customer) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the CustomerEvent_SaveEdit control.
        /// </summary>
        /// <param name="customer">The customer.</param>
        private void CustomerEvent_SaveEdit(ICustomer customer) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the TransactionEvent_PostedAfter control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
        private void TransactionEvent_PostedAfter(object sender, CancelEventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the TransactionEvent_PostedBefore control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
        private void TransactionEvent_PostedBefore(object sender, CancelEventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the TransactionEvent_TypeChanged control.
        /// </summary>
        private void TransactionEvent_TypeChanged() { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the TransactionEvent_Completed control.
        /// </summary>
        private void TransactionEvent_Completed() { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the TransactionEvent_Begin control.
        /// </summary>
        private void TransactionEvent_Begin() { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the TransactionEvent_InvokeFinishedDialog control.
        /// </summary>
        private void TransactionEvent_InvokeFinishedDialog() { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the TransactionEvent_InvokeProcessingDialog control.
        /// </summary>
        private void TransactionEvent_InvokeProcessingDialog() { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the TransactionEvent_InvokeInfoDialog control.
        /// </summary>
        /// <param name="title">The title.</param>
        private void TransactionEvent_InvokeInfoDialog(string title) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the TransactionEvent_InvokeJournalViewerDialog control.
        /// </summary>
        /// <param name="journalID">The journal ID.</param>
        private void TransactionEvent_InvokeJournalViewerDialog(int journalID) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the TransactionEvent_InvokeEReceiptDialog control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
        private void TransactionEvent_InvokeEReceiptDialog(object sender, CancelEventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the TenderEvent_Completed control.
        /// </summary>
        /// <param name="tender">The tender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void TenderEvent_Completed(ITenderEntry tender, EventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the TenderEvent_AmountChanged control.
        /// </summary>
        /// <param name="tender">The tender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void TenderEvent_AmountChanged(ITenderEntry tender, EventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the TenderEvent_InsufficientAmountOccurred control.
        /// </summary>
        private void TenderEvent_InsufficientAmountOccurred() { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the TenderEvent_ActiveTenderChanged control.
        /// </summary>
        /// <param name="selectedTenderEntry">The selected tender entry.</param>
        private void TenderEvent_ActiveTenderChanged(ITenderEntry selectedTenderEntry) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ReceiptEvent_BeforePrint control.
        /// </summary>
        private void ReceiptEvent_BeforePrint() { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ReceiptEvent_Print control.
        /// </summary>
        private void ReceiptEvent_Print() { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ReceiptEvent_XReportPrinted control.
        /// </summary>
        private void ReceiptEvent_XReportPrinted() { }

        /// <summary>
        /// Called when [receipt event z report printed].
        /// </summary>
        private void OnReceiptEvent_ZReportPrinted() { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ReceiptEvent_ZZReportPrinted control.
        /// </summary>
        private void ReceiptEvent_ZZReportPrinted() { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ReceiptEvent_InvokeViewCurrentDialog control.
        /// </summary>
        /// <param name="printerNumber">The printer number.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ReceiptEvent_InvokeViewCurrentDialog(int printerNumber, EventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the BatchEvent_Opened control.
        /// </summary>
        /// <param name="batch">The batch.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void BatchEvent_Opened(IBatch batch, EventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the BatchEvent_Closed control.
        /// </summary>
        /// <param name="batch">The batch.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void BatchEvent_Closed(IBatch batch, EventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the BatchEvent_InvokeOpenAmount control.
        /// </summary>
        private void BatchEvent_InvokeOpenAmount() { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the BatchEvent_InvokeCloseAmount control.
        /// </summary>
        private void BatchEvent_InvokeCloseAmount() { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the BatchEvent_OpenAmountEntered control.
        /// </summary>
        /// <param name="batch">The batch.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void BatchEvent_OpenAmountEntered(IBatch batch, EventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the BatchEvent_CloseAmountEntered control.
        /// </summary>
        /// <param name="batch">The batch.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void BatchEvent_CloseAmountEntered(IBatch batch, EventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the BatchEvent_InvokeXReportViewerDialog control.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void BatchEvent_InvokeXReportViewerDialog(EventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the TransactionEvent_ToggleReturnMode control.
        /// </summary>
        /// <param name="toogleOn">if set to <c>true</c> [toogle on].</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void TransactionEvent_ToggleReturnMode(bool toogleOn, EventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the OrderEvent_WorkOrderToggle control.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OrderEvent_WorkOrderToggle(EventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the TransactionEvent_ToggleSalesTransaction control.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void TransactionEvent_ToggleSalesTransaction(EventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the TransactionEvent_InvokeEnterTransactionHoldCommentDialog control.
        /// </summary>
        private void TransactionEvent_InvokeEnterTransactionHoldCommentDialog() { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the TransactionEvent_InvokeSyncDataDialogForMakeOfflineDatabase control.
        /// </summary>
        private void TransactionEvent_InvokeSyncDataDialogForMakeOfflineDatabase() { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the TransactionEvent_InvokeSyncDataDialogForTranferDataHandler control.
        /// </summary>
        private void TransactionEvent_InvokeSyncDataDialogForTranferDataHandler() { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the OrderEvent_Posted control.
        /// </summary>
        /// <param name="order">The order.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OrderEvent_Posted(IOrder order, EventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the OrderEvent_DepositOverriden control.
        /// </summary>
        /// <param name="order">The order.</param>
        /// <param name="newDeposit">The new deposit.</param>
        private void OrderEvent_DepositOverriden(IOrder order, decimal newDeposit) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the OrderEvent_InvokePickupOrderDialog control.
        /// </summary>
        /// <param name="transactionType">Type of the transaction.</param>
        /// <returns></returns>
        private bool OrderEvent_InvokePickupOrderDialog(TransactionType transactionType) { return true; }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the OrderEvent_RecallSelected control.
        /// </summary>
        /// <param name="order">The order.</param>
        /// <param name="transactionType">Type of the transaction.</param>
        private bool OrderEvent_RecallSelected(IOrder order, TransactionType transactionType) { return true; }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the OrderEvent_InvokeViewOrderHistoryDialog control.
        /// </summary>
        private void OrderEvent_InvokeViewOrderHistoryDialog() { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the TransactionEvent_InvokeRecallDialog control.
        /// </summary>
        /// <param name="recallType">Type of the recall.</param>
        private void TransactionEvent_InvokeRecallDialog(RecallType recallType) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ReceiptEvent_InvokeSelectReceiptPrinterDialog control.
        /// </summary>
        /// <param name="journal">The journal.</param>
        private void ReceiptEvent_InvokeSelectReceiptPrinterDialog(IJournal journal) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ReceiptEvent_InvokeSelectReceiptPrinterForReprintDialog control.
        /// </summary>
        /// <param name="isGift">if set to <c>true</c> [is gift].</param>
        private void ReceiptEvent_InvokeSelectReceiptPrinterForReprintDialog(bool isGift) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the OrderEvent_InvokeSelectSaveModeForRecbraneNiaderDialog control.
        /// </summary>
        /// <param name="transactionType">Type of the transaction.</param>
        /// <returns></returns>
        private bool OrderEvent_InvokeSelectSaveModeForRecbraneNiaderDialog(TransactionType transactionType) { return true; }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the OrderEvent_InvokeRecallDialog control.
        /// </summary>
        /// <param name="transactionType">Type of the transaction.</param>
        private void OrderEvent_InvokeRecallDialog(TransactionType transactionType) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the OrderEvent_InvokeOrderDueDialog control.
        /// </summary>
        private void OrderEvent_InvokeOrderDueDialog() { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the OrderEvent_InvokeOrderDepositDialog control.
        /// </summary>
        /// <param name="order">The order.</param>
        private void OrderEvent_InvokeOrderDepositDialog(IOrder order) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ItemTaxEvent_Changed control.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="itemItax">The item itax.</param>
        private void ItemTaxEvent_Changed(ITransactionItem item, IItemTax itemItax) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ItemTaxEvent_TransactionTaxChanged control.
        /// </summary>
        /// <param name="itemItax">The item itax.</param>
        private void ItemTaxEvent_TransactionTaxChanged(IItemTax itemItax) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the SalesRepEvent_InvokeLookupDialog control.
        /// </summary>
        /// <param name="applyToTransaction">if set to <c>true</c> [apply to transaction].</param>
        private void SalesRepEvent_InvokeLookupDialog(bool applyToTransaction) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the SalesRepEvent_SalesRepTransactionApplied control.
        /// </summary>
        /// <param name="salesRep">The sales rep.</param>
        private void SalesRepEvent_SalesRepTransactionApplied(ISalesRep salesRep) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the SalesRepEvent_SalesRepTransactionCleared control.
        /// </summary>
        private void SalesRepEvent_SalesRepTransactionCleared() { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the SalesRepEvent_SalesRepItemApplied control.
        /// </summary>
        /// <param name="salesRep">The sales rep.</param>
        /// <param name="transactionItem">The transaction item.</param>
        private void SalesRepEvent_SalesRepItemApplied(ISalesRep salesRep, ITransactionItem transactionItem) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the SalesRepEvent_SalesRepItemCleared control.
        /// </summary>
        private void SalesRepEvent_SalesRepItemCleared() { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ItemTaxEvent_InvokeLookupDialog control.
        /// </summary>
        /// <param name="applyToTransaction">if set to <c>true</c> [apply to transaction].</param>
        private void ItemTaxEvent_InvokeLookupDialog(bool applyToTransaction) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the TenderEvent_InvokeDialog control.
        /// </summary>
        /// <param name="transactionType">Type of the transaction.</param>
        /// <returns></returns>
        private bool TenderEvent_InvokeDialog(TransactionType transactionType) { return true; }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the TenderEvent_After control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
        private void TenderEvent_After(object sender, CancelEventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the TenderEvent_Before control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
        private void TenderEvent_Before(object sender, CancelEventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the Layaway_InvokePaymentDialog control.
        /// </summary>
        private void Layaway_InvokePaymentDialog() { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the DiscountEvent_InvokeDiscountTransactionDialog control.
        /// </summary>
        private void DiscountEvent_InvokeDiscountTransactionDialog() { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the DiscountEvent_InvokeDiscountItemDialog control.
        /// </summary>
        /// <param name="currentItemDiscount">The current item discount.</param>
        /// <param name="item">The item.</param>
        private void DiscountEvent_InvokeDiscountItemDialog(DiscountItemMethod currentItemDiscount, ITransactionItem item) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the DiscountEvent_InvokeDiscountAllItemsDialog control.
        /// </summary>
        /// <param name="allItemsDiscount">All items discount.</param>
        private void DiscountEvent_InvokeDiscountAllItemsDialog(DiscountAllItemsMethod allItemsDiscount) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the DiscountEvent_TransactionDiscountCleared control.
        /// </summary>
        private void DiscountEvent_TransactionDiscountCleared() { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the DiscountEvent_TransactionDiscountApplied control.
        /// </summary>
        private void DiscountEvent_TransactionDiscountApplied() { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the DiscountEvent_ItemDiscountApplied control.
        /// </summary>
        /// <param name="item">The item.</param>
        private void DiscountEvent_ItemDiscountApplied(ITransactionItem item) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the DiscountEvent_AllItemsDiscountApplied control.
        /// </summary>
        private void DiscountEvent_AllItemsDiscountApplied() { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ReasonCodeEvent_InvokeReasonCodeDialog control.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="isRequired">if set to <c>true</c> [is required].</param>
        private void ReasonCodeEvent_InvokeReasonCodeDialog(List<ReasonCodeType> type, bool isRequired) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ReasonCodeEvent_InvokeDiscountReasonCodeDialog control.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="isRequired">if set to <c>true</c> [is required].</param>
        /// <param name="IsApplyingAllItemsReasonCode">if set to <c>true</c> [is applying all items reason code].</param>
        /// <param name="item">The item.</param>
        private void ReasonCodeEvent_InvokeDiscountReasonCodeDialog(List<ReasonCodeType> type, bool isRequired, bool IsApplyingAllItemsReasonCode = false, ITransactionItem item = null) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ReasonCodeEvent_InvokePriceOverrideReasonCodeDialog control.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="isRequired">if set to <c>true</c> [is required].</param>
        /// <param name="newPriceToApply">The new price to apply.</param>
        private void ReasonCodeEvent_InvokePriceOverrideReasonCodeDialog(List<ReasonCodeType> type, bool isRequired, decimal? newPriceToApply = null) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ReasonCodeEvent_InvokeTaxChangeReasonCodeDialog control.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="isRequired">if set to <c>true</c> [is required].</param>
        /// <param name="IsApplyingAllItemsReasonCode">if set to <c>true</c> [is applying all items reason code].</param>
        /// <param name="item">The item.</param>
        private void ReasonCodeEvent_InvokeTaxChangeReasonCodeDialog(List<ReasonCodeType> type, bool isRequired, bool IsApplyingAllItemsReasonCode = false, ITransactionItem item = null) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ReasonCodeEvent_ItemReasonCodeApplied control.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="newReasonCode">The new reason code.</param>
        private void ReasonCodeEvent_ItemReasonCodeApplied(ITransactionItem item, IReasonCode newReasonCode) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ReasonCodeEvent_TransactionReasonCodeApplied control.
        /// </summary>
        /// <param name="newReasonCode">The new reason code.</param>
        private void ReasonCodeEvent_TransactionReasonCodeApplied(IReasonCode newReasonCode) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ChargeEvent_InvokeLookupDialog control.
        /// </summary>
        /// <param name="price">The price.</param>
        private void ChargeEvent_InvokeLookupDialog(decimal price) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the ChargeEvent_Added control.
        /// </summary>
        /// <param name="charge">The charge.</param>
        private void ChargeEvent_Added(ICharge charge) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the DrawerEvent_InvokeDropDialog control.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void DrawerEvent_InvokeDropDialog(EventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the DrawerEvent_InvokePayoutDialog control.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void DrawerEvent_InvokePayoutDialog(EventArgs e) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the CashDrawerEvent_Closed control.
        /// </summary>
        private void CashDrawerEvent_Closed() { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the SecurityEvent_InvokeLoginDialog control.
        /// </summary>
        /// <param name="canClose">if set to <c>true</c> [can close].</param>
        private void SecurityEvent_InvokeLoginDialog(bool canClose = true) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the SecurityEvent_LoginSuccess control.
        /// </summary>
        /// <param name="cashier">The cashier.</param>
        private void SecurityEvent_LoginSuccess(ICashier cashier) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the SecurityEvent_LogoutSuccess control.
        /// </summary>
        /// <param name="cashier">The cashier.</param>
        private void SecurityEvent_LogoutSuccess(ICashier cashier) { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the SecurityEvent_ShutDown control.
        /// </summary>
        private void SecurityEvent_ShutDown() { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the TransactionEvent_InvokeStartApplication control.
        /// </summary>
        private void TransactionEvent_InvokeStartApplication() { }

        /// <summary>
        /// Handles the <see cref="Transaction"/> event of the TransactionEvent_InvokeShutdownApplication control.
        /// </summary>
        private void TransactionEvent_InvokeShutdownApplication() { }
        #endregion "Event Handlers"
        #region "Methods"
        /// <summary>
        /// Create AuditLog object with parameters, make datamaping and save AuditLog informations to DB.
        /// </summary>
        /// <param name="operation">AuditLog Operation.</param>
        /// <param name="additionalInfo">AuditLog Description data.</param>
        /// <param name="cashier">Selected Cashier</param>
        private void CreateAndSaveAuditLog(AuditLogOperation operation, string additionalInfo = "0", ICashier cashier = null)
        {
            // Each call builds a new model, so no values carry over from one audit row to the
            // next.
            IAuditLog _auditLog = new AuditLogModel();
            // The UserID comes from the first of these that is available: the explicit cashier,
            // the cashier on the current transaction, then 0. The nested conditional groups to the
            // right, so the 0 applies only when both cashiers are null.
            _auditLog.UserID = cashier != null ? cashier.ID : Transaction.Cashier == null ? 0 : Transaction.Cashier.ID;
            // This is the operation as passed in. Several cases below overwrite it, so the stored
            // code can differ from the one the caller gave. For example, LoginError is stored as
            // LogoutError.
            _auditLog.Operation = (int)operation;
            // This is the local clock of the machine running the plug-in, taken when the row is
            // built rather than when it is inserted.
            _auditLog.DBDateTime = DateTime.Now;

            // Operations with no case here, and the passive ones, are saved with only UserID,
            // Operation and time set. RecordID stays null and AdditionalInfo stays null.
            switch (operation)
            {
                #region Passive Events
                //Passive Events
                case AuditLogOperation.Login:
                case AuditLogOperation.Logout:
                case AuditLogOperation.LogoutAndExit:
                case AuditLogOperation.NoSaleDrawerCount:
                case AuditLogOperation.Preview:
                case AuditLogOperation.SaleOnClose:
                case AuditLogOperation.SaleOnBlind:
                case AuditLogOperation.ZeroReceipt:
                case AuditLogOperation.TickEntry:
                case AuditLogOperation.ItemEntry:
                case AuditLogOperation.SalesRepEntry:
                case AuditLogOperation.CustomerEntry:
                case AuditLogOperation.XReportDisplayed:
                case AuditLogOperation.ZReportDisplayed:
                    break;
                #endregion Passive Events
                #region Active Events
                //Active Events
                case AuditLogOperation.ViewReceipt:
                // Transaction.BatchCurrent must be non-null for these two operations, because
                // RecordID is read from it.
                case AuditLogOperation.PrintReceipt:
                    // The caller's text is kept unchanged. The default "0" is stored when no text
                    // is given.
                    _auditLog.AdditionalInfo = additionalInfo.ToString();
                    _auditLog.RecordID = Transaction.BatchCurrent.BatchNumber;
                    break;
                #endregion Active Events
                #region Security Events
                //Security Events
                case AuditLogOperation.Password:
                    // The caller's operation is not what gets stored: this row is saved as
                    // AccessCode, with "Manager" marking where it came from.
                    _auditLog.AdditionalInfo = "Manager";
                    _auditLog.Operation = (int)AuditLogOperation.AccessCode;
                    Int32 intrecordID = 0;
                    // TryParse sets its out value to 0 on failure, so null or non-numeric text
                    // stores RecordID 0. For example, "7" gives 7 and "abc" gives 0.
                    Int32.TryParse(additionalInfo, out intrecordID);
                    _auditLog.RecordID = intrecordID;
                    break;
                case AuditLogOperation.Supervisor:
                    // This shares the AccessCode operation with the Password case. Only the "POS"
                    // text tells the two kinds of row apart.
                    _auditLog.AdditionalInfo = "POS";
                    _auditLog.Operation = (int)AuditLogOperation.AccessCode;
                    Int32 RecordID = 0;
                    // The failed-login counter arrives here as text. Any text that is not a valid
                    // Int32, including values out of range, stores 0.
                    Int32.TryParse(additionalInfo, out RecordID);
                    _auditLog.RecordID = RecordID;
                    break;
                case AuditLogOperation.LoginError:
                    // The stored operation is LogoutError, not LoginError, so queries for these
                    // rows must filter on LogoutError.
                    _auditLog.Operation = (int)AuditLogOperation.LogoutError;
                    _auditLog.RecordID = 2; // user code , we have not success info
                    // For an invalid login this is the user name that was typed, because no
                    // cashier record is available to identify the user.
                    _auditLog.AdditionalInfo = additionalInfo;
                    break;
                case AuditLogOperation.LockAccount:
                    // RecordID is left null here, unlike InvalidPassword, which stores 2 for the
                    // same EmployeeLocked operation.
                    _auditLog.AdditionalInfo = "User locked";
                    _auditLog.Operation = (int)AuditLogOperation.EmployeeLocked;
                    break;
                case AuditLogOperation.InvalidPassword:
                    // This is the path the locked-account handler takes. The additionalInfo
                    // argument is ignored and the fixed text is stored instead.
                    _auditLog.AdditionalInfo = "User locked";
                    _auditLog.Operation = (int)AuditLogOperation.EmployeeLocked;
                    _auditLog.RecordID = 2; // user code , we have not success info
                    break;
                    #endregion Security Events
            }
            // Exactly one row is inserted per call. The boolean result is not read, so this method
            // returns the same way whether the insert succeeded or not.
            _auditLogFactory.AuditLog_Save(_auditLog);
        }
        #endregion
    }
}
