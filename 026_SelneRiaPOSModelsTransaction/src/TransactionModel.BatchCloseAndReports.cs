/*
 * Drives the register's batch lifecycle: posting opening amounts, closing a batch by Z report,
 * blind closeout or a forced status, opening the replacement batch, and viewing or printing X and
 * Z reports. The closing paths share one pattern: set Status and ClosingTime, save through
 * BatchFactory, raise the closed event, then call Batch_CreateNewBatch and assign the result to
 * BatchCurrent, so a successful close moves the register straight to a fresh batch.
 * Batch_CreateNewBatch seeds zeroed tender and tax total rows for the new batch and records its
 * number on the register. The user-facing commands check a privilege where needed, cancel any
 * in-progress transaction first, and end by reinitialising the transaction state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using SelneRia.POS.Core;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Models.Transaction.Factories;

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel : BaseModel, ITransaction
    {
        // =======================================================================================
        // Batch Methods
        // =======================================================================================
        #region Batch Methods

        public void OpeningAmounts_Post(IBatch batch, decimal total, ObservableCollectionEx<ITenderEntry> tenderEntryCollection)
        {

            // Only two statuses move here: a freshly Opened batch becomes Open, and a batch
            // already in CloseOut becomes CloseOutReOpen. Any other status is left as is, so
            // posting again on an Open batch just overwrites OpeningTotal.
            switch (batch.Status)
            {
                case BatchStatus.Opened:
                    batch.Status = BatchStatus.Open;
                    break;
                case BatchStatus.CloseOut:
                    batch.Status = BatchStatus.CloseOutReOpen;
                    break;
            }

            batch.LastUpdated = DateTime.Now;
            batch.OpeningTotal = total;

            // batch
            if (BatchFactory.Instance.Save(batch))
            {
                // tender totals
                foreach (var item in tenderEntryCollection)
                {
                    // Each tender entry updates that tender's totals row for this batch; the true
                    // flag is what this opening path passes.
                    TenderTotals_UpdateOpenOrClose(batch.BatchNumber, item, true);
                }
                // The OpeningAmount journal entry and the event run only after the batch and every
                // tender total have been stored.
                Batch_SaveNonTenderTransactionForEnterCloseOrOpenBatch(TransactionType.OpeningAmount);
                OnBatchEvent_OpenAmountEntered(batch);
            }
            else
            {
                // On a failed batch save nothing after it runs: tender totals, the journal entry
                // and the event are all skipped and the caller gets an exception.
                throw new Exception(SharedConstants.TRANSACTION_ACTION_CANNOTINSERTORUPDATEBATCH_MESSAGE);
            }
        }

        /// <summary>
        /// Closes the batch at the end of a Z report: enforces the cashier's over/short limit,
        /// derives the final status from the entered amounts, saves, raises the closed event and
        /// replaces BatchCurrent with a new batch. Returns false before touching Status when the
        /// limit check fails, and false after setting it when the save fails. Passing
        /// canInitTransaction as false lets the caller defer Init until its own work is done.
        /// </summary>
        private bool Batch_Close(IBatch batch, bool canInitTransaction = true)
        {
            // The cashier and view model are optional services; when ISecurity is not registered
            // the over/short check below is skipped.
            ICashier cashier = null;
            if(this.serviceProvider.IsRegistered(typeof(ISecurity)))
            {
                cashier = ((ISecurity)this.serviceProvider.GetService(typeof(ISecurity))).Cashier;
            }
            ITransactionViewModel transactionViewModel = null;
            if(this.serviceProvider.IsRegistered(typeof(ITransactionViewModel)))
            {
                transactionViewModel = (ITransactionViewModel)this.serviceProvider.GetService(typeof(ITransactionViewModel));
            }
            // over short
            if (cashier != null && cashier.OverShortLimitType == 1)
            {
                // Limit type 1 checks an absolute amount and type 2 a percentage; any other value,
                // or no cashier, lets the close go ahead unchecked.
                if (!IsMaxOverShortAmount(batch, cashier))
                {
                    return false;
                }
            }
            else if (cashier != null && cashier.OverShortLimitType == 2)
            {
                if (!IsMaxOverShortPercent(batch, cashier))
                {
                    return false;
                }
            }

            // update batch status
            decimal openingAmounts = 0;
            // The Any() guard keeps the total at 0 for an empty collection.
            if (Transaction_OpeningAmounts.Any())
            {
                openingAmounts = Transaction_OpeningAmounts.Sum(a => a.Amount);
            }

            decimal closingAmounts = 0;
            if (Transaction_ClosingAmounts.Any())
            {
                closingAmounts = Transaction_ClosingAmounts.Sum(a => a.Amount);
            }

            // Status encodes which amounts were entered: opening 200 with closing 450 gives
            // CloseOutReOpenCloseOut, opening 200 alone gives ReOpen, closing 450 alone gives
            // ReClose, neither gives Close. The last branch is reached only when neither sum is
            // positive and at least one is negative, such as opening -5 with closing 0.
            if (openingAmounts > 0 && closingAmounts > 0)
            {
                batch.Status = BatchStatus.CloseOutReOpenCloseOut;
            }
            else
            {
                if (openingAmounts > 0)
                {
                    batch.Status = BatchStatus.ReOpen;
                }
                else if (closingAmounts > 0)
                {
                    batch.Status = BatchStatus.ReClose;
                }
                else if (openingAmounts == 0 && closingAmounts == 0)
                {
                    batch.Status = BatchStatus.Close;
                }
                else
                {
                    batch.Status = BatchStatus.CloseWithoutZReport;
                }
            }

            batch.ClosingTime = DateTime.Now;

            // batch
            if (BatchFactory.Instance.Save(batch))
            {
                // The closed event fires before the replacement exists, so handlers still see the
                // closed batch as BatchCurrent.
                OnBatchEvent_Closed(batch);

                // create new batch
                var newBatch = Batch_CreateNewBatch();
                // From here BatchCurrent is the new batch; the closed one is reachable only
                // through the batch argument.
                BatchCurrent = newBatch;

                //reinit if not from sync
                if (canInitTransaction)
                {
                    // Batch_PrintZReport passes false because it still has to print for the closed
                    // batch, and calls Init itself afterwards.
                    this.Init(false, null);
                }
            }
            else
            {
                // On a failed save the error text goes to the view model for display and no new
                // batch is created.
                transactionViewModel.LastCommandErrorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTINSERTORUPDATEBATCH_MESSAGE;
                return false;
            }

            return true;
        }

        public bool Batch_Close(IBatch batch)
        {
            // The public overload always reinitialises the transaction after a successful close.
            return this.Batch_Close(batch, true);
        }

        public bool Batch_CloseWithoutZReport(int batchNumber)
        {
            // Forces the status without the over/short check, the amount-based status choice, any
            // report or Init.
            return this.Batch_CloseWithStatus(batchNumber, BatchStatus.CloseWithoutZReport);
        }

        public bool Batch_CloseBlindClose(int batchNumber)
        {
            return this.Batch_CloseWithStatus(batchNumber, BatchStatus.BlindClose);
        }

        /// <summary>
        /// Closes the given batch with a fixed status and opens the next one. A batch number that
        /// is not found returns true with nothing changed; only a failed save returns false.
        /// </summary>
        private bool Batch_CloseWithStatus(int batchNumber, BatchStatus batchStatus = BatchStatus.CloseWithoutZReport)
        {
            IBatch batch = Batch_GetByBatchNumber(batchNumber);
            if (batch != null)
            {
                // close out factory
                batch.Status = batchStatus;
                batch.ClosingTime = DateTime.Now;

                // batch
                if (BatchFactory.Instance.Save(batch))
                {
                    this.OnBatchEvent_Closed(batch);

                    // create new batch
                    var newBatch = Batch_CreateNewBatch();
                    // As in Batch_Close, the new batch replaces BatchCurrent right after the
                    // closed event.
                    BatchCurrent = newBatch;
                }
                else
                {
                    return false;
                }

                return true;
            }
            return true;
        }

        /// <summary>
        /// Creates and saves an Active batch for this register and store, then seeds zeroed
        /// per-tender and per-tax total rows for it, points the register at it and raises the
        /// opened event. A failed batch save throws before any totals, register update or event.
        /// </summary>
        public IBatch Batch_CreateNewBatch()
        {
            IBatch batch = new BatchModel();
            batch.Status = BatchStatus.Active;
            batch.OpeningTime = DateTime.Now;
            batch.LastUpdated = DateTime.Now;
            batch.OpeningTotal = 0;
            // With no register configured, RegisterID falls back to 0.
            batch.RegisterID = this.Configuration.Register?.ID ?? 0;
            batch.StoreID = this.Configuration.StoreID;

            if (batch.StoreID == 0)
            {
                // A zero StoreID is only logged together with the current stack trace; the batch
                // is still created and saved with it.
                Logger.WriteErrorWithoutPopError("[Z-8421] - Batch.StoreID = 0 is occuring in " + new StackTrace().ToString(), true);
            }

            // batch
            if (BatchFactory.Instance.Save(batch))
            {
                // Resets the model state once the save succeeded, so the batch starts with no
                // pending changes.
                batch.SetModelState(ModelState.Unchanged);

                // tender totals
                ObservableCollection<ITender> tenders = Tender_GetCollectionActive();

                IList<ITenderTotals> listOfTenderTotals = new List<ITenderTotals>();
                // One zeroed totals row per active tender, built in DisplayOrder and tied to the
                // batch number read after the save; with no active tenders an empty list is passed
                // on.
                foreach (var item in tenders.OrderBy(x => x.DisplayOrder))
                {
                    TenderTotalsModel tenderTotals = new TenderTotalsModel();
                    tenderTotals.BatchNumber = batch.BatchNumber;
                    tenderTotals.StoreID = this.Configuration.StoreID;
                    tenderTotals.Open = 0;
                    tenderTotals.Close = 0;
                    tenderTotals.TenderID = item.ID;
                    tenderTotals.Count = 0;
                    tenderTotals.Shift = 0;

                    listOfTenderTotals.Add(tenderTotals);
                }

                TenderTotals_SaveList(listOfTenderTotals);

                // tax totals
                ObservableCollection<ISalesTax> salesTaxs = this.SalesTax_GetAll();

                IList<ITaxTotals> listOfTaxTotals = new List<ITaxTotals>();
                // The same is done for every sales tax, dated today with the time stripped and
                // carrying both the tax object and its ID.
                foreach (var item in salesTaxs)
                {
                    TaxTotalsModel taxTotals = new TaxTotalsModel();
                    taxTotals.StoreID = this.Configuration.StoreID;
                    taxTotals.BatchNumber = batch.BatchNumber;
                    taxTotals.Date = DateTime.Now.Date;
                    taxTotals.SalesTax = item;
                    taxTotals.TaxID = item.ID;
                    taxTotals.Total = 0;

                    listOfTaxTotals.Add(taxTotals);
                }

                TaxTotalsFactory.Instance.Save(listOfTaxTotals);
            }
            else
            {
                throw new Exception(SharedConstants.TRANSACTION_ACTION_CANNOTINSERTORUPDATEBATCH_MESSAGE);
            }

            // update batch number into the register and save
            if (this.Configuration != null && this.Configuration.Register != null)
            {
                // Recording CurrentBatchNumber on the register and saving it ties the register
                // record to the new batch; this step is skipped when no register is configured.
                this.Configuration.Register.CurrentBatchNumber = batch.BatchNumber;
                Register_Save(this.Configuration.Register);
            }

            // event
            OnBatchEvent_Opened(batch);

            return batch;
        }


        public IBatch Batch_GetByBatchNumber(int batchNumber)
        {
            return BatchFactory.Instance.GetByBatchNumber(batchNumber);
        }

        public IBatch Batch_GetFullByBatchNumber(int batchNumber)
        {
            return BatchFactory.Instance.GetFullByBatchNumber(batchNumber);
        }

        public bool Batch_Save(IBatch batch)
        {
            return BatchFactory.Instance.Save(batch);
        }

        public ObservableCollection<IBatch> Batch_GetAll()
        {
            // Each list method copies the factory result into a new ObservableCollection, so
            // adding or removing items here does not alter the factory's sequence.
            return new ObservableCollection<IBatch>(BatchFactory.Instance.GetAll());
        }

        public ObservableCollection<IBatch> Batch_GetCollectionByRegisterID(int registerID)
        {
            return new ObservableCollection<IBatch>(BatchFactory.Instance.GetCollectionByRegisterID(registerID));
        }
        public ObservableCollection<IBatch> Batch_GetForZZReport(int registerID, int startBatchNumber, int endBatchNumber)
        {
            return new ObservableCollection<IBatch>(BatchFactory.Instance.Batch_GetForZZReport(registerID, startBatchNumber, endBatchNumber));
        }

        public ObservableCollection<IBatch> BatchRegister_GetCollectionByRegisterID(int registerID, string searchCriteria)
        {
            return new ObservableCollection<IBatch>(BatchFactory.Instance.GetCollectionByRegisterID(registerID, searchCriteria));
        }

        public ObservableCollection<IBatch> BatchRegister_GetCollectionBySearchCriteria(string searchCriteria)
        {
            return new ObservableCollection<IBatch>(BatchFactory.Instance.GetCollectionBySearchCriteria(searchCriteria));
        }

        /// <summary>
        /// Blind closeout: after a privilege check and a confirmation, closes the current batch as
        /// BlindClose without any amount or over/short logic, journals it as a cancelled zero
        /// transaction, optionally prints, opens a new batch and resets state.
        /// </summary>
        public void Batch_PerformBlindCloseout()
        {
            if (!this.Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.BlindCloseout, null))
            {
                SelvaRel.Show(SharedConstants.BATCH_ACTION_DONOTHAVEPERMISSIONBLINDCLOSEOUT_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning, false);
                return;
            }

            // The in-progress transaction is cancelled before the prompt and again after the user
            // confirms; a false result from either stops the closeout with nothing changed.
            if (this.Transaction_CancelTransaction(false))
            {
                if (SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_PERFORMABLINDCLOSEOUT_PROMPT, SharedConstants.BATCH_ACTION_BLINDCLOSEOUT_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Asterisk, false) == MessageBoxResult.No)
                {
                    return;
                }

                if (!this.Transaction_CancelTransaction(false))
                {
                    return;
                }

                var batch = this.BatchCurrent;
                ICashier cashier = null;
                if (this.serviceProvider.IsRegistered(typeof(ISecurity)))
                {
                    cashier = ((ISecurity)this.serviceProvider.GetService(typeof(ISecurity))).Cashier;
                }
                ITransactionViewModel transactionViewModel = null;
                if(this.serviceProvider.IsRegistered(typeof(ITransactionViewModel)))
                {
                    transactionViewModel = (ITransactionViewModel)this.serviceProvider.GetService(typeof(ITransactionViewModel));
                }
                // update batch status
                batch.Status = BatchStatus.BlindClose;
                batch.ClosingTime = DateTime.Now;

                // batch
                if (BatchFactory.Instance.Save(batch))
                {
                    // A journal entry with transaction number 0 marks the closeout; CustomerID
                    // falls back to 0 when no customer is set.
                    PurchaseHistoryModel purchaseHistory = new PurchaseHistoryModel()
                    {
                        TransactionNumber = 0,
                        BatchNumber = batch.BatchNumber,
                        StoreID = batch.StoreID,
                        Time = DateTime.Now,
                        ReferenceNumber = "0",
                        CashierID = this.Cashier.ID,
                        CustomerID = this.Customer == null ? 0 : this.Customer.ID
                    };

                    // The type is set to Cancelled before Journal_Save, so the entry is journaled
                    // while that type is current.
                    Transaction_TransactionType = TransactionType.Cancelled;
                    Journal_Save(purchaseHistory, 0, false);

                    // print receipt
                    if (CanPrintReceipt && this.serviceProvider.IsRegistered(typeof(IReceiptPrintService)))
                    {
                        var receiptPrintService = (IReceiptPrintService)this.serviceProvider.GetService(typeof(IReceiptPrintService));
                        receiptPrintService.Init(batch, 1, false);
                        receiptPrintService.PrintReceipt();
                    }

                    OnBatchEvent_Closed(batch);

                    // create new batch
                    var newBatch = Batch_CreateNewBatch();
                    BatchCurrent = newBatch;

                    // Once the new batch is in place: post-transaction cleanup, the blind-closeout
                    // event with the new BatchCurrent, the offline-database sync dialog, a tender
                    // cache refresh and a full Init.
                    this.FinalizeProcess_TransactionPost();
                    OnBatchEvent_BlindCloseout(BatchCurrent);
                    OnTransactionEvent_InvokeOfflineSyncDataDialogForMakeOfflineDatabase();
                    TenderFactory.Instance.RefreshCache();
                    this.Init(false, null);
                }
                else
                {
                    // Status and ClosingTime stay set on the in-memory batch, while nothing is
                    // journaled or printed and no new batch is made.
                    transactionViewModel.LastCommandErrorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTINSERTORUPDATEBATCH_MESSAGE;
                }
            }
        }

        public void Batch_InvokeEnterClosingAmount()
        {
            if (!this.Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.EnterClosingAmount, null))
            {
                SelvaRel.Show(SharedConstants.BATCH_ACTION_DONOTHAVEPERMISSIONCLOSINGAMOUNT_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning, false);
                return;
            }

            if (this.Transaction_CancelTransaction(false))
            {
                // When a closing amount was already entered (CloseOut or CloseOutReOpen), the user
                // must confirm before entering it again; answering No stops here.
                if (BatchCurrent.Status == BatchStatus.CloseOut || BatchCurrent.Status == BatchStatus.CloseOutReOpen)
                {
                    if (SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_CLOSINGAMOUNTALREADYENTERED_PROMPT, SharedConstants.BATCH_ACTION_STOREOPERATIONPOS_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Question, false) == MessageBoxResult.No)
                    {
                        return;
                    }
                }

                this.OnBatchEvent_InvokeCloseAmount();
            }
        }

        public void Batch_InvokeEnterOpeningAmount()
        {
            if (!this.Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.EnterOpeningAmount, null))
            {
                SelvaRel.Show(SharedConstants.BATCH_ACTION_DONOTHAVEPERMISSIONOPENINGAMOUNT_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning, false);
                return;
            }

            if (this.Transaction_CancelTransaction(false))
            {
                // Same guard for opening amounts, using Open and CloseOutReOpen, the statuses
                // OpeningAmounts_Post sets.
                if (BatchCurrent.Status == BatchStatus.Open || BatchCurrent.Status == BatchStatus.CloseOutReOpen)
                {
                    if (SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_OPENINGAMOUNTALREADYENTERD_PROMPT, SharedConstants.BATCH_ACTION_STOREOPERATIONPOS_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Question, false) == MessageBoxResult.No)
                    {
                        return;
                    }
                }

                this.OnBatchEvent_InvokeOpenAmount();
            }
        }

        /// <summary>
        /// Shows the X report in a viewer instead of printing: no drawer, journal entry or time
        /// stamp, only the transaction type set for the viewer.
        /// </summary>
        public void Batch_ViewXReport()
        {
            if (this.Transaction_CancelTransaction(false))
            {
                IConfiguration configuration = null;
                if(this.serviceProvider.IsRegistered(typeof(IConfiguration)))
                {
                    configuration = (IConfiguration)this.serviceProvider.GetService(typeof(IConfiguration));
                }

                // True only when printers 1 and 2 are both enabled and both lack a template; the
                // user has then been warned and nothing is shown.
                if (CheckMissingReportTemplate(configuration, out bool enablePrinter1, out bool enablePrinter2))
                {
                    return;
                }

                Transaction_TransactionType = TransactionType.XReport;

                // print report
                OnBatchEvent_InvokeXReportViewerDialog();

                Init_WithoutPrompt();
            }
        }

        public void Batch_PrintXReport(object param)
        {
            if (this.Transaction_CancelTransaction(false))
            {
                IConfiguration configuration = null;
                if(this.serviceProvider.IsRegistered(typeof(IConfiguration)))
                {
                    configuration = (IConfiguration)this.serviceProvider.GetService(typeof(IConfiguration));
                }

                if (CheckMissingReportTemplate(configuration, out bool enablePrinter1, out bool enablePrinter2))
                {
                    return;
                }

                // BatchCurrent is re-read from Batch_GetCurrentOpenBatch, and the cast expects the
                // concrete BatchModel type.
                BatchCurrent = Batch_GetCurrentOpenBatch();
                var batch = (BatchModel)BatchCurrent;

                Transaction_TransactionType = TransactionType.XReport;
                Transaction_Time = DateTime.Now;

                // event
                if (OnTransactionEvent_PostedBefore())
                {
                    // A listener can veto the post by making OnTransactionEvent_PostedBefore
                    // return true; the type goes back to None and nothing is printed.
                    OnTransactionEvent_PostCancelled();
                    Transaction_TransactionType = TransactionType.None;
                    return;
                }

                // A drawer failure is rethrown, but the finally block still journals and prints
                // the report, raises events and reinitialises before the exception leaves the
                // method.
                try
                {
                    this.OpenCashDrawer();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    Transaction_TransactionType = TransactionType.XReport;
                    // The last argument is true when either printer is enabled.
                    this.SaveJournalAndPrintReceiptByBatchAndTransactionType(batch, TransactionType.XReport, (enablePrinter1 || enablePrinter2));

                    //event
                    OnReceiptEvent_XReportPrinted();

                    FinalizeProcess_TransactionPost();
                    Init_WithoutPrompt();
                }
            }
        }

        /// <summary>
        /// Z report: privilege check, transaction cancel and amount check, then closes the current
        /// batch (which opens the next), opens the drawer, journals and prints the report for the
        /// closed batch, and reinitialises.
        /// </summary>
        public void Batch_PrintZReport(object param)
        {
            if (!this.Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.GenerateZReport, null))
            {
                SelvaRel.Show(SharedConstants.PRINT_ACTION_DONOTHAVEPERMISSIONGENERATEZREPORT_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning, false);
                return;
            }

            if (this.Transaction_CancelTransaction(false))
            {
                IConfiguration configuration = null;
                if(this.serviceProvider.IsRegistered(typeof(IConfiguration)))
                {
                    configuration = (IConfiguration)this.serviceProvider.GetService(typeof(IConfiguration));
                }

                // A true result from CheckOpenCloseAmount ends the command before anything is
                // logged or changed.
                if (CheckOpenCloseAmount(configuration))
                {
                    return;
                }

                Logger.WriteMessage("Batch_PrintZReport", false);

                BatchCurrent = Batch_GetCurrentOpenBatch();
                // This local keeps the batch being closed; after Batch_Close, BatchCurrent is the
                // new batch, so the report below relies on this reference.
                var batch = (BatchModel)BatchCurrent;

                // reload tender because of tendermax amount
                TenderFactory.Instance.RefreshCache();

                Transaction_TransactionType = TransactionType.ZReport;
                Transaction_Time = DateTime.Now;

                //event
                if (OnTransactionEvent_PostedBefore())
                {
                    OnTransactionEvent_PostCancelled();
                    Transaction_TransactionType = TransactionType.None;
                    return;
                }

                // close the batch
                if (!Batch_Close(BatchCurrent, false))
                {
                    // canInitTransaction is false so Init waits until the report is done; a false
                    // result, from the over/short limit or a failed save, surfaces as an
                    // exception.
                    throw new Exception(SharedConstants.TRANSACTION_ACTION_CANNOTCLOSEBATCH_MESSAGE);
                }
                
                // As in the X report, the finally block runs even when opening the drawer throws.
                try
                {
                    this.OpenCashDrawer();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    // initialize report printing
                    if (!CheckMissingReportTemplate(configuration, out bool jEnablePrinter1, out bool jEnablePrinter2))
                    {
                        // Unlike the X report, missing templates no longer stop anything: the
                        // batch is already closed, so only this journal-and-print call is skipped.
                        this.SaveJournalAndPrintReceiptByBatchAndTransactionType(batch, TransactionType.ZReport, (jEnablePrinter1 || jEnablePrinter2));
                    }

                    // event
                    OnBatchEvent_PrintZReportCompleted();
                    this.FinalizeProcess_TransactionPost();
                    OnTransactionEvent_InvokeOfflineSyncDataDialogForMakeOfflineDatabase();
                    // This full Init stands in for the one Batch_Close skipped.
                    this.Init(false, null);
                }
            }
        }

        /// <summary>
        /// Decides whether report output must stop for lack of templates. A printer counts as
        /// enabled when its option is not OFF or its journal-receipt flag is set. It warns and
        /// returns true only when both printers are enabled and neither has a template with
        /// non-empty report text; for example, printer 1 enabled without a template and printer 2
        /// OFF gives false. The enabled flags are returned either way, and configuration with its
        /// Register must be non-null.
        /// </summary>
        private static bool CheckMissingReportTemplate(IConfiguration configuration, out bool enablePrinter1, out bool enablePrinter2)
        {
            PrinterOptions po1 = configuration.Register.Printer1OptionsEnum;
            enablePrinter1 = po1 != PrinterOptions.OFF || configuration.Register.JournalReceipt1;
            PrinterOptions po2 = configuration.Register.Printer2OptionsEnum;
            enablePrinter2 = po2 != PrinterOptions.OFF || configuration.Register.JournalReceipt2;

            if (enablePrinter1)
            {
                if (configuration.Register.Receipt1Template == null || string.IsNullOrEmpty(configuration.Register.Receipt1Template.TemplateReport))
                {
                    if (enablePrinter2)
                    {
                        if (configuration.Register.Receipt2Template == null || string.IsNullOrEmpty(configuration.Register.Receipt2Template.TemplateReport))
                        {
                            SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_RECEIPTTEMPLATEMISSING_PROMPT, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning, false);
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        #endregion
    }
}
