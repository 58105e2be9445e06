/*
 * Builds the transaction state from several sources: a recalled order, scanned or typed lookup
 * text, drawer cash drops and payouts, and per-printer receipt journals. Recall loads the order
 * and its history on a worker thread, then applies it to the model on the UI dispatcher. Lookup
 * tries a fixed chain of matches in turn: scan handler, item, item class, random-weight code,
 * coupon, customer, and finally the not-found and lookup-dialog paths. Each journal save stores
 * the XML receipt in `_receiptSerivce`, and the HTML receipt methods later read pages from that
 * same service, so a journal save must happen before they return any pages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Models.Transaction.Factories;
using System.Windows;
using SelneRia.POS.Resources;
using System.Threading.Tasks;
using SelneRia.POS.Core.BaseDialogs;

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel : BaseModel, ITransaction
    {
        #region Recall

        /// <summary>
        /// Returns at once while the order loads in the background. The busy flag stays set until
        /// the continuation or the UI callback clears it.
        /// </summary>
        public void Transaction_RecallForOrder(int orderID)
        {
            // Becomes true only after the background task has been scheduled. If anything throws
            // before that, the finally block clears the busy flag, because no continuation exists
            // yet to do it.
            var recallStarted = false;

            try
            {
                // Set before the task starts so that further input, such as
                // Transaction_LookupItemOrCustomer, is refused while the recall is in progress.
                TransactionViewModel.IsBusy = true;

                // The database reads run on a thread-pool thread. Exceptions thrown here do not
                // reach the catch block below; only the ContinueWith handler sees them.
                Task.Run(() =>
                {
                    var order = Order_GetFullByID(orderID);

                    // A missing order ends the task with no changes to the model. The continuation
                    // still clears the busy flag.
                    if (order == null)
                        return;

                    // Retrieve the collection of order histories
                    OrderHistoryCollection = OrderHistory_GetCollectionByOrderID(orderID);

                    // Retrieve the order entry models
                    OrderEntryCollection = OrderEntry_GetCollectionByOrderID(orderID);

                    // Everything that touches the bound model and raises events is marshalled to
                    // the UI thread. Invoke blocks the worker until this block finishes, so the
                    // continuation runs after it.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        // Populate the recalled order model
                        Order_RecbraneNiader = order;

                        SalesRep = SalesRep_GetByID(order.SalesRepID);

                        // The current override flag and the previous override flag both start from
                        // the saved value, so later code can tell whether the user changed it.
                        IsOverrideDeposit = IsPreviousOverrideDeposit = order.DepositOverride;

                        Order_PreviousDeposit = order.Deposit;

                        // The redeemed-deposit total is left unchanged when the order has no
                        // history rows.
                        if (OrderHistoryCollection != null && OrderHistoryCollection.Any())
                        {
                            // Adds only the negative deposit changes and flips the sign. For
                            // example, deltas of -20, 50 and -5 sum to -25, which gives 25
                            // redeemed.
                            Order_TotalDeltaDepositRedeem = OrderHistoryCollection
                                .Where(x => x.DeltaDeposit < 0)
                                .Sum(x => x.DeltaDeposit) * (-1);
                        }

                        Transaction_ReferenceNumber = order.ReferenceNumber;

                        Transaction_Comment = order.Comment;

                        Order_DueDate = order.ExpirationOrDueDate;

                        // Populate transaction items from the recalled order entries
                        TransactionItem_AddFromOrderEntryCollection(OrderEntryCollection);

                        // Remove the lock flag
                        TransactionViewModel.ResetBusy();

                        // Display the warning message
                        if (SelectedRecallTransaction != null
                            && SelectedRecallTransaction.TransactionNumber == order.ID
                            && SelectedRecallTransaction.Total != Transaction_Total)
                        {
                            SelvaRel.Show(
                                    "Since the last time the order was saved the tax rate might have changed. Please review the picked up order",
                                    Strings.GLOBAL_RMHPOS_TITLE,
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Exclamation);
                        }

                        // Clears the selection so that a later recall cannot match this row again.
                        SelectedRecallTransaction = null;

                        // The order is recalled for editing
                        OnTransactionEvent_OrderRecalled(Order_RecbraneNiader.ID, RecallType.Edit);
                    });
                }).ContinueWith(t =>
                {
                    // Runs whether the task completed, returned early or faulted. Only faults are
                    // logged.
                    if (t.Exception != null)
                        Logger.WriteException(t.Exception);

                    // Clears the busy flag on the UI thread in every outcome, including a null
                    // order or an exception.
                    Application.Current.Dispatcher.Invoke(() => TransactionViewModel.ResetBusy());
                });

                recallStarted = true;
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
            finally
            {
                if (!recallStarted)
                    TransactionViewModel.ResetBusy();
            }
        }

        /// <summary>
        /// Add the transaction items from the recalled order entry collection
        /// </summary>
        private void TransactionItem_AddFromOrderEntryCollection(ObservableCollection<IOrderEntry> orderEntries)
        {
            // Replaces the item list rather than appending to it, so any items from the current
            // sale are dropped before the entries are converted.
            TransactionItemCollection.Clear();

            foreach (var orderEntry in orderEntries)
            {
                // Each order entry is converted and then added through the recall-specific path,
                // one at a time and in collection order.
                var transactionItem = TransactionItem_ConvertFromOrderEntry(orderEntry);

                Transaction_AddItemFromRecall(transactionItem);
            }
        }

        /// <summary>
        /// Copy transaction items for Expired Order
        /// </summary>
        /// <param name="orderID">The order ID. IMPORTANT: Here, the order ID is not exact, but is represents the receipt of order history</param>
        public void Transaction_CopyItemsForExpiredOrder(int orderID)
        {
            // Unlike a full recall, this sets no order header fields such as sales rep, deposit or
            // due date. Only the item list is replaced.
            try
            {
                TransactionViewModel.IsBusy = true;

                // The true flag is passed on to the order-entry query. Everything runs
                // synchronously on the calling thread, and the finally block always clears the
                // busy flag.
                var orderEntries = OrderEntry_GetCollectionByOrderID(orderID, true);

                TransactionItem_AddFromOrderEntryCollection(orderEntries);
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
            finally
            {
                TransactionViewModel.IsBusy = false;
            }
        }

        #endregion

        #region Lookup Item

        /// <summary>
        /// Looks up the item by its Barcode in the database or pass its code, which is the
        /// item lookup code, to the item iteration queue for subsequent inspection.
        /// </summary>
        public void Transaction_LookupItemOrCustomer(string criteria)
        {
            // Input is ignored while a recall or other busy operation is running. Nothing is
            // logged or shown in that case.
            if (TransactionViewModel.IsBusy)
                return;

            try
            {
                // A scan handler that reports the text as handled stops the whole lookup chain.
                if (OnTransactionEvent_ScanCompleted(criteria))
                    return;

                // The free search runs first. Its item type decides whether the item path, the
                // item-class path or the later fallbacks apply.
                var baseItem = BaseItemFactory.Instance.GetByUsingFreeSearch(criteria);

                // Invoke the item iteration dialog to perform item look up via item iteration
                if(baseItem != null && baseItem.ItemType == ItemType.Both)
                {
                    // Items of type Both are added by their lookup code rather than by a loaded
                    // item.
                    TransactionItem_Add(baseItem.ItemLookupCode);
                    return;
                }

                // Only regular items with a nonzero ID take this path. Service-category and
                // extra-cost matches, and matches with ID 0, fall through to the item-class
                // lookup.
                if (baseItem != null && baseItem.ID != 0 && baseItem.ItemType != ItemType.Both && baseItem.ItemType != ItemType.ServiceCategory && baseItem.ItemType != ItemType.ExtraCost)
                {
                    var item = Item_GetByID(baseItem.ID);

                    // This branch returns even when the full item cannot be loaded, so the coupon,
                    // customer and not-found fallbacks are skipped.
                    if (item != null && item.ID != 0)
                    {
                        // A nonzero pending quantity multiplier is applied to the added item. A
                        // value of 0 means no multiplier was entered.
                        if (Item_QuantityMultiply != 0)
                            TransactionItem_Add(item, Item_QuantityMultiply);
                        else
                            TransactionItem_Add(item);
                    }
                    return;
                }

                // The raw criteria text is matched as an item-class lookup code. Each class type
                // below needs an ID greater than 0.
                var itemClass = ItemClassFactory.Instance.GetByItemLookupCode(criteria);

                if (itemClass != null && itemClass.ID > 0 && itemClass.ClassType == ClassType.MatrixKeeper)
                {
                    // Matrix classes open a selection view instead of adding an item directly.
                    TransactionItem_InvokeItemMatrixView(itemClass);
                    
                    return;
                }
                else if (itemClass != null && itemClass.ID > 0 && itemClass.ClassType == ClassType.WarrantyMatrixKeeper)
                {
                    // Warranty matrix classes open the lot matrix selection view.
                    TransactionItem_InvokeLotMatrixSelectionView(itemClass);

                    return;
                }
                else if (itemClass != null && itemClass.ID > 0 && itemClass.ClassType == ClassType.Assembly)
                {
                    // Assembly classes expand into their member items. These are added together
                    // with the current quantity multiplier, which may be 0.
                    var itemCollection = new ObservableCollection<IItem>(ItemFactory.Instance.GetItemClassCollectionByItemLookupCode(criteria));

                    if (itemCollection != null && itemCollection.Any())
                    {
                        // An assembly with no member items still ends the lookup without adding
                        // anything.
                        TransactionItem_AddAssemblyItems(itemCollection, Item_QuantityMultiply);
                    }
                    
                    return;
                }
                else
                {
                    // Blank text, or a configuration with both random-weight options off, skips
                    // the embedded-weight parse and moves on to coupons.
                    if (!string.IsNullOrWhiteSpace(criteria))
                    {
                        if (Configuration.ConfigurationOptions.POS_UtilizeRandomWeightEANCodes
                            || Configuration.ConfigurationOptions.POS_UtilizeRandomWeightUPCCodes)
                        {
                            // Returns only when the code was parsed and added as a weighted item;
                            // otherwise lookup continues with coupons.
                            if (TransactionItem_AddEmbedWeightItem(criteria))
                                return;
                        }
                    }
                }

                // Coupon numbers are checked before customers, so text that passes coupon
                // validation is never looked up as an account.
                if (CouponFactory.Instance.ValidateNumber(criteria))
                {
                    Coupon_Add(criteria);
                    return;
                }

                var customer = Customer_GetByAccountNumberOrAlias(criteria);

                if (customer != null)
                {
                    // The customer is added by the account number of the found record, not by the
                    // raw criteria, so an alias match still uses the real account.
                    Customer_Add(customer.AccountNumber, true);
                    return;
                }

                // A not-found handler that reports the text as handled stops here, before the
                // unknown-item screen or the lookup dialog.
                if (OnItemEvent_NotFound(criteria))
                    return;

                // The message is built by appending the criteria to the resource text. Focus
                // returns to the search box afterward.
                if (Configuration.ConfigurationOptions.Item_DisplayUnknownItemScreen && !string.IsNullOrWhiteSpace(criteria))
                {
                    SelvaRel.Show(Strings.Item_DisplayUnknownItemScreen_Message + criteria,
                        Strings.GLOBAL_RMHPOS_TITLE,
                        MessageBoxButton.OK,
                        MessageBoxImage.Exclamation,
                        returnFocusToPOSSearch: true);
                }

                // If the item was not found by its lookup code, then let's go on with iteration.
                if (!Configuration.ConfigurationOptions.Item_LookUpUnknownItems && !string.IsNullOrWhiteSpace(criteria))
                {
                    return;
                }
                else
                {
                    OnItemEvent_InvokeLookupDialog(criteria);
                }
            }
            catch (Exception ex)
            {
                // Any failure in the chain is logged and swallowed. The caller gets no signal, and
                // nothing has been added.
                Logger.WriteException(ex);
            }
        }

        #endregion

        #region ReceiptMessages

        /// <summary>
        /// Sets the custom message.
        /// </summary>
        /// <param name="messageKey">The message key.</param>
        /// <param name="customText">The custom text.</param>
        public void ReceiptMessage_SetCustomMessage(int messageKey, string customText)
        {
            // The dictionary is created on first use, so callers never need to initialize it.
            if (this.CustomReceiptMessages == null)
                this.CustomReceiptMessages = new Dictionary<int, string>();

            // An existing key is overwritten, so each key keeps only the most recent text. Line
            // breaks are normalized to Environment.NewLine on both branches.
            if (this.CustomReceiptMessages.ContainsKey(messageKey))
            {
                string temp = customText.Replace("\r\n", Environment.NewLine);
                this.CustomReceiptMessages[messageKey] = temp;
            }
            else
            {
                string temp = customText.Replace("\r\n", Environment.NewLine);
                this.CustomReceiptMessages.Add(messageKey, temp);
            }
        }

        /// <summary>
        /// Removes the custom message.
        /// </summary>
        /// <param name="messageKey">The message key.</param>
        public void ReceiptMessage_RemoveCustomMessage(int messageKey)
        {
            // Creates an empty dictionary even on removal, so the property is non-null after any
            // receipt-message call.
            if (this.CustomReceiptMessages == null)
                this.CustomReceiptMessages = new Dictionary<int, string>();

            if (this.CustomReceiptMessages.ContainsKey(messageKey))
                this.CustomReceiptMessages.Remove(messageKey);
        }

        /// <summary>
        /// Sets the custom data.
        /// </summary>
        /// <param name="messageKey">The message key.</param>
        /// <param name="customData">The custom data.</param>
        public void Receipt_SetCustomData(int messageKey, IList customData)
        {
            // Stores the list reference as given. Callers that change the list later also change
            // what is stored here.
            if (this.CustomReceiptData == null)
                this.CustomReceiptData = new Dictionary<int, IList>();

            // Adds a new key or replaces the entry under an existing key; either way the key ends
            // up with exactly one list.
            if (!CustomReceiptData.ContainsKey(messageKey))
                CustomReceiptData.Add(messageKey, customData);
            else
                CustomReceiptData[messageKey] = customData;
        }

        /// <summary>
        /// Removes the custom data.
        /// </summary>
        /// <param name="messageKey">The message key.</param>
        public void Receipt_RemoveCustomData(int messageKey)
        {
            // Removing a key that is absent does nothing. The dictionary is created here if it was
            // null.
            if (this.CustomReceiptData == null)
                this.CustomReceiptData = new Dictionary<int, IList>();

            if (CustomReceiptData.ContainsKey(messageKey))
                CustomReceiptData.Remove(messageKey);
        }

        #endregion

        #region Drawer
        /// <summary>
        /// Performs a drawer Cash Drop
        /// </summary>
        public void Drawer_CashDrop()
        {
            // Check to verify we have permission
            if (!Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.DropOrPayout))
            {
                // Users without the drop-or-payout privilege see the message and nothing else
                // changes.
                SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_DONOTHAVEPERMISSIONDROPORPAYOUT_MESSAGE,
                    SharedConstants.GLOBAL_RMHPOS_TITLE,
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);

                return;
            }

            // The current transaction must be cancelled successfully first. Only then is the type
            // switched and the drop dialog raised, so a refused cancel leaves the sale untouched.
            if (Transaction_CancelTransaction(false))
            {
                // The type is set before the dialog opens, so later journal saves record this as a
                // cash drop.
                Transaction_TransactionType = TransactionType.CashDrop;

                OnDrawerEvent_InvokeDropDialog();
            }
        }

        /// <summary>
        /// Performs a drawer Cash Payout.
        /// </summary>
        public void Drawer_CashPayout()
        {
            // Check to verify we have permission
            if (!Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.DropOrPayout))
            {
                // The payout path uses the same privilege and the same message as the cash drop.
                SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_DONOTHAVEPERMISSIONDROPORPAYOUT_MESSAGE,
                    SharedConstants.GLOBAL_RMHPOS_TITLE,
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);

                return;
            }

            // As with the cash drop, the payout dialog appears only after the open transaction has
            // been cancelled successfully.
            if (Transaction_CancelTransaction(false))
            {
                // Journal totals later use DropPayout's amount in place of the transaction total
                // whenever DropPayout is set.
                Transaction_TransactionType = TransactionType.CashPayout;

                OnDrawerEvent_InvokePayoutDialog();
            }
        }
        #endregion

        #region Journal

        /// <summary>
        /// Gets the Receipt for save to journal.
        /// </summary>
        /// <param name="purchaseHistoryModel"></param>
        /// <param name="orderHistoryID"></param>
        public Tuple<string, string> Journal_Save(IPurchaseHistory purchaseHistoryModel, int orderHistoryID, bool isOffline = false)
        {
            // Each printer's result stays an empty string when that printer's journal is disabled
            // or skipped.
            var receiptxml1 = string.Empty;

            var receiptxml2 = string.Empty;

            // The configuration is resolved from the service provider only when it is registered.
            IConfiguration configModel = null;

            if (serviceProvider.IsRegistered<IConfiguration>())
            {
                configModel = (IConfiguration)serviceProvider.GetService(typeof(IConfiguration));
            }

            // Printer 1 is always processed before printer 2, each wrapped in its own before and
            // after events. The events fire even when nothing is journaled.
            short printer1 = 1;

            // The template ID comes from the register's receipt template for that printer number,
            // or 0 when none is set.
            OnReceiptEvent_JournalSavedBefore(Transaction_Number, printer1, GetReceiptTemplateIDByPrinterNumber(printer1));
            receiptxml1 = SaveJournalByTemplateType(configModel.Register.JournalReceipt1, configModel.Register.Receipt1Template, purchaseHistoryModel, orderHistoryID, printer1, isOffline);
            OnReceiptEvent_JournalSaved(Transaction_Number, printer1, GetReceiptTemplateIDByPrinterNumber(printer1));

            short printer2 = 2;
            OnReceiptEvent_JournalSavedBefore(Transaction_Number, printer2, GetReceiptTemplateIDByPrinterNumber(printer2));
            // Printer 2 uses its own journal flag and its own template, independently of printer
            // 1.
            receiptxml2 = SaveJournalByTemplateType(configModel.Register.JournalReceipt2, configModel.Register.Receipt2Template, purchaseHistoryModel, orderHistoryID, printer2, isOffline);
            OnReceiptEvent_JournalSaved(Transaction_Number, printer2, GetReceiptTemplateIDByPrinterNumber(printer2));

            // Item1 holds the receipt XML for printer 1 and Item2 the XML for printer 2.
            return new Tuple<string, string>(receiptxml1, receiptxml2);
        }

        /// <summary>
        /// Gets the Receipt for save to journal by template type.
        /// </summary>
        private string SaveJournalByTemplateType(bool isEnableJournalInRegister, IReceipt receipt, IPurchaseHistory purchaseHistoryModel, int orderHistoryID, short printerType, bool isOffline = false)
        {
            // Nothing is journaled unless the register enables journaling for this printer and a
            // receipt template exists.
            if (isEnableJournalInRegister && receipt != null)
            {
                // For order delivery, order pickup and the two refund types, a journal entry also
                // needs a non-empty template report. All other transaction types skip that check.
                if (Transaction_TransactionType == TransactionType.OrderDelivery
                    || Transaction_TransactionType == TransactionType.RefundDelivery
                    || Transaction_TransactionType == TransactionType.OrderPickup
                    || Transaction_TransactionType == TransactionType.RefundInstore)
                {
                    if (!string.IsNullOrEmpty(receipt.TemplateReport))
                    {
                        // Returns the stored receipt XML, or an empty string when no receipt was
                        // produced.
                        return Journal_Insert(purchaseHistoryModel, orderHistoryID, printerType, isOffline);
                    }
                }
                else
                {
                    return Journal_Insert(purchaseHistoryModel, orderHistoryID, printerType, isOffline);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Journals one printer's receipt from a saved purchase-history record. It leaves
        /// `_receiptSerivce` initialized for this batch and printer so the HTML receipt methods can
        /// read it afterward.
        /// </summary>
        private string Journal_Insert(IPurchaseHistory purchaseHistoryModel, int orderHistoryID, short printer, bool isOffline = false)
        {
            var receiptxml = "";

            // The batch is looked up by the purchase history's batch number, not by the current
            // batch.
            var batch = Batch_GetByBatchNumber(purchaseHistoryModel.BatchNumber);

            if (serviceProvider.IsRegistered<IReceiptPrintService>())
            {
                _receiptSerivce = (IReceiptPrintService)serviceProvider.GetService(typeof(IReceiptPrintService));

                // The receipt service is resolved again and initialized on each call. The field
                // keeps the last printer that was journaled.
                _receiptSerivce.Init(batch, printer, false);
            }

            // Online, the receipt XML comes first and a journal row is saved only when that XML is
            // non-empty.
            if (!isOffline)
            {
                receiptxml = _receiptSerivce.GetXmlReceipt();

                if (!string.IsNullOrEmpty(receiptxml))
                {
                    var journalModelTemp = new JournalModel
                    {
                        TransactionType = Transaction_TransactionType,
                        StoreID = purchaseHistoryModel.StoreID,
                        Time = purchaseHistoryModel.Time,
                        ReferenceID = int.Parse(string.IsNullOrEmpty(purchaseHistoryModel.ReferenceNumber) ? "0" : purchaseHistoryModel.ReferenceNumber),
                        CashierID = purchaseHistoryModel.CashierID,
                        CustomerID = purchaseHistoryModel.CustomerID,
                        OrderHistoryID = orderHistoryID,
                        BatchNumber = purchaseHistoryModel.BatchNumber,
                        ReceiptText = receiptxml,
                        Compressed = false,
                        ReceiptCompressed = null,
                        PrinterNumber = printer.ToString(),
                        RegisterID = Configuration.Register.ID,
                        Register = Configuration.Register.Number,
                        Total = (decimal?)DropPayout?.Amount ?? Transaction_Total,
                        TransactionNumber = purchaseHistoryModel.TransactionNumber
                    };

                    JournalFactory.Instance.Save(journalModelTemp);

                    if (Transaction_JournalCollection != null)
                        Transaction_JournalCollection.Insert(0, journalModelTemp);
                }
            }
            else
            {
                // Offline, the journal row is built first, because the offline receipt is rendered
                // from it. Its type is Sale, its order history ID is 0, and its total comes from
                // the purchase history.
                var journalModelTemp = new JournalModel
                {
                    TransactionType = TransactionType.Sale,
                    StoreID = purchaseHistoryModel.StoreID,
                    Time = purchaseHistoryModel.Time,
                    ReferenceID = int.Parse(string.IsNullOrEmpty(purchaseHistoryModel.ReferenceNumber) ? "0" : purchaseHistoryModel.ReferenceNumber),
                    CashierID = purchaseHistoryModel.CashierID,
                    CustomerID = purchaseHistoryModel.CustomerID,
                    OrderHistoryID = 0,
                    BatchNumber = purchaseHistoryModel.BatchNumber,
                    Compressed = false,
                    ReceiptCompressed = null,
                    PrinterNumber = printer.ToString(),
                    RegisterID = Configuration.Register.ID,
                    Register = Configuration.Register.Number,
                    Total = purchaseHistoryModel.Total,
                    TransactionNumber = purchaseHistoryModel.TransactionNumber
                };

                // The row is saved even if the offline receipt text comes back empty.
                receiptxml = _receiptSerivce.GetXmlReceiptForOffline(journalModelTemp, printer);

                journalModelTemp.ReceiptText = receiptxml;

                JournalFactory.Instance.Save(journalModelTemp);

                if (Transaction_JournalCollection != null)
                    Transaction_JournalCollection.Insert(0, journalModelTemp);
            }
            return receiptxml;
        }

        /// <summary>
        /// Gets the Receipt for save to journal.
        /// </summary>
        /// <param name="orderHistoryID">The 'OrderHistory' database model identifier.</param>
        private string Journal_Save(int orderHistoryID = 0, int printer = 0)
        {
            // Printer 0 means both printers. When both are enabled, printer 2 runs last, and its
            // XML is the value returned.
            var returnValue = string.Empty;

            if (printer == 1 || printer == 0)
            {
                if (Configuration.Register.JournalReceipt1)
                {
                    // The events receive the printer argument as passed. With printer 0 they get
                    // 0, and the template-ID lookup returns -1.
                    OnReceiptEvent_JournalSavedBefore(Transaction_Number, printer, GetReceiptTemplateIDByPrinterNumber(printer));
                    returnValue = Journal_Insert(orderHistoryID, 1);
                    OnReceiptEvent_JournalSaved(Transaction_Number, printer, GetReceiptTemplateIDByPrinterNumber(printer));
                }
            }

            if (printer == 2 || printer == 0)
            {
                if (Configuration.Register.JournalReceipt2)
                {
                    OnReceiptEvent_JournalSavedBefore(Transaction_Number, printer, GetReceiptTemplateIDByPrinterNumber(printer));
                    returnValue = Journal_Insert(orderHistoryID, 2);
                    OnReceiptEvent_JournalSaved(Transaction_Number, printer, GetReceiptTemplateIDByPrinterNumber(printer));
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Printer 1 or 2 gives that printer's receipt template ID, or 0 when no template is set.
        /// Any other number gives -1.
        /// </summary>
        private int GetReceiptTemplateIDByPrinterNumber(int printer)
        {
            if (printer == 1)
                return Configuration.Register.Receipt1Template?.ID ?? 0;

            if (printer == 2)
                return Configuration.Register.Receipt2Template?.ID ?? 0;

            return -1;
        }

        /// <summary>
        /// Journals from the live transaction rather than a purchase-history record. It uses the
        /// current batch, transaction number, cashier and customer.
        /// </summary>
        private string Journal_Insert(int orderHistoryID, short printer)
        {
            var receiptxml = "";

            // The batch is reloaded by the current batch number, so the receipt reflects the batch
            // as it is now stored.
            var batch = Batch_GetByBatchNumber(BatchCurrent.BatchNumber);

            if (serviceProvider.IsRegistered<IReceiptPrintService>())
            {
                _receiptSerivce = (IReceiptPrintService)serviceProvider.GetService(typeof(IReceiptPrintService));

                _receiptSerivce.Init(batch, printer, false);
            }

            receiptxml = _receiptSerivce.GetXmlReceipt();

            // When the service returns empty XML, nothing is saved and the empty string is
            // returned.
            if (!string.IsNullOrEmpty(receiptxml))
            {
                var journalModelTemp = new JournalModel
                {
                    TransactionNumber = Transaction_Number,
                    TransactionType = Transaction_TransactionType,
                    StoreID = Configuration.StoreID,
                    Time = Transaction_Time,
                    ReferenceID = Transaction_Number,
                    CashierID = Cashier.ID,
                    CustomerID = this.Customer == null ? 0 : this.Customer.ID,
                    OrderHistoryID = orderHistoryID,
                    BatchNumber = BatchCurrent.BatchNumber,
                    ReceiptText = receiptxml,
                    Compressed = false,
                    ReceiptCompressed = null,
                    PrinterNumber = printer.ToString(),
                    RegisterID = BatchCurrent.RegisterID,
                    Total = (decimal?)DropPayout?.Amount ?? Transaction_Total
                };

                JournalFactory.Instance.Save(journalModelTemp);

                if (Transaction_JournalCollection != null)
                    Transaction_JournalCollection.Insert(0, journalModelTemp);
            }

            return receiptxml;
        }

        #endregion

        #region ReceiptPrinterService

        /// <summary>
        /// Returns an empty page list when no receipt service has been initialized yet by a journal
        /// save.
        /// </summary>
        public IReceiptHtmlWrapper Receipt_GetHtml()
        {
            IReceiptHtmlWrapper retVal = new ReceiptHtmlWrapper();

            retVal.HtmlPages = new List<string>();

            if (_receiptSerivce != null)
            {
                var pageNumber = 0;

                // The value written to pageNumber by the service is copied into PageWidth for each
                // page returned.
                var pages = _receiptSerivce.GetHtmlPageCollection(false, out pageNumber);

                foreach (var p in pages)
                {
                    retVal.HtmlPages.Add(p);

                    retVal.PageWidth = pageNumber;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Builds emailable pages by asking the service for each page by number. Page numbers
        /// passed to the service are 1-based.
        /// </summary>
        public IReceiptHtmlWrapper Receipt_GetHtmlForEmail()
        {
            IReceiptHtmlWrapper retVal = new ReceiptHtmlWrapper();

            retVal.HtmlPages = new List<string>();

            if (_receiptSerivce != null)
            {
                var totalPages = _receiptSerivce.GetTotalPage();

                var pageWidth = 0;

                // Even when the service reports 0 pages, page 1 is still requested, so the result
                // always holds one page.
                if (totalPages == 0)
                {
                    var pageHTML = _receiptSerivce.GetHtmlOnPage(totalPages + 1, true, out pageWidth);

                    retVal.HtmlPages.Add(pageHTML);

                    retVal.PageWidth = pageWidth;
                }
                else
                {
                    // For 3 total pages this requests pages 1, 2 and 3. PageWidth ends up holding
                    // the width reported for the last page.
                    for (int i = 0; i < totalPages; i++)
                    {
                        var pageHtml = _receiptSerivce.GetHtmlOnPage(i + 1, true, out pageWidth);

                        retVal.HtmlPages.Add(pageHtml);

                        retVal.PageWidth = pageWidth;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Raises the printer-selection dialog for a reprint only when a receipt print service is
        /// registered; otherwise it does nothing.
        /// </summary>
        private void Receipt_InvokeReprint(bool isGift, bool isSelectTemplate, int journalID)
        {
            if (serviceProvider.IsRegistered<IReceiptPrintService>())
            {
                OnReceiptEvent_InvokeSelectReceiptPrinterForReprintDialog(isGift, isSelectTemplate, journalID);
            }
        }

        #endregion

        #region TransactionLookup
        /// <summary>
        /// Gets the collection of transaction by type and search criteria.
        /// </summary>
        /// <param name="searchType"></param>
        /// <param name="transactionType"></param>
        /// <param name="searchCriteria">Search Criteria</param>
        public ObservableCollection<ITransactionLookupModel> Transaction_GetRecallTransactions(RecallSearchType searchType, TransactionType transactionType, string searchCriteria)
        {
            // Each search type narrows to the current customer when one is set. An unrecognized
            // type returns null rather than an empty collection.
            switch (searchType)
            {
                case RecallSearchType.ViewLast:
                    if (Customer == null)
                    {
                        return TransactionLookup_GetRecallTransactionsBySearchCriteria(searchCriteria);
                    }
                    else
                        return TransactionLookup_GetRecallTransactionsByCustomerIDAndSearchCriteria(Customer.ID, searchCriteria);

                case RecallSearchType.ViewLastForHoldTransasction:
                    if (Customer == null)
                        return TransactionLookup_GetRecallTransactionsBySearchCriteriaForHoldTransaction(searchCriteria);
                    else
                        return TransactionLookup_GetRecallTransactionsByCustomerIDAndSearchCriteriaForHoldTransaction(Customer.ID, searchCriteria);

                case RecallSearchType.Order:
                    if (Customer == null)
                    {
                        // Order results are wrapped in a new ObservableCollection. The transaction
                        // type is passed to the factory as its integer value.
                        return new ObservableCollection<ITransactionLookupModel>(TransactionLookupFactory.Instance.GetCollectionRecallOrdersByTypeAndSearchCriteria((int)transactionType, searchCriteria));
                    }
                    else
                    {
                        return new ObservableCollection<ITransactionLookupModel>(TransactionLookupFactory.Instance.GetCollectionRecallOrdersByTypeAndCustomerIDAndSearchCriteria((int)transactionType, Customer.ID, searchCriteria));
                    }
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets the collection of transaction by type and search criteria.
        /// </summary>
        /// <param name="searchType"></param>
        /// <param name="transactionType"></param>
        /// <param name="searchField">Search Field Criteria</param>
        /// <param name="searchValue">Search Value Criteria</param>
        public ObservableCollection<ITransactionLookupModel> Transaction_GetRecallTransactions(RecallSearchType searchType, TransactionType transactionType, string searchField, string searchValue)
        {
            // Matches the overload above but takes a separate field and value. The
            // hold-transaction search passes only the value and ignores the field.
            switch (searchType)
            {
                case RecallSearchType.ViewLast:
                    if (Customer != null)
                        return TransactionLookup_GetRecallTransactionsByCustomerIDAndSearchCriteria(Customer.ID, searchField, searchValue);
                    else
                        return TransactionLookup_GetRecallTransactionsBySearchCriteria(searchField, searchValue);

                case RecallSearchType.ViewLastForHoldTransasction:
                    if (Customer != null)
                        return TransactionLookup_GetRecallTransactionsByCustomerIDAndSearchCriteriaForHoldTransaction(Customer.ID, searchValue);
                    else
                        return TransactionLookup_GetRecallTransactionsBySearchCriteriaForHoldTransaction(searchValue);

                case RecallSearchType.Order:
                    if (Customer != null)
                    {
                        return new ObservableCollection<ITransactionLookupModel>(TransactionLookupFactory.Instance.GetCollectionRecallOrdersByTypeAndCustomerIDAndSearchCriteria((int)transactionType, Customer.ID, searchValue));
                    }
                    else
                    {
                        return new ObservableCollection<ITransactionLookupModel>(TransactionLookupFactory.Instance.GetCollectionRecallOrdersByTypeAndSearchCriteria((int)transactionType, searchValue));
                    }
                default:
                    return null;
            }
        }
        #endregion

        #region PurchaseHistory

        /// <summary>
        /// Gets the collection for purchase history.
        /// </summary>
        /// <param name="transactionNumber">Transaction Number</param>
        public IPurchaseHistory PurchaseHistory_GetFullTransactionHoldByTransactionNumber(int transactionNumber)
        {
            // Delegates straight to the purchase-history factory; the result is returned as the
            // factory gives it.
            return PurchaseHistoryFactory.Instance.GetFullTransactionHoldByTransactionNumber(transactionNumber);
        }

        #endregion

        #region Pole Display
        public IPoleDisplayMessage PoleDisplayMessage_GetByID(int ID)
        {
            // Returns the factory's result for this ID unchanged.
            return PoleDisplayMessageFactory.Instance.GetByID(ID);
        }
        #endregion

        #region CheckWarningMessageBox
        public void Transaction_WarningMessageBoxShow(string message)
        {
            // Always uses the shared title, an OK button and the exclamation image.
            SelvaRel.Show(message,
                        SharedConstants.GLOBAL_RMHPOS_TITLE,
                        MessageBoxButton.OK,
                        MessageBoxImage.Exclamation);
        }
        #endregion

        #region CheckDueDateOnCustomer

        /// <summary>
        /// Check the due date of last accounts recevable
        /// </summary>
        /// <param name="accountNumber">Account Number</param>
        public DateTime? Customer_GetLastAccountsRecevableDueDate(string accountNumber)
        {
            // Passes the account number to the AR factory; the nullable result is returned as is.
            return ARFactory.AR_GetLastDueDateByAccountNumber(accountNumber);
        }

        /// <summary>
        /// Check created AR accout
        /// </summary>
        /// <param name="accountNumber">Account Number</param>
        public bool Customer_IsCreatedARAccount(string accountNumber)
        {
            // Returns the AR factory's answer for this account number unchanged.
            return ARFactory.AR_IsCreatedARAccount(accountNumber);
        }
        #endregion
    }
}
