/*
 * Takes a transaction from tendering to posting. CheckPrimaryDatabaseIsAvailable picks the primary
 * or offline database and can shut the application down. Transaction_TenderBegin applies the
 * cashier discount limits, Tender_CheckingOptions and the return-limit check, then raises the
 * tender events that open the tender dialog. Transaction_Post checks again through
 * Post_IsPostPossible and the receipt-template check, raises the before-post event, then posts by
 * transaction type inside a loop that retries only on DeadlockedException, at most MAXRETRIES
 * times. After posting, receipts go through IReceiptPrintService when it is registered, and the
 * model is reset through Init or Init_WithoutPrompt.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Model;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Resources;

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel : BaseModel, ITransaction, INotifyPropertyChanged
    {
        /// <summary>
        /// Returns true only when the primary connection string answers. In that case it opens
        /// SqlConnectionInstance on it and makes sure the item reserve table exists for this
        /// register. Every other outcome returns false, including switching to offline mode and any
        /// thrown exception.
        /// </summary>
        public bool CheckPrimaryDatabaseIsAvailable()
        {
            try
            {
                // The offline connection is tried only after the primary test fails. If both fail,
                // the message is logged and shutdown is requested.
                if (!RHSettingsBase.TestDBConnection(RHSettingsBase.ConnectionString))
                {
                    if (!RHSettingsBase.TestDBConnection(RHSettingsBase.OfflineConnectionString))
                    {
                        Logger.WriteMessage(SharedConstants.MAIN_ACTION_DATABASEUNAVAIABLE_MESSAGE);
                        // Shutdown(1) does not leave this method. Execution still reaches the
                        // return false below.
                        Application.Current.Shutdown(1);
                    }
                    else
                    {
                        // Offline mode is set both on the shared settings and on this model. The
                        // connection string is then replaced, so every later use of
                        // RHSettingsBase.ConnectionString points at the offline database.
                        bool isOffline = true;
                        RHSettingsBase.IsOfflineMode = isOffline;
                        IsOfflineMode = isOffline;
                        RHSettingsBase.ConnectionString = RHSettingsBase.OfflineConnectionString;
                        SqlConnectionInstance = new SqlConnection(RHSettingsBase.ConnectionString);
                        // The configuration object is taken before IConfiguration is unregistered,
                        // and it is registered again only when the compatibility check passes. If
                        // the offline database is not compatible, IConfiguration stays
                        // unregistered, and Post_IsPostPossible would then refuse to post.
                        IConfiguration configuration = Configuration_Get();
                        if (serviceProvider.IsRegistered(typeof(IConfiguration)))
                        {
                            serviceProvider.UnRegisterService(typeof(IConfiguration));
                        }
                        RHSettings.InitCustomTable(RHSettingsBase.ConnectionString, true);
                        // When the offline SQL version is compatible, compatibility mode is set,
                        // the configuration is restored and the offline notice is shown. Otherwise
                        // an error is shown and shutdown is requested.
                        if (DBManager.CheckSQLCompatibilityWithOffline(RHSettingsBase.ConnectionString))
                        {
                            DBManager.SetCompatibilityMode(RHSettingsBase.ConnectionString);
                            serviceProvider.RegisterService(typeof(IConfiguration), configuration);
                            Configuration = configuration;
                            SelvaRel.Show(SharedConstants.APP_OFFLINE_MESSGAE, SharedConstants.APP_OFFLINE_TERMINAL, MessageBoxButton.OK, MessageBoxImage.Exclamation, false);
                        }
                        else
                        {
                            SelvaRel.Show(SharedConstants.APP_OFFLINE_ERROR, SharedConstants.APP_OFFLINE_TERMINAL, MessageBoxButton.OK, MessageBoxImage.Hand, false);
                            Application.Current.Shutdown(1);
                        }
                    }
                    return false;
                }
                SqlConnectionInstance = new SqlConnection(RHSettingsBase.ConnectionString);
                DBManager.CreateItemReserveTableByRegister(RHSettingsBase.ConnectionString, RHSettingsBase.RegisterNumber);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Every path returns false. A true result is never used to continue. Tendering goes
        /// forward only through OnTenderEvent_InvokeDialog, and only after the checks below pass
        /// and no handler cancels in OnTenderEvent_Before. A busy view model stops the call at
        /// once.
        /// </summary>
        public bool Transaction_TenderBegin()
        {
            if (TransactionViewModel.IsBusy)
            {
                return false;
            }

            // Opening and closing amounts skip the discount, option and return-limit checks. They
            // go straight to the before-tender event.
            if (Transaction_TransactionType == TransactionType.OpeningAmounts || Transaction_TransactionType == TransactionType.ClosingAmounts)
            {
                if (OnTenderEvent_Before())
                {
                    OnTenderEvent_Cancelled();
                    return false;
                }
                else
                {
                    OnTenderEvent_InvokeDialog();
                    return false;
                }
            }
            else
            {
                // The discount limits apply only when the cashier has a positive amount limit or a
                // positive percent limit.
                if (Cashier.MaximumDiscountAmount > 0 || Cashier.MaximumDiscountPercent > 0)
                {
                    decimal discountPercent = 0;
                    // The manual discount percent is measured against the sum of the item
                    // SubTotals. For example, TotalManuallyDiscount 15 over SubTotals of 200 gives
                    // 7.5, which a 5 percent limit rejects. If there are no items or the sum is
                    // zero or negative, the percent stays 0, so the percent limit cannot fire and
                    // there is no division by zero.
                    var totalSales = TransactionItemCollection.Sum(x => x.SubTotal);
                    if (TransactionItemCollection.Count > 0 && totalSales > 0)
                    {
                        discountPercent = (TotalManuallyDiscount / totalSales) * 100;
                    }
                    if (Cashier.MaximumDiscountAmount > 0)
                    {
                        // The amount limit compares the whole manual discount with the cashier
                        // maximum. With a limit of 10, a discount of 12 shows the prompt and stops
                        // tendering.
                        if (this.TotalManuallyDiscount > 0 && this.TotalManuallyDiscount > Cashier.MaximumDiscountAmount)
                        {
                            SelvaRel.Show(string.Format(SharedConstants.TRANSACTION_ACTION_MAXIMUMDISCOUNTAMOUNT_PROMPT, Cashier.MaximumDiscountAmount), SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation, false);
                            return false;
                        }
                    }
                    if (Cashier.MaximumDiscountPercent > 0)
                    {
                        if (discountPercent > 0 && discountPercent > Cashier.MaximumDiscountPercent)
                        {
                            SelvaRel.Show(string.Format(SharedConstants.TRANSACTION_ACTION_MAXIMUMDISCOUNTPERCENT_PROMPT, Cashier.MaximumDiscountPercent), SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation, false);
                            return false;
                        }
                    }
                }

                // Option checks run before the return limit. The first failing check shows its own
                // message and ends the call.
                if (Tender_CheckingOptions() == false)
                {
                    return false;
                }
                if (Tender_Before_CheckingReturnLimit() == false)
                {
                    return false;
                }

                // A true result from OnTenderEvent_Before means a handler cancelled. The cancelled
                // event is raised and the dialog is not opened.
                if (OnTenderEvent_Before())
                {
                    OnTenderEvent_Cancelled();
                    return false;
                }
                else
                {
                    OnTenderEvent_InvokeDialog();
                    return false;
                }
            }
        }
        /// <summary>
        /// Counts as a sale for the sales-rep rule when the type is Sales. It also counts for an
        /// order with Transaction_IsRecbraneNiader set whose save type is CompleteOrder or
        /// DepositOrder. Deposits and completions of orders are treated like sales, but other order
        /// saves are not.
        /// </summary>
        private bool Transaction_CheckIfTransactionIsASales()
        {
            if (this.Transaction_TransactionType == TransactionType.Sales)
            {
                return true;
            }
            if (this.IsOrder && this.Transaction_IsRecbraneNiader)
            {
                if (this.OrderSaveType == OrderSaveType.CompleteOrder || this.OrderSaveType == OrderSaveType.DepositOrder)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Returns false at the first failed requirement, after showing a prompt. It returns true
        /// when every requirement for the transaction type holds. Types not listed in the switch
        /// only face the sales-rep rule.
        /// </summary>
        public bool Tender_CheckingOptions()
        {
            if (Transaction_CheckIfTransactionIsASales() && Configuration.ConfigurationOptions.POS_RequireSalesRepresentative)
            {
                // A single item with no sales rep, or with a rep whose ID is 0, blocks tendering.
                // The same prompt text is also stored as the transaction view model's
                // LastCommandErrorMessage.
                if (TransactionItemCollection.Any(x => (x.SalesRep == null || x.SalesRep.ID == 0)))
                {
                    SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_ENTRIESDOESNOTHAVESALEREP_PROMPT, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation, false);
                    ((ITransactionViewModel)serviceProvider.GetService(typeof(ITransactionViewModel))).LastCommandErrorMessage = SharedConstants.TRANSACTION_ACTION_ENTRIESDOESNOTHAVESALEREP_PROMPT;
                    return false;
                }
            }
            switch (this.Transaction_TransactionType)
            {
                // Work orders, customer orders (the quotes option) and sales need a customer only
                // when their configuration option is on. Purchase orders and bill payments always
                // need one.
                case TransactionType.WorkOrder:
                    if (Configuration.ConfigurationOptions.Customer_RequireCustomerSelectionForOrders)
                    {
                        if (this.Customer == null)
                        {
                            SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_CUSTOMERREQUIREFORTHISTRANSACTION_PROMPT, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand, false);
                            return false;
                        }
                    }
                    break;
                case TransactionType.PurchaseOrder:
                    if (this.Customer == null)
                    {
                        SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_CUSTOMERREQUIREFORTHISTRANSACTION_PROMPT, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand, false);
                        return false;
                    }
                    break;
                case TransactionType.BillPayment:
                    if (this.Customer == null)
                    {
                        SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_CUSTOMERREQUIREFORTHISTRANSACTION_PROMPT, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand, false);
                        return false;
                    }
                    break;
                case TransactionType.CustomerOrder:

                    if (Configuration.ConfigurationOptions.Customer_RequireCustomerSelectionForQuotes)
                    {
                        if (this.Customer == null)
                        {
                            SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_CUSTOMERREQUIREFORTHISTRANSACTION_PROMPT, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand, false);
                            return false;
                        }
                    }
                    break;
                case TransactionType.Sales:
                    if (Configuration.ConfigurationOptions.Customer_RequireCustomerSelectionForSales)
                    {
                        if (this.Customer == null)
                        {
                            SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_CUSTOMERREQUIREFORTHISTRANSACTION_PROMPT, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand, false);
                            return false;
                        }
                    }
                    break;
                default:
                    break;
            }
            return true;
        }
        /// <summary>
        /// Applies only to sales with a negative total, which is a net return. A cashier
        /// ReturnLimit of 0 means no limit. For example, a total of -150 gives a return amount of
        /// 150, which a limit of 100 rejects, and then the insufficient-amount event is raised.
        /// </summary>
        private bool Tender_Before_CheckingReturnLimit()
        {
            if (Transaction_TransactionType == TransactionType.Sales)
            {
                if (Transaction_Total < 0)
                {
                    var returnAmount = Transaction_Total * -1;
                    if (Cashier.ReturnLimit != 0 && returnAmount > Cashier.ReturnLimit)
                    {
                        SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_PAYMENTLARGERTHANRETURNLIMIT_PROMPT, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand, false);
                        OnTenderEvent_InsufficientAmountOccurred();
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Final checks before posting. The first three failures set errorMessage. The return-limit
        /// failure shows a message box instead, and the empty-tender failure is only logged, so
        /// both leave errorMessage empty. Types other than Sales pass once the services and the
        /// cashier are present.
        /// </summary>
        public bool Post_IsPostPossible(out string errorMessage)
        {
            errorMessage = string.Empty;

            if (serviceProvider.IsRegistered(typeof(ISecurity)) == false)
            {
                errorMessage = SharedConstants.TRANSACTION_ACTION_SECURITYISNOTREGISTER_MESSAGE;
                return false;
            }
            if (serviceProvider.IsRegistered(typeof(IConfiguration)) == false)
            {
                errorMessage = SharedConstants.TRANSACTION_ACTION_CONFIGURATIONNOTREGISTERED_MESSAGE;
                return false;
            }
            if (Cashier is null)
            {
                errorMessage = SharedConstants.TRANSACTION_ACTION_CASHIERNOTLOGGEDINTOTRANSACTION_MESSAGE;
                return false;
            }

            // The return limit is checked again here because Transaction_Post calls this method
            // without going through Transaction_TenderBegin.
            if (Transaction_TransactionType == TransactionType.Sales)
            {
                if (Transaction_Total < 0)
                {
                    var returnAmount = Transaction_Total * -1;
                    if (Cashier.ReturnLimit != 0 && returnAmount > Cashier.ReturnLimit)
                    {
                        SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_PAYMENTLARGERTHANRETURNLIMIT_PROMPT, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand, false);
                        OnTenderEvent_InsufficientAmountOccurred();
                        return false;
                    }
                }
                else
                {
                    // A sale with a zero or positive total must have at least one tender entry.
                    // The log entry records totals and the customer account to help trace the
                    // failure.
                    if (TenderEntryCollection.Count == 0)
                    {
                        Logger.WriteException(new Exception($"Tender collection is empty. Date:{DateTime.Now}, Number:{Transaction_Number}, Total:{Transaction_Total}, SubTotal: {Transaction_SubTotal}, Tendered:{Transaction_TotalTendered}, Customer:{(Customer != null ? Customer.AccountNumber : "")}"));
                        return false;
                    }
                    // Tenders whose AdditionalDetailType is TDSAR are left out of the floor-limit
                    // sum. For example, 300 in cash plus 50 in TDSAR gives 300, which passes a
                    // FloorLimit of 320. A FloorLimit of 0 means no limit.
                    decimal TenderSales = TenderEntryCollection.Where(a => (a.Tender.AdditionalDetailType != AdditionalDetailType.TDSAR)).Sum(x => x.Amount);
                    if (Cashier.FloorLimit != 0 && TenderSales > Cashier.FloorLimit)
                    {
                        SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_PAYMENTLARGERTHANFLOORLIMIT_PROMPT, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand, false);
                        OnTenderEvent_InsufficientAmountOccurred();
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns (success, exception). A pre-check failure or a cancellation returns (false,
        /// null), and the text from Post_IsPostPossible does not reach the caller. Only
        /// DeadlockedException is caught by the retry loop. Any other exception escapes, after
        /// IsSuspendLicenseCheck has been reset.
        /// </summary>
        public async Task<Tuple<bool, RHException>> Transaction_Post()
        {
            var result = string.Empty;

            // The cancel flag is cleared at the start of each post attempt.
            Transaction_IsCancel = false;

            if (!Post_IsPostPossible(out result))
            {
                return new Tuple<bool, RHException>(false, null);
            }

            // If a required receipt template is missing and the user picks Cancel, the
            // post-cancelled event is raised and nothing is posted.
            if (!CheckAvailableOfReceiptTemplate())
            {
                OnTransactionEvent_PostCancelled();
                result = string.Empty;
                return new Tuple<bool, RHException>(false, null);
            }

            // Completing a recalled customer order marks the whole quantity on order as picked up.
            // This is done before the before-post event, so handlers and the post both see the
            // full pickup.
            if (this.RecallType == RecallType.CustomerOrder && this.OrderSaveType == OrderSaveType.CompleteOrder)
            {
                foreach (var item in this.TransactionItemCollection)
                {
                    item.PickUpQuantity = item.QuantityOnOrder;
                }
            }
            // A true result from OnTransactionEvent_PostedBefore cancels the post.
            if (OnTransactionEvent_PostedBefore())
            {
                OnTransactionEvent_PostCancelled();
                result = string.Empty;
                return new Tuple<bool, RHException>(false, null);
            }

            // This is raised once, before the retry loop, so it does not repeat when a deadlock
            // forces a retry.
            OnTenderEvent_Completed(SelectedTenderEntry);

            string journal = string.Empty, toJournal = string.Empty;
            int retryCount = 0;

            // Each pass is one posting attempt. Only a DeadlockedException leads to another pass.
            while (retryCount < MAXRETRIES)
            {
                // The license check is suspended for the attempt and always restored in the
                // finally block, even when the attempt throws or returns.
                IsSuspendLicenseCheck = true;
                try
                {
                    switch (Transaction_TransactionType)
                    {
                        case TransactionType.CustomerOrder:
                        case TransactionType.PurchaseOrder:
                        case TransactionType.BillPayment:
                        case TransactionType.WorkOrder:
                            // The order types post through Order_Post. A failed order post returns
                            // its own exception to the caller.
                            var orderReturn = await Order_Post();
                            if (orderReturn.Item1)
                            {
                                RHException ex = null;

                                // After a successful order post, printing and finalizing errors do
                                // not undo the post. They are wrapped into the returned
                                // RHException while success stays true. Init(false, null) runs in
                                // every case.
                                try
                                {
                                    if (RHSettings.UseEReceipt)
                                    {
                                        OnTransactionEvent_InvokeEReceiptDialog(IsCustomerSelected);
                                        // With e-receipts on, paper printing happens only for
                                        // Print or PrintAndEmail. Any other choice skips
                                        // PrintReceipt.
                                        switch (EReceiptPrintTypeResult)
                                        {
                                            case EReceiptPrintType.Print:
                                            case EReceiptPrintType.PrintAndEmail:
                                                PrintReceipt();
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        PrintReceipt();
                                    }
                                    FinalizeProcess_OrderPost();
                                }
                                catch (Exception e)
                                {
                                    ex = new RHException(e.ToString());
                                }
                                finally
                                {
                                    Init(false, null);
                                }

                                // This return, like the failure return below it, leaves the loop
                                // before the BusyMessage reset further down.
                                return new Tuple<bool, RHException>(true, ex);
                            }
                            else
                            {
                                return new Tuple<bool, RHException>(false, orderReturn.Item2);
                            }
                        case TransactionType.Sales:

                            var postResult = await Transaction_PostExecute();
                            if (postResult.Item1)
                            {

                                RHException exception = null;

                                try
                                {
                                    // Journal text is saved for two receipts. The first goes to
                                    // printer 1 and the second to printer 2 through
                                    // PrintReceipt(journal, toJournal). An empty result makes that
                                    // printer print without journal text.
                                    journal = Journal_Save(0, 1);
                                    toJournal = Journal_Save(0, 2);
                                    if (RHSettings.UseEReceipt)
                                    {
                                        OnTransactionEvent_InvokeEReceiptDialog(IsCustomerSelected);
                                        switch (EReceiptPrintTypeResult)
                                        {
                                            case EReceiptPrintType.Print:
                                            case EReceiptPrintType.PrintAndEmail:
                                                PrintReceipt(journal, toJournal);
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        PrintReceipt(journal, toJournal);
                                    }
                                    // As with orders, errors after a successful sale post come
                                    // back as an exception next to a true result.
                                    FinalizeProcess_TransactionPost();
                                }
                                catch (Exception e)
                                {
                                    exception = new RHException(e.ToString());
                                }
                                finally
                                {
                                    Init(false, null);
                                }

                                return new Tuple<bool, RHException>(true, exception);
                            }
                            else
                            {
                                return new Tuple<bool, RHException>(false, postResult.Item2);
                            }
                        case TransactionType.OpeningAmounts:
                            // Opening and closing amounts print no receipt. If one of their events
                            // throws, the exception goes past Init_WithoutPrompt and out of this
                            // method, unless it is a DeadlockedException.
                            OpeningAmounts_Post(BatchCurrent, Transaction_TotalTendered, Transaction_OpeningAmounts);
                            OnTransactionEvent_PostedAfter();
                            OnTransaction_PostCompleted(0, _transactionType);
                            OnTransactionEvent_Completed();
                            Init_WithoutPrompt();
                            break;
                        case TransactionType.ClosingAmounts:
                            ClosingAmounts_Post(BatchCurrent, Transaction_TotalTendered, Transaction_ClosingAmounts);
                            OnTransactionEvent_PostedAfter();
                            OnTransaction_PostCompleted(0, _transactionType);
                            OnTransactionEvent_Completed();
                            Init_WithoutPrompt();
                            break;
                        case TransactionType.PaidOut:
                            // For paid-outs and pay-ins, errors from the after-post events are
                            // only logged. The journal is still saved and the receipt printed in
                            // the finally block, and the model is then reset.
                            Drop_Post();
                            try
                            {
                                OnTransactionEvent_PostedAfter();
                                OnTransaction_PostCompleted(0, _transactionType);
                                OnTransactionEvent_Completed();
                            }
                            catch (Exception e1)
                            {
                                Logger.WriteException(e1);
                            }
                            finally
                            {
                                Journal_Save(0, 0);
                                PrintReceipt();
                            }

                            Init(false, null);
                            break;
                        case TransactionType.PayIn:
                            Payout_Post();
                            try
                            {
                                OnTransactionEvent_PostedAfter();
                                OnTransaction_PostCompleted(0, _transactionType);
                                OnTransactionEvent_Completed();
                            }
                            catch (Exception e1)
                            {
                                Logger.WriteException(e1);
                            }
                            finally
                            {
                                Journal_Save(0, 0);
                                PrintReceipt();
                            }

                            Init(false, null);
                            break;
                        case TransactionType.AccountPayment:
                            // For account payments, all follow-up work sits in the finally block:
                            // journal, printing, finalizing and Init. It runs even when the events
                            // throw. FinalizeProcess_AccountPaymentPost runs whatever the
                            // e-receipt choice was.
                            Payment_Post();
                            try
                            {
                                OnTransactionEvent_PostedAfter();
                                OnTransaction_PostCompleted(0, _transactionType);
                                OnTransactionEvent_Completed();
                            }
                            catch (Exception e1)
                            {
                                Logger.WriteException(e1);
                            }
                            finally
                            {
                                Journal_Save(0, 0);
                                if (RHSettings.UseEReceipt)
                                {
                                    OnTransactionEvent_InvokeEReceiptDialog(IsCustomerSelected);
                                    switch (EReceiptPrintTypeResult)
                                    {
                                        case EReceiptPrintType.Print:
                                        case EReceiptPrintType.PrintAndEmail:
                                            PrintReceipt(Transaction_Number);
                                            break;
                                    }

                                    FinalizeProcess_AccountPaymentPost();
                                }
                                else
                                {
                                    PrintReceipt(Transaction_Number);
                                    FinalizeProcess_AccountPaymentPost();
                                }
                                Init(false, null);
                            }
                            break;
                        default:
                            break;
                    }
                    // Only the types that break out of the switch, or fall to default, reach this
                    // reset and the (true, null) result.
                    TransactionViewModel.BusyMessage = string.Empty;
                    return new Tuple<bool, RHException>(true, null);
                }
                catch (DeadlockedException)
                {
                    // The wait uses Thread.Sleep and blocks the calling thread. The retry message
                    // is set and DoEvents is called on the current dispatcher before the next
                    // attempt.
                    System.Threading.Thread.Sleep(ATEMPTPERTRY);
                    TransactionViewModel.BusyMessage = Strings.GLOBAL_BUSYMESSAGE_RETRYPOSTING;
                    Dispatcher.CurrentDispatcher.DoEvents();
                    retryCount++;
                    // On the last allowed deadlock the user is told the retries ran out. The loop
                    // condition then ends the loop, and the call returns (false, null).
                    if (retryCount == MAXRETRIES)
                    {
                        SelvaRel.Show(Strings.GLOBAL_RETRYPOSTING_MAXIMUMEXCEEDED, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation, false);
                    }
                    else
                    {
                        continue;
                    }
                }
                finally
                {
                    IsSuspendLicenseCheck = false;
                }
            }
            return new Tuple<bool, RHException>(false, null);
        }
        /// <summary>
        /// Receipt slot 1 or 2 is required when its printer option is not None or its journal flag
        /// is set. The check passes when every required slot has a template. For example, if
        /// printer 2 is configured but Receipt2Template is null, the OK/Cancel prompt appears, and
        /// OK lets posting continue without that receipt.
        /// </summary>
        private bool CheckAvailableOfReceiptTemplate()
        {
            bool isReceipt1Required = Configuration.Register.Printer1OptionsEnum != PrinterOptions.None || Configuration.Register.JournalReceipt1;
            bool isReceipt2Required = Configuration.Register.Printer2OptionsEnum != PrinterOptions.None || Configuration.Register.JournalReceipt2;
            if ((!isReceipt1Required || Configuration.Register.Receipt1Template != null) && (!isReceipt2Required || Configuration.Register.Receipt2Template != null))
            {
                return true;
            }
            return SelvaRel.Show("Receipt format is not configured for this register.\nClick OK for posting transaction but no receipt will be saved or printed.\nClick Cancel to abort transaction posting.", SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation, false) == MessageBoxResult.OK;
        }

        /// <summary>
        /// Prints the receipt for the current batch on printer 1. Nothing happens when printing is
        /// turned off or no IReceiptPrintService is registered.
        /// </summary>
        private void PrintReceipt()
        {
            if (!CanPrintReceipt)
                return;
            if (serviceProvider.IsRegistered(typeof(IReceiptPrintService)))
            {
                IReceiptPrintService print = (IReceiptPrintService)serviceProvider.GetService(typeof(IReceiptPrintService));
                print.Init(BatchCurrent, 1, false);
                print.PrintReceipt();
            }
        }
        /// <summary>
        /// Sets up the print service for the given printer number before printing on it. It uses
        /// the same CanPrintReceipt gate and the same registration check.
        /// </summary>
        private void PrintReceiptByPrinter(short printer)
        {
            if (!CanPrintReceipt)
                return;

            if (serviceProvider.IsRegistered(typeof(IReceiptPrintService)))
            {
                IReceiptPrintService print = (IReceiptPrintService)serviceProvider.GetService(typeof(IReceiptPrintService));
                print.Init(BatchCurrent, printer, false);
                print.PrintReceiptByPrinter(printer);
            }
        }
        /// <summary>
        /// Unlike the overload above, no Init call comes before printing. The journal text is
        /// passed straight to the service.
        /// </summary>
        private void PrintReceiptByPrinter(short printer, string journal)
        {
            if (!CanPrintReceipt)
                return;

            if (serviceProvider.IsRegistered(typeof(IReceiptPrintService)))
            {
                IReceiptPrintService print = (IReceiptPrintService)serviceProvider.GetService(typeof(IReceiptPrintService));
                print.PrintReceiptByPrinter(printer, journal);
            }
        }
        /// <summary>
        /// When a logon is required for each sale, the cashier is cleared, so the next transaction
        /// needs a new logon. The completed event and the override logoff follow in that order.
        /// </summary>
        private void FinalizeProcess_OrderPost()
        {
            if (Configuration != null && Configuration.ConfigurationOptions.POS_ForceLogonEachSale)
            {
                Cashier = null;
            }
            OnTransactionEvent_Completed();
            CashierOverrideLogOff();
        }
        /// <summary>
        /// Each printer is handled on its own. A null or whitespace journal prints the standard
        /// receipt, and any other text is printed as that printer's journal. For example, a journal
        /// for printer 1 with an empty one for printer 2 prints the journal on 1 and a plain
        /// receipt on 2.
        /// </summary>
        private void PrintReceipt(string journal1, string journal2)
        {
            if (string.IsNullOrWhiteSpace(journal1))
            {
                PrintReceiptByPrinter(1);
            }
            else
            {
                PrintReceiptByPrinter(1, journal1);
            }
            if (string.IsNullOrWhiteSpace(journal2))
            {
                PrintReceiptByPrinter(2);
            }
            else
            {
                PrintReceiptByPrinter(2, journal2);
            }
        }

    }
}
