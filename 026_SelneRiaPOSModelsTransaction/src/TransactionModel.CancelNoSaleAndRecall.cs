/*
 * Implements cancelling, no-sale posting, sales/return mode switching and recalling of
 * transactions for the transaction model. Transaction_CancelTransaction picks one path from the
 * hold id, the transaction type and the item count: delete a held transaction, post a CanceledSale
 * record, or offer to exit the application. No-sales and cancelled sales are recorded by
 * Transaction_PostNoSale and Transaction_PostNoTender. Both save a NonTenderTransactionModel,
 * update the current open batch, build a PurchaseHistoryModel receipt, and may journal and print
 * it. The recall methods load a purchase history on a background task and apply customer, comment
 * and item changes through the UI dispatcher, rebuilding TransactionItemCollection via
 * Transaction_AddItemFromRecall. TransactionViewModel.IsBusy is the shared flag several entry
 * points check to ignore repeated clicks, and completed cancels and no-sale posts end by calling
 * Init.
 */
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Models.Transaction.Factories;
using SelneRia.POS.Resources;
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel : BaseModel, ITransaction, INotifyPropertyChanged
    {
        #region Transaction Methods
        /// <summary>
        /// Method that cancels the current transaction
        /// </summary>
        /// <param name="canShutDown">bool paramater that specifies whether shutdown should occur</param>
        /// <returns>bool indicating whether shutdown is successfull or not</returns>
        public bool Transaction_CancelTransaction(bool canShutDown = true)
        {
            // When clicking cancel transaction twice, it will ignore the second click if TransactionViewModel is busy.
            if (TransactionViewModel.IsBusy)
            {
                // A repeated click returns false without touching the flag, so the first call
                // still owns it and clears it in its own finally.
                return false;
            }
            // Set before the try so that every return inside it, including the early permission
            // returns, passes through the finally that clears the flag again.
            TransactionViewModel.IsBusy = true;

            try
            {
                // Branches are tested in order: a nonzero TransactionHoldId wins over the
                // transaction type, which wins over having items, which wins over shutdown. For
                // example, a recalled hold that is a Layaway takes this branch, not the Layaway
                // one.
                if (TransactionHoldId != 0)
                {
                    // Check for Authorization
                    if (!Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.AbortTransaction))
                    {
                        // Without the AbortTransaction privilege the hold row is kept and the
                        // method reports false.
                        SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_DONOTHAVEPERMISSIONABORTTRANSACTION_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE);
                        return false;
                    }

                    // Confirm 
                    if (SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_CANCELTRANSACTION_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Information) == MessageBoxResult.Yes)
                    {
                        // Delete transactionHold
                        TransactionHoldFactory.Instance.Delete(TransactionHoldId);
                        // Fire an event to end tender process. It is needed when exiting tender view model via clicking cancel transaction button.
                        OnTransactionEvent_Cancelled();
                        // Unlike the other cancel branches, no CanceledSale non-tender record is
                        // posted for a held transaction; only the hold row is deleted before Init.
                        Init();
                        return true;
                    }
                }
                else if (Transaction_TransactionType == TransactionType.WorkOrder ||
                    Transaction_TransactionType == TransactionType.Layaway ||
                    Transaction_TransactionType == TransactionType.Backorder ||
                    Transaction_TransactionType == TransactionType.Quote)
                {
                    // These four types skip the AbortTransaction privilege check used by the hold
                    // and item branches and only need a yes/no confirmation, with a message chosen
                    // per type.
                    var displayMessage = string.Empty;
                    switch (Transaction_TransactionType)
                    {
                        case TransactionType.WorkOrder:
                            displayMessage = SharedConstants.TRANSACTION_ACTION_CANCELWORKORDER_MESSAGE;
                            break;
                        case TransactionType.Layaway:
                            displayMessage = SharedConstants.TRANSACTION_ACTION_CANCELLAYAWAY_MESSAGE;
                            break;
                        case TransactionType.Backorder:
                            displayMessage = SharedConstants.TRANSACTION_ACTION_CANCELBACKORDER_MESSAGE;
                            break;
                        case TransactionType.Quote:
                            displayMessage = SharedConstants.TRANSACTION_ACTION_CANCELQUOTE_MESSAGE;
                            break;
                        default:
                            break;
                    }

                    // Answering No falls through to the final return false, leaving the
                    // transaction as it was.
                    if (SelvaRel.Show(displayMessage, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Information) == MessageBoxResult.Yes)
                    {
                        // Here the cancelled event fires before the non-tender post, whereas
                        // Transaction_ForceCancelTransaction posts first and fires the event
                        // afterwards.
                        OnTransactionEvent_Cancelled();
                        // The record is always posted as CanceledSale, not as CanceledWorkOrder or
                        // CanceledLayaway, so the batch's AbortedTransCount is incremented for
                        // these types too.
                        Transaction_PostNoTender(TransactionType.CanceledSale);
                        Init();
                        return true;
                    }
                }
                else if (TransactionItemCollection.Any())
                {
                    // Check for Authorization
                    if (!Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.AbortTransaction))
                    {
                        SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_DONOTHAVEPERMISSIONABORTTRANSACTION_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE);
                        return false;
                    }

                    // Confirm 
                    if (SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_CANCELTRANSACTION_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Information) == MessageBoxResult.Yes)
                    {
                        // Reached only when there is no hold, the type is not one of the four
                        // special ones, and at least one item exists.
                        OnTransactionEvent_Cancelled();
                        // If posting fails, Transaction_PostNoTender logs and swallows the
                        // exception, so Init still runs and the method still returns true.
                        Transaction_PostNoTender(TransactionType.CanceledSale);
                        Init();
                        return true;
                    }
                }
                else if (canShutDown)
                {
                    // Check for Authorization
                    if (!Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.Exit))
                    {
                        // An empty transaction with canShutDown true turns cancel into a request
                        // to exit the application, which needs the Exit privilege rather than
                        // AbortTransaction.
                        SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_DONOTHAVEPERMISSIONTOEXIT_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE);
                        return false;
                    }

                    // Confirm 
                    if (SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_CLOSEAPPLICATION_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Information) == MessageBoxResult.Yes)
                    {
                        // The field is refreshed from the service provider only when ISecurity is
                        // registered; otherwise its existing value is used for the shutdown call.
                        if (serviceProvider.IsRegistered<ISecurity>())
                        {
                            _securityModel = serviceProvider.GetService<ISecurity>();
                        }

                        // After the shutdown call the method still continues to the final return
                        // false.
                        _securityModel.Security_ShutDown(false);
                    }
                }
                else
                {
                    // An empty transaction with canShutDown false has nothing to cancel and is
                    // reported as true without any prompt or post.
                    return true;
                }

                // Reached when a confirmation was declined or after the shutdown branch ran.
                return false;
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged; the finally still clears the busy flag
                // first.
                throw;
            }
            finally
            {
                // Runs on every exit path, so a denied, declined or failed cancel still leaves the
                // view model not busy.
                TransactionViewModel.IsBusy = false;
            }
        }

        /// <summary>
        /// Method that cancels the current transaction, regardless of whether any item are added or not.
        /// </summary>
        public void Transaction_ForceCancelTransaction()
        {
            // Usually with WorkOrder/Layaway, 
            // there is never any items being added to TransactionItemCollection. 
            // So, for these two transaction types, needed to use Transaction_PostNoTender with CanceledSale type
            if (TransactionHoldId != 0)
            {
                // Delete transactionHold
                TransactionHoldFactory.Instance.Delete(TransactionHoldId);
                // No privilege check or confirmation is made here, and IsBusy is neither checked
                // nor set.
                OnTransactionEvent_Cancelled();
                Init();
            }
            else
            {
                // A CanceledSale record is posted even when TransactionItemCollection is empty, a
                // case where Transaction_CancelTransaction would post nothing unless the type is
                // one of its four special types.
                Transaction_PostNoTender(TransactionType.CanceledSale);
                // The event follows the post here, the reverse of the order used in
                // Transaction_CancelTransaction.
                OnTransactionEvent_Cancelled();
                Init();
            }
        }

        /// <summary>
        /// Method that posts a no-sale transaction
        /// </summary>
        /// <param name="reasonCode">reason code of the no-sale</param>
        public void Transaction_PostNoSale(IReasonCode reasonCode)
        {
            try
            {
                // Type and time are set on the model itself, while the saved record gets its own
                // separate timestamp below.
                Transaction_TransactionType = TransactionType.NoSale;
                Transaction_Time = DateTime.Now;

                //User Security
                if (serviceProvider.IsRegistered<ISecurity>())
                {
                    var _securityModel = serviceProvider.GetService<ISecurity>();
                    // When ISecurity is not registered, Cashier keeps its current value; it must
                    // not be null, because Cashier.ID is read when building the record and the
                    // receipt.
                    Cashier = _securityModel.Cashier;
                }

                BatchCurrent = this.Batch_GetCurrentOpenBatch();
                // The cast throws if the open batch is not a BatchModel, and the outer catch then
                // wraps that exception.
                var batch = ((BatchModel)BatchCurrent);

                // The counter is changed in memory here and persisted by the BatchFactory save
                // further down.
                batch.NoSalesCount++;

                // Becomes 0 when Configuration is null.
                batch.RegisterID = this.Configuration?.Register.ID ?? 0;

                NonTenderTransactionModel nonTenderTransaction = new NonTenderTransactionModel
                {
                    TransactionType = TransactionType.NoSale,
                    BatchNumber = batch.BatchNumber,
                    CashierID = Cashier.ID,
                    Comment = Transaction_Comment,
                    Time = DateTime.Now,
                    StoreID = Configuration.StoreID
                };
                // A reason code is attached only when one is passed with a nonzero ID; null or ID
                // 0 leaves ReasonCodeID at its default.
                if (reasonCode != null && reasonCode.ID != 0)
                {
                    nonTenderTransaction.ReasonCodeID = reasonCode.ID;
                }
                // Save to database
                NonTenderTransactionFactory.Instance.Save(nonTenderTransaction);

                // Update BatchModel
                batch.LastUpdated = DateTime.Now;
                // The batch is saved after the non-tender record, so a failure in the first save
                // leaves the batch counter unsaved.
                BatchFactory.Instance.Save(batch);

                IPurchaseHistory receipt = new PurchaseHistoryModel();

                // Transaction and reference numbers are taken from nonTenderTransaction.ID as it
                // stands after the save; an ID of 57 gives TransactionNumber 57 and
                // ReferenceNumber "57".
                receipt.TransactionNumber = nonTenderTransaction.ID;
                receipt.BatchNumber = batch.BatchNumber;
                receipt.StoreID = batch.StoreID;
                receipt.Time = DateTime.Now;
                receipt.ReferenceNumber = nonTenderTransaction.ID.ToString();
                receipt.CashierID = Cashier.ID;
                // 0 stands for no customer attached to the transaction.
                receipt.CustomerID = this.Customer?.ID ?? 0;
                Transaction_Number = nonTenderTransaction.ID;

                // With POS_PrintNoSaleReceipt off, nothing is journaled or printed, but the
                // receipt object is still built and passed to the posted event.
                if (Configuration.ConfigurationOptions.POS_PrintNoSaleReceipt)
                {
                    Journal_Save(receipt, 0);

                    // Printing also needs CanPrintReceipt and a registered print service; if
                    // either is missing, the journal entry is still saved.
                    if (Configuration.ConfigurationOptions.POS_PrintNoSaleReceipt && CanPrintReceipt &&
                        serviceProvider.IsRegistered<IReceiptPrintService>())
                    {
                        serviceProvider.GetService<IReceiptPrintService>().PrintReceipt();
                    }
                }

                try
                {
                    // The drawer is opened whatever the receipt option, after the database work is
                    // done.
                    OpenCashDrawer_ByCashierConfig();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    // Remove transactionHold
                    if (TransactionHoldId != 0)
                    {
                        // This finally block runs even if opening the drawer throws: the hold is
                        // removed, the event raised, posting finalized and Init called, and the
                        // exception then reaches the outer catch.
                        TransactionHoldFactory.Instance.Delete(TransactionHoldId);
                    }

                    // Handlers receive the saved record, the updated batch and the receipt
                    // together.
                    OnTransactionEvent_NonTenderTransactionPosted(nonTenderTransaction, batch, receipt);
                    FinalizeProcess_TransactionPost();
                    Init();
                }
            }
            catch (Exception ex)
            {
                // Any failure, from the saves, printing or the drawer, surfaces as a new Exception
                // carrying the cannot-post message with the original as inner exception;
                // Transaction_PostNoTender instead logs and continues.
                throw new Exception(SharedConstants.TRANSACTION_ACTION_CANNOTPOSTTHISNOTENDERTRANSACTION_MESSAGE, ex);
            }
        }

        /// <summary>
        /// Method that posts a non-tender transaction (No Sale or Aborted Transation)
        /// </summary>
        /// <param name="transactionType">Enum of TransactionType</param>
        public void Transaction_PostNoTender(TransactionType transactionType)
        {
            try
            {
                // Any other type is ignored silently: nothing is saved and no event is raised.
                if (transactionType == TransactionType.CanceledSale ||
                   transactionType == TransactionType.NoSale ||
                   transactionType == TransactionType.CanceledQuote ||
                   transactionType == TransactionType.CanceledBackorder ||
                   transactionType == TransactionType.CanceledWorkOrder ||
                   transactionType == TransactionType.CanceledLayaway)
                {
                    // Unlike Transaction_PostNoSale, this method opens no drawer, removes no hold
                    // and calls neither FinalizeProcess_TransactionPost nor Init; callers such as
                    // the cancel methods call Init themselves.
                    Transaction_TransactionType = transactionType;

                    //User Security
                    if (serviceProvider.IsRegistered<ISecurity>())
                    {
                        var _securityModel = serviceProvider.GetService<ISecurity>();
                        Cashier = _securityModel.Cashier;
                    }

                    // As in Transaction_PostNoSale, the open batch must be a BatchModel or the
                    // cast throws, which the catch below logs.
                    BatchCurrent = Batch_GetCurrentOpenBatch();
                    var batch = ((BatchModel)BatchCurrent);

                    NonTenderTransactionModel nonTenderTransaction = new NonTenderTransactionModel
                    {
                        TransactionType = transactionType,
                        BatchNumber = batch.BatchNumber,
                        CashierID = Cashier.ID,
                        Comment = Transaction_Comment,
                        Time = DateTime.Now,
                        StoreID = this.Configuration.StoreID
                    };
                    // For NoSale the reason code comes from the Transaction_NoSaleReasonCode
                    // property rather than a parameter, and it is attached only when its ID is
                    // nonzero.
                    if (transactionType == TransactionType.NoSale)
                    {
                        batch.NoSalesCount++;
                        if (this.Transaction_NoSaleReasonCode != null && this.Transaction_NoSaleReasonCode.ID != 0)
                        {
                            nonTenderTransaction.ReasonCodeID = this.Transaction_NoSaleReasonCode.ID;
                        }
                    }
                    else if (transactionType == TransactionType.CanceledSale)
                    {
                        // Only NoSale and CanceledSale change a batch counter; the four other
                        // cancelled types still save the batch, but only with a new LastUpdated.
                        batch.AbortedTransCount++;
                    }

                    // Save to database
                    NonTenderTransactionFactory.Instance.Save(nonTenderTransaction);

                    // Update BatchModel
                    batch.LastUpdated = DateTime.Now;
                    // The record and the batch are both saved before the receipt option is
                    // checked, so they persist even when the method returns early below.
                    BatchFactory.Instance.Save(batch);

                    IPurchaseHistory receipt = new PurchaseHistoryModel();

                    // The receipt is filled the same way as in Transaction_PostNoSale, using the
                    // ID of the just-saved record.
                    receipt.TransactionNumber = nonTenderTransaction.ID;
                    receipt.BatchNumber = batch.BatchNumber;
                    receipt.StoreID = batch.StoreID;
                    receipt.Time = DateTime.Now;
                    receipt.ReferenceNumber = nonTenderTransaction.ID.ToString();
                    receipt.CashierID = Cashier.ID;
                    receipt.CustomerID = this.Customer?.ID ?? 0;
                    Transaction_Number = nonTenderTransaction.ID;

                    // Skip the receipt of canceled sales and no-sales when no-sale receipts are disabled
                    if (!Configuration.ConfigurationOptions.POS_PrintNoSaleReceipt && (
                            transactionType == TransactionType.CanceledSale ||
                            transactionType == TransactionType.NoSale))
                    {
                        // This early return skips journaling, printing and the posted event. For
                        // example, a CanceledSale with the option off is saved with no event,
                        // while a CanceledQuote is always journaled.
                        return;
                    }

                    // The journal entry is written before printing, matching the order in
                    // Transaction_PostNoSale.
                    Journal_Save(receipt, 0);

                    // The option is not rechecked here, so the other cancelled types print
                    // whenever CanPrintReceipt is set and a print service is registered.
                    if (CanPrintReceipt && serviceProvider.IsRegistered<IReceiptPrintService>())
                    {
                        serviceProvider.GetService<IReceiptPrintService>().PrintReceipt();
                    }

                    // Raised only on the path that reaches here, never after the early return
                    // above.
                    OnTransactionEvent_NonTenderTransactionPosted(nonTenderTransaction, batch, receipt);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so callers continue as if the post
                // succeeded.
                Logger.WriteError(SharedConstants.TRANSACTION_ACTION_CANNOTPOSTTHISNOTENDERTRANSACTION_MESSAGE);
                Logger.WriteException(ex);
            }
        }
        #endregion

        #region Transaction Methods

        /// <summary>
        /// Method that enters into no sale mode
        /// </summary>
        public void Transaction_EnterNoSaleMode()
        {
            // When clicking No Sale button twice, it will ignore the second click if TransactionViewModel is busy.
            if (TransactionViewModel.IsBusy)
            {
                // This guard only reads the flag; the no-sale path itself never sets IsBusy.
                return;
            }

            // Continue processing if not busy
            Transaction_EnterNoSaleMode_Process();
        }

        private void Transaction_EnterNoSaleMode_Process()
        {
            //Check for Authorization
            if (!Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.NoSale))
            {
                // Without the NoSale privilege the current transaction and its items are left
                // untouched.
                SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_DONOTHAVEPERMISSIONPERFORMNOSALE_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE);
                return;
            }

            // With items present the user must agree to discard them; No keeps the transaction.
            // Yes raises the cancelled event but posts no CanceledSale record and does not clear
            // the items here.
            if (TransactionItemCollection.Any())
            {
                if (SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_CANCELTRANSACTION_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Information) == MessageBoxResult.No)
                {
                    return;
                }
                OnTransactionEvent_Cancelled();
            }

            IConfiguration configuration = null;

            // If IConfiguration is not registered, nothing further happens: no dialog is shown and
            // no no-sale is posted.
            if (serviceProvider.IsRegistered<IConfiguration>())
            {
                configuration = serviceProvider.GetService<IConfiguration>();

                // With prompting on, posting is left to whatever handles the reason code dialog
                // event; the second argument passes whether a code is required.
                if (configuration != null && configuration.ConfigurationOptions.ReasonCode_PromptForReasonCodeOnNoSales)
                {
                    // Show reason code view.
                    OnReasonCodeEvent_InvokeReasonCodeDialog(new System.Collections.Generic.List<ReasonCodeType>() { ReasonCodeType.NoSale }, configuration.ConfigurationOptions.ReasonCode_ReasonCodeRequiredOnNoSales);
                }
                else
                {
                    // The property may be null, in which case the posted record carries no reason
                    // code.
                    Transaction_PostNoSale(this.Transaction_NoSaleReasonCode);
                }
            }
        }

        /// <summary>
        /// Method that toggles return mode
        /// </summary>
        public void Transaction_ToggleReturnMode()
        {
            // When clicking return mode twice, it will ignore the second click if TransactionViewModel is busy.
            if (TransactionViewModel.IsBusy)
            {
                // Like the other guards, the busy check makes a repeated click do nothing.
                return;
            }

            // The direction is decided only by Transaction_IsReturnMode; both target methods also
            // set Transaction_IsReturn to the same value.
            if (Transaction_IsReturnMode)
            {
                // Toggle to Sales Mode
                Transaction_EnterSalesMode();
            }
            else
            {
                // Toggle to Return Mode
                Transaction_EnterReturnMode();
            }
        }

        /// <summary>
        /// Method that enters into return mode
        /// </summary>
        public void Transaction_EnterReturnMode()
        {
            // The return flags are set before the type change, so any logic triggered by that
            // change already sees return mode.
            Transaction_IsReturnMode = true;
            Transaction_IsReturn = true;
            // Both modes set the type back to Sale; return mode is expressed through the flags,
            // not through a separate transaction type.
            Transaction_ChangeTransactionType(TransactionType.Sale);
        }

        /// <summary>
        /// Method that enters into sales mode
        /// </summary>
        public void Transaction_EnterSalesMode()
        {
            Transaction_IsReturn = false;
            Transaction_IsReturnMode = false;
            // Leaving return mode drops the return reason code, so recall logic that checks this
            // code for null sees none until a new one is chosen.
            Transaction_ReturnReasonCode = null;
            Transaction_ChangeTransactionType(TransactionType.Sale);
        }

        /// <summary>
        /// Method that retrieves a purchase history transaction for return or void
        /// </summary>
        /// <param name="transactionNumber">int value of the transaction</param>
        public void Transaction_RecallForReturnOrVoid(int transactionNumber)
        {
            try
            {
                // Set before the background task starts; it is cleared again by ResetBusy calls
                // both inside the task and in the finally below.
                TransactionViewModel.IsBusy = true;

                // The lookup runs on a thread-pool thread; every change that touches the
                // transaction's UI-bound state goes through Application.Current.Dispatcher.Invoke,
                // which waits until the UI thread has run it.
                System.Threading.Tasks.Task.Run(() =>
                {
                    var purchaseHistory = PurchaseHistoryFactory.Instance.GetFullByTransactionNumber(transactionNumber);

                    if (purchaseHistory != null)
                    {
                        // RecallTransaction is assigned on the worker thread before any dispatcher
                        // work, and the recalled event later reads its TransactionNumber.
                        RecallTransaction = purchaseHistory;

                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            // Add customer to Transaction
                            if (purchaseHistory.Customer != null)
                            {
                                // A customer is added only when the history carries a customer
                                // object; hold recall uses CustomerID instead.
                                Customer_AddForRecalling(purchaseHistory.Customer, false, purchaseHistory.ShipToID);
                            }
                            Transaction_ReferenceNumber = purchaseHistory.ReferenceNumber;
                            Transaction_Comment = purchaseHistory.Comment;

                            // Add items to the Transaction
                            TransactionItem_AddFromPurchaseHistory(purchaseHistory);

                            // There are three cases: no code chosen and one required shows the
                            // reason code view; a code already chosen is applied to the recalled
                            // items; no code and none required does neither.
                            if (Transaction_ReturnReasonCode == null && Configuration.ConfigurationOptions.ReasonCode_ReasonCodeRequiredOnReturns)
                            {
                                ReasonCode_ShowReasonCodeViewForRecallReturnOrVoid();
                            }
                            else if (Transaction_ReturnReasonCode != null)
                            {
                                ReasonCode_ApplyReturnReasonCodeForTransaction(Transaction_ReturnReasonCode);
                            }

                            // Busy is cleared inside the UI block, before the recalled event is
                            // raised and before any tender starts.
                            TransactionViewModel.ResetBusy();                            
                        });

                        // RHID-320: New ability to recall work orders
                        if (RecallType == RecallType.WorkOrder)
                        {
                            // RecallType is a property read at this point, not a parameter; for
                            // WorkOrder the event is followed by starting tender on the UI thread.
                            OnTransactionEvent_TransactionRecalled(RecallTransaction.TransactionNumber, RecallType.WorkOrder);

                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                // Recalled transaction should start to tender
                                Transaction_TenderBegin();
                            });
                        }
                        else
                        {
                            OnTransactionEvent_TransactionRecalled(RecallTransaction.TransactionNumber, RecallType.Invalid);
                        }
                    }
                    else
                    {
                        // When no history is found, the flag is cleared with no message, unlike
                        // hold recall, which shows one.
                        TransactionViewModel.ResetBusy();                        
                    }
                });

                
            }
            catch (Exception ex)
            {
                // Only exceptions raised while scheduling the task reach this catch; exceptions
                // inside the lambda are not handled by it.
                Logger.WriteException(ex);
            }
            finally
            {
                TransactionViewModel.ResetBusy();
            }
        }

        /// <summary>
        /// Method that adds Transaction items from purchase history
        /// </summary>
        /// <param name="purchaseHistory">object value of a PurchaseHistory</param>
        /// <param name="isOnHoldTransaction">bool value expressing whether item is on hold</param>
        private void TransactionItem_AddFromPurchaseHistory(IPurchaseHistory purchaseHistory, bool isOnHoldTransaction = false)
        {
            // Existing items are cleared first, so a recall replaces the current items rather than
            // adding to them.
            this.TransactionItemCollection.Clear();

            foreach (var purchaseHistoryEntry in purchaseHistory.PurchaseHistoryEntryCollection)
            {
                // isOnHoldTransaction is passed through to the converter and is true only when
                // called from Transaction_RecallFromHold.
                ITransactionItem transactionItem = TransactionItem_ConvertFromPurchaseHistoryEntry(purchaseHistoryEntry, isOnHoldTransaction);
                // Items rejected by Transaction_AddItemFromRecall, whether null or a blocked
                // deposit, are skipped, and the loop goes on with the next entry.
                Transaction_AddItemFromRecall(transactionItem);
            }
        }

        /// <summary>
        /// Returns true when the item was added and false when it is null or blocked; the caller in
        /// this document ignores the result.
        /// </summary>
        private bool Transaction_AddItemFromRecall(ITransactionItem transactionItem)
        {
            if (transactionItem == null)
            {
                return false;
            }

            // Mark item as Buy X item, as items sold with quantity discount as Buy X will have Price source as QuantityDiscount since not actually discounted yet
            if ((transactionItem.IsDiscounted && transactionItem.PriceSource == PriceSource.QuantityDiscount) ||
                (transactionItem.IsDiscounted && transactionItem.PriceSource == PriceSource.Item))
            {
                // The flag is set only for Quantity or QuantityRebate discounts on discounted
                // items whose price source is QuantityDiscount or Item; otherwise it keeps the
                // value the converter gave it.
                if (transactionItem.QuantityDiscount != null)
                {
                    var qdType = transactionItem.QuantityDiscount.Type;

                    if (qdType == QuantityDiscountType.Quantity || qdType == QuantityDiscountType.QuantityRebate)
                    {
                        transactionItem.IsBuyXQuantityDiscountItem = true;
                    }
                }
            }

            // RHID-1599: Prevent return of Work Order Deposit
            if (transactionItem.Item != null && transactionItem.Item.ItemType == ItemType.WorkOrderDeposit)
            {
                // An item is blocked only when all of these hold: it is a WorkOrderDeposit,
                // ItemCannotBeRet is true (null counts as returnable), it has negative quantity or
                // the transaction is in return mode or flagged as a return, and it has a voucher
                // and IsAddMoney is false. A deposit with quantity -1 and a voucher is rejected
                // even in sales mode.
                if (transactionItem.Item.ItemCannotBeRet != null)
                {
                    if ((bool)transactionItem.Item.ItemCannotBeRet)
                    {
                        if (transactionItem.Quantity < 0 || this.Transaction_IsReturnMode || this.Transaction_IsReturn)
                        {
                            if (transactionItem.Voucher != null && !transactionItem.IsAddMoney)
                            {
                                SelvaRel.Show(Strings.ITEM_CANNOTBERETURNED_MESSAGE, Strings.GLOBAL_RMHPOS_TITLE,
                                MessageBoxButton.OK, MessageBoxImage.Exclamation);

                                return false;
                            }
                        }
                    }
                }
            }

            // The item is added to the collection before the event fires, so handlers already see
            // it there.
            TransactionItemCollection.Add(transactionItem);

            // Fire Transaction Item Event, which will call UpdateTransactionItems
            OnItemEvent_Added(transactionItem);

            return true;
        }

        /// <summary>
        /// Method that transfers a transaction from the hold file to the current transaction
        /// </summary>
        /// <param name="transactionNumber">The transactionHold value to recall from</param>
        /// <param name="comment">The transaction comment.</param>
        public void Transaction_RecallFromHold(int transactionNumber, string comment)
        {
            try
            {
                // TransactionHoldId is set before the lookup and stays set even when the hold is
                // not found; Transaction_CancelTransaction takes its hold branch whenever this id
                // is nonzero.
                TransactionViewModel.IsBusy = true;
                TransactionHoldId = transactionNumber;

                System.Threading.Tasks.Task.Run(() =>
                {
                    // Return on hold transactions too, and ones added from POSDataExchange
                    var purchaseHistory = PurchaseHistoryFactory.Instance.GetFullTransactionHoldByTransactionNumber(transactionNumber);

                    // The whole recall, including deleting the hold row, happens inside one
                    // dispatcher call on the UI thread.
                    if (purchaseHistory != null)
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            // Add customer to Transaction if hold has one, which will set some transaction settings as well
                            if (purchaseHistory.CustomerID != 0)
                            {
                                // Here the customer is identified by CustomerID, where 0 means
                                // none, rather than by a customer object.
                                Customer_AddForRecalling(purchaseHistory.CustomerID, false, purchaseHistory.ShipToID);
                            }

                            // Add SalesRep to Transaction if hold has one
                            if (purchaseHistory.SalesRep != null)
                            {
                                // A sales rep stored on the hold is applied before the items are
                                // loaded.
                                SalesRep_ApplyToTransaction(purchaseHistory.SalesRep);
                            }

                            // The comment passed by the caller replaces the stored one, whatever
                            // its value.
                            purchaseHistory.Comment = comment;

                            RecallTransaction = purchaseHistory;
                            Transaction_ReferenceNumber = purchaseHistory.ReferenceNumber;
                            Transaction_Comment = purchaseHistory.Comment;

                            // Passing true marks the items as coming from a hold for the
                            // converter.
                            TransactionItem_AddFromPurchaseHistory(purchaseHistory, true);

                            // A return reason code is applied only if one was already chosen;
                            // unlike return recall, a missing code never opens the reason code
                            // view here.
                            if (Transaction_ReturnReasonCode != null)
                            {
                                ReasonCode_ApplyReturnReasonCodeForTransaction(Transaction_ReturnReasonCode);
                            }

                            // The event is raised before the hold row is deleted, so if an earlier
                            // step throws, the row is not deleted.
                            OnTransactionEvent_TransactionRecalled(RecallTransaction.TransactionNumber, RecallType.PurchaseHistoryHold);
                            TransactionHoldFactory.Instance.Delete(transactionNumber);
                        });
                    }
                    else
                    {
                        // If the hold is missing, nothing is loaded and no event is raised, but
                        // TransactionHoldId keeps the requested number.
                        SelvaRel.Show(SharedConstants.TRANSACTION_HOLD_NOTEXIST_MESSAGE,
                        SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
                    }

                    // Runs after the dispatcher block has finished, on both the found and the
                    // missing path.
                    TransactionViewModel.ResetBusy();
                });

               
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
            finally
            {
                TransactionViewModel.ResetBusy();
            }
        }
        #endregion
    }
}
