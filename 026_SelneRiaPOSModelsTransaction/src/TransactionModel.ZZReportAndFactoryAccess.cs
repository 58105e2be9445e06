/*
 * Runs the ZZ report for the register and exposes thin pass-through accessors from the transaction
 * model to singleton data factories. Batch_PrintZZReport checks the ZZ privilege, cancels the
 * current transaction and runs the template and open/close amount checks. It then closes the
 * current open batch, re-reads it by number, and for the Z and then the ZZ type saves a non-tender
 * transaction plus journal entry, optionally printing, through
 * SaveJournalAndPrintReceiptByBatchAndTransactionType. State is shared through BatchCurrent,
 * Transaction_TransactionType and TransactionViewModel.IsBusy. The other methods forward to a
 * factory's Instance, wrapping list results in new ObservableCollections.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Models.Transaction.Factories;

#endregion Using Directives

namespace SelneRia.POS.Models.Transaction {
    public partial class TransactionModel : BaseModel, ITransaction {

        #region Methods

        #region Batch Methods

        /// <summary>
        /// Closes the current batch and records the Z and ZZ reports. Every early exit leaves the
        /// batch open: missing privilege, a transaction that isn't cancelled, a missing template,
        /// the open/close amount check, or a handler stopping the post. A failed close throws.
        /// </summary>
        public void Batch_PrintZZReport(object param) {
            // Without the ZZ report privilege the user gets a message and nothing else happens.
            if (!Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.POS_Transaction_ZZ_Report, null)) {
                SelneRia.POS.Core.BaseDialogs.SelvaRel.Show(
                    Core.Shared.SharedConstants.PRINT_ACTION_DONOTHAVEPERMISSIONGENERATEZZREPORT_MESSAGE,
                    Core.Shared.SharedConstants.GLOBAL_RMHPOS_TITLE, System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Exclamation);
                return;
            }


            // Proceeds only when Transaction_CancelTransaction(false) returns true; otherwise the
            // method ends with no message of its own.
            if (Transaction_CancelTransaction(false)) {
                // configuration stays null when IConfiguration isn't registered; both checks below
                // receive it as is, and CheckOpenCloseAmount then skips its forced-amount rules.
                IConfiguration configuration = null;
                if (serviceProvider.IsRegistered(typeof(IConfiguration))) {
                    configuration = (IConfiguration)serviceProvider.GetService(typeof(IConfiguration));
                }

                Core.Shared.Service.Logging.Logger.WriteMessage("Batch_PrintZZReport", false);

                // Both flags come back from CheckMissingReportTemplate and are reused further down
                // as the receipt print flag; a true result from the check itself ends the run.
                bool isMissingReportTemplate_Z;
                bool isMissingReportTemplate_ZZ;
                if (CheckMissingReportTemplate(configuration, out isMissingReportTemplate_Z, out isMissingReportTemplate_ZZ)) {
                    return;
                }

                // Runs against BatchCurrent as it stands at this point, before the refresh below;
                // true means the user was blocked or answered No.
                if (CheckOpenCloseAmount(configuration)) {
                    return;
                }


                // batchNumber is captured before closing so the closed batch can be fetched again
                // by number afterwards.
                BatchCurrent = Batch_GetCurrentOpenBatch();
                int batchNumber = BatchCurrent.BatchNumber;

                TenderFactory.Instance.RefreshCache();

                // Type and time are set before the before-post event so handlers see a ZZ report;
                // if a handler returns true, the post is cancelled and the type goes back to
                // Sales.
                Transaction_TransactionType = TransactionType.ZZ_Report;
                Transaction_Time = DateTime.Now;

                if (OnTransactionEvent_PostedBefore()) {
                    OnTransactionEvent_PostCancelled();
                    Transaction_TransactionType = TransactionType.Sales;
                    return;
                }


                // A failed close throws with the cannot-close message, with the type already set
                // to ZZ_Report.
                if (!Batch_Close(BatchCurrent, false)) {
                    throw new Exception(Core.Shared.SharedConstants.TRANSACTION_ACTION_CANNOTCLOSEBATCH_MESSAGE);
                }

                var currentClosedBatch = Batch_GetByBatchNumber(batchNumber);

                // Because the save and print work sits in the finally block, it runs even when
                // opening the drawer throws; the drawer exception still propagates once that block
                // ends, unless the block throws its own.
                try {
                    OpenCashDrawer();
                } catch (Exception ex) {
                    throw ex;
                } finally {
                    // IsBusy is set before the reports and cleared in the inner finally, so it is
                    // reset whether these steps succeed or throw.
                    TransactionViewModel.IsBusy = true;
                    try {

                        // The Z entry is saved before the ZZ entry, each with its own non-tender
                        // transaction and journal; receipts print only when either template flag
                        // is true.
                        SaveJournalAndPrintReceiptByBatchAndTransactionType((BatchModel)currentClosedBatch, TransactionType.ZReports, isMissingReportTemplate_Z || isMissingReportTemplate_ZZ);
                        SaveJournalAndPrintReceiptByBatchAndTransactionType((BatchModel)currentClosedBatch, TransactionType.ZZ_Report, isMissingReportTemplate_Z || isMissingReportTemplate_ZZ);

                        OnReceiptEvent_ZZReportPrinted();
                        // Records the batch just closed as the register's ZZ batch number and
                        // saves the register; skipped when Configuration or its Register is null.
                        if (Configuration != null && Configuration.Register != null) {
                            Configuration.Register.ZZBatchNumber = BatchCurrent.BatchNumber;
                            Register_Save(Configuration.Register);
                        }

                        FinalizeProcess_TransactionPost();
                        OnTransactionEvent_InvokeOfflineSyncDataDialogForMakeOfflineDatabase();

                        // The tender cache is refreshed a second time after posting, then
                        // Init(false) resets the model for the next transaction.
                        TenderFactory.Instance.RefreshCache();
                        Init(false);
                    } catch (Exception) {
                        throw;
                    } finally {
                        TransactionViewModel.IsBusy = false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true to stop the ZZ run, false to continue. The switch maps BatchCurrent.Status
        /// to two flags: UnopenedClosed sets the open flag, OpenUnclosed the close flag,
        /// UnopenedUnclosed both, and ZReport, Closed or any unlisted status neither.
        /// </summary>
        private bool CheckOpenCloseAmount(IConfiguration configuration) {
            var isOpenAmount_NoZZPrinted = false;
            var isCloseAmount_NoZZPrinted = false;
            switch (BatchCurrent.Status) {
                case BatchStatus.UnopenedClosed:
                    isOpenAmount_NoZZPrinted = true;
                    break;

                case BatchStatus.OpenUnclosed:
                    isCloseAmount_NoZZPrinted = true;
                    break;

                case BatchStatus.UnopenedUnclosed:
                    isOpenAmount_NoZZPrinted = true;
                    isCloseAmount_NoZZPrinted = true;
                    break;
                case BatchStatus.ZReport:
                case BatchStatus.Closed:
                    break;
            }

            // With the forced option on, a false open flag blocks with the opening message,
            // otherwise a false close flag blocks with the closing message. Traced: OpenUnclosed,
            // ZReport and Closed stop at the first check, UnopenedClosed at the second, and only
            // UnopenedUnclosed gets past both.
            if (configuration != null && configuration.ConfigurationOptions.General_ForceOpenCloseAmounts) {
                if (!isOpenAmount_NoZZPrinted) {
                    Core.BaseDialogs.SelvaRel.Show(Core.Shared.SharedConstants.TRANSACTION_ACTION_OPENINGAMOUNTSHAVENOTBEENENTERED_PROMPT,
                        Core.Shared.SharedConstants.GLOBAL_RMHPOS_TITLE,
                        System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Exclamation);
                    return true;
                }
                if (!isCloseAmount_NoZZPrinted) {
                    Core.BaseDialogs.SelvaRel.Show(Core.Shared.SharedConstants.TRANSACTION_ACTION_CLOSINGAMOUNTSHAVENOTBEENENTERED_PROMPT,
                        Core.Shared.SharedConstants.GLOBAL_RMHPOS_TITLE,
                        System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Question);
                    return true;
                }
            }

            // If user chooses No, do not close batch - stay in current batch
            if (!isOpenAmount_NoZZPrinted) {
                // At most one Yes/No prompt is shown: the opening prompt when the open flag is
                // false, otherwise the closing prompt when the close flag is false.
                // UnopenedUnclosed gets no prompt and falls through to return false.
                if (Core.BaseDialogs.SelvaRel.Show(Core.Shared.SharedConstants.TRANSACTION_ACTION_OPENINGAMOUNTSHAVENOTBEENENTEREDCLOSEBATCH_PROMPT,
                    Core.Shared.SharedConstants.GLOBAL_RMHPOS_TITLE,
                    System.Windows.MessageBoxButton.YesNo,
                    System.Windows.MessageBoxImage.Exclamation) == System.Windows.MessageBoxResult.No) {
                    return true;
                }
            } else if (!isCloseAmount_NoZZPrinted)
                if (Core.BaseDialogs.SelvaRel.Show(Core.Shared.SharedConstants.TRANSACTION_ACTION_CLOSINGAMOUNTSHAVENOTBEENENTEREDCLOSEBATCH_PROMPT,
                    Core.Shared.SharedConstants.GLOBAL_RMHPOS_TITLE,
                    System.Windows.MessageBoxButton.YesNo,
                    System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.No) {
                    return true;
                }

            return false;
        }

        /// <summary>
        /// Returns false, after a message showing both values, when the absolute gap between the
        /// closed and opened totals exceeds the cashier's MaxOverShortAmount; a gap equal to the
        /// limit passes. Example: opened 500 and closed 480 give -20, flipped to 20; a limit of 10
        /// fails, a limit of 20 passes.
        /// </summary>
        private bool IsMaxOverShortAmount(IBatch batch, ICashier cashier) {
            decimal openedTotal = default(decimal), closedTotal = default(decimal);
            Batch_Caculate_OpenCloseTotal(batch, out openedTotal, out closedTotal);

            decimal overShortAmount = closedTotal - openedTotal;
            if (overShortAmount < decimal.Zero) {
                overShortAmount = overShortAmount * decimal.MinusOne;
            }

            if (cashier.MaxOverShortAmount < overShortAmount) {
                SelneRia.POS.Core.BaseDialogs.SelvaRel.Show(string.Format(SelneRia.POS.Core.Shared.SharedConstants.TRANSACTION_ACTION_MAXOVERSHORTAMOUNT_PROMPT, overShortAmount, cashier.MaxOverShortAmount), SelneRia.POS.Core.Shared.SharedConstants.GLOBAL_RMHPOS_TITLE);
                return false;
            }

            return true;
        }

        /// <summary>
        /// openedTotal adds the opening total to sales, returns, tax, shipping, both surcharges,
        /// layaway paid, paid to account, deposits made and vouchers. closedTotal adds paid out,
        /// dropped, layaway closed, paid on account, deposits redeemed, the closing total and the
        /// tender rounding error. Both callers compare these two sums.
        /// </summary>
        private void Batch_Caculate_OpenCloseTotal(IBatch batch, out decimal openedTotal, out decimal closedTotal) {
            openedTotal = batch.OpeningTotal + batch.Sales + batch.Returns + batch.Tax + batch.Shipping + batch.DebitSurcharge +
                          batch.CashBackSurcharge + batch.LayawayPaid + batch.PaidToAccount + batch.CustomerDepositMade + batch.Vouchers;

            closedTotal = batch.PaidOut + batch.Dropped + batch.LayawayClosed + batch.PaidOnAccount + batch.CustomerDepositRedeemed + batch.ClosingTotal + batch.TenderRoundingError;
        }

        /// <summary>
        /// Returns true when both totals are zero. Otherwise the gap is taken as a share of the
        /// larger total, times 100 and rounded to two decimals, and is set to 100 whenever the
        /// smaller total is zero or below. Examples: opened 200, closed 150 gives 25.00; opened
        /// 150, closed 200 also gives 25.00; opened 0, closed 40 gives 100. A result above the
        /// cashier's MaxOverShortPercent shows a message and returns false.
        /// </summary>
        private bool IsMaxOverShortPercent(IBatch batch, ICashier cashier) {
            decimal openedTotal = default(decimal), closedTotal = default(decimal);
            Batch_Caculate_OpenCloseTotal(batch, out openedTotal, out closedTotal);

            if (openedTotal == decimal.Zero && closedTotal == decimal.Zero) return true;

            double overShortPercent = 0;
            if (openedTotal > closedTotal) {
                if (closedTotal > decimal.Zero) {
                    // The decimal quotient is cast to double before multiplying by 100 and
                    // rounding, so the comparison below is done in double.
                    overShortPercent = Math.Round((double)((openedTotal - closedTotal) / openedTotal) * 100, 2);
                } else {
                    overShortPercent = 100;
                }
            } else {
                if (openedTotal > decimal.Zero && closedTotal > decimal.Zero) {
                    overShortPercent = Math.Round((double)((closedTotal - openedTotal) / closedTotal) * 100, 2);
                } else {
                    overShortPercent = 100;
                }
            }

            if (cashier.MaxOverShortPercent < overShortPercent) {
                SelneRia.POS.Core.BaseDialogs.SelvaRel.Show(string.Format(SelneRia.POS.Core.Shared.SharedConstants.TRANSACTION_ACTION_MAXOVERSHORTPERCENT_PROMPT, overShortPercent,
                    cashier.MaxOverShortPercent), SelneRia.POS.Core.Shared.SharedConstants.GLOBAL_RMHPOS_TITLE);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes one non-tender transaction and its journal entry for the given batch and report
        /// type, optionally prints, then raises the posted event. ClearSession on the receipt print
        /// service runs at the start of each call, before anything is saved.
        /// </summary>
        private void SaveJournalAndPrintReceiptByBatchAndTransactionType(BatchModel batchModel, TransactionType transactionType, bool isPrintReceipt) {

            ((IReceiptPrintService)serviceProvider.GetService(typeof(IReceiptPrintService))).ClearSession();

            // The entry's store comes from Configuration.StoreID, while the journal below takes
            // its store from the batch.
            var transactionEntry = new NonTenderTransactionModel {
                TransactionType = transactionType,
                BatchNumber = batchModel.BatchNumber,
                CashierID = Cashier.ID,
                Comment = Transaction_Comment,
                Time = DateTime.Now,
                StoreID = Configuration.StoreID
            };

            NonTenderTransactionFactory.Instance.Save(transactionEntry);

            // The journal uses transactionEntry.ID as read after Save, both as TransactionNumber
            // and as the string ReferenceNumber; CustomerID falls back to 0 when no customer is
            // set.
            var journalPurchaseHistory = new PurchaseHistoryModel();
            journalPurchaseHistory.TransactionNumber = transactionEntry.ID;
            journalPurchaseHistory.BatchNumber = batchModel.BatchNumber;
            journalPurchaseHistory.StoreID = batchModel.StoreID;
            journalPurchaseHistory.Time = DateTime.Now;
            journalPurchaseHistory.ReferenceNumber = transactionEntry.ID.ToString();
            journalPurchaseHistory.CashierID = Cashier.ID;
            journalPurchaseHistory.CustomerID = Customer?.ID ?? 0;

            // The model's transaction type is switched to this report's type before Journal_Save,
            // so across the two calls from Batch_PrintZZReport it becomes ZReports and then
            // ZZ_Report.
            Transaction_TransactionType = transactionType;
            Journal_Save(journalPurchaseHistory, 0);

            // Printing needs all three: the caller's flag, CanPrintReceipt and a non-null receipt
            // service, which is initialised with the batch before PrintReceipt runs.
            if (isPrintReceipt && CanPrintReceipt && _receiptSerivce != null) {
                _receiptSerivce.Init(batchModel, 1, false);
                _receiptSerivce.PrintReceipt();
            }

            // Handlers receive the saved entry and journal, with the batch argument passed as
            // null.
            OnTransactionEvent_NonTenderTransactionPosted(transactionEntry, batch: null, purchaseHistory: journalPurchaseHistory);
        }

        /// <summary>
        /// Raises the open-drawer event only when IConfiguration is registered and either cash
        /// drawer is enabled on its Register.
        /// </summary>
        private void OpenCashDrawer() {
            IConfiguration configuration = null;
            if (serviceProvider.IsRegistered(typeof(IConfiguration)))
            {
                configuration = (IConfiguration)serviceProvider.GetService(typeof(IConfiguration));
            }

            if (configuration != null) {
                if (configuration.Register.CashDrawer1Enabled || configuration.Register.CashDrawer2Enabled) {
                    OnDeviceEvent_OpenCashDrawer();
                }
            }
        }

        /// <summary>
        /// Same checks as OpenCashDrawer, but calls DeviceEvent_OpenCashDrawer_ByCashierConfig
        /// instead of raising the generic open event.
        /// </summary>
        private void OpenCashDrawer_ByCashierConfig() {
            IConfiguration configuration = null;
            if (serviceProvider.IsRegistered(typeof(IConfiguration)))
            {
                configuration = (IConfiguration)serviceProvider.GetService(typeof(IConfiguration));
            }

            if (configuration != null) {
                if (configuration.Register.CashDrawer1Enabled || configuration.Register.CashDrawer2Enabled) {
                    DeviceEvent_OpenCashDrawer_ByCashierConfig();
                }
            }
        }

        #endregion Batch Methods

        #region Cashier Methods

        /// <summary>
        /// Cashier lookups and saves forward directly to CashierFactory.Instance. Collection
        /// results are copied into new ObservableCollections, so adding or removing items there
        /// doesn't touch the factory's returned sequence.
        /// </summary>
        public ICashier Cashier_GetByID(int id) {
            return CashierFactory.Instance.GetByID(id);
        }

        public ICashier Cashier_GetByNumber(string number) {
            return CashierFactory.Instance.GetByNumber(number);
        }

        /// <summary>
        /// Get the cashier information using the login Id and password.
        /// </summary>
        public ICashier Cashier_GetByIdAndPassword(Int32 cashierId, string password) {
            return CashierFactory.Instance.GetByIdAndPassword(cashierId, password);
        }

        /// <summary>
        /// Returns the factory's bool result unchanged.
        /// </summary>
        public bool Cashier_Save(ICashier Cashier) {
            return CashierFactory.Instance.Save(Cashier);
        }

        public ICashier Cashier_GetByNumberExt(string cashierID) {
            return CashierFactory.Instance.GetByNumberExt(cashierID);
        }

        public ObservableCollection<ICashier> Cashier_GetAll() {
            return new ObservableCollection<ICashier>(CashierFactory.Instance.GetAll());
        }

        public ObservableCollection<ICashier> Cashier_GetCollectionByNumber(string number) {
            return new ObservableCollection<ICashier>(CashierFactory.Instance.GetCollectionByNumber(number));
        }

        #endregion Cashier Methods

        #region CustomCaption Methods

        public ObservableCollection<ICustomCaption> CustomCaption_GetAll() {
            return new ObservableCollection<ICustomCaption>(CustomCaptionFactory.Instance.GetAll());
        }

        /// <summary>
        /// Both populate methods just pass the customer or item on to
        /// CustomCaptionFactory.Instance.
        /// </summary>
        public void CustomCaption_PopulateForCustomer(ICustomer customer) {
            CustomCaptionFactory.Instance.PopulateForCustomer(customer);
        }

        public void CustomCaption_PopulateForItem(IItem item) {
            CustomCaptionFactory.Instance.PopulateForItem(item);
        }

        #endregion CustomCaption Methods

        #region Serial Methods

        public bool Serial_Save(ISerial serial) {
            return SerialFactory.Instance.Save(serial);
        }

        /// <summary>
        /// Returns a new SerialModel without going through SerialFactory; it is persisted only when
        /// passed to Serial_Save.
        /// </summary>
        public ISerial Serial_Create() {
            return new SerialModel();
        }

        /// <summary>
        /// This overload adds itemID to the lookup; the next one matches on the three serial values
        /// alone.
        /// </summary>
        public ISerial Serial_GetBySerials(int itemID, string serial1, string serial2, string serial3) {
            return SerialFactory.Instance.GetByItemIDAndSerialNumber(itemID, serial1, serial2, serial3);
        }

        public ISerial Serial_GetBySerials(string serial1, string serial2, string serial3) {
            return SerialFactory.Instance.GetBySerialNumber(serial1, serial2, serial3);
        }

        public ISerial Serial_GetByID(int serialId) {
            return SerialFactory.Instance.GetByID(serialId);
        }

        public ObservableCollection<ISerial> Serial_GetCollectionByItemID(int itemID) {
            return new ObservableCollection<ISerial>(SerialFactory.Instance.GetCollectionByItemID(itemID));
        }

        public ISerial Serial_GetByTransactionEntryID(int transactionEntryID) {
            return SerialFactory.Instance.GetByTransactionEntryID(transactionEntryID);
        }

        /// <summary>
        /// Passes an explicit connection string through to the factory along with the entry ID.
        /// </summary>
        public ISerial Serial_GetByTransactionEntryID(int transactionEntryID, string connectionString) {
            return SerialFactory.Instance.GetByTransactionEntryID(transactionEntryID, connectionString);
        }

        public IEnumerable<ISerial> Serial_GetByTransactionEntryIDs(IList<int> transactionEntryIDs) {
            return SerialFactory.Instance.GetByTransactionEntryIDs(transactionEntryIDs);
        }

        public ISerial Serial_GetByItemIDAndVoucherNumber(int itemID, string voucherNumber) {
            return SerialFactory.Instance.GetByItemIDAndVoucherNumber(itemID, voucherNumber);
        }

        #endregion Serial Methods

        #region OrderHistory Methods

        /// <summary>
        /// Calls GetLastByOrderID, so it returns the same as OrderHistory_GetLastByOrderID.
        /// </summary>
        public IOrderHistory OrderHistory_GetByOrderID(int orderId) {
            return OrderHistoryFactory.Instance.GetLastByOrderID(orderId);
        }

        public IOrderHistory OrderHistory_GetFullByOrderID(int orderId) {
            return OrderHistoryFactory.Instance.GetFullByOrderID(orderId);
        }

        public IOrderHistory OrderHistory_GetLastByOrderID(int orderId) {
            return OrderHistoryFactory.Instance.GetLastByOrderID(orderId);
        }

        public IOrderHistory OrderHistory_GetByID(int Id) {
            return OrderHistoryFactory.Instance.GetByID(Id);
        }

        public ObservableCollection<IOrderHistory> OrderHistory_GetCollectionByOrderID(int orderId) {
            return new ObservableCollection<IOrderHistory>(OrderHistoryFactory.Instance.GetCollectionByOrderID(orderId));
        }

        public bool OrderHistory_Save(IOrderHistory orderHistory) {
            return OrderHistoryFactory.Instance.Save(orderHistory);
        }

        #endregion OrderHistory Methods

        #region OrderEntry Methods

        public IOrderEntry OrderEntry_GetByID(int id) {
            return OrderEntryFactory.Instance.GetByID(id);
        }

        public IOrderEntry OrderEntry_GetByOrderID(int id) {
            return OrderEntryFactory.Instance.GetByOrderID(id);
        }

        public IOrderEntry OrderEntry_GetByOrderIDAndItemID(int orderID, int itemID) {
            return OrderEntryFactory.Instance.GetByOrderIDAndItemID(orderID, itemID);
        }

        public IOrderEntry OrderEntry_GetFullByOrderID(int id) {
            return OrderEntryFactory.Instance.GetFullByOrderID(id);
        }

        public bool OrderEntry_Save(IOrderEntry OrderEntry) {
            return OrderEntryFactory.Instance.Save(OrderEntry);
        }

        /// <summary>
        /// Private, so deleting an order entry is only reachable from inside TransactionModel.
        /// </summary>
        private bool OrderEntry_Delete(IOrderEntry OrderEntry) {
            return OrderEntryFactory.Instance.Delete(OrderEntry);
        }

        /// <summary>
        /// isUseCurrentPrices defaults to false and is passed straight to the factory.
        /// </summary>
        public ObservableCollection<IOrderEntry> OrderEntry_GetCollectionByOrderID(int orderID, bool isUseCurrentPrices = false) {
            return new ObservableCollection<IOrderEntry>(OrderEntryFactory.Instance.GetCollectionByOrderID(orderID, isUseCurrentPrices));
        }

        #endregion OrderEntry Methods

        #region PurchaseHistoryEntry Methods

        /// <summary>
        /// Returns a new DropPayoutModel directly rather than through a factory.
        /// </summary>
        public IDropPayout DropPayout_Create() {
            return new DropPayoutModel();
        }

        #endregion PurchaseHistoryEntry Methods

        #region PurchaseHistory Methods

        public IPurchaseHistory PurchaseHistory_GetByTransactionNumber(int transactionNumber) {
            return PurchaseHistoryFactory.Instance.GetByTransactionNumber(transactionNumber);
        }

        public IPurchaseHistory PurchaseHistory_GetFullByTransactionNumber(int transactionNumber) {
            return PurchaseHistoryFactory.Instance.GetFullByTransactionNumber(transactionNumber);
        }

        public bool PurchaseHistory_Save(IPurchaseHistory purchaseHistory) {
            return PurchaseHistoryFactory.Instance.Save(purchaseHistory);
        }

        public ObservableCollection<IPurchaseHistory> PurchaseHistory_GetCollectionByBatchNumber(int batchNumber) {
            return new ObservableCollection<IPurchaseHistory>(PurchaseHistoryFactory.Instance.GetCollectionByBatchNumber(batchNumber));
        }

        public ObservableCollection<IPurchaseHistory> PurchaseHistory_GetCollectionByCustomerId(int customerId) {
            return new ObservableCollection<IPurchaseHistory>(PurchaseHistoryFactory.Instance.GetCollectionByCustomerId(customerId));
        }
        /// <summary>
        /// connectionString defaults to null and goes to the factory as is.
        /// </summary>
        public ObservableCollection<IPurchaseHistory> PurchaseHistory_GetFullCollectionByBatchNumber(int batchNumber, string connectionString = null) {
            return new ObservableCollection<IPurchaseHistory>(PurchaseHistoryFactory.Instance.GetFullCollectionByBatchNumber(batchNumber, connectionString));
        }

        public ObservableCollection<IPurchaseHistoryEntry> PurchaseHistoryEntry_GetCollectionByCustomerID(int customerId) {
            return new ObservableCollection<IPurchaseHistoryEntry>(PurchaseHistoryEntryFactory.Instance.GetCollectionByCustomerID(customerId));
        }

        public ObservableCollection<IPurchaseHistory> PurchaseHistory_GetCollectionByRecallID(int recallID) {
            return new ObservableCollection<IPurchaseHistory>(PurchaseHistoryFactory.Instance.GetCollectionByRecallID(recallID));
        }

        /// <summary>
        /// Both number lookups return int?, so callers must handle a null from the factory.
        /// </summary>
        public int? GetNextTransactionNumber(int batchNumber) {
            return PurchaseHistoryFactory.Instance.GetNextTransactionNumber(batchNumber);
        }

        public int? GetNextPaymentNumber(int batchNumber) {
            return PurchaseHistoryFactory.Instance.GetNextPaymentNumber(batchNumber);
        }

        #endregion PurchaseHistory Methods

        #region PurchaseHistoryEntry Methods

        public IPurchaseHistoryEntry PurchaseHistoryEntry_GetByID(int id) {
            return PurchaseHistoryEntryFactory.Instance.GetByID(id);
        }

        public IPurchaseHistoryEntry PurchaseHistoryEntry_GetByTransactionNumber(int transactionNumber) {
            return PurchaseHistoryEntryFactory.Instance.GetByTransactionNumber(transactionNumber);
        }

        public IPurchaseHistoryEntry PurchaseHistoryEntry_GetFullByID(int id) {
            return PurchaseHistoryEntryFactory.Instance.GetFullByID(id);
        }

        public bool PurchaseHistoryEntry_Save(IPurchaseHistoryEntry purchaseHistoryEntry) {
            return PurchaseHistoryEntryFactory.Instance.Save(purchaseHistoryEntry);
        }

        public ObservableCollection<IPurchaseHistoryEntry> PurchaseHistoryEntry_GetCollectionByTransactionNumber(int transactionNumber) {
            return new ObservableCollection<IPurchaseHistoryEntry>(PurchaseHistoryEntryFactory.Instance.GetCollectionByTransactionNumber(transactionNumber));
        }

        public ObservableCollection<IPurchaseHistoryEntry> PurchaseHistoryEntry_GetCollectionByTransactionNumberForHold(int transactionNumber) {
            return new ObservableCollection<IPurchaseHistoryEntry>(PurchaseHistoryEntryFactory.Instance.GetCollectionByTransactionNumberForHold(transactionNumber));
        }

        #endregion PurchaseHistoryEntry Methods

        #region Tender Methods

        /// <summary>
        /// Unlike the serial and drop/payout create methods, this one delegates creation to
        /// SalesTaxFactory.
        /// </summary>
        public ISalesTax SalesTax_Create() {
            return SalesTaxFactory.Instance.Create();
        }

        #endregion Tender Methods

        #endregion Methods
    }
}
