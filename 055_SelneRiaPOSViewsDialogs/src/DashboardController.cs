using SelneRia.POS.Contracts;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Core.Shared.Utilities;
using SelneRia.POS.Resources;
using SelneRia.POS.Views.Dialogs.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace SelneRia.POS.Views.Dialogs
{
    /// <summary>
    /// The dialog controller implementation. This will control certain views based on events from the transaction.
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(IDashboardController))]
    [ExtensionMetadata("DashboardController", "Dashboard Launcher", "SelneRia", "2F3CC7F3-643E-4832-811C-E0F9D0A49F75", 1, 0, 1)]
    public class DashboardController : IDashboardController
    {
        /// <summary>
        /// The service provider for the application
        /// </summary>
        private ServiceProvider serviceProvider;

        /// <summary>
        /// Gets or sets the transaction.
        /// </summary>
        /// <value>The transaction.</value>
        private ITransaction Transaction { get; set; }

        /// <summary>
        /// Gets or sets the security.
        /// </summary>
        /// <value>The security.</value>
        private ISecurity Security { get; set; }

        /// <summary>
        /// Gets or sets the main view model of the dashboard
        /// </summary>
        private ITransactionViewModel TransactionViewModel { get; set; }

        /// <summary>
        /// Gets or sets the layout view.
        /// </summary>
        /// <value>The layout view.</value>
        private ILayoutView LayoutView { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardController"/> class.
        /// </summary>
        public DashboardController()
        {
            // The type mappings are registered before the IsUseDashboard check, so they exist even
            // when no events get wired up.
            this.RegisterViewTypes();
            // serviceProvider is assigned only inside this block. Every handler below is attached
            // in the same block, so serviceProvider is set whenever a handler runs.
            if (RHSettings.IsUseDashboard)
            {
                this.serviceProvider = ServiceProvider.Instance;

                // Each service is fetched only if registered; a missing one leaves its property
                // null. Handlers that touch Security or TransactionViewModel need those services
                // present.
                if (this.serviceProvider.IsRegistered(typeof(ITransaction)))
                {
                    this.Transaction = (ITransaction)this.serviceProvider.GetService(typeof(ITransaction));
                }

                if (this.serviceProvider.IsRegistered(typeof(ISecurity)))
                {
                    this.Security = (ISecurity)this.serviceProvider.GetService(typeof(ISecurity));
                }

                if (this.serviceProvider.IsRegistered(typeof(ITransactionViewModel)))
                {
                    this.TransactionViewModel = (ITransactionViewModel)this.serviceProvider.GetService(typeof(ITransactionViewModel));
                }

                if (this.serviceProvider.IsRegistered(typeof(ILayoutView)))
                {
                    this.LayoutView = (ILayoutView)this.serviceProvider.GetService(typeof(ILayoutView));
                }

                // Without a transaction service, no events are wired and this controller never
                // opens a dialog. Several of these events return a value (bool, double?,
                // IBaseItem); with a multicast delegate the raiser gets only the last subscriber's
                // return value.
                if (this.Transaction != null)
                {
                    this.Transaction.SecurityEvent_InvokeLoginDialog += new SecurityEventInvokeLoginDialogHandler(this.Transaction_InvokeLoginEvent);
                    this.Transaction.SecurityEvent_InvokeLicenseDialog += new SecurityEventInvokeLicenseDialogHandler(this.Transaction_InvokeLicenseDialogEvent);
                    this.Transaction.SecurityEvent_InvokeCashierOverrideLoginDialog += this.Transaction_SecurityEvent_InvokeCashierOverrideLoginDialog;
                    this.Transaction.BatchEvent_InvokeOpenAmount += new BatchEventInvokeOpenAmountHandler(this.Transaction_BatchEvent_InvokeOpenAmount);
                    this.Transaction.BatchEvent_InvokeCloseAmount += new BatchEventInvokeCloseAmountHandler(this.Transaction_BatchEvent_InvokeCloseAmount);
                    this.Transaction.BatchEvent_InvokeSelectBatchDialog += new BatchEventInvokeSelectBatchDialogHandler(this.Transaction_BatchEvent_InvokeSelectBatchDialog);
                    this.Transaction.CustomerEvent_InvokeDisplayHistory += new CustomerEventDisplayHistoryHandler(this.Transaction_CustomerEvent_InvokeDisplayHistory);
                    this.Transaction.CustomerEvent_InvokeLookupDialog += new CustomerEventInvokeLookupDialogHandler(this.Transaction_CustomerEvent_InvokeLookup);
                    this.Transaction.CustomerEvent_InvokeFindDialog += new CustomerEventInvokeFindDialogHandler(this.Transaction_CustomerEvent_InvokeFindDialog);
                    this.Transaction.CustomerEvent_InvokeNewDialog += new CustomerEventInvokeNewDialogtHandler(this.TransactionCustomerInvokeNewDialogEventInvoke);
                    this.Transaction.CustomerEvent_InvokeEditDialog += new CustomerEventInvokeEditDialogHandler(this.TransactionCustomerInvokeEditDialogEventInvoke);
                    this.Transaction.CustomerEvent_InvokeSelectShippingAddressDialog += new CustomerEventInvokeSelectShippingAddressControlHandler(this.Transaction_CustomerEvent_InvokeSelectShippingAddressDialog);
                    this.Transaction.ItemEvent_InvokeLookupSerialDialog += new ItemEventInvokeLookupSerialDialogHandler(this.Transaction_InvokeSerialLookupDialog);
                    this.Transaction.ItemEvent_InvokeLookupDialog += new ItemEventInvokeLookupDialogHandler(this.Transaction_ItemLookupEvent);
                    this.Transaction.ItemEvent_InvokeLookupMatrixDialog += new ItemEventInvokeLookupMatrixDialogHandler(this.Transaction_ItemMatrixLookupDialogEvent);
                    this.Transaction.ItemEvent_InvokeItemMatrixDialog += new ItemEventInvokeItemMatrixDialogHandler(this.Transaction_ItemMatrixViewpDialogEvent);
                    this.Transaction.ItemEvent_InvokeLotMatrixSelectionDialog += Transaction_ItemEvent_InvokeLotMatrixSelectionDialog;
                    this.Transaction.ItemEvent_InvokeEnterWeightDialog += new ItemEventInvokeEnterWeightDialog(this.TransactionItemInvokeEnterWeightDialogEvent);
                    this.Transaction.ItemEvent_InvokeEnterPriceDialog += new ItemEventInvokeEnterPriceDialogHandler(this.Transaction_ItemEnterPriceDialogEvent);
                    this.Transaction.ItemEvent_InvokeOutOfStockDialog += new ItemEventInvokeOutOfStockDialogHandler(this.TransactionItemInvokeOutOfStockDialogEvent);
                    this.Transaction.ItemEvent_InvokeLookupSubstituteDialog += new ItemEventInvokeLookupSubstituteDialogHandler(this.Transaction_ItemEventInvokeLookupSubstituteDialog);
                    this.Transaction.ItemEvent_InvokeDepCatLookupDialog += new ItemEventInvokeDepCatLookupDialogHandler(this.Transaction_ItemEvent_InvokeDepCatLookupDialog);
                    this.Transaction.ItemEvent_InvokeDepCodeLookupDialog += Transaction_ItemEvent_InvokeDepCodeLookupDialog;
                    this.Transaction.ItemEvent_InvokeCatCodeLookupDialog += Transaction_ItemEvent_InvokeCatCodeLookupDialog;
                    this.Transaction.ItemEvent_InvokeItemActionsDialog += new ItemEventInvokeItemActionsDialogHandler(this.TransactionItemInvokeActionsDialogEvent);
                    this.Transaction.ItemEvent_InvokeApplyItemComment += new ItemEventInvokeApplyItemCommentHandler(this.Transaction_ItemEvent_InvokeApplyItemComment);
                    this.Transaction.ItemEvent_InvokeCustomerItemSaleHistoryDialog += new ItemEventInvokeCustomerItemSaleHistoryDialogHandler(this.TransactionOnItemEventInvokeCustomerItemSaleHistoryDialog);
                    this.Transaction.SalesRepEvent_InvokeLookupDialog += new SalesRepEventInvokeLookupDialogHandler(this.Transaction_SalesRepInvokeLookupEvent);
                    this.Transaction.ItemTaxEvent_InvokeLookupDialog += new ItemTaxEventInvokeLookupDialogHandler(this.Transaction_ItemTaxInvokeLookupDialogEvent);
                    this.Transaction.ItemTaxEvent_InvokeSelectSalesTaxesDialog += new ItemTaxEventInvokeSelectSalesTaxesDialogHandler(this.Transaction_ItemTaxEvent_InvokeSelectSalesTaxesDialog);
                    this.Transaction.TenderEvent_InvokeDialog += new TenderEventInvokeDialogHandler(this.Transaction_TenderInvokeDialogEvent);
                    this.Transaction.Layaway_InvokePaymentDialog += new LayawayInvokePaymentDialogHandler(this.Transaction_LayawayInvokePaymentDialogEvent);
                    this.Transaction.TransactionEvent_Completed += new TransactionEventCompletedHandler(this.TransactionEvent_Completed);
                    this.Transaction.TransactionEvent_InvokeProcessingDialog += new TransactionEventInvokeProcessingDialogHandler(this.Transaction_TransactionEvent_InvokeProcessingDialog);
                    this.Transaction.TransactionEvent_InvokeInfoDialog += new TransactionEventInvokeInfoDialogHandler(this.Transaction_InvokeInfoDialogEvent);
                    this.Transaction.ReceiptEvent_InvokeViewCurrentDialog += new ReceiptEventInvokeViewCurrentDialogHandler(this.Transaction_ReceiptPreviewDialogEvent);
                    this.Transaction.BatchEvent_InvokeXReportViewerDialog += new BatchEventInvokeXReportViewerDialogHandler(this.TransactionBatchXReportViewerDialogEvent);
                    this.Transaction.TransactionEvent_InvokeJournalViewerDialog += new TransactionEventInvokeJournalViewerDialogHandler(this.Transaction_InvokeJournalViewerDialogEvent);
                    this.Transaction.ReceiptEvent_InvokeSelectReceiptPrinterDialog += new ReceiptEventInvokeSelectReceiptPrinterDialogHandler(this.ReceiptReceiptInvokeReceiptPrinterDialogEvent);
                    this.Transaction.ReceiptEvent_InvokeSelectReceiptPrinterForReprintDialog += new ReceiptEventInvokeSelectReceiptPrinterForReprintDialogHandler(this.ReceiptReceiptInvokeReceiptPrinterForReprintDialogEvent);
                    this.Transaction.ReceiptEvent_InvokeSelectJournalControl += new ReceiptEventInvokeSelectJournalControlHandler(this.Transaction_ReceiptEvent_InvokeSelectJournalControl);
                    this.Transaction.TransactionEvent_InvokeEmailJournal += new TransactionEventInvokeEmailJournalHandler(this.Transaction_TransactionEvent_InvokeEmailJournal);
                    this.Transaction.TransactionEvent_InvokeRecallDialog += new TransactionEventInvokeRecallDialogHandler(this.TransactionInvokeRecallDialogEvent);
                    this.Transaction.OrderEvent_InvokeSelectSaveModeForRecbraneNiaderDialog += new OrderEventInvokeSelectSaveModeForRecbraneNiaderDialogHandler(this.Transaction_OrderInvokeSelectSaveTypeForRecallOrderControl);
                    this.Transaction.OrderEvent_InvokePickupOrderDialog += new OrderEventInvokePickupOrderDialogHandler(this.Transaction_OrderInvokePickupOrderDialogEvent);
                    this.Transaction.OrderEvent_InvokeViewOrderHistoryDialog += new OrderEventInvokeViewOrderHistoryDialogHandler(this.Order_InvokeViewOrderHistoryEvent);
                    this.Transaction.OrderEvent_InvokeExpiredOrderDialog += new OrderEventInvokeExpiredOrderDialogHandler(this.Transaction_Order_InvokeExpiredOrderDialog);
                    this.Transaction.OrderEvent_InvokeRecallDialog += new OrderEventInvokeRecallDialogHandler(this.OrderInvokeRecallDialogEvent);
                    this.Transaction.OrderEvent_InvokeOrderDueDialog += new OrderEventInvokeOrderDueHandler(this.Transaction_OrderEvent_InvokeOrderDueDialog);
                    this.Transaction.OrderEvent_InvokeOrderDepositDialog += new OrderEventInvokeOrderDepositHandler(this.Transaction_OrderEvent_InvokeOrderDepositDialog);
                    this.Transaction.ChargeEvent_InvokeLookupDialog += new ChargeEventInvokeLookupDialogHandler(this.TransactionChargeInvokeLookupEvent);
                    this.Transaction.DrawerEvent_InvokeDropDialog += new DrawerEventInvokeDropDialogHandler(this.Transaction_Drawer_InvokeDropDialogEvent);
                    this.Transaction.DrawerEvent_InvokePayoutDialog += new DrawerEventInvokePayoutDialogHandler(this.Transaction_Drawer_InvokePayoutDialogEvent);
                    this.Transaction.DiscountEvent_InvokeDiscountTransactionDialog += new DiscountEventInvokeDiscountTransactionDialogHandler(this.TransactionEvent_InvokeTransactionDiscountDialog);
                    this.Transaction.DiscountEvent_InvokeDiscountItemDialog += new DiscountEventInvokeDiscountItemDialogHandler(this.TransactionDiscountEventInvokeDiscountItemDialog);
                    this.Transaction.DiscountEvent_InvokeDiscountAllItemsDialog += new DiscountEventInvokeDiscountAllItemsDialogHandler(this.TransactionDiscountEventInvokeDiscountAllItemsDialog);
                    this.Transaction.DiscountEvent_InvokeSummaryDiscountOrPriceLevelDialog += new DiscountEventInvokeSummaryDiscountOrPriceLevelDialogHandler(this.TransactionDiscountEventInvokeSummaryDiscountOrPriceLevelDialog);
                    this.Transaction.ReasonCodeEvent_InvokeReasonCodeDialog += new ReasonCodeEventInvokeReasonCodeDialogHandler(this.ReasonCodeEventInvokeReasonCodeDialog);
                    this.Transaction.ReasonCodeEvent_InvokeDiscountReasonCodeDialog += new ReasonCodeEventInvokeDiscountReasonCodeDialogHandler(this.ReasonCodeEventInvokeDiscountReasonCodeDialog);
                    this.Transaction.ReasonCodeEvent_InvokeTaxChangeReasonCodeDialog += new ReasonCodeEventInvokeTaxChangeReasonCodeDialogHandler(this.ReasonCodeEventInvokeTaxChangeReasonCodeDialog);
                    this.Transaction.ReasonCodeEvent_InvokePriceOverrideReasonCodeDialog += Transaction_ReasonCodeEvent_InvokePriceOverrideReasonCodeDialog;
                    this.Transaction.TransactionEvent_InvokeEnterTransactionHoldCommentDialog += new TransactionEventInvokeEnterTransactionHoldCommentDialogHandler(this.TransactionEnterTransactionEventInvokeEnterTransactionHoldCommentDialog);
                    this.Transaction.TransactionEvent_InvokeOfflineSyncDataDialogForMakeOfflineDatabase += new TransactionEventInvokeOfflineSyncDataDialogForMakeOfflineDatabaseHandler(this.Transaction_TransactionEvent_InvokeSyncDataDialogForMakeOfflineDatabase);
                    this.Transaction.TransactionEvent_InvokeOfflineSyncDataDialog += new TransactionEventInvokeOfflineSyncDataDialogHandler(this.Transaction_TransactionEvent_InvokeSyncDataDialogForTranferDataHandler);
                    this.Transaction.TransactionEvent_InvokeNetDisplayDialog += new TransactionEventInvokeNetDisplayHandler(this.Transaction_TransactionEvent_InvokeNetDisplayDialog);
                    this.Transaction.VoucherEvent_InvokeVerificationDialogHandler += new VoucherEventInvokeVerificationDialogHandler(this.Transaction_VoucherEvent_InvokeVerificationDialogHandler);
                    this.Transaction.VoucherEvent_InvokeBalanceCheckDialogHandler += new VoucherEventInvokeBalanceCheckDialogHandler(this.Transaction_VoucherEvent_InvokeBalanceCheckDialogHandler);
                    this.Transaction.VoucherEvent_InvokeBalanceInfoDialogHandler += new VoucherEventInvokeBalanceInfoDialogHandler(this.Transaction_VoucherEvent_InvokeBalanceInfoDialogHandler);
                    this.Transaction.VoucherEvent_InvokeSelectItemDialogHandler += new VoucherEventInvokeSelectItemDialogHandler(this.Transaction_VoucherEvent_InvokeSelectItemDialogHandler);
                    this.Transaction.WAMEvent_InvokeWAMInformationDialog += new InvokeWAMInformationDialogHandler(this.Transaction_WAMEvent_InvokeWAMInformationDialog);

                    this.Transaction.ItemEvent_InvokeSelectTareDialog += new InvokeSelectTareDialogHandler(this.Transaction_TareEvent_InvokeSelectTareDialog);
                    this.Transaction.ItemEvent_InvokeEnterOpenTareDialog += new ItemEventInvokeEnterOpenTareHandler(this.Transaction_TareEvent_InvokeEnterOpenTareDialog);

                    this.Transaction.TimeClockEvent_InvokeDialog += Transaction_TimeClockEvent_InvokeDialog;
                    this.Transaction.TransactionEvent_InvokeLostConnectionHandler += Transaction_TransactionEvent_InvokeLostConnectionHandler;
                    this.Transaction.ItemEvent_InvokeItemPriceCheckerDialog += Transaction_ItemEvent_InvokeItemPriceCheckerDialog;

                    this.Transaction.LicenseEvent_InvokeDialog += Transaction_LicenseEvent_InvokeDialog;
                }
            }
        }

        private void Transaction_TransactionCancelEvent_Post(object sender, CancelEventArgs e)
        {
            e.Cancel = false;
            SelvaRel.Show("Transaction_TransactionCancelEvent_Post: e.Cancel =" + e.Cancel);
        }

        private void Transaction_TransactionEvent_PostedAfter()
        {
            SelvaRel.Show("Transaction_TransactionEvent_PostedAfter");
        }
        private void Transaction_TransactionEvent_PostedBefore()
        {
            SelvaRel.Show("Transaction_TransactionEvent_PostedBefore");
        }
        private void Transaction_TenderCancelEvent_InvokeDialog(object sender, CancelEventArgs e)
        {
            e.Cancel = false;
            SelvaRel.Show("Transaction_TenderCancelEvent_InvokeDialog: e.Cancel =" + e.Cancel);
        }

        private void Transaction_TenderEvent_After()
        {
            SelvaRel.Show("Transaction_TenderEvent_After");
        }
        private void Transaction_TenderEvent_Before()
        {
            SelvaRel.Show("Transaction_TenderEvent_Before");
        }

        private void Transaction_ItemEvent_InvokeItemPriceCheckerDialog()
        {
            ShowDialog<IItemPriceCheckerControl>();
        }

        private bool Transaction_TransactionEvent_InvokeLostConnectionHandler()
        {
            // Only a boxed true counts as reconnected; null or a non-bool result counts as not.
            var result = ShowDialog<ILostConnectionHandlerControl>();
            return result is bool && (bool)result;
        }

        private void Transaction_TimeClockEvent_InvokeDialog()
        {
            Display_TimeClock();
        }

        /// <summary>
        /// Shows the time clock dialog.
        /// </summary>
        private void Display_TimeClock()
        {
            this.ShowDialog<ITimeClockView>();
        }

        private void Transaction_ItemEvent_InvokeLotMatrixSelectionDialog(SelneRia.POS.Core.Shared.Contracts.Models.IItemClass itemClass)
        {
            Display_LotMatrixSelectionDialog(itemClass);
        }

        private void Display_LotMatrixSelectionDialog(SelneRia.POS.Core.Shared.Contracts.Models.IItemClass itemClass)
        {
            ShowDialog<ILotMatrixSelectionControl>(new InitLotMatrixSelectionArgs
            {
                ItemClass = itemClass
            });
        }

        private void Transaction_TransactionEvent_InvokeNetDisplayDialog(string onOff)
        {
            Show_NetDisplay(onOff);
        }

        private void Transaction_ItemEvent_InvokeDepCatLookupDialog(string depCat)
        {
            Display_ItemLookupDepCat(depCat);
        }

        private void Transaction_ItemEvent_InvokeCatCodeLookupDialog(string catCode)
        {
            Display_ItemLookupCatCode(catCode);
        }

        private void Transaction_ItemEvent_InvokeDepCodeLookupDialog(string depCode)
        {
            Display_ItemLookupDepCode(depCode);
        }

        private void Transaction_ItemEventInvokeLookupSubstituteDialog(IItem item)
        {
            Display_ItemLookupSubstitute(item);
        }

        /// <summary>
        /// Transactions the batch event invoke close amount.
        /// </summary>
        private void Transaction_BatchEvent_InvokeCloseAmount()
        {
            // The type is set before TenderBegin so the tender path sees a batch amount. This
            // keeps Display_TenderDialog on the classic tender control and keeps
            // Display_TransactionCompletedDialog from showing the finished dialog for this batch
            // step.
            this.Transaction.Transaction_TransactionType = TransactionType.Batch_CloseAmount;
            this.Transaction.Transaction_TenderBegin();
        }

        /// <summary>
        /// Transactions the batch event invoke open amount.
        /// </summary>
        private void Transaction_BatchEvent_InvokeOpenAmount()
        {
            // As for the close amount, the type must be set before TenderBegin so the tender and
            // completion paths treat this as a batch amount.
            this.Transaction.Transaction_TransactionType = TransactionType.Batch_OpenAmount;
            this.Transaction.Transaction_TenderBegin();

        }

        /// <summary>
        /// Invokes the processing dialog.
        /// </summary>
        private void Transaction_TransactionEvent_InvokeProcessingDialog()
        {
        }

        /// <summary>
        /// Transactions the reason code event_ transaction reason code applied.
        /// </summary>
        /// <param name="newReasonCode">The new reason code.</param>
        private void Transaction_ReasonCodeEvent_TransactionReasonCodeApplied(IReasonCode newReasonCode)
        {
        }

        /// <summary>
        /// Transactions the reason code event_ item reason code applied.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="newReasonCode">The new reason code.</param>
        private void Transaction_ReasonCodeEvent_ItemReasonCodeApplied(IItem item, IReasonCode newReasonCode)
        {
        }

        /// <summary>
        /// Transactions the discount event_ item discount applied.
        /// </summary>
        /// <param name="item">The item.</param>
        private void Transaction_DiscountEvent_ItemDiscountApplied(ITransactionItem item)
        {
        }

        /// <summary>
        /// Transactions the discount event_ all items discount applied.
        /// </summary>
        private void Transaction_DiscountEvent_AllItemsDiscountApplied()
        {
        }

        /// <summary>
        /// Transactions the discount event_ transaction discount applied.
        /// </summary>
        private void Transaction_DiscountEvent_TransactionDiscountApplied()
        {
        }

        /// <summary>
        /// Transactions the security event_ invoke cashier override login dialog.
        /// </summary>
        private void Transaction_SecurityEvent_InvokeCashierOverrideLoginDialog()
        {
            this.Display_CashierOverrideLoginDialog();
        }

        /// <summary>
        /// Transactions the order_ invoke expired order dialog.
        /// </summary>
        /// <param name="order">The order.</param>
        /// <param name="transactionType">Type of the transaction.</param>
        /// <returns>True or False</returns>
        private bool Transaction_Order_InvokeExpiredOrderDialog(SelneRia.POS.Core.Shared.Contracts.Models.IOrder order, TransactionType transactionType)
        {
            // Only the four order types have a message. Any other type leaves the label empty, and
            // the question box shows no text.
            string label = string.Empty;
            switch (transactionType)
            {
                case TransactionType.WorkOrder:
                    label = SharedConstants.DASHBOARD_ACTION_WOEXPIREDDOYOUWANTCREATENEW_MESSAGE;
                    break;
                case TransactionType.Layaway:
                    label = SharedConstants.DASHBOARD_ACTION_LAYAWAYEXPIREDDOYOUWANTCREATENEW_MESSAGE;
                    break;
                case TransactionType.BackOrder:
                    label = SharedConstants.DASHBOARD_ACTION_BOEXPIREDDOYOUWANTCREATENEW_MESSAGE;
                    break;
                case TransactionType.Quote:
                    label = SharedConstants.DASHBOARD_ACTION_QUOTEEXPIREDDOYOUWANTCREATENEW_MESSAGE;
                    break;
            }

            // The answer defaults to No, so when no main window is registered the method returns
            // false without asking.
            MessageBoxResult result = MessageBoxResult.No;
            // Re-reading the singleton here gives the same instance the constructor stored.
            this.serviceProvider = ServiceProvider.Instance;

            if (this.serviceProvider.IsRegistered(typeof(IPOSMainWindow)))
            {
                Window window = Window.GetWindow((DependencyObject)((IPOSMainWindow)this.serviceProvider.GetService(typeof(IPOSMainWindow))).GetMainWindow());
                result = SelvaRel.Show(label, "MELDADEX POS", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, false);
            }

            // Only an explicit Yes counts as agreeing to create a new order.
            return result == MessageBoxResult.Yes;
        }

        /// <summary>
        /// Transactions the tender_ after event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void Transaction_Tender_AfterEvent(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Transactions the tender_ before event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void Transaction_Tender_BeforeEvent(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Transactions the transaction posted.
        /// </summary>
        /// <param name="transaction">The transaction.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void Transaction_TransactionPosted(ITransaction transaction, EventArgs e)
        {
        }

        /// <summary>
        /// Transactions the tender completed.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void Transaction_TenderCompleted(EventArgs e)
        {
        }

        /// <summary>
        /// Transactions the order_ invoke select save type for recall order control.
        /// </summary>
        /// <param name="transactionType">Type of the transaction.</param>
        private bool Transaction_OrderInvokeSelectSaveTypeForRecallOrderControl(TransactionType transactionType)
        {
            this.Display_OrderSavePickupDialog(transactionType);

            // Returns true whatever is chosen in the save-mode dialog; the outcome is left to that
            // dialog.
            return true;
        }

        /// <summary>
        /// Invokes the license dialog event.
        /// </summary>
        private void Transaction_LicenseEvent_InvokeDialog()
        {
            this.Display_LicenseDialog();
        }

        /// <summary>
        /// Shows the net display.
        /// </summary>
        /// <param name="onOff">The on off.</param>
        private void Show_NetDisplay(string onOff)
        {
            INetDisplayView netDisplayControl = null;
            if (this.serviceProvider.IsRegistered(typeof(INetDisplayView)))
            {
                netDisplayControl = (INetDisplayView)this.serviceProvider.GetService(typeof(INetDisplayView));
            }

            // The view must be a RadWindow, because IsOpen and Close are reached through that
            // cast.
            if (netDisplayControl != null)
            {
                // With an empty or whitespace onOff the display toggles: it opens if closed and
                // closes if open. "ON" only opens a closed display, and an open one is left alone.
                // "OFF" only closes. The comparison ignores case, so "on" and "On" act like "ON".
                if ((
                    !(netDisplayControl as RadWindow).IsOpen
                    && (string.IsNullOrWhiteSpace(onOff) || onOff.ToUpper().Equals("ON"))
                    ))
                {
                    // Init is what shows the display, bound to the dashboard's transaction view
                    // model.
                    netDisplayControl.Init(this.TransactionViewModel);
                }
                else if (string.IsNullOrWhiteSpace(onOff) || onOff.ToUpper().Equals("OFF"))
                {
                    (netDisplayControl as RadWindow).Close();
                }
            }
        }

        /// <summary>
        /// Displays the cashier override login dialog.
        /// </summary>
        private void Display_CashierOverrideLoginDialog()
        {
            // The idle timer is stopped before the modal login opens; nothing in this class
            // restarts it. This path needs Security to be set.
            this.Security.Security_StopIdleTimer();
            // Cancel is always allowed for an override login, and IsCashierOverride tells the
            // login dialog it is an override, not a normal sign-in.
            this.ShowDialog<ILoginDialogView>(new InitLoginDialogArgs
            {
                CanCancel = true,
                IsCashierOverride = true
            });
        }

        /// <summary>
        /// Gets the name of the transaction type name by type enum.
        /// </summary>
        /// <param name="transactionType">Type of the transaction.</param>
        /// <returns></returns>
        private static string GetTransactionTypeNameByTypeEnum(TransactionType transactionType)
        {
            // Types not listed here give an empty name.
            string alertMessage = string.Empty;
            switch (transactionType)
            {
                case TransactionType.WorkOrder:
                    alertMessage = "Work Order";
                    break;
                case TransactionType.Layaway:
                    alertMessage = "Layaway";
                    break;
                case TransactionType.BackOrder:
                    alertMessage = "Back Order";
                    break;
                case TransactionType.Quote:
                    alertMessage = "Quote";
                    break;
                case TransactionType.Regular:
                    alertMessage = "Transaction";
                    break;
            }

            return alertMessage;
        }

        /// <summary>
        /// Transactions the item lookup event.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        private void Transaction_ItemLookupEvent(string searchCriteria)
        {
            Display_ItemLookup(searchCriteria);
        }

        /// <summary>
        /// Shows the item lookup dialog
        /// </summary>
        /// <param name="searchCriteria"></param>
        private void Display_ItemLookup(string searchCriteria)
        {
            // Each item lookup variant sets exactly one filter, so the dialog opens filtered only
            // by that value.
            this.ShowDialog<IItemLookupControl>(new InitItemLookupControlArgs
            {
                SearchCriteria = searchCriteria
            });
        }
        private void Display_ItemLookupSubstitute(IItem item)
        {
            // Passing the item as SubstituteItem makes the lookup look for substitutes for that
            // item, not run a text search.
            this.ShowDialog<IItemLookupControl>(new InitItemLookupControlArgs
            {
                SubstituteItem = item
            });
        }

        private void Display_ItemLookupDepCat(string depCat)
        {
            this.ShowDialog<IItemLookupControl>(new InitItemLookupControlArgs
            {
                DepCatFilter = depCat
            });
        }

        private void Display_ItemLookupDepCode(string code)
        {
            this.ShowDialog<IItemLookupControl>(new InitItemLookupControlArgs
            {
                DepartmentCode = code
            });
        }

        private void Display_ItemLookupCatCode(string code)
        {
            this.ShowDialog<IItemLookupControl>(new InitItemLookupControlArgs
            {
                CategoryCode = code
            });
        }

        /// <summary>
        /// Transactions the item matrix lookup dialog event.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        private void Transaction_ItemMatrixLookupDialogEvent(string criteria)
        {
            this.Display_MatrixLookupDialog(criteria);
        }

        /// <summary>
        /// Displays the matrix item lookup dialog.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        private void Display_MatrixLookupDialog(string criteria)
        {
            this.ShowDialog<IItemMatrixLookupControl>(new InitItemMatrixLookupControlArgs
            {
                SearchCriteria = criteria
            });
        }

        /// <summary>
        /// Transactions the item matrix view dialog event.
        /// </summary>
        /// <param name="matrixItemClass">The matrix item class.</param>
        private void Transaction_ItemMatrixViewpDialogEvent(SelneRia.POS.Core.Shared.Contracts.Models.IItemClass matrixItemClass)
        {
            this.Display_ItemMatrixDialog(matrixItemClass);
        }
        /// <summary>
        /// Displays the matrix item dialog.
        /// </summary>
        /// <param name="matrixItemClass">The matrix item class.</param>
        private void Display_ItemMatrixDialog(SelneRia.POS.Core.Shared.Contracts.Models.IItemClass matrixItemClass)
        {
            this.ShowDialog<IItemMatrixViewControl>(new InitItemMatrixViewControlArgs
            {
                MatrixItemClass = matrixItemClass
            });
        }

        /// <summary>
        /// Transactions the item enter price dialog event.
        /// </summary>
        /// <param name="transactionItem">The transaction item.</param>
        private bool Transaction_ItemEnterPriceDialogEvent(ITransactionItem transactionItem)
        {
            return Display_ItemEnterPriceDialog(transactionItem);
        }
        private bool Display_ItemEnterPriceDialog(ITransactionItem transactionItem)
        {
            var args = new InitItemEnterPriceControlArgs
            {
                TransactionItem = transactionItem
            };

            // Only a boxed true in DialogResult counts as a price entered; null or a non-bool
            // result counts as no price entered.
            var result = this.ShowDialog<IEnterItemPriceControl>(args);
            return result is bool && (bool)result;
        }

        private bool TransactionItemInvokeEnterWeightDialogEvent(ITransactionItem transactionItem, string unit)
        {
            return Display_EnterWeightItemDialog(transactionItem, unit);
        }

        private bool Display_EnterWeightItemDialog(ITransactionItem transactionItem, string unit)
        {
            var result = this.ShowDialog<IEnterItemWeightControl>(
                new InitEnterItemWeightControlArgs
                {
                    TransactionItem = transactionItem,
                    Unit = unit
                });

            // A dialog closed without an answer counts as the weight not being entered.
            if (result == null)
            {
                return false;
            }

            return (bool)result;
        }

        /// <summary>
        /// Transactions the item event invoke apply item comment.
        /// </summary>
        private void Transaction_ItemEvent_InvokeApplyItemComment()
        {
            Display_ItemComment();
        }

        private void Display_ItemComment()
        {
            this.ShowDialog<IItemCommentControl>();
        }

        /// <summary>
        /// Invokes the customer lookup
        /// </summary>
        /// <param name="criteria"></param>
        private void Transaction_CustomerEvent_InvokeLookup(string criteria, System.EventArgs e, bool isForce = false)
        {
            Display_CustomerLookup(criteria, isForce);
        }

        /// <summary>
        /// Displays the customer lookup
        /// </summary>
        /// <param name="criteria"></param>
        private void Display_CustomerLookup(string criteria, bool isForce = false)
        {
            // IsForce is passed straight through from the customer lookup event, where it defaults
            // to false.
            this.ShowDialog<ICustomerLookupControl>(new InitCustomerLookupControlArgs
            {
                Criteria = criteria,
                IsForce = isForce
            });
        }

        /// <summary>
        /// Transactions the charge_ invoke lookup event.
        /// </summary>
        /// <param name="price">The price.</param>
        private void TransactionChargeInvokeLookupEvent(decimal price)
        {
            this.Display_LookupChargeDialog(price);
        }

        /// <summary>
        /// Shows the lookup charge dialog
        /// </summary>
        /// <param name="price"></param>
        private void Display_LookupChargeDialog(decimal price)
        {
            this.ShowDialog<IChargeLookupControl>(new InitChargeLookupControlArgs { Price = price });
        }

        /// <summary>
        /// Transactions the tender_ invoke dialog event.
        /// </summary>
        /// <param name="transactionType">Type of the transaction.</param>
        private bool Transaction_TenderInvokeDialogEvent(TransactionType transactionType)
        {
            #region MELDADEX_POSSTANDALONE_2186: UPD-Prompt the cashier to update the Keep Deposit for Order
            /** MELDADEX_POSSTANDALONE_2186: UPD-Prompt the cashier to update the Keep Deposit for Order **/
            if (
                Transaction.IsOrder &&
                Transaction.RecallType == RecallType.Order &&
                (
                Transaction.OrderSaveType == OrderSaveType.SaveSpecifyItems ||
                Transaction.OrderSaveType == OrderSaveType.None
                )
               )
            {
                // When this check returns true, the recalled order is not tendered. The cashier is
                // told, the busy flag is cleared so the screen is usable again, and the whole
                // transaction is cancelled.
                if (Transaction.ValidateOrderByLastUpdated(Transaction.Order_RecbraneNiader))
                {
                    SelvaRel.Show(Strings.ORDER_VALIDATIONLATEST,
                        Strings.GLOBAL_RMHPOS_TITLE,
                        MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                    TransactionViewModel.IsBusy = false;
                    this.Transaction.Transaction_CancelTransaction(false);
                    return true;
                }
                // This raises the event wired to
                // Transaction_OrderInvokeSelectSaveTypeForRecallOrderControl, which opens the
                // save-mode dialog. True is returned so the caller treats the tender request as
                // handled.
                this.Transaction.OnOrderEvent_InvokeSelectSaveModeForRecbraneNiaderDialog(Transaction.Transaction_TransactionType);
                return true;
            }
            #endregion
            return this.Display_TenderDialog(transactionType);
        }

        /// <summary>
        /// Shows tender dialog
        /// </summary>
        /// <param name="transactionType"></param>
        /// <returns></returns>
        private bool Display_TenderDialog(TransactionType transactionType)
        {
            #region MELDADEX_POSSTANDALONE_2186: UPD-Prompt the cashier to update the Keep Deposit for Order
            /** MELDADEX_POSSTANDALONE_2186: UPD-Prompt the cashier to update the Keep Deposit for Order **/
            if (Transaction.IsOrder &&
                Transaction.Transaction_IsRecbraneNiader &&
                (!Transaction.TransactionItemCollection.Any() || Transaction.TransactionItemCollection.All(x => x.Quantity == 0 && x.QuantityOnBackOrder == 0))
                || Transaction.OrderSaveType == OrderSaveType.SaveAllItemsAndDepositAmount
                )
            {
                var args = new InitKeepOrderDepositControlArgs();
                var result = this.ShowDialog<IKeepOrderDepositControl>(args);

                if (result != null)
                {
                    var shouldKeepDeposit = (bool)result;
                }
            }
            #endregion

            InitTenderControlArgs args1 = new InitTenderControlArgs();

            // Total is set only for these payment types. Loyalty refunds and loyalty change take
            // the drop/payout amount, converted from float to decimal. Account payments take the
            // on-account amount. Every other type leaves Total at its default.
            if (transactionType == TransactionType.RefundLoyaltyPointPayment || transactionType == TransactionType.PayLoyaltyPointIssuedChange)
            {
                args1.Total = ConvertValueHelper.FloatToDecimal(Transaction.DropPayout.Amount);
            }
            else if (transactionType == TransactionType.AccountOnPayment)
            {
                args1.Total = Transaction.AccountOnPayment_Amount;
            }

            // If the checks fail, the save type is reset to None and the tender dialog does not
            // open. The next tender attempt then starts without a pending order save mode.
            if (!Transaction.Tender_CheckingOptions())
            {
                Transaction.OrderSaveType = OrderSaveType.None;
                return false;
            }

            // Raised only after the option checks pass and just before a tender dialog opens.
            this.Transaction.OnTenderEvent_Invoked();

            // The sequential tender dialog needs a POS profile with sequential payment enabled.
            // Batch open and close amounts always use the classic tender dialog, even then.
            if (Transaction.Configuration.Register.POSProfile != null && Transaction.Configuration.Register.POSProfile.IsSequentialPaymentEnabled
                && Transaction.Transaction_TransactionType != TransactionType.Batch_OpenAmount
                && Transaction.Transaction_TransactionType != TransactionType.Batch_CloseAmount)
            {
                ShowDialog<ITenderV2Control>(args1);
            }
            else
            {
                ShowDialog<ITenderControl>(args1);
            }
            return true;
        }

        /// <summary>
        /// Transactions the invoke journal viewer dialog event.
        /// </summary>
        /// <param name="journalID">The journal ID.</param>
        /// <param name="batchNumber">The batch number.</param>
        private void Transaction_InvokeJournalViewerDialogEvent(int journalID, int batchNumber)
        {
            this.Display_JournalDialog(journalID, batchNumber);
        }

        /// <summary>
        /// Invokes the journal dialog
        /// </summary>
        /// <param name="journalID"></param>
        /// <param name="batchNumber"></param>
        private void Display_JournalDialog(int journalID, int batchNumber)
        {
            this.ShowDialog<IJournalViewerControl>(new InitJournalViewerControlArgs
            {
                JournalID = journalID,
                BatchNumber = batchNumber
            });
        }

        /// <summary>
        /// Transactions the transaction event_ invoke email journal.
        /// </summary>
        /// <param name="journalID">The journal ID.</param>
        /// <param name="htmlContent">Content of the HTML.</param>
        private void Transaction_TransactionEvent_InvokeEmailJournal(int journalID, string htmlContent)
        {
            this.Display_EmailJournal(journalID, htmlContent);
        }

        /// <summary>
        /// Displays the email journal.
        /// </summary>
        /// <param name="journalID">The journal ID.</param>
        /// <param name="htmlContent">Content of the HTML.</param>
        private void Display_EmailJournal(int journalID, string htmlContent)
        {
            this.ShowDialog<IEmailJournalControl>(new InitEmailJournalControlArgs
            {
                JournalID = journalID,
                HTMLContent = htmlContent
            });
        }

        /// <summary>
        /// Transactions the receipt_ invoke select journal control.
        /// </summary>
        private void Transaction_ReceiptEvent_InvokeSelectJournalControl()
        {
            this.Display_SelectJournalControl();
        }

        /// <summary>
        /// Displays the select journal control.
        /// </summary>
        private void Display_SelectJournalControl()
        {
            this.ShowDialog<ISelectJournalView>();
        }

        /// <summary>
        /// Transactions the enter transaction event_ invoke enter transaction hold comment dialog.
        /// </summary>
        private void TransactionEnterTransactionEventInvokeEnterTransactionHoldCommentDialog()
        {
            this.Display_TransactionHold();
        }

        /// <summary>
        /// Shows the transaction hold dialog.
        /// </summary>
        private void Display_TransactionHold()
        {
            this.ShowDialog<IEnterTransactionOnHoldCommentControl>();
        }

        /// <summary>
        /// Transactions the tare event_ invoke select tare dialog.
        /// </summary>
        /// <param name="transactionItem">The transaction item.</param>
        private void Transaction_TareEvent_InvokeSelectTareDialog(ITransactionItem transactionItem)
        {
            this.Display_SelectTare(transactionItem);
        }

        /// <summary>
        /// Shows the select tare dialog.
        /// </summary>
        /// <param name="transactionItem">The transaction item.</param>
        private void Display_SelectTare(ITransactionItem transactionItem)
        {
            InitSelectTareControlArgs args = new InitSelectTareControlArgs();

            args.TransactionItem = transactionItem;

            this.ShowDialog<ISelectTareControl>(args);
        }

        /// <summary>
        /// Transactions the drawer_ invoke payout dialog event.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void Transaction_Drawer_InvokePayoutDialogEvent(System.EventArgs e)
        {
            // Drop and payout both open the same drop control with no argument, so nothing here
            // tells the dialog which of the two was asked for.
            this.Display_DropOrPayoutDialog();
        }

        /// <summary>
        /// Transactions the drawer_ invoke drop dialog event.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void Transaction_Drawer_InvokeDropDialogEvent(System.EventArgs e)
        {
            this.Display_DropOrPayoutDialog();
        }

        /// <summary>
        /// Displays the drop or pay out dialog.
        /// </summary>
        private void Display_DropOrPayoutDialog()
        {
            this.ShowDialog<IDropControl>();
        }

        /// <summary>
        /// Transactions the event_ invoke transaction discount dialog.
        /// </summary>
        private void TransactionEvent_InvokeTransactionDiscountDialog()
        {
            this.Display_DiscountTransactionDialog();
        }

        /// <summary>
        /// Transactions the discount event_ invoke discount all items dialog.
        /// </summary>
        /// <param name="allItemsDiscount">All items discount.</param>
        private void TransactionDiscountEventInvokeDiscountAllItemsDialog(DiscountAllItemsMethod allItemsDiscount)
        {
            this.Display_DiscountAllItemsDialog(allItemsDiscount);
        }

        /// <summary>
        /// Transactions the discount event_ invoke discount item dialog.
        /// </summary>
        /// <param name="currentItemDiscount">The current item discount.</param>
        /// <param name="item">The item.</param>
        private void TransactionDiscountEventInvokeDiscountItemDialog(DiscountItemMethod currentItemDiscount, ITransactionItem item)
        {
            this.Display_DiscountItemDialog(currentItemDiscount, item);
        }

        /// <summary>
        /// Shows the discount transaction dialog
        /// </summary>
        private void Display_DiscountTransactionDialog()
        {
            // The transaction dialog gets default arguments, so it opens in its default mode with
            // no cap set here. Its result is applied using the discount type currently stored on
            // the transaction.
            var result = this.ShowDialog<IDiscountControl>(new InitDiscountControlArgs());
            this.Transaction.SubmitFeatureDiscountForTransactionByResultDialog(this.Transaction.Transaction_DiscountMethod.DiscountType, result);
        }

        /// <summary>
        /// Shows the discount item dialog
        /// </summary>
        /// <param name="currentItemDiscount"></param>
        /// <param name="item"></param>
        private void Display_DiscountItemDialog(DiscountItemMethod currentItemDiscount, ITransactionItem item)
        {
            bool isPercent = true;
            // With a percent discount the cap stays at -1.
            decimal maximumAmount = -1; //-1 for max percent
            if (currentItemDiscount == DiscountItemMethod.AmountOffUnitPrice)
            {
                // The cap is read from Transaction.SelectedItem, not from the item argument, so a
                // selected line must exist. Example: an effective price of 12.50 limits the amount
                // off to 12.50 per unit.
                maximumAmount = this.Transaction.SelectedItem.EffectivePrice;
                isPercent = false;
            }

            // Only this dialog sets DiscountCurrentItem and SelectedTransactionItem; the all-items
            // version sets DiscountAllItems instead.
            var result = this.ShowDialog<IDiscountControl>(new InitDiscountControlArgs
            {
                IsPercent = isPercent,
                MaximumAmount = maximumAmount,
                DiscountCurrentItem = currentItemDiscount,
                SelectedTransactionItem = item
            });

            // The raw dialog result, including null when the dialog closes without an answer, goes
            // back to the transaction, which decides whether a discount applies.
            this.Transaction.SubmitFeatureDiscountForCurrentItemByResultDialog(currentItemDiscount, result);
        }

        /// <summary>
        /// Shows the discount all items dialog
        /// </summary>
        /// <param name="allItemsDiscount"></param>
        private void Display_DiscountAllItemsDialog(DiscountAllItemsMethod allItemsDiscount)
        {
            bool isPercent = true;
            decimal maximumAmount = -1; //-1 for max percent

            // Both amount-based modes are capped by the current subtotal, including the per-item
            // mode. Example: with a subtotal of 80.00, even each item's amount off is capped at
            // 80.00.
            if (allItemsDiscount == DiscountAllItemsMethod.AmountOffEachItem || allItemsDiscount == DiscountAllItemsMethod.AmountOffTransaction)
            {
                maximumAmount = this.Transaction.Transaction_SubTotal;
                isPercent = false;
            }

            var result = this.ShowDialog<IDiscountControl>(new InitDiscountControlArgs
            {
                IsPercent = isPercent,
                MaximumAmount = maximumAmount,
                DiscountAllItems = allItemsDiscount,
            });

            // As with the item discount, the result is handed back unchecked for the transaction
            // to interpret.
            this.Transaction.SubmitFeatureDiscountForAllItemsByResultDialog(allItemsDiscount, result);
        }

        /// <summary>
        /// Invokes the done event.
        /// </summary>
        private void TransactionEvent_Completed()
        {
            this.Display_TransactionCompletedDialog();
        }

        private void Display_TransactionCompletedDialog()
        {
            // Batch open and close amounts end without the transaction-finished dialog; every
            // other type shows it.
            if (this.Transaction.Transaction_TransactionType != TransactionType.Batch_OpenAmount
                && this.Transaction.Transaction_TransactionType != TransactionType.Batch_CloseAmount)
            {
                this.ShowDialog<ITransactionFinishedControl>();
            }
        }

        private double? Transaction_TareEvent_InvokeEnterOpenTareDialog(ITransactionItem item)
        {
            return this.Display_EnterOpenTareDialog(item);
        }

        /// <summary>
        /// Shows the enter open tare dialog.
        /// </summary>
        /// <param name="transactionItem">The transaction item.</param>
        private double? Display_EnterOpenTareDialog(ITransactionItem transactionItem)
        {
            var result = this.ShowDialog<IEnterOpenTareControl>(new InitEnterOpenTareControlArgs
            {
                TransactionItem = transactionItem,
                Unit = string.Empty
            });

            // The open-tare dialog answers in three ways. A bool (any value) becomes null. Any
            // other value must be a boxed double and is returned as is. No result becomes 0.
            // Example: 1.5 gives 1.5, false gives null, nothing set gives 0.
            if (result != null && result is bool)
            {
                return null;
            }
            else if (result != null)
            {
                return (double)result;
            }

            return 0;
        }

        /// <summary>
        /// Invokes the reason code dialog.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="isRequired"></param>
        /// <param name="isApplyingAllItemsReasonCode"></param>
        /// <param name="item"></param>
        private void ReasonCodeEventInvokeDiscountReasonCodeDialog(List<ReasonCodeType> type, bool isRequired, bool IsApplyingAllItemsReasonCode = false, ITransactionItem item = null, bool IsApplyingMultipleItem = false, Action<object> callbackAction = null)
        {
            // The discount and tax-change reason-code events share this path unchanged; only the
            // plain event fixes the all-items and multiple-item flags to false.
            Display_ReasonCodeDialog(type, isRequired, IsApplyingAllItemsReasonCode, item, null, IsApplyingMultipleItem, callbackAction);
        }
        private void ReasonCodeEventInvokeReasonCodeDialog(List<ReasonCodeType> type, bool isRequired, ITransactionItem item = null, Action<object> callbackAction = null)
        {
            Display_ReasonCodeDialog(type, isRequired, false, item, null, false, callbackAction);
        }
        private void ReasonCodeEventInvokeTaxChangeReasonCodeDialog(List<ReasonCodeType> type, bool isRequired, bool IsApplyingAllItemsReasonCode = false, ITransactionItem item = null, bool IsApplyingMultipleItem = false, Action<object> callbackAction = null)
        {
            Display_ReasonCodeDialog(type, isRequired, IsApplyingAllItemsReasonCode, item, null, IsApplyingMultipleItem, callbackAction);
        }
        private void Transaction_ReasonCodeEvent_InvokePriceOverrideReasonCodeDialog(List<ReasonCodeType> type, bool isRequired, decimal? newPrice = null, Action<object> callbackAction = null)
        {
            // A price override passes the new price and no item; the other reason-code events pass
            // no price.
            Display_ReasonCodeDialog(type, isRequired, false, null, newPrice, false, callbackAction);
        }
        private void Display_ReasonCodeDialog(List<ReasonCodeType> type, bool isRequired, bool IsApplyingAllItemsReasonCode = false, ITransactionItem item = null, decimal? newPrice = null, bool IsApplyingMultipleItem = false, Action<object> callback = null)
        {
            // Every reason-code event ends in this one dialog; the type list sets which codes it
            // offers.
            var result = this.ShowDialog<ISelectReasonCodeControl>(new InitSelectReasonCodeControlArgs
            {
                Types = type,
                IsRequired = isRequired,
                IsApplyingAllItemsReasonCode = IsApplyingAllItemsReasonCode,
                Item = item,
                NewPrice = newPrice,
                IsApplyingMultipleItem = IsApplyingMultipleItem
            });

            // A caller that raised the event with a callback gets the dialog's result: the chosen
            // reason code, or false when the dialog was cancelled.
            if (callback != null)
            {
                callback(result);
            }
        }

        /// <summary>
        /// Invokes the summary discount as dialog.
        /// </summary>
        private void TransactionDiscountEventInvokeSummaryDiscountOrPriceLevelDialog()
        {
            this.Display_DiscountPriceLevelDialog();
        }

        /// <summary>
        /// Shows the discount as dialog.
        /// </summary>
        private void Display_DiscountPriceLevelDialog()
        {
            this.ShowDialog<ISummaryDiscountOrPriceLevelControl>();
        }

        /// <summary>
        /// Transactions the order_ invoke order deposit.
        /// </summary>
        /// <param name="order">The order.</param>
        private void Transaction_OrderEvent_InvokeOrderDepositDialog(IOrder order)
        {
            this.Display_OrderDeposit(order);
        }

        /// <summary>
        /// Displays the order deposit dialog
        /// </summary>
        /// <param name="order"></param>
        private void Display_OrderDeposit(IOrder order)
        {
            this.ShowDialog<IOrderDepositControl>(new InitOrderDepositControlArgs
            {
                Order = order
            });
        }

        /// <summary>
        /// Transactions the on item event_ invoke price history dialog.
        /// </summary>
        private void TransactionOnItemEventInvokeCustomerItemSaleHistoryDialog()
        {
            // The history dialog needs both a selected line and a customer; otherwise the request
            // does nothing.
            if (this.Transaction.SelectedItem != null && this.Transaction.Customer != null)
            {
                this.DisplayCustomerItemSalesHistoryDialog();
            }
        }

        /// <summary>
        /// Display customer item sales history dialog
        /// </summary>
        private void DisplayCustomerItemSalesHistoryDialog()
        {
            this.ShowDialog<ICustomerItemSalesHistoryControl>();
        }

        /// <summary>
        /// Transactions the invoke login event.
        /// <param name="canCancel"></param>
        /// </summary>
        private void Transaction_InvokeLoginEvent(bool canCancel = true)
        {
            this.Display_LoginDialog(canCancel);
        }

        private void Transaction_InvokeLicenseDialogEvent(bool showSwitchMessage = true)
        {
            this.Display_LicenseDialog(showSwitchMessage);
        }

        /// <summary>
        /// Displays the login dialog
        /// </summary>
        /// <param name="canCancel"></param>
        private void Display_LoginDialog(bool canCancel)
        {
            // Same as the override login: Security must be set, and the idle timer is stopped
            // first and not restarted here.
            this.Security.Security_StopIdleTimer();
            // Whether the cashier may close the login without signing in comes from the event. Its
            // default is true.
            this.ShowDialog<ILoginDialogView>(
                new InitLoginDialogArgs
                {
                    CanCancel = canCancel
                });
        }

        private void Display_LicenseDialog(bool showSwitchMessage = true)
        {
            // The switch question is asked only when showSwitchMessage is true and no local
            // license is found. Answering No leaves before the idle timer is stopped and before
            // any dialog opens.
            if (showSwitchMessage)
            {
                if (SelneRia.POS.Models.Transaction.MELDEZOLicense.Instance.GetLocalLicense() == null)
                {
                    if (SelvaRel.Show(
                        UXResources.MSG_ASK_SWITCH_TO_LS, 
                        UXResources.License_Message_Title, 
                        MessageBoxButton.YesNo, MessageBoxImage.Question, false) 
                        == MessageBoxResult.No)
                    {
                        return;
                    }
                }
            }

            // The idle timer is stopped before the modal dialog opens; nothing in this class
            // restarts it.
            this.Security.Security_StopIdleTimer();
            // The license dialog is initialised with empty login arguments.
            this.ShowDialog<ILicenseDialogView>(new InitLoginDialogArgs());
        }

        /// <summary>
        /// Transactions the order event_ invoke order due dialog.
        /// </summary>
        private void Transaction_OrderEvent_InvokeOrderDueDialog()
        {
            this.Display_OrderDue();
        }

        /// <summary>
        /// Display order due payment dialog
        /// </summary>
        private void Display_OrderDue()
        {
            this.ShowDialog<IOrderDueControl>();
        }

        /// <summary>
        /// Transactions the batch event_ invoke select batch dialog.
        /// </summary>
        /// <param name="batchNumber">The batch number.</param>
        private void Transaction_BatchEvent_InvokeSelectBatchDialog(int batchNumber)
        {
            this.Display_SelectBatch(batchNumber);
        }

        /// <summary>
        /// Displays the select batch control.
        /// </summary>
        /// <param name="batchNumber"></param>
        private void Display_SelectBatch(int batchNumber)
        {
            // The batch number from the event is passed as the dialog's starting value.
            this.ShowDialog<ISelectBatch>(new InitSelectBatchControlArgs { BatchNumber = batchNumber });
        }

        /// <summary>
        /// Transactions the item invoke actions dialog event.
        /// </summary>
        /// <param name="transactionItem">The transaction item.</param>
        private void TransactionItemInvokeActionsDialogEvent(ITransactionItem transactionItem)
        {
            this.Display_ItemActionsDialog(transactionItem);
        }

        /// <summary>
        /// Shows the item actions dialog
        /// </summary>
        /// <param name="transactionItem"></param>
        private void Display_ItemActionsDialog(ITransactionItem transactionItem)
        {
            this.ShowDialog<IItemActionsControl>(new InitItemActionsControlArgs
            {
                TransactionItem = transactionItem
            });
        }

        private bool TransactionItemInvokeOutOfStockDialogEvent(IItem item,
            double requestedQuantity = 1, decimal? price = null,
            PriceSource priceSource = PriceSource.Item, bool isIgnoreRollUp = true,
            bool isIncreaseItemQuantity = false, ITransactionItem currentTransactionItem = null)
        {
            return Display_ItemOutOfStockDialog(item, requestedQuantity, price, priceSource, isIgnoreRollUp,
                                                isIncreaseItemQuantity, currentTransactionItem);
        }

        private bool Display_ItemOutOfStockDialog(IItem item,
            double requestedQuantity = 1, decimal? price = null,
            PriceSource priceSource = PriceSource.Item, bool isIgnoreRollUp = true,
            bool isIncreaseItemQuantity = false, ITransactionItem currentTransactionItem = null)
        {
            // Every pricing and quantity choice from the event is forwarded unchanged, so the
            // dialog can add the item the same way the caller would have.
            var result = this.ShowDialog<IItemOutOfStockControl>(new InitItemOutOfStockControlArgs
            {
                Item = item,
                RequestedQuantity = requestedQuantity,
                Price = price,
                PriceSource = priceSource,
                IsIgnoreRollUp = isIgnoreRollUp,
                IsIncreaseItemQuantity = isIncreaseItemQuantity,
                CurrentTransactionItem = currentTransactionItem,
            });

            // Only a boxed true lets the sale go ahead with the out-of-stock item; null or a
            // non-bool result counts as refusal.
            return result is bool && (bool)result;
        }

        /// <summary>
        /// Transactions the customer event_ invoke enter amount to pay dialog.
        /// </summary>
        /// <param name="customer">The customer.</param>
        private void Transaction_CustomerEvent_InvokeEnterAmountToPayDialog(ICustomer customer)
        {
            this.Display_EnterAmountToPayDialog();
        }

        /// <summary>
        /// Displays the enter amount to pay dialog.
        /// </summary>
        private void Display_EnterAmountToPayDialog()
        {
            this.ShowDialog<IEnterAmountToPayControl>();
        }

        /// <summary>
        /// Transactions the layaway_ invoke payment dialog event.
        /// </summary>
        private void Transaction_LayawayInvokePaymentDialogEvent()
        {
            this.Display_LayawayPaymentDialog();
        }

        /// <summary>
        /// Display layaway payment dialog
        /// </summary>
        private void Display_LayawayPaymentDialog()
        {
            this.ShowDialog<ILayawayPaymentControl>();
        }

        /// <summary>
        /// Displays the order save pickup dialog.
        /// </summary>
        /// <param name="transactionType">Type of the transaction.</param>
        private void Display_OrderSavePickupDialog(TransactionType transactionType)
        {
            this.ShowDialog<IOrderSaveModeDialogControl>();
        }

        /// <summary>
        /// Transactions the order_ invoke pickup order dialog event.
        /// </summary>
        /// <param name="transactionType">Type of the transaction.</param>
        private bool Transaction_OrderInvokePickupOrderDialogEvent(TransactionType transactionType)
        {
            Display_OrderPickupPartial(transactionType);

            // Returns true whatever is chosen in the pickup dialog; the outcome is left to that
            // dialog.
            return true;
        }

        /// <summary>
        /// Displays the order pickup partial.
        /// </summary>
        /// <param name="transactionType">Type of the transaction.</param>
        private void Display_OrderPickupPartial(TransactionType transactionType)
        {
            this.ShowDialog<IOrderPickUpControl>();
        }

        /// <summary>
        /// Shows the select receipt printer dialog.
        /// </summary>
        /// <param name="journal">The journal.</param>
        private void ReceiptReceiptInvokeReceiptPrinterDialogEvent(IJournal journal)
        {
            this.Display_SelectReceiptPrinterDialog(journal);
        }

        /// <summary>
        /// Display printer select dialog
        /// </summary>
        private void Display_SelectReceiptPrinterDialog(IJournal journal)
        {
            this.ShowDialog<ISelectReceiptPrinterView>(new InitSelectReceiptPrinterControlArgs { Journal = journal });
        }

        private void ReceiptReceiptInvokeReceiptPrinterForReprintDialogEvent(bool isGift, bool isSelectTemplate, int journalID)
        {
            this.Display_SelectReceiptPrinterForReprintDialog(isGift, isSelectTemplate, journalID);
        }

        private void Display_SelectReceiptPrinterForReprintDialog(bool isGift, bool isSelectTemplate, int journalID)
        {
            this.ShowDialog<ISelectReceiptPrinterView>(new InitSelectReceiptPrinterControlForReprintArgs
            {
                IsGift = isGift,
                IsSelectTemplate = isSelectTemplate,
                JournalID = journalID
            });
        }

        /// <summary>
        /// Invokes the recall dialog event.
        /// </summary>
        /// <param name="recallType">The recall type.</param>
        private void TransactionInvokeRecallDialogEvent(RecallType recallType)
        {
            this.Display_RecallTransactionDialog(recallType);
        }

        /// <summary>
        /// Shows the recall dialog for transaction
        /// </summary>
        /// <param name="recallType"></param>
        private void Display_RecallTransactionDialog(RecallType recallType)
        {
            this.ShowDialog<ITransactionRecallControl>(new InitTransactionRecallControlArgs { RecallType = recallType });
        }

        /// <summary>
        /// Transactions the order_ invoke recall dialog event.
        /// </summary>
        /// <param name="transactionType">Type of the transaction.</param>
        private void OrderInvokeRecallDialogEvent(TransactionType transactionType)
        {
            this.Display_RecallOrderDialog(transactionType);
        }

        /// <summary>
        /// Shows the recall dialog for order
        /// </summary>
        /// <param name="transactionType"></param>
        private void Display_RecallOrderDialog(TransactionType transactionType)
        {
            // Orders reuse the transaction recall dialog with RecallType.Order; the order type
            // picks which orders are listed.
            this.ShowDialog<ITransactionRecallControl>(new InitTransactionRecallControlArgs { RecallType = RecallType.Order, TransactionType = transactionType });
        }

        /// <summary>
        /// Transactions the receipt_ invoke receipt preview dialog event.
        /// </summary>
        /// <param name="printerNumber">The printer number.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void Transaction_ReceiptPreviewDialogEvent(int printerNumber, EventArgs e)
        {
            this.Display_ReceiptPreviewDialog(printerNumber, e);
        }

        /// <summary>
        /// Shows the receipt view dialog
        /// </summary>
        /// <param name="e"></param>
        private void Display_ReceiptPreviewDialog(int printerNumber, EventArgs e)
        {
            // The preview gets the current transaction's type and the printer number from the
            // event.
            this.ShowDialog<IReceiptViewControl>(new InitReceiptViewControlArgs { TransactionType = this.Transaction.Transaction_TransactionType, PrinterNumber = printerNumber });
        }

        /// <summary>
        /// Transactions the batch x report viewer dialog event.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void TransactionBatchXReportViewerDialogEvent(System.EventArgs e)
        {
            this.Display_XReportPreviewDialog(e);
        }

        /// <summary>
        /// Shows the xreport 
        /// </summary>
        /// <param name="e"></param>
        private void Display_XReportPreviewDialog(System.EventArgs e)
        {
            // The X report preview uses a fixed XReport type and leaves the printer number at its
            // default.
            this.ShowDialog<IReceiptViewControl>(new InitReceiptViewControlArgs { TransactionType = TransactionType.XReport });
        }

        /// <summary>
        /// Invokes the find customer dialog
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        /// <returns></returns>
        private bool Transaction_CustomerEvent_InvokeFindDialog(string criteria, EventArgs args)
        {
            return this.Display_FindCustomerDialog(criteria);
        }

        /// <summary>
        /// Shows the find customer control
        /// </summary>
        /// <param name="criteria"></param>
        /// <returns></returns>
        private bool Display_FindCustomerDialog(string criteria)
        {
            var result = this.ShowDialog<IFindCustomerControl>(new InitCustomerLookupControlArgs
            {
                Criteria = criteria
            });

            // A dialog closed without an answer counts as no customer found.
            return result != null && (bool)result;
        }

        /// <summary>
        /// Transactions the order_ invoke view order history event.
        /// </summary>
        private void Order_InvokeViewOrderHistoryEvent()
        {
            this.Display_OrderHistoryDialog();
        }

        /// <summary>
        /// Shows the order history control dialog
        /// </summary>
        private void Display_OrderHistoryDialog()
        {
            this.ShowDialog<IViewOrderHistoryControl>();
        }

        private void Transaction_TransactionEvent_InvokeSyncDataDialogForMakeOfflineDatabase()
        {
            this.Display_SyncData(true);
        }

        private void Transaction_TransactionEvent_InvokeSyncDataDialogForTranferDataHandler()
        {
            this.Display_SyncData(false);
        }

        private void Display_SyncData(bool isMakeOfflineDatabase)
        {
            // True builds the offline database, false transfers data; these two event handlers map
            // to those two modes.
            this.ShowDialog<ISyncDataControl>(new InitSyncDataControlArgs { IsMakeOfflineDatabase = isMakeOfflineDatabase });
        }

        /// <summary>
        /// Transactions the sales rep_ invoke lookup event.
        /// </summary>
        /// <param name="applyToTransaction">if set to <c>true</c> [apply to transaction].</param>
        private void Transaction_SalesRepInvokeLookupEvent(bool applyToTransaction)
        {
            this.Display_SelectSalesRepDialog(applyToTransaction);
        }

        /// <summary>
        /// Shows the sales rep control
        /// </summary>
        /// <param name="applyToTransaction"></param>
        private void Display_SelectSalesRepDialog(bool applyToTransaction)
        {
            this.ShowDialog<ISelectSalesRepControl>(new InitSelectSalesRepControlArgs { IsApplyToTransaction = applyToTransaction });
        }

        /// <summary>
        /// Transactions the invoke information event.
        /// </summary>
        /// <param name="title">The title.</param>
        private void Transaction_InvokeInfoDialogEvent(string title)
        {
            this.Display_InfoDialog(title);
        }

        /// <summary>
        /// Shows the information dialog.
        /// </summary>
        /// <param name="title">The title.</param>
        private void Display_InfoDialog(string title)
        {
            this.ShowDialog<ITransactionInformationControl>(new InitTransactionInformationControl
            {
                Transaction = this.Transaction,
                Title = title
            });
        }

        /// <summary>
        /// Transactions the item tax_ invoke select sales taxes dialog event.
        /// </summary>
        private void Transaction_ItemTaxEvent_InvokeSelectSalesTaxesDialog()
        {
            this.Display_SelectSalesTaxedDialog();
        }

        /// <summary>
        /// Transactions the item tax_ invoke lookup dialog event.
        /// </summary>
        /// <param name="applyToTransaction">if set to <c>true</c> [apply to transaction].</param>
        private void Transaction_ItemTaxInvokeLookupDialogEvent(bool applyToTransaction)
        {
            this.Display_SelectTaxDialog(applyToTransaction);
        }

        /// <summary>
        /// Shows the select taxes dialog.
        /// </summary>
        private void Display_SelectSalesTaxedDialog()
        {
            this.ShowDialog<ISelectSalesTaxesControl>();
        }

        /// <summary>
        /// Shows the select sales tax dialog.
        /// </summary>
        /// <param name="applyToTransaction">if set to <c>true</c> [apply to transaction].</param>
        private void Display_SelectTaxDialog(bool applyToTransaction)
        {
            // IsSelectTaxForItem is always the inverse of applyToTransaction.
            var args = new InitSelectTaxControlArgs
            {
                IsSelectTaxForItem = !applyToTransaction
            };

            // For the whole transaction, the transaction's own tax is preselected, or the
            // configured default when it has none. For one line, the line's tax is preselected, or
            // the tax from its item master when the line has none. The item path needs a selected
            // line.
            if (applyToTransaction)
            {
                args.ItemTax = this.Transaction.TransactionItemTax is null
                    ? this.Transaction.Configuration.DefaultItemTax
                    : this.Transaction.TransactionItemTax;
            }
            else if (this.Transaction.SelectedItem.ItemTax is null)
            {
                args.ItemTax = this.Transaction.SelectedItem.Item.ItemTax;
            }
            else
            {
                args.ItemTax = this.Transaction.SelectedItem.ItemTax;
            }

            this.ShowDialog<ISelectTaxControl>(args);
        }

        /// <summary>
        /// Transactions the invoke serial lookup dialog.
        /// </summary>
        /// <param name="item">The item.</param>
        private bool Transaction_InvokeSerialLookupDialog(ITransactionItem item)
        {
            return this.Display_ItemSerialLookupDialog(item);
        }

        /// <summary>
        /// invoke the serial lookup dialog.
        /// </summary>
        /// <param name="item"></param>
        private bool Display_ItemSerialLookupDialog(ITransactionItem item)
        {
            object result = null;

            // Lines with no item master take the ordinary serial lookup.
            if (item.Item != null && item.Item.IsGlobalvoucher)
            {
                // IVoucherSerialLookupControl is not among the types in RegisterViewTypes, so it
                // is used only when another component has put it in the service provider.
                // Otherwise the cashier is told and the line is refused.
                if (ServiceProvider.Instance.IsRegistered(typeof(IVoucherSerialLookupControl)))
                {
                    result = this.ShowDialog<IVoucherSerialLookupControl>(new InitItemSerialLookupControlArgs
                    {
                        TransactionItem = item
                    });
                }
                else
                {
                    SelvaRel.Show(Strings.GV_NOTENABLECENTRAL_MESSAGE,
                        Strings.GLOBAL_RMHPOS_TITLE,
                        MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                    return false;
                }
            }
            else
            {
                result = this.ShowDialog<IItemSerialLookupControl>(new InitItemSerialLookupControlArgs
                {
                    TransactionItem = item
                });
            }

            // Only a boxed true accepts the serial; null or any other value returns false.
            return result is bool && (bool)result;
        }

        /// <summary>
        /// Invokes the history dialog event
        /// </summary>
        /// <param name="customer"></param>
        private void Transaction_CustomerEvent_InvokeDisplayHistory(ICustomer customer, System.EventArgs e)
        {
            this.Display_CustomerHistory(customer);
        }

        /// <summary>
        /// Shows the customer history dialog
        /// </summary>
        /// <param name="customer"></param>
        private void Display_CustomerHistory(ICustomer customer)
        {
            // The same wizard is used for new, edit and history; DisplayHistory is what opens it
            // on the history view.
            this.ShowDialog<ICustomerWizardControl>(new InitCustomerWizardControlArgs { Customer = customer, DisplayHistory = true });
        }

        /// <summary>
        /// Invokes the new dialog event
        /// </summary>
        /// <param name="e"></param>
        private void TransactionCustomerInvokeNewDialogEventInvoke(System.EventArgs e)
        {
            // The new customer, with an account number already assigned, is created before the
            // wizard opens, so the wizard edits that object.
            ICustomer newCustomer = Transaction.Customer_CreateNewCustomerWithAccountNumber();
            this.Display_CustomerWizard(newCustomer);
        }

        /// <summary>
        /// Invokes the edit event
        /// </summary>
        /// <param name="editCustomer"></param>
        /// <param name="e"></param>
        private void TransactionCustomerInvokeEditDialogEventInvoke(ICustomer editCustomer, System.EventArgs e)
        {
            this.Display_CustomerWizard(editCustomer);
        }

        /// <summary>
        /// show the customer wizard
        /// </summary>
        /// <param name="customer"></param>
        private void Display_CustomerWizard(ICustomer customer)
        {
            this.ShowDialog<ICustomerWizardControl>(new InitCustomerWizardControlArgs { Customer = customer });
        }

        /// <summary>
        /// Transactions the customer_ invoke select shipping address dialog.
        /// </summary>
        /// <param name="customer">The customer.</param>
        private void Transaction_CustomerEvent_InvokeSelectShippingAddressDialog(ICustomer customer)
        {
            Display_Customer_SelectShippingAddress(customer);
        }

        /// <summary>
        /// Displays the customer_ select shipping address.
        /// </summary>
        /// <param name="customer">The customer.</param>
        private void Display_Customer_SelectShippingAddress(ICustomer customer)
        {
            this.ShowDialog<ISelectShippingAddressControl>(new InitSelectShippingAddressControlArgs { Customer = customer });
        }

        /// <summary>
        /// Transactions the voucher_ invoke select item dialog handler.
        /// </summary>
        /// <param name="voucherItems">The voucher items.</param>
        private IBaseItem Transaction_VoucherEvent_InvokeSelectItemDialogHandler(ObservableCollection<IBaseItem> voucherItems)
        {
            return Display_SelectVoucherItem(voucherItems);
        }

        /// <summary>
        /// Display_s the select voucher item.
        /// </summary>
        /// <param name="voucherItems">The voucher items.</param>
        private IBaseItem Display_SelectVoucherItem(ObservableCollection<IBaseItem> voucherItems)
        {
            // Null when the cashier picks nothing, or when the dialog leaves a value that is not
            // an IBaseItem.
            return this.ShowDialog<ISelectVoucherItemControl>(new InitSelectVoucherItemControlArgs { Vouchers = voucherItems }) as IBaseItem;
        }

        /// <summary>
        /// Transactions the voucher_ invoke balance check dialog handler.
        /// </summary>
        private void Transaction_VoucherEvent_InvokeBalanceCheckDialogHandler()
        {
            Display_VoucherBalanceCheck();
        }

        /// <summary>
        /// Displays the voucher balance check.
        /// </summary>
        private void Display_VoucherBalanceCheck()
        {
            this.ShowDialog<IVoucherBalanceCheckControl>();
        }

        /// <summary>
        /// Transactions the voucher_ invoke balance info dialog handler.
        /// </summary>
        /// <param name="voucher">The voucher.</param>
        private void Transaction_VoucherEvent_InvokeBalanceInfoDialogHandler(IVoucher voucher)
        {
            Display_VoucherBalanceInfo(voucher);
        }

        /// <summary>
        /// Shows the balance info dialog.
        /// </summary>
        /// <param name="voucher">The voucher.</param>
        private void Display_VoucherBalanceInfo(IVoucher voucher)
        {
            this.ShowDialog<IVoucherBalanceInfoControl>(new InitVoucherBalanceInfoControlArgs { Voucher = voucher });
        }

        /// <summary>
        /// Transactions the gift voucher_ invoke verification dialog handler.
        /// </summary>
        /// <param name="voucherTenderEntry">The voucher tender entry.</param>
        private bool Transaction_VoucherEvent_InvokeVerificationDialogHandler(ITenderEntry voucherTenderEntry)
        {
            return Display_VoucherVerification(voucherTenderEntry);
        }

        /// <summary>
        /// Displays the gift voucher verification.
        /// </summary>
        /// <param name="voucherTenderEntry">The voucher tender entry.</param>
        private bool Display_VoucherVerification(ITenderEntry voucherTenderEntry)
        {
            var result = this.ShowDialog<IVoucherVerificationControl>(new InitVoucherVerificationControlArgs { VoucherTenderEntry = voucherTenderEntry });

            // A dialog closed without an answer counts as the voucher not being verified.
            return result != null && (bool)result;
        }

        /// <summary>
        /// Transactions the WAM_ invoke WAM information dialog.
        /// </summary>
        /// <param name="e">The e.</param>
        private void Transaction_WAMEvent_InvokeWAMInformationDialog(System.EventArgs e)
        {
            this.Display_WAMInformation();
        }

        /// <summary>
        /// Display_s the WAM information.
        /// </summary>
        private void Display_WAMInformation()
        {
            this.ShowDialog<IWAMInformationView>();
        }

        /// <summary>
        /// Registers the view types.
        /// </summary>
        private void RegisterViewTypes()
        {
            // Each line maps a dialog interface to the concrete control that ShowDialog builds
            // when no instance is cached. A dialog type missing here and not in the service
            // provider cannot be opened through ShowDialog.
            TypeContainer.RegisterType<IItemLookupControl, ItemLookupControl>();
            TypeContainer.RegisterType<IItemMatrixLookupControl, ItemMatrixLookupControl>();
            TypeContainer.RegisterType<IItemMatrixViewControl, ItemMatrixViewControl>();
            TypeContainer.RegisterType<IEnterItemPriceControl, EnterItemPriceControl>();
            TypeContainer.RegisterType<IEnterItemWeightControl, EnterItemWeightControl>();
            TypeContainer.RegisterType<IItemCommentControl, SelneRia.POS.Views.Dialogs.Views.ItemCommentControl>();
            TypeContainer.RegisterType<IChargeLookupControl, ChargeLookupControl>();
            TypeContainer.RegisterType<ICustomerLookupControl, CustomerLookupControl>();
            TypeContainer.RegisterType<IJournalViewerControl, NewJournalViewerControl>();
            TypeContainer.RegisterType<IEmailJournalControl, EmailJournalControl>();
            TypeContainer.RegisterType<ISelectJournalView, SelectJournalControl>();
            TypeContainer.RegisterType<ILookupJournalControl, LookupJournalControl>();
            TypeContainer.RegisterType<ITenderControl, TenderControl>();
            TypeContainer.RegisterType<IDiscountControl, DiscountControl>();
            TypeContainer.RegisterType<IDropControl, DropControl>();
            TypeContainer.RegisterType<IEnterTransactionOnHoldCommentControl, EnterTransactionOnHoldCommentControl>();
            TypeContainer.RegisterType<ISelectTareControl, SelectTareControl>();
            TypeContainer.RegisterType<ITransactionFinishedControl, TransactionFinishedControl>();
            TypeContainer.RegisterType<IEnterOpenTareControl, EnterOpenTareControl>();
            TypeContainer.RegisterType<ISummaryDiscountOrPriceLevelControl, SummaryDiscountOrPriceLevelControl>();
            TypeContainer.RegisterType<ISelectReasonCodeControl, SelectReasonCodeControl>();
            TypeContainer.RegisterType<IOrderDepositControl, EnterOrderDepositControl>();
            TypeContainer.RegisterType<ICustomerItemSalesHistoryControl, CustomerItemSalesHistoryControl>();
            TypeContainer.RegisterType<ILoginDialogView, Core.Dialogs.LoginDialog>();
            TypeContainer.RegisterType<IOrderDueControl, OrderDueControl>();
            TypeContainer.RegisterType<ISelectBatch, SelectBatchControl>();
            TypeContainer.RegisterType<IItemActionsControl, View.Dialogs.ItemActionsControl>();
            TypeContainer.RegisterType<IItemOutOfStockControl, View.Dialogs.ItemOutOfStockControl>();
            TypeContainer.RegisterType<IEnterAmountToPayControl, EnterAmountToPayControl>();
            TypeContainer.RegisterType<ILayawayPaymentControl, LayawayPaymentControl>();
            TypeContainer.RegisterType<IOrderSaveModeDialogControl, OrderSaveModeDialogControl>();
            TypeContainer.RegisterType<IOrderPickUpControl, OrderPickUpControl>();
            TypeContainer.RegisterType<ISelectReceiptPrinterView, SelectReceiptPrinterControl>();
            TypeContainer.RegisterType<ITransactionRecallControl, TransactionRecallControl>();
            TypeContainer.RegisterType<IReceiptViewControl, NewReceiptViewControl>();
            TypeContainer.RegisterType<IFindCustomerControl, FindCustomerControl>();
            TypeContainer.RegisterType<IViewOrderHistoryControl, ViewOrderHistoryControl>();
            TypeContainer.RegisterType<ISyncDataControl, SyncDataControl>();
            TypeContainer.RegisterType<ISelectSalesRepControl, SelectSalesRepControl>();
            TypeContainer.RegisterType<ITransactionInformationControl, TransactionInformationControl>();
            TypeContainer.RegisterType<ISelectTaxControl, SelectTaxControl>();
            TypeContainer.RegisterType<IItemSerialLookupControl, ItemSerialLookupControl>();
            TypeContainer.RegisterType<ISelectShippingAddressControl, SelectShippingAddressControl>();
            TypeContainer.RegisterType<ICustomerWizardControl, CustomerWizardControl>();
            TypeContainer.RegisterType<ISelectVoucherItemControl, SelectVoucherItemControl>();
            TypeContainer.RegisterType<IVoucherBalanceCheckControl, VoucherBalanceCheckControl>();
            TypeContainer.RegisterType<IVoucherBalanceInfoControl, VoucherBalanceInfoControl>();
            TypeContainer.RegisterType<IVoucherVerificationControl, VoucherVerificationControl>();
            TypeContainer.RegisterType<IWAMInformationView, SelneRia.POS.Views.Dialogs.Views.WAMInformationView>();
            TypeContainer.RegisterType<ITimeClockView, Core.Dialogs.TimeClockDialog>();
            TypeContainer.RegisterType<ILotMatrixSelectionControl, SelneRia.POS.Views.Dialogs.Views.LotMatrixSelectionControl>(); 
            TypeContainer.RegisterType<IKeepOrderDepositControl, SelneRia.POS.Views.Dialogs.Views.KeepOrderDepositControl>();
            TypeContainer.RegisterType<ISelectSalesTaxesControl, SelectSalesTaxesControl>();
            TypeContainer.RegisterType<ILostConnectionHandlerControl, LostConnectionHandlerControl>();
            // Both tender controls are registered; Display_TenderDialog chooses between them on
            // each tender.
            TypeContainer.RegisterType<ITenderV2Control, TenderV2Control>();
            TypeContainer.RegisterType<IItemPriceCheckerControl, View.Dialogs.ItemPriceCheckerControl>();
            TypeContainer.RegisterType<ILicenseDialogView, LicenseDialog>();
        }

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <typeparam name="T">IRHControl</typeparam>
        private object ShowDialog<T>()
            where T : IRHControl
        {
            // Passes a null argument, so the control's Init receives null and must cope with
            // having no input.
            return this.ShowDialog<T>(null);
        }

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <typeparam name="T">IRHControl</typeparam>
        /// <param name="argument">The argument.</param>
        private object ShowDialog<T>(InitRHDialogArgument argument)
            where T : IRHControl
        {
            T rhControl;
            // A cached instance is reused for each dialog type, so its state from the last opening
            // carries over until Init runs again below.
            if (this.serviceProvider.IsRegistered(typeof(T)))
            {
                rhControl = (T)this.serviceProvider.GetService(typeof(T));
                // A cached UserControl that is still loaded is on screen, for example when a
                // dialog opens a second one of its own type. A fresh instance is then resolved so
                // the open one is not re-initialised under the cashier. The fresh instance is not
                // registered, so the cache keeps pointing at the first one. A cached instance that
                // is not a UserControl is always reused.
                if (((rhControl as UserControl) == null ? false : (rhControl as UserControl).IsLoaded))
                {
                    rhControl = TypeContainer.Resolve<T>();
                }
            }
            else
            {
                // On the first request for a type, the mapping from RegisterViewTypes supplies the
                // control, and it is stored in the service provider so later calls reuse it.
                rhControl = TypeContainer.Resolve<T>();
                this.serviceProvider.RegisterService(typeof(T), rhControl);
            }

            if (rhControl != null)
            {
                // Init must run before ShowDialog so the control is showing the new argument when
                // it appears; a null argument comes from the parameterless overload.
                rhControl.Init(argument);
                rhControl.ShowDialog();
                // DialogResult is read after ShowDialog returns, so callers see whatever the
                // control left there: a bool, a number, an item, or null.
                return rhControl.DialogResult;
            }
            else
            {
                MessageBox.Show(string.Concat("Dialog of type ", typeof(T).ToString(), " is not registered so dialog can't open"), Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
                // The boxed false keeps callers that cast the result to bool on the "not
                // confirmed" path when no control could be obtained.
                return false;
            }
        }
    }
}
