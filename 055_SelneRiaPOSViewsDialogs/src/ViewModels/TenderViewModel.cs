/*
 * Runs a point-of-sale tender dialog: it builds the tender entries for the current transaction,
 * keeps amount due, tendered total, balance and change in step as amounts and items change, then
 * finalises and posts the transaction on OK. OnInit prepares the entries, including reversed
 * amounts for recalled transactions, and computes the total through Calculate_TransactionTotal,
 * which starts from Calculate_TransactionTotal_Without_Currency. It also sets up sequential
 * payment and any cash drawer wait. In sequential payment each entry is paid or voided on its own
 * through Transaction hooks. Rounding errors, balance, food stamp exemption and totals are written
 * back into Transaction fields that later steps read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Views.Dialogs;
using SelneRia.POS.Core;
using SelneRia.POS.Core.Shared.BaseDialogs;
using SelneRia.POS.Core.Model;
using SelneRia.POS.Models.Transaction;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    /// <summary>
    /// Dialog view model that sits between the bindings and the Transaction object. Several getters
    /// (TotalTendered, Balance) write Transaction fields and several setters recalculate totals, so
    /// the order in which properties are read and set matters when changing this class.
    /// </summary>
    public class TenderViewModel : RHDialogViewModelBase
    {
        #region Sequential Payment

        /// <summary>
        /// Raised from the finally block of ExecutePayCommand. Subscribers therefore hear about
        /// every pay attempt, including attempts that failed validation, were declined at the
        /// voucher dialog, were cancelled by the before-pay hook or threw.
        /// </summary>
        public event EventHandler OnPayCompletedCommand;
        /// <summary>
        /// Raised from the finally block of ExecuteVoidPaymentCommand whenever an entry is
        /// selected, whether the void went ahead, was cancelled by the before-void hook or threw.
        /// When nothing is selected the void command does nothing and this event is not raised.
        /// </summary>
        public event EventHandler OnVoidCompletedCommand;

        /// <summary>
        /// Set only by Init_SequentialPayment. While true, CanOk refuses completion if any entry
        /// holds an amount that is not yet paid. OnExecuteCancelCommand also refuses to close while
        /// paid or partly paid entries exist, unless the force-cancel hook agrees.
        /// </summary>
        public bool IsOnSequentialPaymentProcess { get; private set; }

        /// <summary>
        /// Get a collection of tender entry added after pay to allow void payment
        /// </summary>
        private ObservableCollection<ITenderEntry> paymentTenderList;
        /// <summary>
        /// Entries paid in the sequential flow. ExecutePayCommand appends to it,
        /// ExecuteVoidPaymentCommand removes from it, and Init_SequentialPayment seeds it with
        /// entries that already carry an amount. Assigning a new collection replaces the bound list
        /// and raises the change notice.
        /// </summary>
        public ObservableCollection<ITenderEntry> PaymentTenderList
        {
            get
            {
                return paymentTenderList;
            }
            set
            {
                paymentTenderList = value;

                NotifyPropertyChanged("PaymentTenderList");
            }
        }

        /// <summary>
        /// Get/Set the selected payment tender collection. it will be used to void payment
        /// </summary>
        private ITenderEntry selectedPaymentTender;
        public ITenderEntry SelectedPaymentTender
        {
            get
            {
                return selectedPaymentTender;
            }
            set
            {
                selectedPaymentTender = value;

                NotifyPropertyChanged("SelectedPaymentTender");
            }
        }

        /// <summary>
        /// Get/Set the collection of tender denomination
        /// </summary>
        private ObservableCollection<ITenderDenominations> tenderDenominations;
        /// <summary>
        /// Quick-entry denominations for the entry being edited. OnTenderSequential fills it from
        /// the tender only for non-foreign tenders that have denominations. Pay, cancel and the
        /// before-pay path reset it to an empty collection, so the quick list is empty between
        /// entries.
        /// </summary>
        public ObservableCollection<ITenderDenominations> TenderDenominations
        {
            get
            {
                return tenderDenominations;
            }
            set
            {
                tenderDenominations = value;

                NotifyPropertyChanged("TenderDenominations");
            }
        }

        /// <summary>
        /// Get/Set the selected tender denominations
        /// </summary>
        private ITenderDenominations selectedTenderDomination;
        /// <summary>
        /// Set by OnTenderDenomination just before that denomination's value is added to the
        /// selected entry's amount.
        /// </summary>
        public ITenderDenominations SelectedTenderDomination
        {
            get
            {
                return selectedTenderDomination;
            }
            set
            {
                selectedTenderDomination = value;

                NotifyPropertyChanged("SelectedTenderDomination");
            }
        }

        /// <summary>
        /// Get/Set the value to enable/disable paid button
        /// </summary>
        private bool canPay;
        /// <summary>
        /// Turned off at the start of pay and void processing and back on in their finally blocks.
        /// Init_SequentialPayment turns it on when sequential payment is enabled, so it is true
        /// again after every pay or void attempt, successful or not.
        /// </summary>
        public bool CanPay
        {
            get
            {
                return canPay;
            }
            set
            {
                canPay = value;

                NotifyPropertyChanged("CanPay");
            }
        }

        /// <summary>
        /// Get/Set the sequential payment process is performing
        /// </summary>
        private bool isEnteringTenderAmount;
        /// <summary>
        /// True from the moment OnTenderSequential accepts an entry until a successful pay or
        /// ExecuteCancelPayCommand ends the amount entry. A pay that fails validation or is
        /// cancelled by a hook leaves it true.
        /// </summary>
        public bool IsEnteringTenderAmount
        {
            get
            {
                return isEnteringTenderAmount;
            }
            set
            {
                isEnteringTenderAmount = value;

                NotifyPropertyChanged("IsEnteringTenderAmount");
            }
        }

        /// <summary>
        /// Get/Set the sequential payment void payment button visibility
        /// </summary>
        private bool isEnableVoidPayment;
        /// <summary>
        /// False when the transaction was recalled from transaction history, so payments shown for
        /// such a transaction cannot be voided from this dialog.
        /// </summary>
        public bool IsEnableVoidPayment
        {
            get
            {
                return isEnableVoidPayment;
            }
            set
            {
                isEnableVoidPayment = value;

                NotifyPropertyChanged("IsEnableVoidPayment");
            }
        }

        /// <summary>
        /// Get/Set the complete void payment process is performing
        /// </summary>
        private bool isVoidTenderAmount;
        public bool IsVoidTenderAmount
        {
            get
            {
                return isVoidTenderAmount;
            }
            set
            {
                isVoidTenderAmount = value;

                NotifyPropertyChanged("IsVoidTenderAmount");
            }
        }

        /// <summary>
        /// Get/Set the quick tender entry denomination visibilty
        /// </summary>
        private bool isVisibleQuickDenominations;
        /// <summary>
        /// Decided per entry by OnTenderSequential: shown for local tenders, hidden for foreign
        /// ones.
        /// </summary>
        public bool IsVisibleQuickDenominations
        {
            get
            {
                return isVisibleQuickDenominations;
            }
            set
            {
                isVisibleQuickDenominations = value;

                NotifyPropertyChanged("IsVisibleQuickDenominations");
            }
        }

        /// <summary>
        /// Get/Set the value to determine if current tender is foodstamp
        /// </summary>
        private bool isFoodStampTender;
        /// <summary>
        /// True only when the entry's tender has the food stamp detail type and HasFoodStampItem
        /// (copied from the Transaction in OnInit) is true; recomputed each time OnTenderSequential
        /// starts an entry.
        /// </summary>
        public bool IsFoodStampTender
        {
            get
            {
                return isFoodStampTender;
            }
            set
            {
                isFoodStampTender = value;

                NotifyPropertyChanged("IsFoodStampTender");
            }
        }

        /// <summary>
        /// Holds the amount of the tender before the amount entry started
        /// </summary>
        private decimal tenderEntry_OriginalAmount;

        #region Commands

        #region Init

        /// <summary>
        /// Method to init sequential payment process using specific profile
        /// </summary>
        public void Init_SequentialPayment()
        {
            /*Sequential tendering behavior*/
            if (Transaction.Transaction_TransactionType == TransactionType.OpeningAmounts || Transaction.Transaction_TransactionType == TransactionType.ClosingAmounts)
            {
                // Opening and closing amount counts never use sequential payment.
                IsOnSequentialPaymentProcess = false;
            }
            else
            {
                // Sequential payment is on only when the register has a POS profile that enables
                // it. This method runs at the end of OnInit, after the working tender collection
                // is built, because it walks that collection.
                if (Transaction.Configuration.Register.POSProfile != null && Transaction.Configuration.Register.POSProfile.IsSequentialPaymentEnabled)
                {
                    /*Use sequential payment*/
                    IsOnSequentialPaymentProcess = true;
                    PaymentTenderList = new ObservableCollection<ITenderEntry>();
                    // Entries that already carry an amount, such as the reversed amounts OnInit
                    // builds for a recalled transaction, are treated as already paid: they go into
                    // PaymentTenderList with their amount field locked. Empty entries are reset to
                    // unpaid and editable.
                    foreach (ITenderEntry item in _tenderEntryCollection)
                    {
                        if (item.Amount != decimal.Zero)
                        {
                            PaymentTenderList.Add(item);
                            item.IsDisabled = true; //disable amount field when adding tender to the collection
                        }
                        else
                        {
                            item.PayType = TenderEntryPayType.None;
                            item.IsDisabled = false;
                        }
                        // Entries of a transaction recalled from transaction history cannot start
                        // a sequential payment.
                        item.CanSequentialTender = !(Transaction.RecallType == RecallType.Recall_TransactionHistory);
                        if (Transaction.Transaction_TransactionType == TransactionType.OpeningAmounts || Transaction.Transaction_TransactionType == TransactionType.ClosingAmounts)
                        {
                            item.DoNotAllowDuplicate = true;
                        }
                    }
                    // Voiding follows the same history-recall rule as starting a payment.
                    IsEnableVoidPayment = !(Transaction.RecallType == RecallType.Recall_TransactionHistory);
                    CanPay = true;
                    // A recalled total-suspended transaction re-enables sequential tendering on
                    // every entry, overriding the history rule applied in the loop above.
                    if ((Transaction.RecallTransaction != null && Transaction.RecallType == RecallType.Recall_Transaction || Transaction.RecallType == RecallType.Recall_TransactionHistory) && Transaction.RecallTransaction.RecallType == RecallType.Recall_TotalSuspendedTransaction)
                    {
                        foreach (ITenderEntry item in _tenderEntryCollection)
                        {
                            item.CanSequentialTender = true;
                        }
                    }
                }
                else
                {
                    IsOnSequentialPaymentProcess = false;
                }
            }
        }

        #region HelpperMethods

        /// <summary>
        /// Method to validate selected tender
        /// </summary>
        /// <returns></returns>
        private bool ValidateTenderBeforePay()
        {
            // Without a selection there is nothing to pay, so validation fails.
            if (SelectedTenderEntry == null)
            {
                return false;
            }
            // Opening and closing counts skip the tender option rules entirely.
            if (Transaction.Transaction_TransactionType == TransactionType.ClosingAmounts || Transaction.Transaction_TransactionType == TransactionType.OpeningAmounts)
            {
                return true;
            }
            // When the entry fails its own option rules, the warning text comes from
            // TenderEntry_CheckOptions, the entry's amount is cleared and the caller stops before
            // paying.
            if (!SelectedTenderEntry.TenderEntry_ValidateOptions())
            {
                string warningMessage = SelectedTenderEntry.TenderEntry_CheckOptions();
                Transaction.Transaction_WarningMessageBoxShow(warningMessage);
                SelectedTenderEntry.Amount = decimal.Zero;
                return false;
            }
            return true;
        }

        #endregion HelpperMethods

        /// <summary>
        /// Pre procession of tender before payment
        /// </summary>
        /// <param name="parameter">selected tender amount</param>
        /// <returns></returns>
        public bool OnTenderSequential(object parameter)
        {
            // Accepts only an ITenderEntry; any other argument returns false without changing
            // state. The payment list is created here when Init_SequentialPayment did not take its
            // sequential branch.
            if (parameter != null && parameter is ITenderEntry)
            {
                if (PaymentTenderList == null)
                {
                    PaymentTenderList = new ObservableCollection<ITenderEntry>();
                }
                ITenderEntry tenderEntry = (ITenderEntry)parameter;
                // The entry becomes the selection before the CanSequentialTender check, so even a
                // rejected entry is selected, which runs the SelectedTenderEntry setter and its
                // total recalculation.
                SelectedTenderEntry = tenderEntry;
                if (!SelectedTenderEntry.CanSequentialTender)
                {
                    return false;
                }

                DispatcherExtensions.DoEvents(System.Windows.Threading.Dispatcher.CurrentDispatcher);

                // A voucher tender cannot be used to pay for a transaction that contains voucher
                // items; the warning is shown and the entry is rejected.
                if (SelectedTenderEntry.IsVoucherTender)
                {
                    if (Transaction.Transaction_HasVoucherItem)
                    {
                        Transaction.Transaction_WarningMessageBoxShow(SelneRia.POS.Core.Shared.SharedConstants.TENDER_VOUCHER_CANTUSEVOUCHERTOPAYVOUCHER);
                        return false;
                    }
                }

                // Saved so ExecuteCancelPayCommand can put the amount back if the user abandons
                // the entry.
                tenderEntry_OriginalAmount = tenderEntry.Amount;

                IsEnteringTenderAmount = true;

                // Cleared first so a foreign tender, or a tender without denominations, shows an
                // empty quick list instead of the previous tender's denominations.
                TenderDenominations = new ObservableCollection<ITenderDenominations>();
                if (!tenderEntry.Tender.IsForeign)
                {
                    IsVisibleQuickDenominations = true;
                    if (SelectedTenderEntry.Tender.TenderDenominationsCollection != null && SelectedTenderEntry.Tender.TenderDenominationsCollection.Any())
                    {
                        TenderDenominations = SelectedTenderEntry.Tender.TenderDenominationsCollection;
                    }
                }
                else
                {
                    IsVisibleQuickDenominations = false;
                }



                // Food stamp mode needs both a food stamp tender and food stamp items in the
                // transaction.
                if (SelectedTenderEntry.Tender.AdditionalDetailType == AdditionalDetailType.FoodStamp && HasFoodStampItem)
                {
                    IsFoodStampTender = true;
                }
                else
                {
                    IsFoodStampTender = false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Method to handle when user select specific denomination
        /// </summary>
        /// <param name="parameter">selected denomination amount</param>
        public void OnTenderDenomination(object parameter)
        {
            // Each pick adds the denomination's value to the current amount, so picking a value of
            // 20 twice on an amount of 0 gives 40. Expects SelectedTenderEntry to be set, which
            // OnTenderSequential does when the entry starts.
            if (parameter != null && parameter is ITenderDenominations)
            {
                ITenderDenominations denomination = (ITenderDenominations)parameter;
                SelectedTenderDomination = denomination;
                //Apply denom to total  
                SelectedTenderEntry.Amount += SelectedTenderDomination.Value;
            }
        }

        #endregion Init

        #region OnPay

        /// <summary>
        /// Pay or Cancel Sequential Payment Process
        /// </summary>
        private ICommand payCommand;
        /// <summary>
        /// Created on first read and reused. CanExecutePayCommand is also the can-execute rule for
        /// the two test pay commands, so an entry is payable only with a non-zero amount and a pay
        /// type of None or Error.
        /// </summary>
        public ICommand PayCommand
        {
            get
            {
                if (payCommand == null)
                {
                    payCommand = new RelayCommand(ExecutePayCommand, CanExecutePayCommand);
                }
                return payCommand;
            }
        }

        /// <summary>
        /// Checking current selected tender visibition
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool CanExecutePayCommand(object obj)
        {
            /* Enable pay button if
             * 1. SelectedTender not null
             * 2. Amount != 0
             * 3. PayType = undefined | error
             */
            return (SelectedTenderEntry != null && SelectedTenderEntry.Amount != decimal.Zero
                && (SelectedTenderEntry.PayType == TenderEntryPayType.None || SelectedTenderEntry.PayType == TenderEntryPayType.Error));
        }

        /// <summary>
        /// Pay current selected tender
        /// </summary>
        /// <param name="obj"></param>
        private void ExecutePayCommand(object obj)
        {
            // Every exit from the try, including the early returns for failed validation and
            // declined vouchers, runs the finally block, which clears IsBusy, re-enables CanPay
            // and raises OnPayCompletedCommand.
            try
            {
                IsBusy = true;
                CanPay = false;
                // Captured before the hooks and dialogs run. If the entry's amount is lower
                // afterwards the entry is marked Partial rather than Paid; entering 50 and ending
                // with 30 on the entry gives Partial.
                decimal tenderValue = SelectedTenderEntry.Amount;
                if (!ValidateTenderBeforePay()) //Validation
                {
                    return;
                }

                // A false result from the before-pay hook means the payment goes ahead; a true
                // result skips the payment and calls the pay-cancelled hook instead.
                if (!Transaction.OnSequentialTenderEvent_BeforePay(SelectedTenderEntry, SelectedTenderEntry.Amount))
                {
                    TenderDenominations = new ObservableCollection<ITenderDenominations>();
                    if (SelectedTenderEntry.Tender.AdditionalDetailType == AdditionalDetailType.Voucher)
                    {
                        // For a voucher tender, a declined verification dialog ends the payment
                        // with the entry left unpaid.
                        if (!VerifyVoucherDialog(SelectedTenderEntry))
                        {
                            return;
                        }
                    }
                    // Food stamp tenders are refused when the transaction has no food stamp items,
                    // except for opening and closing counts.
                    if (SelectedTenderEntry.IsFoodStampTender && !Transaction.Transaction_HasFoodStampItem && Transaction.Transaction_TransactionType != TransactionType.ClosingAmounts && Transaction.Transaction_TransactionType != TransactionType.OpeningAmounts)
                    {
                        Transaction.Transaction_WarningMessageBoxShow(SelneRia.POS.Core.Shared.SharedConstants.TENDER_FOODSTAMP_CANTUSEFORNONEFOODSTAMPITEM);
                        SelectedTenderEntry.IsExactAmountTender = false;
                        return;
                    }
                    // The food stamp exemption share depends on the food stamp tender amounts, so
                    // it is refreshed before the entry is marked paid.
                    CalculateFoodStampTaxExempt();
                    SelectedTenderEntry.IsSequentialTender = true;
                    SelectedTenderEntry.IsDisabled = true; //disable amount field when adding tender to the collection
                    SelectedTenderEntry.PayType = TenderEntryPayType.Paid;
                    if (tenderValue > SelectedTenderEntry.Amount)
                    {
                        //alert customer there is reminder for this tender
                        SelectedTenderEntry.PayType = TenderEntryPayType.Partial;
                    }
                    //Add to payment tender collection
                    if (PaymentTenderList.Contains(SelectedTenderEntry))
                    {
                        //force new collection to be updated.
                        PaymentTenderList.Remove(SelectedTenderEntry);
                    }
                    // Removing and re-adding an entry that is already listed moves it to the end
                    // of the list and raises fresh collection notifications for it, so it is never
                    // listed twice.
                    PaymentTenderList.Add(SelectedTenderEntry);
                    IsEnteringTenderAmount = false;
                    // The after-pay hook receives the entry's amount as it stands now, which is
                    // lower than tenderValue when the entry was marked Partial.
                    Transaction.OnSequentialTenderEvent_AfterPay(SelectedTenderEntry, SelectedTenderEntry.Amount);
                }
                else
                {
                    Transaction.OnSequentialTenderEvent_PayCancelled(SelectedTenderEntry);
                }
            }
            catch (Exception ex)
            {
                // On failure the entry stays locked but is marked Error with a zero amount before
                // the exception is rethrown. Error is one of the two pay types
                // CanExecutePayCommand accepts, so the entry is payable again if it gets a
                // non-zero amount.
                SelectedTenderEntry.IsSequentialTender = true;
                SelectedTenderEntry.IsDisabled = true; //disable amount field when adding tender to the collection
                SelectedTenderEntry.PayType = TenderEntryPayType.Error;
                SelectedTenderEntry.Amount = decimal.Zero;
                throw ex;
            }
            finally
            {
                IsBusy = false;
                CanPay = true;
                OnPayCompletedCommand?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Cancel pay
        /// </summary>
        private ICommand cancelPayCommand;
        public ICommand CancelPayCommand
        {
            get
            {
                if (cancelPayCommand == null)
                {
                    cancelPayCommand = new RelayCommand(ExecuteCancelPayCommand);
                }
                return cancelPayCommand;
            }
        }

        /// <summary>
        /// Cancel pay
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteCancelPayCommand(object obj)
        {
            // Ends amount entry without paying: clears the quick denominations, restores the
            // magnitude of the amount saved by OnTenderSequential and leaves the pay type
            // untouched.
            TenderDenominations = new ObservableCollection<ITenderDenominations>();
            SelectedTenderEntry.Amount = Math.Abs(tenderEntry_OriginalAmount);
            IsEnteringTenderAmount = false;
        }

        #endregion OnPay

        #region OnVoid

        /// <summary>
        /// Void payment
        /// </summary>
        private ICommand voidPaymentCommand;
        public ICommand VoidPaymentCommand
        {
            get
            {
                if (voidPaymentCommand == null)
                {
                    voidPaymentCommand = new RelayCommand(ExecuteVoidPaymentCommand, CanExecuteVoidPaymentCommand);
                }
                return voidPaymentCommand;
            }
        }

        /// <summary>
        /// Check if void payment
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool CanExecuteVoidPaymentCommand(object obj)
        {
            // Void is offered for any selected entry with a non-zero amount; the pay type is not
            // checked.
            return (SelectedTenderEntry != null && SelectedTenderEntry.Amount != decimal.Zero);
        }

        /// <summary>
        /// Void payment
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteVoidPaymentCommand(object obj)
        {
            // With nothing selected the method does nothing at all, not even raising the
            // completion event.
            if (SelectedTenderEntry != null)
            {
                try
                {
                    IsBusy = true;
                    CanPay = false;
                    //invoke before void event
                    if (!Transaction.OnSequentialTenderEvent_BeforeVoid(SelectedTenderEntry, SelectedTenderEntry.Amount))
                    {
                        // Entry and amount are captured before the reset so the after-void hook
                        // receives the values the payment had, not the zeroed ones.
                        ITenderEntry tenderEntryBeforeVoided = SelectedTenderEntry;
                        decimal tenderEntryAmountBeforeVoided = SelectedTenderEntry.Amount;
                        //void payment
                        //invoke after void event
                        SelectedTenderEntry.Amount = decimal.Zero;
                        // Reverses what ExecutePayCommand set: the entry becomes editable and
                        // unpaid, and leaves PaymentTenderList.
                        SelectedTenderEntry.IsSequentialTender = false;
                        SelectedTenderEntry.IsDisabled = false;
                        SelectedTenderEntry.PayType = TenderEntryPayType.None;
                        PaymentTenderList.Remove(SelectedTenderEntry);
                        Transaction.OnSequentialTenderEvent_AfterVoid(tenderEntryBeforeVoided, tenderEntryAmountBeforeVoided);
                    }
                    else
                    {
                        // A true result from the before-void hook keeps the payment and reports
                        // the cancelled void instead.
                        Transaction.OnSequentialTenderdEvent_VoidCancelled(SelectedTenderEntry);
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    IsBusy = false;
                    CanPay = true;
                    OnVoidCompletedCommand?.Invoke(this, new EventArgs());
                }
            }
        }

        #endregion OnVoid

        #region Test Sequential Pay Command

        RelayCommand _sequentialTender_ExactAmountOKCommand;
        public ICommand SequentialTender_ExactAmountOKCommand
        {
            get
            {
                if (_sequentialTender_ExactAmountOKCommand == null)
                {
                    _sequentialTender_ExactAmountOKCommand = new RelayCommand(OnSequentialTender_ExactAmountOKCommand);
                }
                return _sequentialTender_ExactAmountOKCommand;
            }
        }

        /// <summary>
        /// Mthod to handle exact amount for sequential payment
        /// </summary>
        /// <param name="parameter"></param>
        public void OnSequentialTender_ExactAmountOKCommand(object parameter)
        {
            // Runs the same checks as starting a sequential entry on the current selection, and
            // only when they accept it pays the whole balance through
            // SequentialTender_ExactAmount.
            if (OnTenderSequential(SelectedTenderEntry))
            {
                SequentialTender_ExactAmount();
            }
        }

        RelayCommand _test_PayPartialCommand;
        public ICommand Test_PayPartialCommand
        {
            get
            {
                if (_test_PayPartialCommand == null)
                {
                    _test_PayPartialCommand = new RelayCommand(OnTest_PayPartialCommand, CanExecutePayCommand);
                }
                return _test_PayPartialCommand;
            }
        }

        public void OnTest_PayPartialCommand(object parameter)
        {
            // Marks the entry partly paid and halves its amount (40 becomes 20) without calling
            // any Transaction hooks or touching PaymentTenderList.
            SelectedTenderEntry.IsSequentialTender = true;
            SelectedTenderEntry.IsDisabled = true; //disable amount field when adding tender to the collection
            SelectedTenderEntry.PayType = TenderEntryPayType.Partial;
            SelectedTenderEntry.Amount = SelectedTenderEntry.Amount * 0.5M;
        }

        RelayCommand _test_PayErrorCommand;
        public ICommand Test_PayErrorCommand
        {
            get
            {
                if (_test_PayErrorCommand == null)
                {
                    _test_PayErrorCommand = new RelayCommand(OnTest_PayErrorCommand, CanExecutePayCommand);
                }
                return _test_PayErrorCommand;
            }
        }

        public void OnTest_PayErrorCommand(object parameter)
        {
            // Puts the entry into the error state with a zero amount, again without hooks or list
            // changes.
            SelectedTenderEntry.IsSequentialTender = true;
            SelectedTenderEntry.IsDisabled = true; //disable amount field when adding tender to the collection
            SelectedTenderEntry.PayType = TenderEntryPayType.Error;
            SelectedTenderEntry.Amount = decimal.Zero;
        }

        /// <summary>
        /// Process sequential tender amount as exact amount for current selected tender
        /// </summary>
        public void SequentialTender_ExactAmount()
        {
            // The amount is cleared first. With it at zero, the test below reduces to Balance
            // being non-zero, so nothing happens when the balance is already settled.
            SelectedTenderEntry.Amount = decimal.Zero;
            if (Math.Abs(SelectedTenderEntry.Amount) != Math.Abs(Balance) && Balance != decimal.Zero)
            {
                // Returns and negative balances use the magnitude: a balance of -12.50 puts 12.50
                // on the entry, while a positive 12.50 is used as it is.
                if (Transaction.Transaction_IsReturn || Transaction.Transaction_IsReturnMode)
                {
                    SelectedTenderEntry.Amount = Math.Abs(Balance);
                }
                else if (Balance < decimal.Zero)
                {
                    SelectedTenderEntry.Amount = Math.Abs(Balance);
                }
                else
                {
                    SelectedTenderEntry.Amount = Balance;
                }

                // A food stamp entry is capped at FoodStampsAmount. When the cap applies the
                // method stops without paying, leaving the capped amount on the entry; a balance
                // of 30 with 18 of food stamp items leaves 18 unpaid.
                if (SelectedTenderEntry.IsFoodStampTender)
                {
                    if (Math.Abs(SelectedTenderEntry.Amount) > Math.Abs(FoodStampsAmount))
                    {
                        SelectedTenderEntry.Amount = FoodStampsAmount;
                        SelectedTenderEntry.IsExactAmountTender = false;
                        return;
                    }
                }


                // Passing validation leads straight into ExecutePayCommand, which runs the pay
                // hooks and raises OnPayCompletedCommand.
                if (!ValidateTenderBeforePay()) //Validation
                {
                    SelectedTenderEntry.IsExactAmountTender = false;
                    return;
                }
                ExecutePayCommand(null);
            }
        }

        #endregion Test Sequential Pay Command

        #endregion Commands

#endregion Sequential Payment

        /// <summary>
        /// Currency decimal digits of the culture, read once in the constructor. Used to round
        /// local totals and as the lower limit for a foreign tender's rounding digits.
        /// </summary>
        int _currentCurrencyDecimalDigits;
        /// <summary>
        /// Rounding digits for the selected foreign tender, set in the SelectedTenderEntry setter.
        /// Selecting a local tender leaves the last foreign value in place; every use is guarded by
        /// a foreign-tender check.
        /// </summary>
        int _selectTenderCurrencyDecimalDigits;

        public TenderViewModel()
        {
            // Takes the culture of the thread that creates the view model, not the culture in
            // force when totals are later computed.
            _currentCurrencyDecimalDigits = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits;
        }

        #region Events

        /// <summary>
        /// Raised by ExecuteTenderCommand after its busy checks and before CanOk is evaluated, with
        /// null event arguments.
        /// </summary>
        public event EventHandler OnOkCommand;

        #endregion Events

        #region Properties


       
       
        /// <summary>
        /// Holds the backing value for the SelectedTenderEntry property.
        /// </summary>
        private ITenderEntry _selectedTenderEntry;
        public ITenderEntry SelectedTenderEntry
        {
            get { return _selectedTenderEntry; }
            set
            {

                // When one selection replaces another, the food stamp exemption is recomputed
                // before the new entry is stored. It is forced when the new entry is a food stamp
                // tender, so it is applied even if the share has not changed.
                if (_selectedTenderEntry != null && value != null)
                {
                    bool isFoodStampTender = value.IsFoodStampTender;
                    CalculateFoodStampTaxExempt(isFoodStampTender);
                }
                _selectedTenderEntry = value;

                // For a foreign tender the rounding digits follow the decimals of its exchange
                // rate, never fewer than the local currency's. If CountDecimalDigits gives 4 and
                // the local currency uses 2, 4 is used; if it gives 0, 2 is used.
                if (SelectedTenderEntry != null && SelectedTenderEntry.Tender != null && SelectedTenderEntry.Tender.IsForeign && SelectedTenderEntry.Tender.Currency != null)
                {
                    _selectTenderCurrencyDecimalDigits = GlobalParameters.CountDecimalDigits((decimal)SelectedTenderEntry.Tender.Currency.ExchangeRate.Value);
                    if (_selectTenderCurrencyDecimalDigits < _currentCurrencyDecimalDigits)
                    {
                        _selectTenderCurrencyDecimalDigits = _currentCurrencyDecimalDigits;
                    }
                }

                // The total depends on the selected tender's currency and rounding, so it is
                // recomputed for the new selection before the dependent values are announced.
                TransactionTotal = Calculate_TransactionTotal();
                NotifyPropertyChanged("TotalTendered");
                NotifyPropertyChanged("Balance");
                NotifyPropertyChanged("Change");
                NotifyPropertyChanged("CanOk");
                NotifyPropertyChanged("SelectedTenderEntry");

                // A null selection is not passed on: the Transaction keeps its previous
                // SelectedTenderEntry and no active-tender-changed event is raised.
                if (SelectedTenderEntry != null)
                {
                    Transaction.SelectedTenderEntry = _selectedTenderEntry;
                    //Invoke selected tender changed event
                    Transaction.OnTenderEvent_ActiveTenderChanged(SelectedTenderEntry);

                }
            }
        }

        /// <summary>
        /// Visible tenders sorted by display order, copied in OnInit from one of the Transaction's
        /// lists. Removing entries from it, as OnInit does for account tenders, leaves the source
        /// list untouched.
        /// </summary>
        ObservableCollectionEx<ITenderEntry> _tenderEntryCollection;

      

       

        /// <summary>
        /// Gets the transaction tenders that will be used by the user to select a tender for payment.
        /// </summary>
        public ObservableCollectionEx<ITenderEntry> TenderEntryCollection
        {
            get { return _tenderEntryCollection; }
        }

        string _errorStatus;
        /// <summary>
        /// Gets the Error status to provide to the user any errors that cannot be handled by the CanOK rules.
        /// </summary>
        public string ErrorStatus
        {
            get { return _errorStatus; }
            set
            {
                // Besides the property notice, CommandManager is asked to re-query command
                // availability. An empty ErrorStatus is what CanOk and ValidateTender require for
                // opening and closing counts.
                _errorStatus = value;
                NotifyPropertyChanged("ErrorStatus");
                CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>
        /// Gets the window title.
        /// </summary>
        string _titleName;
        public string Title
        {
            get { return _titleName; }
            set
            {
                _titleName = value;
                NotifyPropertyChanged("Title");
            }
        }
        /// <summary>
        /// False only for opening and closing counts. CanOk then relies on ErrorStatus being empty
        /// instead of on ValidateTender.
        /// </summary>
        bool _isTender;
        public bool IsTender
        {
            get { return _isTender; }
            set
            {
                _isTender = value;
                NotifyPropertyChanged("IsTender");
            }
        }

        /// <summary>
        /// Gets the total amount tendered
        /// </summary>
        public decimal TotalTendered
        {
            // Reading this property rewrites Transaction_TenderedRoundingError. The Transaction's
            // tendered total is converted into a selected foreign tender's currency, e.g. 20 at
            // rate 1.35 with 2 digits gives 27.00, then rounded with the effective tender's
            // RoundToValue when it is positive.
            get
            {

                if (TenderEntryCollection != null)
                {
                    var totalTendered = Transaction.Transaction_TotalTendered;

                    if (SelectedTenderEntry != null && SelectedTenderEntry.Tender != null && SelectedTenderEntry.Tender.IsForeign && SelectedTenderEntry.Tender.Currency!=null)
                    {
                        totalTendered = Math.Round(totalTendered * ((decimal)(SelectedTenderEntry.Tender.Currency.ExchangeRate.Value)), _selectTenderCurrencyDecimalDigits, MidpointRounding.AwayFromZero);
                    }

                    // The rounding tender is the selection when it has an amount, otherwise the
                    // last entry with an amount and a tender.
                    var effectiveTenderForRounding = GetEffectiveTenderForRounding();
                    // Only apply rounding when the selected tender has RoundToValue > 0
                    // This prevents rounding for tenders like Food Stamps that don't have rounding enabled
                    if (effectiveTenderForRounding?.Tender != null && effectiveTenderForRounding.Tender.RoundToValue > decimal.Zero)
                    {
                        var roundedTotalTendered = POSValueHelper.RoundToNearest(totalTendered, effectiveTenderForRounding.Tender.RoundToValue);
                        // The error is unrounded minus rounded: if RoundToNearest turned 10.03
                        // into 10.05, the stored error is -0.02.
                        Transaction.Transaction_TenderedRoundingError = (totalTendered) - roundedTotalTendered;
                        totalTendered = roundedTotalTendered;
                    }
                    else
                    {
                        // Reset rounding error when rounding is not applied
                        Transaction.Transaction_TenderedRoundingError = decimal.Zero;
                    }

                    return totalTendered;
                }
                // Before OnInit builds the collection nothing is counted as tendered and no
                // rounding error is written.
                return 0;
            }
        }

        /// <summary>
        /// Gets the total amount tendered without rounding applied
        /// </summary>
        public decimal TotalTendered_Unrounded
        {
            // Same currency conversion as TotalTendered but without tender rounding, and without
            // writing any Transaction field.
            get
            {
                if (TenderEntryCollection != null)
                {
                    var totalTendered = Transaction.Transaction_TotalTendered;

                    if (SelectedTenderEntry != null && SelectedTenderEntry.Tender != null && SelectedTenderEntry.Tender.IsForeign && SelectedTenderEntry.Tender.Currency != null)
                    {
                        totalTendered = Math.Round(totalTendered * ((decimal)(SelectedTenderEntry.Tender.Currency.ExchangeRate.Value)), _selectTenderCurrencyDecimalDigits, MidpointRounding.AwayFromZero);
                    }

                    // Return unrounded total
                    return totalTendered;
                }
                return 0;
            }
        }

        /// <summary>
        /// Gets the remaining balance.
        /// </summary>
        public decimal Balance
        {
            get
            {
                // Amount due rounded to PriceDecimalRound minus the rounded tendered total: with 2
                // places, a total of 10.456 and 5 tendered give 5.46. For a foreign tender, the
                // tender's digits are used for both the tendered total and the result instead.
                decimal balance = Math.Round(TransactionTotal, GlobalParameters.PriceDecimalRound, System.MidpointRounding.AwayFromZero) - TotalTendered;
                if (SelectedTenderEntry != null && SelectedTenderEntry.Tender != null && SelectedTenderEntry.Tender.IsForeign && SelectedTenderEntry.Tender.Currency != null)
                {
                    var totalTendered = Math.Round(TotalTendered, _selectTenderCurrencyDecimalDigits, System.MidpointRounding.AwayFromZero);
                    balance = Math.Round(TransactionTotal - totalTendered, _selectTenderCurrencyDecimalDigits, System.MidpointRounding.AwayFromZero);
                }
                // Every read of Balance writes it back to Transaction_Balance, so binding
                // refreshes keep the shared value current.
                Transaction.Transaction_Balance = balance;
                return balance;
            }
        }

        /// <summary>
        /// Gets the remaining balance without rounding applied
        /// </summary>
        public decimal Balance_Unrounded
        {
            get
            {
                // Mirror of Balance built on TotalTendered_Unrounded; it writes neither
                // Transaction_Balance nor any rounding error.
                decimal balance = Math.Round(TransactionTotal, GlobalParameters.PriceDecimalRound, System.MidpointRounding.AwayFromZero) - TotalTendered_Unrounded;
                if (SelectedTenderEntry != null && SelectedTenderEntry.Tender != null && SelectedTenderEntry.Tender.IsForeign && SelectedTenderEntry.Tender.Currency != null)
                {
                    var totalTendered = Math.Round(TotalTendered_Unrounded, _selectTenderCurrencyDecimalDigits, System.MidpointRounding.AwayFromZero);
                    balance = Math.Round(TransactionTotal - totalTendered, _selectTenderCurrencyDecimalDigits, System.MidpointRounding.AwayFromZero);
                }
                return balance;
            }
        }

        /// <summary>
        /// Gets the amount change.
        /// </summary>
        public decimal Change
        {
            get
            {
                // Both sides are rounded to PriceDecimalRound before subtracting: 20.004 tendered
                // against 17.456 due gives 20.00 - 17.46 = 2.54. A negative result means money is
                // still owed. Reading it also reads TotalTendered and so refreshes the tendered
                // rounding error.
                var totalTendered = Math.Round(TotalTendered, GlobalParameters.PriceDecimalRound, System.MidpointRounding.AwayFromZero);
                var amtDue = Math.Round(TransactionTotal, GlobalParameters.PriceDecimalRound, System.MidpointRounding.AwayFromZero);
               
                return totalTendered - amtDue;
            }
        }

        /// <summary>
        /// May be in a foreign currency: Calculate_TransactionTotal returns a converted amount when
        /// a foreign tender is selected.
        /// </summary>
        decimal _transactionTotal;
        /// <summary>
        /// The base amount from Calculate_TransactionTotal_Without_Currency before currency
        /// rounding and surcharges. OnInit reads it to decide whether entries are return tenders.
        /// </summary>
        decimal _transactionTotalWithoutCurrency;
        /// <summary>
        /// Gets the total of the transaction to be tendered for.
        /// </summary>
        public decimal TransactionTotal
        {
            get
            {
                return _transactionTotal;
            }
            set
            {
                // Notices go out only when the value really changes; InvokeTransactionTotalChanged
                // raises them again itself for the case where tender amounts changed but the total
                // did not.
                if (_transactionTotal != value)
                {
                    _transactionTotal = value;
                    NotifyPropertyChanged("TransactionTotal");
                    NotifyPropertyChanged("TotalTendered");
                    NotifyPropertyChanged("Balance");
                    NotifyPropertyChanged("Change");
                    NotifyPropertyChanged("CanOk");
                }
            }
        }

        /// <summary>
        /// Computes the amount to tender and, as side effects, updates
        /// Transaction_TotalWillBeTendered, Transaction_TotalWillBeTendered_WithoutCurrency,
        /// Transaction_TenderRoundingError and the rounding tender's RoundingError. Foreign tenders
        /// get the base rounded locally and then converted; local tenders get the base minus the
        /// rounding error.
        /// </summary>
        decimal Calculate_TransactionTotal()
        {
            _transactionTotalWithoutCurrency = Calculate_TransactionTotal_Without_Currency();

            // Base amount: the without-currency total rounded to the culture's currency digits
            // plus both surcharges. A total of 10.004 with 2 digits, a debit surcharge of 0.50 and
            // no return surcharge gives 10.50.
            var totalAmmountToBeTendered = Math.Round(_transactionTotalWithoutCurrency, _currentCurrencyDecimalDigits, System.MidpointRounding.AwayFromZero) + Transaction.Transaction_DebitSurcharge + _totalDebitSurchargeOnReturnOrVoid;
            LogTenderEvent_ZeroTotalOccurred(totalAmmountToBeTendered);

            if (SelectedTenderEntry != null)
            {
                if (SelectedTenderEntry.Tender != null && SelectedTenderEntry.Tender.IsForeign && SelectedTenderEntry.Tender.Currency != null)
                {
                    // In this branch GetEffectiveTenderForRounding cannot return null because
                    // SelectedTenderEntry is set, so the RoundingError writes always land on a
                    // real entry.
                    var tenderForRounding = GetEffectiveTenderForRounding();
                    var totalAmmountToBeTendered_Currency = totalAmmountToBeTendered;
                    // Only apply rounding when the tender has RoundToValue > 0
                    // This prevents rounding for tenders like Food Stamps that don't have rounding enabled
                    if (tenderForRounding?.Tender != null && tenderForRounding.Tender.RoundToValue > decimal.Zero)
                    {
                        // Rounding happens in local currency, before the conversion below.
                        Transaction.Transaction_TenderRoundingError = totalAmmountToBeTendered_Currency - POSValueHelper.RoundToNearest(totalAmmountToBeTendered_Currency, tenderForRounding.Tender.RoundToValue);
                        tenderForRounding.RoundingError = Transaction.Transaction_TenderRoundingError;
                        totalAmmountToBeTendered_Currency = POSValueHelper.RoundToNearest(totalAmmountToBeTendered_Currency, tenderForRounding.Tender.RoundToValue);
                    }
                    else
                    {
                        // No rounding for this tender (e.g., Food Stamps)
                        Transaction.Transaction_TenderRoundingError = decimal.Zero;
                        tenderForRounding.RoundingError = decimal.Zero;
                    }
                    Transaction.Transaction_TotalWillBeTendered = totalAmmountToBeTendered_Currency;

                    Transaction.Transaction_TotalWillBeTendered_WithoutCurrency = totalAmmountToBeTendered_Currency;
                    // The converted amount keeps two more decimals than the tender's rounding
                    // digits: with 4 digits and a rate of 1.35, 100.00 becomes 135 rounded to 6
                    // places. Balance later rounds to the tender's digits.
                    var result = Math.Round(totalAmmountToBeTendered_Currency * ((decimal)(SelectedTenderEntry.Tender.Currency.ExchangeRate.Value)), _selectTenderCurrencyDecimalDigits + 2, MidpointRounding.AwayFromZero);
                    LogTenderEvent_ZeroTotalOccurred(result);
                    return result;
                }
                else
                {
                    // This subtraction uses the rounding error left by the previous calculation,
                    // because it runs before the new error is computed below.
                    Transaction.Transaction_TotalWillBeTendered_WithoutCurrency = Math.Round(totalAmmountToBeTendered, _currentCurrencyDecimalDigits, MidpointRounding.AwayFromZero) - Transaction.Transaction_TenderRoundingError;

                    var effectiveTenderForRounding = GetEffectiveTenderForRounding();
                    // Only apply rounding when the tender has RoundToValue > 0
                    // This prevents rounding for tenders like Food Stamps that don't have rounding enabled
                    if (effectiveTenderForRounding?.Tender != null && effectiveTenderForRounding.Tender.RoundToValue > decimal.Zero)
                    {
                        // Only the error is kept from the rounded amount; the final total is
                        // formed after this block as the base minus that error.
                        decimal totalAmmountToBeTendered_Tender = ApplyTenderRounding(totalAmmountToBeTendered, effectiveTenderForRounding.Tender);
                        Transaction.Transaction_TenderRoundingError = CalculateRoundingError(totalAmmountToBeTendered, totalAmmountToBeTendered_Tender);
                    }
                    else
                    {
                        // No rounding for this tender (e.g., Food Stamps)
                        Transaction.Transaction_TenderRoundingError = decimal.Zero;
                    }
                    // The selection itself is the fallback in GetEffectiveTenderForRounding, so
                    // this entry is never null here.
                    effectiveTenderForRounding.RoundingError = Transaction.Transaction_TenderRoundingError;
                }
            }
            
            // When no tender is selected, the last stored rounding error still applies. A base of
            // 10.03 with a stored error of -0.02 gives 10.05 to be tendered.
            var totalToBeTendered = Transaction.Transaction_TotalWillBeTendered = (totalAmmountToBeTendered - Transaction.Transaction_TenderRoundingError);
            // A zero total may raise the one-time zero-total event.
            LogTenderEvent_ZeroTotalOccurred(totalToBeTendered);
            return totalToBeTendered;
        }

        /// <summary>
        /// Gets the effective tender entry for applying rounding.
        /// Returns the selected tender if it has an amount, otherwise returns the last tender entry with an amount.
        /// </summary>
        /// <returns>The tender entry to use for rounding calculations, or null if no valid tender found.</returns>
        private ITenderEntry GetEffectiveTenderForRounding()
        {
            // If selected tender has an amount, use it
            if (SelectedTenderEntry != null && SelectedTenderEntry.Amount != decimal.Zero)
            {
                // Entries without a Tender are skipped in the fallback search; the result is null
                // only when nothing is selected and no entry has an amount.
                return SelectedTenderEntry;
            }

            // Otherwise, find the last tender entry with an amount
            var tenderEntryWithAmount = TenderEntryCollection?.LastOrDefault(x => x.Amount != decimal.Zero && x.Tender != null);
            
            // Fall back to SelectedTenderEntry if no tender with amount found
            return tenderEntryWithAmount ?? SelectedTenderEntry;
        }

        /// <summary>
        /// Applies tender-specific rounding to an amount.
        /// </summary>
        /// <param name="amount">The amount to round.</param>
        /// <param name="tender">The tender with rounding settings.</param>
        /// <returns>The rounded amount.</returns>
        private decimal ApplyTenderRounding(decimal amount, ITender tender)
        {
            // A missing tender or a RoundToValue of zero or less leaves the amount untouched, so
            // the error derived from it is zero.
            if (tender == null || tender.RoundToValue <= decimal.Zero)
            {
                return amount; // No rounding needed
            }
            return POSValueHelper.RoundToNearest(amount, tender.RoundToValue);
        }

        /// <summary>
        /// Calculates the rounding error between original and rounded amounts.
        /// </summary>
        /// <param name="originalAmount">The original amount before rounding.</param>
        /// <param name="roundedAmount">The amount after rounding.</param>
        /// <returns>The rounding error (how much was removed or added).</returns>
        private decimal CalculateRoundingError(decimal originalAmount, decimal roundedAmount)
        {
            // Positive when rounding went down and negative when it went up: 10.03 rounded to
            // 10.05 gives -0.02.
            return originalAmount - roundedAmount;
        }

        /// <summary>
        /// Added to every total in Calculate_TransactionTotal. OnInit resets it to zero and nothing
        /// else in this class changes it.
        /// </summary>
        decimal _totalDebitSurchargeOnReturnOrVoid = decimal.Zero;

        /// <summary>
        /// Called when the Total amount is Zero value
        /// </summary>
        /// <param name="value"></param>
        private void LogTenderEvent_ZeroTotalOccurred(decimal value)
        {
            // Fires the Transaction's zero-total event at most once for this view model, and only
            // when the transaction has items. Nothing in this class resets the flag, so later zero
            // totals stay silent.
            if (value == decimal.Zero && !isInvokedTenderEvent_ZeroTotalOccurred)
            {
                if (Transaction.TransactionItemCollection.Any())
                {
                    isInvokedTenderEvent_ZeroTotalOccurred = true;
                    Transaction.OnTenderEvent_ZeroTotalOccurred();
                }
            }
        }

        /// <summary>
        /// //Checks if the total where transactiontype of the tender is set to Order
        /// </summary>
        private bool IsOnOrderProcess
        {
            get
            {
                // For a new transaction, every type outside the listed sale-like types counts as
                // an order process; for a recalled one only Special, Deposit and CustomerOrder do.
                // Calculate_TransactionTotal_Without_Currency uses this to switch to deposit-based
                // totals.
                if (Transaction.RecallType == RecallType.New)
                {
                    if (Transaction.Transaction_TransactionType != TransactionType.Sale &&
                    Transaction.Transaction_TransactionType != TransactionType.Order &&
                    Transaction.Transaction_TransactionType != TransactionType.LayAway &&
                    Transaction.Transaction_TransactionType != TransactionType.MOSSale &&
                    Transaction.Transaction_TransactionType != TransactionType.MyAccountPurchase &&
                    Transaction.Transaction_TransactionType != TransactionType.MyAccountPayment &&
                    Transaction.Transaction_TransactionType != TransactionType.RetailPickup)
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    return (Transaction.Transaction_TransactionType == TransactionType.Special ||
                    Transaction.Transaction_TransactionType == TransactionType.Deposit ||
                    Transaction.Transaction_TransactionType == TransactionType.CustomerOrder);
                }
            }
        }

        private bool ValidateTender()
        {
            // Rules are checked in order and the first that matches decides: any entry with a
            // validation error fails; a recalled order saved without payment needs an exact match;
            // other orders except retail pickup pass; counts need an empty ErrorStatus; refunds
            // need an exact match; everything else needs at least the amount due.
            if (Transaction.TenderEntryCollection.OfType<BaseValidationModel>().Any(o => o.HasError() || !string.IsNullOrWhiteSpace(o.Error)))
                return false;

            // Recalled Order specific validation
            if (Transaction.Transaction_IsRecbraneNiader && Transaction.OrderSaveType == OrderSaveType.SaveWithoutPayment)
            {
                // This comparison uses the unrounded TotalTendered and TransactionTotal.
                return TotalTendered == TransactionTotal;
            }


            if (Transaction.Transaction_TransactionType == TransactionType.Order && Transaction.OrderSaveType != OrderSaveType.RetailPickup)
                return true;

            if (Transaction.Transaction_TransactionType == TransactionType.OpeningAmounts ||
                Transaction.Transaction_TransactionType == TransactionType.ClosingAmounts)
            {
                return (ErrorStatus == string.Empty);
            }
            var totalTendered = Math.Round(TotalTendered, GlobalParameters.PriceDecimalRound, System.MidpointRounding.AwayFromZero);
            var transactionTotal = Math.Round(TransactionTotal, GlobalParameters.PriceDecimalRound, System.MidpointRounding.AwayFromZero);


            // A negative total must be met exactly, allowing for the stored rounding error: due
            // -10.02 with an error of -0.02 accepts tendered -10.04 or -10.02. Drops and payouts
            // skip this and fall through to the at-least rule.
            if (TransactionTotal < 0 && !(Transaction.Transaction_TransactionType == TransactionType.Drop || Transaction.Transaction_TransactionType == TransactionType.Payout))
                return (totalTendered == transactionTotal + Transaction.Transaction_TenderRoundingError || totalTendered == transactionTotal ||
                    Transaction.Transaction_ProcessedCashBack);

            // Tendering more than is due is accepted here, with the excess becoming change;
            // processed cash back passes whatever the amounts.
            return (totalTendered >= transactionTotal || Transaction.Transaction_ProcessedCashBack);
        }

        public string TenderColumnAmountHeader 
        {
            get
            {
                return _tenderColumnAmountHeader;
            }
            set
            {
                _tenderColumnAmountHeader = value;
                NotifyPropertyChanged("TenderColumnAmountHeader");
            }
        }
        string _tenderColumnAmountHeader;

        /// <summary>
        /// Gets the amount due for this transaction
        /// </summary>
        public decimal TotalAmmount 
        {
            get
            {
                return _totalAmmount;
            }
            set
            {
                _totalAmmount = value;
                NotifyPropertyChanged("TotalAmmount");
            }
        }
        /// <summary>
        /// Total passed in through InitTenderControlArgs.
        /// Calculate_TransactionTotal_Without_Currency uses it as the amount to tender for drops,
        /// payouts and account payments.
        /// </summary>
        decimal _totalAmmount;

        bool _hasFoodStampItem = false;
        /// <summary>
        /// Copied from the Transaction in OnInit; read by OnTenderSequential to decide food stamp
        /// mode.
        /// </summary>
        public bool HasFoodStampItem
        {
            get
            {
                return _hasFoodStampItem;
            }
            set
            {
                _hasFoodStampItem = value;
                NotifyPropertyChanged("HasFoodStampItem");
            }
        }
        /// <summary>
        /// Sum of food stamp item prices, set in OnInit and OnDialogLoaded. The getter rounds it to
        /// PriceDecimalRound on every read.
        /// </summary>
        decimal _foodStampsAmount;
        public decimal FoodStampsAmount
        {
            get
            {
                return Math.Round(_foodStampsAmount, GlobalParameters.PriceDecimalRound, System.MidpointRounding.AwayFromZero);
            }
        }

        bool _isCashDrawerClosed;
        /// <summary>
        /// Combined closed state of both drawers as computed in OnInit. The drawer-closed handler
        /// writes the backing field directly, so later changes raise no notice.
        /// </summary>
        public bool IsCashDrawerClosed
        {
            get
            {
                return _isCashDrawerClosed;
            }
            set
            {
                _isCashDrawerClosed = value;
                NotifyPropertyChanged("IsCashDrawerClosed");
            }
        }

        /// <summary>
        /// Displays a voucher dialog if voucherTender is Amount is not Zero and redeem amount not equals tender amount and no voucher paid item is found on screen
        /// </summary>
        /// <param name="voucherTender"></param>
        /// <returns></returns>
        public bool VerifyVoucherDialog(ITenderEntry voucherTender)
        {
            // The dialog is shown only when no voucher items are sold, the entry is a voucher
            // tender with an amount, and that amount differs from what was already redeemed; 25
            // entered against 25 redeemed skips it. When shown, its answer is returned; otherwise
            // the result is true.
            if (!Transaction.Transaction_HasVoucherItem && voucherTender != null && voucherTender.IsVoucherTender &&
                voucherTender.Amount != Decimal.Zero &&
                voucherTender.Amount != voucherTender.RedeemVoucherAmount)
            {
                // Exact-amount mode is cleared whenever the dialog is shown, whatever the user
                // answers.
                voucherTender.IsExactAmountTender = false;
                return Transaction.OnVoucherEvent_InvokeVerificationDialogHandler(voucherTender);
            }

            return true;
        }

        /// <summary>
        /// Display a voucher as change dialog
        /// </summary>
        /// <returns></returns>
        public bool VerifyVoucherAsChangeDialog()
        {
            // Applies only when the change tender chosen in TenderFinalze_Processing is a voucher
            // tender and there is change to give; the matching entry is found by tender ID.
            if (Transaction.Transaction_TenderChange != null && Transaction.Transaction_TenderChange.AdditionalDetailType == AdditionalDetailType.Voucher &&
                Transaction.Transaction_Change != decimal.Zero)
            {
                var voucherChangeTender = Transaction.Transaction_TenderChange;

                var tender = TenderEntryCollection.FirstOrDefault(x => x.Tender.ID == voucherChangeTender.ID);

                // Giving change as a voucher is refused when voucher items are sold, and posting
                // stops.
                if (tender.IsVoucherTender && Transaction.Transaction_HasVoucherItem)
                {
                    Transaction.Transaction_WarningMessageBoxShow(SelneRia.POS.Core.Shared.SharedConstants.TENDER_VOUCHER_CANTUSEVOUCHERTOPAYVOUCHER);
                    tender.IsExactAmountTender = false;
                    return false;
                }
                else if (!Transaction.Transaction_HasVoucherItem && tender != null && tender.IsVoucherTender)
                {
                    tender.IsExactAmountTender = false;
                    // The entry gets the change amount with its sign flipped: a change of 5.00
                    // puts -5.00 on the voucher entry before the dialog is shown.
                    tender.Amount = Transaction.Transaction_Change * (-1);

                    var result = Transaction.OnVoucherEvent_InvokeVerificationDialogHandler(tender);
                    // A declined dialog clears the entry again; the false result stops posting in
                    // TenderFinalze_Processing.
                    if (!result) // cancelled the voucher dialog as change.
                    {
                        tender.Amount = decimal.Zero;
                    }
                    return result; 
                }
            }

            return true;
        }
        /// <summary>
        /// NotifyPropertyChanged for each property.
        /// </summary>
        public void NotifyAll()
        {
            // Raises a change notice for every public property found by reflection, including
            // commands and the calculator control. Bindings that re-read TotalTendered or Balance
            // in response trigger their Transaction side effects.
            foreach (var info in this.GetType().GetProperties())
            {
                NotifyPropertyChanged(info.Name);
            }
        }

        /// <summary>
        /// Clean up all debris when this instance of this class are destroyed.
        /// </summary>
        protected override void OnDispose()
        {
            // Unhooks the handlers attached in OnInit. Cash drawer cleanup happens only when
            // OnInit opened a drawer and set cashDrawerService.
            base.OnDispose();

            RemoveEventHandlers();

            if (cashDrawerService != null)
            {
                Transaction.CashDrawerEvent_Closed -= Transaction_CashDrawerEvent_Closed;
                _cashdrawer1StartTimer?.Stop();
                _cashdrawer2StartTimer?.Stop();
                _cashdrawer1StartTimer = null;
                _cashdrawer2StartTimer = null;
            }

            //Reset EditModeOnly Tender
            if (Transaction.Transaction_TransactionType == TransactionType.OpeningAmounts)
            {
                // Tenders are made visible again so that the next OnInit, which keeps only visible
                // tenders, sees all of them.
                foreach (var tender in Transaction.Transaction_OpeningAmounts)
                {
                    tender.Tender.IsVisible = true;
                }
            }
            else if (Transaction.Transaction_TransactionType == TransactionType.ClosingAmounts)
            {
                foreach (var tender in Transaction.Transaction_ClosingAmounts)
                {
                    tender.Tender.IsVisible = true;
                }
            }
            else
            {
                foreach (var tender in Transaction.TenderEntryCollection)
                {
                    tender.Tender.IsVisible = true;
                }
            }
        }

        /// <summary>
        /// Order matters here: entries are prepared on the Transaction's lists, visible entries are
        /// copied into _tenderEntryCollection, handlers are attached, the drawer is opened for
        /// counts, food stamp totals are computed, and only then is the total calculated and
        /// sequential payment set up, since Init_SequentialPayment walks the finished collection.
        /// </summary>
        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);
               
               InitTenderControlArgs viewModelArguments = argument as InitTenderControlArgs;
               if (viewModelArguments != null)
               {
                   // A zero Total leaves TotalAmmount as it was.
                   if (viewModelArguments.Total != 0)
                   {
                       TotalAmmount = viewModelArguments.Total;
                   }
               }
               if (Transaction != null)
               {
                   HasFoodStampItem = Transaction.Transaction_HasFoodStampItem;
               }

               ITenderEntry tender = null;
               ErrorStatus = string.Empty;
               // The return surcharge starts at zero for each initialisation.
               _totalDebitSurchargeOnReturnOrVoid = decimal.Zero;   
               // Recalled transactions get special return handling; new ones only clear earlier
               // return amounts in the else branch. Because && binds tighter than ||, a history
               // recall enters this branch whatever RecallTransaction is.
               if ((Transaction.RecallTransaction != null && Transaction.RecallType == RecallType.Recall_Transaction || Transaction.RecallType == RecallType.Recall_TransactionHistory))
               {
                   // When the negated recalled total no longer matches the current total, or the
                   // recall was a suspended total, old return amounts are only cleared. An
                   // unchanged reversal (recalled 40, current -40) rebuilds the amounts from the
                   // original tenders.
                   if (((Transaction.RecallTransaction.Total * (-1)) != Transaction.Transaction_Total) || Transaction.RecallTransaction.RecallType == RecallType.Recall_TotalSuspendedTransaction)
                   {
                       foreach (var item in Transaction.TenderEntryCollection)
                       {
                           if (item.IsReturnTender)
                           {
                               // Only negative amounts are cleared; positive amounts on return
                               // entries stay.
                               if(item.Amount < decimal.Zero)
                               {
                                   item.Amount = decimal.Zero;
                               }
                               item.IsReturnTender = false;
                           }
                       }
                   }
                   else
                   {
                       // Original tender entries of the recalled transaction, looked up by its
                       // transaction number.
                       var tenderEntriesBeforeRecalled = Transaction.TenderEntry_GetCollectionByTransactionNumber(Transaction.RecallTransaction.TransactionNumber);
                       if (tenderEntriesBeforeRecalled != null && tenderEntriesBeforeRecalled.Any())
                       {
                           // Sum of the original entries' negative amounts.
                           decimal totalOverTendered = tenderEntriesBeforeRecalled.Where(x => x.Amount < 0).Sum(x => x.Amount);

                        

                           // The loop runs over a snapshot list, so changes to the live collection
                           // during the loop do not alter its iteration.
                           List<ITenderEntry> tenders = Transaction.TenderEntryCollection.ToList();
                           ITenderEntry returnedTenders = null;
                           #region Amount Recalculation
                           for (int i = 0; i < tenders.Count; i++)
                           {
                               returnedTenders = tenders[i];
                               if (returnedTenders.Tender != null)
                               {
                                   // Originals with this entry's tender. An entry already marked
                                   // DoNotAllowDuplicate matches none and is left alone.
                                   List<ITenderEntry> recalledTenders = tenderEntriesBeforeRecalled.Where(x => x.TenderID == returnedTenders.TenderID && !returnedTenders.DoNotAllowDuplicate).ToList();

                                   if (recalledTenders.Any())
                                   {
                                       var recalledtendersHasValue = recalledTenders.Where(x => x.Amount != decimal.Zero).ToList();
                                       if (recalledtendersHasValue.Any())
                                       {
                                           if (returnedTenders.IsPreventOverTendering)
                                           {
                                               // The returned entry gets the negated foreign amount
                                               // of the first non-zero original: 20.00 paid becomes
                                               // -20.00.
                                               returnedTenders.Amount = (recalledtendersHasValue[0].AmountForeign * -1);
                                           }
                                           else
                                           {
                                               if (totalOverTendered > decimal.Zero)
                                               {
                                                   if (totalOverTendered <= recalledtendersHasValue[0].AmountForeign)
                                                   {
                                                       returnedTenders.Amount = ((recalledtendersHasValue[0].AmountForeign + totalOverTendered) * -1);
                                                   }
                                                   else
                                                   {
                                                       returnedTenders.Amount = 0;
                                                       totalOverTendered = totalOverTendered - returnedTenders.AmountForeign;
                                                   }
                                               }
                                               else
                                               {
                                                   returnedTenders.Amount = (recalledtendersHasValue[0].AmountForeign * -1);
                                               }
                                           }
                                           // The debit surcharge is reversed as well, and the
                                           // entry is locked against duplication.
                                           returnedTenders.DebitSurcharge = recalledtendersHasValue[0].DebitSurcharge * (-1);
                                           returnedTenders.DoNotAllowDuplicate = true;
                                           // Further originals of the same tender are handled one
                                           // by one: when their amount and the entry's amount do
                                           // not have opposite signs, the original's amount is
                                           // subtracted from the entry; otherwise a duplicated
                                           // entry gets the negated foreign amount and becomes the
                                           // target. With -20 on the entry and a further original
                                           // of 5, a -5 duplicate is created.
                                           if (recalledtendersHasValue.Count() > 1)
                                           {
                                               for (int k = 1; k < recalledtendersHasValue.Count; k++)
                                               {
                                                   var duplicateTenderEntry = recalledtendersHasValue[k];
                                                   if ((duplicateTenderEntry.Amount * returnedTenders.Amount) >= decimal.Zero)
                                                   {
                                                       returnedTenders.Amount -= duplicateTenderEntry.Amount ;
                                                   }
                                                   else
                                                   {
                                                       var newTendered = Transaction.Tender_Duplicate(returnedTenders);
                                                       if (newTendered != null)
                                                       {
                                                           newTendered.Amount = duplicateTenderEntry.AmountForeign * (-1);
                                                           newTendered.DoNotAllowDuplicate = true;
                                                           returnedTenders = newTendered;
                                                       }
                                                   }
                                               }
                                           }
                                       }
                                   }
                               }
                           }
                        #endregion
                    }
                   }
               }
               else
               {
                   // New transactions: negative amounts on return entries are cleared and the
                   // return flag removed.
                   foreach (var item in Transaction.TenderEntryCollection)
                   {
                       if (item.IsReturnTender)
                       {
                           if (item.Amount < decimal.Zero)
                           {
                               item.Amount = decimal.Zero;
                           }
                           item.IsReturnTender = false;
                       }
                   }
               }

               // Every entry is marked as a return tender when either the Transaction total or the
               // computed base amount is negative, and exact-amount mode is cleared on all of
               // them.
               _transactionTotalWithoutCurrency = Calculate_TransactionTotal_Without_Currency();
               foreach (var item in Transaction.TenderEntryCollection)
               {
                   item.IsReturnTender = (Transaction.Transaction_Total < 0 || _transactionTotalWithoutCurrency < 0);
                   item.IsExactAmountTender = false;
               }
               
               // Title and IsTender follow the transaction type; only opening and closing counts
               // are non-tender dialogs.
               if (Transaction.Transaction_TransactionType == TransactionType.OpeningAmounts)
               {
                   Title = SelneRia.POS.Core.Shared.SharedConstants.TENDER_ACTION_OPENINGAMOUNTS_MESSAGE;
                   IsTender = false;
               }
               else if (Transaction.Transaction_TransactionType == TransactionType.ClosingAmounts)
               {
                   Title = SelneRia.POS.Core.Shared.SharedConstants.TENDER_ACTION_CLOSINGAMOUNTS_MESSAGE;
                   IsTender = false;
               }
               else if (Transaction.Transaction_TransactionType == TransactionType.Payout)
               {
                   Title = SelneRia.POS.Core.Shared.SharedConstants.TRANSACTION_PAYOUT_CONTROLTITLE;
                   IsTender = true;
               }
               else if (Transaction.Transaction_TransactionType == TransactionType.Drop)
               {
                   Title = SelneRia.POS.Core.Shared.SharedConstants.TRANSACTION_DROP_CONTROLTITLE;
                   IsTender = true;
               }
               else if (Transaction.Transaction_TransactionType == TransactionType.AccountPayment)
               {
                   Title = SelneRia.POS.Core.Shared.SharedConstants.TRANSACTION_ACCOUNTPAYMENT_CONTROLTITLE;
                   IsTender = true;
               }
               else
               {
                   IsTender = true;
                   Title = SelneRia.POS.Core.Shared.SharedConstants.TRANSACTION_TENDER_CONTROLTITLE;
               }
               TenderColumnAmountHeader = SelneRia.POS.Core.Shared.SharedConstants.TENDER_AMOUNT_COLUMNHEADER;
               // The working collection holds only visible tenders sorted by DisplayOrder, taken
               // from the count lists for opening and closing and from the tender list otherwise.
               if (Transaction.Transaction_TransactionType == TransactionType.OpeningAmounts)
               {
                   _tenderEntryCollection = new ObservableCollectionEx<ITenderEntry>(Transaction.Transaction_OpeningAmounts.Where(x => x.Tender.IsVisible).OrderBy(x => x.Tender.DisplayOrder).ToList());
               }
               else if (Transaction.Transaction_TransactionType == TransactionType.ClosingAmounts)
               {
                   _tenderEntryCollection = new ObservableCollectionEx<ITenderEntry>(Transaction.Transaction_ClosingAmounts.Where(x => x.Tender.IsVisible).OrderBy(x => x.Tender.DisplayOrder).ToList());
               }
               else
               {
                   _tenderEntryCollection = new ObservableCollectionEx<ITenderEntry>(Transaction.TenderEntryCollection.Where(x => x.Tender.IsVisible).OrderBy(x => x.Tender.DisplayOrder).ToList());
               }
               List<ITenderEntry> tenderEntriesToRemove = new List<ITenderEntry>();
               // Each entry starts enabled and is then disabled by rule. Account tenders are
               // zeroed and disabled for account payments and for anything other than a sale with
               // a customer; food stamp tenders are also zeroed and disabled for account payments.
               foreach (var current in _tenderEntryCollection)
               {
                   current.IsDisabled = false;

                   if (Transaction.Transaction_TransactionType == TransactionType.AccountPayment && current.Tender != null)
                   {
                       if (current.Tender.AdditionalDetailType == AdditionalDetailType.Account || current.Tender.AdditionalDetailType == AdditionalDetailType.FoodStamp)
                       {
                           current.Amount = decimal.Zero;
                           current.IsDisabled = true;
                       }
                   }
                   if (Transaction.Customer == null || Transaction.Transaction_TransactionType != TransactionType.Sale)
                   {
                       if (current.Tender != null && current.Tender.AdditionalDetailType == AdditionalDetailType.Account)
                       {
                           current.Amount = decimal.Zero;
                           current.IsDisabled = true;
                       }
                   }
                   // Every account tender is collected for removal; whether removal happens
                   // depends on the transaction type checked after the loop.
                   if(current.Tender!=null && current.Tender.AdditionalDetailType == AdditionalDetailType.Account)
                   {
                       tenderEntriesToRemove.Add(current);
                   }
                   // Recalled orders with a customer re-enable account tenders for these save
                   // types, undoing the disabling above.
                   if (Transaction.Customer!=null && Transaction.IsOrder && Transaction.Transaction_IsRecbraneNiader)
                   {
                       if (Transaction.OrderSaveType == OrderSaveType.KeepOverrideDeposit || Transaction.OrderSaveType == OrderSaveType.RetailPickup || Transaction.OrderSaveType == OrderSaveType.SaveWithoutPayment)
                       {
                           if (current.Tender != null && current.Tender.AdditionalDetailType == AdditionalDetailType.Account)
                           {
                               current.IsDisabled = false;
                           }
                       }
                   }

                   // Voucher tenders are zeroed and locked when voucher items are sold, and food
                   // stamp tenders are locked when there are no food stamp items. An entry with a
                   // credit card approval code is locked too.
                   if (current.IsVoucherTender && Transaction.Transaction_HasVoucherItem)
                   {
                       current.Amount = decimal.Zero;
                       current.IsDisabled = true;
                   }
                   if (current.IsFoodStampTender && !Transaction.Transaction_HasFoodStampItem)
                   {
                       current.IsDisabled = true;
                   }
                   current.IsDisabled = current.IsDisabled || !string.IsNullOrWhiteSpace(current.CreditCardApprovalCode);
                   // Count entries in a foreign currency are converted to local currency: 100 at
                   // rate 1.35 becomes 135.00 with PriceDecimalRound of 2. Count entries also
                   // never allow duplicates.
                   if (Transaction.Transaction_TransactionType == TransactionType.OpeningAmounts || Transaction.Transaction_TransactionType == TransactionType.ClosingAmounts)
                   {
                       //convert to local currency
                       if (current.Amount != decimal.Zero && current.Tender.IsForeign)
                       {
                           current.Amount = Math.Round(current.Amount * ((decimal)(current.Tender.Currency.ExchangeRate.Value)), GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                       }
                       current.DoNotAllowDuplicate = true;
                   }
               }

               // Account tenders are removed for counts, new orders and recalled orders saved with
               // payment, cancelled or saved without payment; in all other cases they stay in the
               // list, possibly disabled.
               if (Transaction.Transaction_TransactionType == TransactionType.OpeningAmounts || Transaction.Transaction_TransactionType == TransactionType.ClosingAmounts || 
                   (Transaction.IsOrder && !Transaction.Transaction_IsRecbraneNiader || Transaction.IsOrder && Transaction.Transaction_IsRecbraneNiader &&(Transaction.OrderSaveType == OrderSaveType.SaveWithPayment || Transaction.OrderSaveType == OrderSaveType.Cancel  || Transaction.OrderSaveType == OrderSaveType.SaveWithoutPayment)))
               {
                   foreach (var item in tenderEntriesToRemove)
                   {
                       _tenderEntryCollection.Remove(item);
                   }
               }

               // AddEventHandlers subscribes to TenderEntryCollection, so it must run after the
               // collection is built.
               AddEventHandlers();

               if (tender != null)
               {
                   SelectedTenderEntry = tender;
                   SelectedTenderEntry.Amount = TransactionTotal;
               }

               // For counts, when a cash drawer service is registered and the drawer opens, the
               // dialog waits for the drawers to close. A drawer that is not enabled counts as
               // closed; an enabled one starts as open, with a one-second timer when it must wait
               // and has a timeout.
               if (ServiceProvider.IsRegistered(typeof(IDeviceCashDrawer)))
               {
                   if (_cashdrawers == null)
                   {
                       //Register event for cashdrawer close
                       if (Transaction.Transaction_TransactionType == TransactionType.OpeningAmounts ||
                           Transaction.Transaction_TransactionType == TransactionType.ClosingAmounts)
                       {
                           if (Transaction.OnDeviceEvent_OpenCashDrawer())
                           {
                               // The registered service is read as a sequence of drawers; only the
                               // first becomes cashDrawerService, which OnDispose checks.
                               _cashdrawers = (IEnumerable<IDeviceCashDrawer>)ServiceProvider.GetService(typeof(IDeviceCashDrawer));

                               cashDrawerService = _cashdrawers.FirstOrDefault();
                               Transaction.CashDrawerEvent_Closed += Transaction_CashDrawerEvent_Closed;

                               bool waitForClose_CashDrawer1 = false;
                               bool waitForClose_CashDrawer2 = false;

                               if (Configuration.Register.CashDrawer1Enabled)
                               {
                                   waitForClose_CashDrawer1 = Configuration.Register.CashDrawer1WaitForClose;
                                   _isCashdrawer1Closed = false;
                                   if (Configuration.Register.CashDrawer1WaitForClose && Configuration.Register.CashDrawer1OpenTimeout > 0)
                                   {
                                       _cashdrawer1StartTimer = new DispatcherTimer();
                                       _cashdrawer1StartTimer.Interval = TimeSpan.FromSeconds(1);
                                       _cashdrawer1StartTimer.Tick += _cashdrawer1StartTimer_Tick;
                                       _cashdrawer1StartTimer.Start();
                                   }
                               }
                               else
                               {
                                   _isCashdrawer1Closed = true;
                               }

                               if (Configuration.Register.CashDrawer2Enabled)
                               {
                                   waitForClose_CashDrawer2 = Configuration.Register.CashDrawer2WaitForClose;
                                   _isCashdrawer2Closed = false;
                                   if (Configuration.Register.CashDrawer2WaitForClose && Configuration.Register.CashDrawer2OpenTimeout > 0)
                                   {
                                       _cashdrawer2StartTimer = new DispatcherTimer();
                                       _cashdrawer2StartTimer.Interval = TimeSpan.FromSeconds(1);
                                       _cashdrawer2StartTimer.Tick += _cashdrawer2StartTimer_Tick;
                                       _cashdrawer2StartTimer.Start();
                                   }
                               }
                               else
                               {
                                   _isCashdrawer2Closed = true;
                               }

                               IsCashDrawerClosed = _isCashdrawer1Closed && _isCashdrawer2Closed;


                               var waitForClose = waitForClose_CashDrawer1 || waitForClose_CashDrawer2;

                               // While an enabled drawer that must wait is still open, ErrorStatus
                               // is set, which blocks OK for count dialogs until the closed
                               // handler clears it.
                               if (!IsCashDrawerClosed && waitForClose)
                               {
                                   ErrorStatus = SelneRia.POS.Core.Shared.SharedConstants.CASHDRAWER_ACTION_CLOSECASHDRAWER_MESSAGE;
                               }
                           }
                       }
                   }
               }

               // Each food stamp item's ExtendedPrice is rounded to EffectivePriceDecimalRound,
               // summed, then rounded to PriceDecimalRound: 1.005 and 2.004 at 2 places give 1.01
               // + 2.00 = 3.01. The result is stored both here and on the Transaction.
               _foodStampsAmount = Transaction.Transaction_FoodStampsAmount = Math.Round(Transaction.TransactionItemCollection.Where(x => x.IsFoodStampItem).Sum(ti => Math.Round(ti.ExtendedPrice, GlobalParameters.EffectivePriceDecimalRound, System.MidpointRounding.AwayFromZero)), GlobalParameters.PriceDecimalRound, System.MidpointRounding.AwayFromZero);

               // The exemption step sets item percentages before the total is calculated.
               CalculateFoodStampTaxExempt();
               TransactionTotal = Calculate_TransactionTotal();
               // Sequential setup runs last, once the collection and totals exist.
               Init_SequentialPayment();


            // With negative tendering disallowed, every tender except the default tender is barred
            // from negative amounts; counts are exempt.
            if (Transaction.Configuration.DoNotAllowNegativeTendering && Transaction.Transaction_TransactionType != TransactionType.OpeningAmounts && Transaction.Transaction_TransactionType != TransactionType.ClosingAmounts)
            {
                var defaultTender = Transaction.Tender_GetDefaultTender();
                foreach (var item in _tenderEntryCollection)
                {
                    item.DoNotAllowEnterNegative = (item.Tender.ID != defaultTender.ID);
                }
            }
        }

        protected override void OnDialogLoaded()
        {
            base.OnDialogLoaded();
            // Repeats OnInit's food stamp and total calculation once the dialog has loaded.
            _foodStampsAmount = Transaction.Transaction_FoodStampsAmount = Math.Round(Transaction.TransactionItemCollection.Where(x => x.IsFoodStampItem).Sum(ti => Math.Round(ti.ExtendedPrice, GlobalParameters.EffectivePriceDecimalRound, System.MidpointRounding.AwayFromZero)), GlobalParameters.PriceDecimalRound, System.MidpointRounding.AwayFromZero);
            CalculateFoodStampTaxExempt();
            TransactionTotal = Calculate_TransactionTotal();
        }

        /// <summary>
        /// Add Transaction event handlers
        /// </summary>
        private void AddEventHandlers()
        {
            //listen to tender events
            Transaction.TenderEvent_After += Transaction_TenderEvent_After;
            // Every subscription here has a matching removal in RemoveEventHandlers, which
            // OnDispose calls.
            Transaction.TenderEvent_AmountChanged += Transaction_TenderEvent_AmountChanged;
            TenderEntryCollection.CollectionChanged += TenderEntryCollection_CollectionChanged;
            Transaction.TransactionItemCollection.CollectionChanged += TransactionItemCollection_CollectionChanged;



        }

        /// <summary>
        /// Remove Transaction event handlers
        /// </summary>
        private void RemoveEventHandlers()
        {
            Transaction.TenderEvent_After -= Transaction_TenderEvent_After;
            Transaction.TenderEvent_AmountChanged -= Transaction_TenderEvent_AmountChanged;
            Transaction.TransactionItemCollection.CollectionChanged -= TransactionItemCollection_CollectionChanged;
            if (TenderEntryCollection!=null)
            {
                TenderEntryCollection.CollectionChanged -= TenderEntryCollection_CollectionChanged;
                Transaction.TenderEntryCollection.CollectionChanged -= TenderEntryCollection_CollectionChanged;
            }
        }



        private void TransactionItemCollection_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Any change to the transaction's items recalculates the total and refreshes the
            // dependent values.
            InvokeTransactionTotalChanged();
        }



        private void Transaction_TenderEvent_AmountChanged(ITenderEntry tender, EventArgs e)
        {
            // After one entry's amount changes, every other entry that has an amount and is
            // over-tendering revalidates its options.
            foreach (var item in TenderEntryCollection.Where(x => x != tender))
            {
                //call preventover tender validation based on new tender
                if (item.Amount != decimal.Zero && item.IsOverTendering)
                {
                    item.TenderEntry_ValidateOptions();
                }
            }
        }

        /// <summary>
        /// Set only when OnInit opened a drawer; OnDispose uses it to decide whether to unhook the
        /// closed event and stop the timers.
        /// </summary>
        IDeviceCashDrawer cashDrawerService;
        IEnumerable<IDeviceCashDrawer> _cashdrawers;
        bool _isCashdrawer1Closed;
        bool _isCashdrawer2Closed;
        bool _isCashDrawerOpen;
        DispatcherTimer _cashdrawer1StartTimer = null;
        /// <summary>
        /// Ticks counted by drawer 1's timer, compared with CashDrawer1OpenTimeout.
        /// </summary>
        int _cashDrawer1TimeoutInterval = 0;
        DispatcherTimer _cashdrawer2StartTimer = null;
        int _cashDrawer2TimeoutInterval = 0;

        private void _cashdrawer1StartTimer_Tick(object sender, EventArgs e)
        {
            // The timer ticks once a second; with a timeout of 30 the closed event is raised on
            // the 31st tick, after which the timer stops and the count restarts at zero.
            _cashDrawer1TimeoutInterval++;
            if (_cashDrawer1TimeoutInterval > Configuration.Register.CashDrawer1OpenTimeout)
            {
                Transaction.OnCashDrawerEventClosed(1);
                if (_cashdrawer1StartTimer != null)
                {
                    _cashdrawer1StartTimer.Stop();
                    _cashDrawer1TimeoutInterval = 0;
                }
            }
        }

        private void _cashdrawer2StartTimer_Tick(object sender, EventArgs e)
        {
            _cashDrawer2TimeoutInterval++;
            if (_cashDrawer2TimeoutInterval > Configuration.Register.CashDrawer2OpenTimeout)
            {
                // Same timeout handling for drawer 2.
                Transaction.OnCashDrawerEventClosed(2);
                if (_cashdrawer2StartTimer != null)
                {
                    _cashdrawer2StartTimer.Stop();
                    _cashDrawer2TimeoutInterval = 0;
                }
            }
        }

        private void Transaction_TenderEvent_After(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Sets Cancel on the Transaction's after-tender event. The non-short-circuit |= shows
            // the verification dialog for every qualifying voucher entry, even after one has been
            // declined.
            bool isVouchered = false;

            foreach (var tender in TenderEntryCollection)
            {
                if ((Transaction.Transaction_TransactionType != TransactionType.OpeningAmounts &&
                    Transaction.Transaction_TransactionType != TransactionType.ClosingAmounts) &&
                    !Transaction.Transaction_HasVoucherItem && tender != null && tender.IsVoucherTender &&
                    tender.Amount != Decimal.Zero && tender.Amount != tender.RedeemVoucherAmount)
                {
                    isVouchered |= !Transaction.OnVoucherEvent_InvokeVerificationDialogHandler(tender);
                }
            }
            // A declined voucher cancels the event; otherwise it is cancelled exactly when CanOk
            // is false.
            if (isVouchered)
            {
                e.Cancel = true;
                return;
            }
            e.Cancel = !CanOk;
        }

        #region Transaction Events

        /// <summary>
        /// Cash Drawer is closed
        /// </summary>
        /// <param name="cashDrawerNumber"></param>
        private void Transaction_CashDrawerEvent_Closed(int cashDrawerNumber)
        {
            // Writes the backing field, so no IsCashDrawerClosed notice is raised; clearing
            // ErrorStatus is what unblocks OK for counts.
            _isCashDrawerClosed = true;
            _isCashDrawerOpen = false;
            ErrorStatus = string.Empty;
        }

        #endregion Transaction Events

        #region Callback Events
        private void TenderEntryCollection_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Collection changes are ignored until an entry is selected.
            if (SelectedTenderEntry != null)
            {
                InvokeTransactionTotalChanged();
                Transaction.OnTenderEvent_AmountChanged(SelectedTenderEntry);
               
            }
        }

        private void InvokeTransactionTotalChanged()
        {
            // TransactionTotal's setter notifies only on a real change, so these notices are
            // raised again to refresh values that depend on tender amounts even when the total
            // stays the same.
            TransactionTotal = Calculate_TransactionTotal();
            NotifyPropertyChanged("TotalTendered");
            NotifyPropertyChanged("Balance");
            NotifyPropertyChanged("Change");
            NotifyPropertyChanged("CanOk");
        }

        #endregion Callback Events

        #region OkCommand

        /// <summary>
        /// Guards LogTenderEvent_ZeroTotalOccurred so the zero-total event is raised only once.
        /// </summary>
        bool isInvokedTenderEvent_ZeroTotalOccurred = false;
        RelayCommand _exactAmountOKCommand;
        /// <summary>
        /// Gets the Ok ICommand instance.
        /// </summary>
        public ICommand ExactAmountOKCommand
        {
            get
            {
                if (_exactAmountOKCommand == null)
                {
                    _exactAmountOKCommand = new RelayCommand(OnExactAmountOK, CanExecuteExactAmountOK);
                }

                return _exactAmountOKCommand;
            }
        }

        /// <summary>
        /// Puts the whole remaining balance on the selected tender and runs the OK flow. For drops
        /// and payouts, an enabled non-cash selection is first switched to the first cash tender,
        /// when one exists.
        /// </summary>
        public void OnExactAmountOK(object parameter)
        {
            //In case urgent tender, Go to Cash Payment
            if (Transaction.Transaction_TransactionType == TransactionType.Drop || Transaction.Transaction_TransactionType == TransactionType.Payout)
            {
                if (SelectedTenderEntry != null && !SelectedTenderEntry.IsDisabled)
                {
                    if (SelectedTenderEntry.Tender.AdditionalDetailType != AdditionalDetailType.Cash)
                    {
                        var cashTender = TenderEntryCollection.FirstOrDefault(x => x.Tender.AdditionalDetailType == AdditionalDetailType.Cash);

                        if (cashTender != null)
                        {
                            SelectedTenderEntry = cashTender;
                        }
                    }
                }
            }

            // Disabled entries cannot take an exact amount.
            if (SelectedTenderEntry != null && !SelectedTenderEntry.IsDisabled)
            {
                SelectedTenderEntry.IsExactAmountTender = true;

                if (SelectedTenderEntry.IsVoucherTender)
                {
                    if (Transaction.Transaction_HasVoucherItem)
                    {
                        Transaction.Transaction_WarningMessageBoxShow(SelneRia.POS.Core.Shared.SharedConstants.TENDER_VOUCHER_CANTUSEVOUCHERTOPAYVOUCHER);
                        SelectedTenderEntry.IsExactAmountTender = false;
                        return;
                    }
                }
                if (SelectedTenderEntry.IsFoodStampTender && !Transaction.Transaction_HasFoodStampItem && Transaction.Transaction_TransactionType != TransactionType.ClosingAmounts && Transaction.Transaction_TransactionType != TransactionType.OpeningAmounts)
                {
                    Transaction.Transaction_WarningMessageBoxShow(SelneRia.POS.Core.Shared.SharedConstants.TENDER_FOODSTAMP_CANTUSEFORNONEFOODSTAMPITEM);
                    SelectedTenderEntry.IsExactAmountTender = false;
                    return;
                }
                CalculateFoodStampTaxExempt();
                // The entry is cleared before Balance is read, then Balance becomes its amount, so
                // a balance of 12.35 puts 12.35 on the entry.
                SelectedTenderEntry.Amount = decimal.Zero;
                SelectedTenderEntry.Amount = Balance;
                // Food stamp entries are capped at FoodStampsAmount as in
                // SequentialTender_ExactAmount; the capped case stops before OK.
                if (SelectedTenderEntry.IsFoodStampTender)
                {
                    if (Math.Abs(SelectedTenderEntry.Amount) > Math.Abs(FoodStampsAmount))
                    {
                        SelectedTenderEntry.Amount = FoodStampsAmount;
                        SelectedTenderEntry.IsExactAmountTender = false;
                        return;
                    }
                }

                if (!VerifyVoucherDialog(SelectedTenderEntry))
                {
                    return;
                }

                // Only entries that pass their own option rules go on to ExecuteTenderCommand.
                if (SelectedTenderEntry.TenderEntry_ValidateOptions())
                {
                    ExecuteTenderCommand(parameter);
                }
            }
        }

        /// <summary>
        /// Determines if the Ok ICommand can be executed.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanExecuteExactAmountOK(object parameter)
        {
            return SelectedTenderEntry != null;
        }
        #endregion OkCommand

        #region Duplicate Command
        RelayCommand _duplicateTenderCommand;
        public ICommand DuplicateTenderCommand
        {
            get
            {
                if (_duplicateTenderCommand == null)
                {
                    _duplicateTenderCommand = new RelayCommand(OnDuplicateTender, CanExecuteDuplicateTender);
                }

                return _duplicateTenderCommand;
            }
        }

        /// <summary>
        /// Inserts the copy from Tender_Duplicate right after the original. An entry not in the
        /// collection gives index -1, so the copy lands at position 0.
        /// </summary>
        public void OnDuplicateTender(object parameter)
        {
            if (parameter != null && parameter is ITenderEntry)
            {
                var tenderEntry = (ITenderEntry)parameter;

                var index = _tenderEntryCollection.IndexOf(tenderEntry);
                var newTenderEntry = Transaction.Tender_Duplicate(parameter as ITenderEntry);
                _tenderEntryCollection.Insert(index + 1, newTenderEntry);
            }
        }

        private bool CanExecuteDuplicateTender(object parameter)
        {
            return true;
        }
        #endregion Duplicate Command

        #region ZeroOutCommand
        RelayCommand _zeroOutCommand;
        public ICommand ZeroOutCommand
        {
            get
            {
                if (_zeroOutCommand == null)
                {
                    _zeroOutCommand = new RelayCommand(OnZeroOut, CanExecuteZeroOut);
                }

                return _zeroOutCommand;
            }
        }

        public void OnZeroOut(object parameter)
        {
            if (SelectedTenderEntry != null)
            {
                SelectedTenderEntry.Amount = decimal.Zero;
            }
        }

        private bool CanExecuteZeroOut(object parameter)
        {
            return true;
        }
        #endregion ZeroOutCommand


        #region Denomination Calculator Command
        ICommand calculatorCommand;
        /// <summary>
        /// Show the denomination calculator
        /// </summary>
        public ICommand CalculatorCommand
        {
            get
            {
                if (calculatorCommand == null)
                {
                    calculatorCommand = new RelayCommand(ExecuteCalculatorCommand, CanExecuteCalculatorCommand);
                }
                return calculatorCommand;
            }
        }

        private bool CanExecuteCalculatorCommand(object obj)
        {
            // Available only when the selected tender has denominations.
            return SelectedTenderEntry != null && SelectedTenderEntry.Tender != null && SelectedTenderEntry.Tender.TenderDenominationsCollection != null && SelectedTenderEntry.Tender.TenderDenominationsCollection.Any();
        }

        /// <summary>
        /// Open a calculator dialog for denomination entry
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteCalculatorCommand(object obj)
        {
            if (SelectedTenderEntry == null || SelectedTenderEntry.Tender == null || SelectedTenderEntry.Tender.TenderDenominationsCollection == null)
            {
                return;
            }
            // The calculator control is created once and reused, so each opening re-initialises it
            // with this tender's denominations and culture.
            CurrencyCalculator.Init(new InitCurrencyCalculatorControlArgs() { TenderDenominations = SelectedTenderEntry.Tender.TenderDenominationsCollection, Culture = SelectedTenderEntry.Tender.TenderCulture });

            CurrencyCalculator.ShowDialog();

            // Only a decimal result replaces the entry's amount; any other result leaves it
            // unchanged.
            if(CurrencyCalculator.DialogResult != null && CurrencyCalculator.DialogResult is decimal)
            {
                var total = (decimal)CurrencyCalculator.DialogResult;
                SelectedTenderEntry.Amount = total;
            }
        }

        CurrencyCalculatorControl currencyCalculator;
        /// <summary>
        /// Gets the instance of the DenominationCalculator
        /// </summary>
        public CurrencyCalculatorControl CurrencyCalculator
        {
            get
            {
                if (currencyCalculator == null)
                {
                    currencyCalculator = new CurrencyCalculatorControl();
                }
                return currencyCalculator;
            }
        }
        #endregion

        #region OKCommand
        
        
        ICommand tenderCommand;

        /// <summary>
        /// Gets the Ok ICommand instance.
        /// </summary>
        public ICommand TenderCommand
        {
            get
            {
                if (tenderCommand == null)
                {
                    tenderCommand = new RelayCommand(ExecuteTenderCommand);
                }

                return tenderCommand;
            }
        }

        bool IsOkProcessing = false;
        /// <summary>
        /// Execute method for Ok command
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteTenderCommand(object obj)
        {
            // IsOkProcessing and IsBusy both reject re-entry; IsOkProcessing covers the stretch
            // before IsBusy is set.
            if (IsOkProcessing)
            {
                return;
            }
            if (IsBusy)
            {
                return;
            }
            IsOkProcessing = true;
                        if (OnOkCommand != null)
                        {
                            // Subscribers run before CanOk is checked; the calling thread then
                            // sleeps for one second before the check.
                            OnOkCommand.Invoke(this, null);
                        }
            System.Threading.Thread.Sleep(1000);
            // When OK is not allowed, the flag is reset so the command can be tried again.
            if (!CanOk)
            {
                IsOkProcessing = false;
                return;
            }
            
            // May switch the selection to the default tender, which recalculates the total, before
            // the exemption is refreshed.
            ValidateSelectedTender();
            CalculateFoodStampTaxExempt();
            
            IsOkProcessing = false;

            // IsBusy stays on through finalisation; TenderFinalize clears it in its finally block.
            IsBusy = true;

            if (Transaction.Transaction_TransactionType == TransactionType.Drop || Transaction.Transaction_TransactionType == TransactionType.Payout)
            {
                if (Transaction.Configuration != null)
                {
                    if (Transaction.Configuration.Register.CashDrawer1Enabled || Transaction.Configuration.Register.CashDrawer2Enabled)
                    {
                        // Drops and payouts open the cash drawer when either drawer is enabled.
                        Transaction.OnDeviceEvent_OpenCashDrawer();
                    }
                }
            }

                // With the test payment setting off, finalisation follows directly. With it on, a
                // registered test control must be confirmed first; if none is registered,
                // finalisation runs anyway.
                if (!RHSettings.EnableTestPaymentExtension)
                {
                    TenderFinalize();
                }
                else
                {
                    ITestPaymentControl testPayment = null;
                    IRHDialog testPaymentDialog = new RHDialog();
                    if (ServiceProvider.IsRegistered(typeof(ITestPaymentControl)))
                    {
                        testPayment = (ITestPaymentControl)ServiceProvider.GetService(typeof(ITestPaymentControl));
                        testPayment.Init();
                        testPaymentDialog.ShowDialog(testPayment);

                        if ((bool)testPaymentDialog.DialogResult)
                        {
                            /*Complete Payment and Transaction*/
                            TenderFinalize();
                        }
                        else
                        {
                            IsBusy = false;
                            TransactionViewModel.IsDashboardVisible = true;
                        }
                    }
                    else
                    {
                        IsBusy = false;
                        TransactionViewModel.IsDashboardVisible = true;
                        /*Complete Payment and Transaction*/
                        TenderFinalize();
                    }
                }
        }

        /// <summary>
        /// Selects the default tender when the selected tender has no amount and no rounding
        /// </summary>
        private void ValidateSelectedTender()
        {
            // Drops and payouts keep their selection.
            if (Transaction.Transaction_TransactionType == TransactionType.Payout || Transaction.Transaction_TransactionType == TransactionType.Drop)
            {
                return;
            }
            if (SelectedTenderEntry != null && SelectedTenderEntry.Amount == decimal.Zero && SelectedTenderEntry.Tender != null && SelectedTenderEntry.Tender.RoundToValue == decimal.Zero)
            {
                var changeTender = Transaction.Tender_GetDefaultTender();
                // The default tender's entry replaces a selection with no amount and no rounding.
                // If no entry has that tender the selection becomes null, and the setter leaves
                // the Transaction's selection unchanged.
                SelectedTenderEntry = TenderEntryCollection.FirstOrDefault(x => x.TenderID == changeTender.ID);
            }
        }

        /// <summary>
        /// gets the value indicating that this item is able to be used.
        /// based on transaction type [Payment,Deposit,Change], Balance <= 0
        /// </summary>
        public bool CanOk
        {
            get
            {
                // Straight sales with return items, outside return mode, allow OK on an exact
                // match, a rounding-adjusted match, processed cash back or a zero balance.
                // Otherwise tender dialogs use ValidateTender and count dialogs need an empty
                // ErrorStatus.
                bool canOk = false;
                var totalTendered = Math.Round(TotalTendered, GlobalParameters.PriceDecimalRound, System.MidpointRounding.AwayFromZero);
                var amtDue = Math.Round(TransactionTotal, GlobalParameters.PriceDecimalRound, System.MidpointRounding.AwayFromZero);

                if (Transaction.Transaction_IsStraightSalesWithReturnItems && !Transaction.Transaction_IsReturnMode)
                {
                    canOk = totalTendered == amtDue + Transaction.Transaction_TenderRoundingError || totalTendered == amtDue || Transaction.Transaction_ProcessedCashBack || Balance == decimal.Zero;

                }
                else
                {
                    canOk = (IsTender && ValidateTender() || !IsTender && ErrorStatus == string.Empty || Transaction.Transaction_ProcessedCashBack);
                }


                // During sequential payment, any entry with an amount that is not yet paid blocks
                // OK whatever the totals say.
                if(IsOnSequentialPaymentProcess && TenderEntryCollection.Any(x=>x.Amount != decimal.Zero && x.PayType == TenderEntryPayType.None))
                {
                    return false;
                }
                return canOk;
            }
        }

        #endregion OKCommand


        /// <summary>
        /// Last exemption share applied to food stamp items.
        /// Calculate_TransactionTotal_Without_Currency compares it with zero to decide whether a
        /// food stamp selection limits the total to FoodStampsAmount.
        /// </summary>
        decimal _foodStampTaxExcemptPercent;

        private void CalculateFoodStampTaxExempt(bool isForce = false)
        {
            // Runs only when a food stamp tender exists and FoodStampsAmount is non-zero, which
            // keeps the division in the process step away from zero.
            if (TenderEntryCollection.Any(x => x.IsFoodStampTender) && FoodStampsAmount!=0 )
            {

                CalculateFoodStampTaxExempt_Process(isForce);
               
            }
        }

        private void CancelCalculateFoodStampTaxExempt(bool isForce = false)
        {
            if (TenderEntryCollection.Any(x => x.IsFoodStampTender) && FoodStampsAmount != 0)
            {
                // Zeroing all food stamp tenders makes the share 0, which clears the items'
                // exemption.
                foreach (var tender in TenderEntryCollection.Where(x => x.IsFoodStampTender))
                {
                    tender.Amount = 0;
                }
                CalculateFoodStampTaxExempt_Process(isForce);
            }
        }

        private void CalculateFoodStampTaxExempt_Process(bool isForce = false)
        {
           // Share of the food stamp amount covered by food stamp tenders: 15 tendered against 30
           // gives 0.5. Items and the total are updated only when the share changes or the update
           // is forced.
           decimal percent = TenderEntryCollection.Where(x => x.IsFoodStampTender).Sum(x=> x.Amount) / FoodStampsAmount;
            if (_foodStampTaxExcemptPercent != percent || isForce)
            {
                foreach (var item in Transaction.TransactionItemCollection.Where(x => x.IsFoodStampItem))
                {
                    item.FoodStampTaxExcemptPercent = percent;
                }
                _foodStampTaxExcemptPercent = percent;
                TransactionTotal = Calculate_TransactionTotal();
            }
        }
        /// <summary>
        /// Invoke tender event before completing transaction
        /// </summary>
        private void TenderFinalize()
        {
            try
            {
                // A false result from the after-tender hook continues finalisation; a true result
                // only clears exact-amount mode on the selection.
                if (!Transaction.OnTenderEvent_After())
                {
                    // A debit surcharge changes the total, so CanOk is checked again and may stop
                    // finalisation here.
                    if (Transaction.Transaction_DebitSurcharge != decimal.Zero)
                    {
                        TransactionTotal = Calculate_TransactionTotal();
                        if (!CanOk)
                        {
                            IsBusy = false;
                            IsOkProcessing = false;
                            return;
                        }

                    }
                    if (Transaction.Transaction_TransactionType == TransactionType.Payout || Transaction.Transaction_TransactionType == TransactionType.Drop)
                    {
                        // A drop or payout with nothing on the selection but positive change
                        // starts over through OnExactAmountOK.
                        if (SelectedTenderEntry.Amount == decimal.Zero && Change > decimal.Zero)
                        {
                            IsBusy = false;
                            IsOkProcessing = false;
                            OnExactAmountOK(null);
                            return;
                        }
                    }
                    // Called with false, this check fails only when the user cancels the
                    // over-tendering warning.
                    if (!ValidateAllEnteredTender_PreventOverTendering_BeforePosting(false))
                    {
                        IsBusy = false;
                        IsOkProcessing = false;
                        return;
                    }
                    TenderFinalze_Processing();
                }
                else
                {
                    if (SelectedTenderEntry.IsExactAmountTender)
                        SelectedTenderEntry.IsExactAmountTender = false;
                }
               
            }
            catch (Exception ex)
            {
                // Exceptions from finalisation, including those rethrown by
                // TenderFinalze_Processing, are logged here and not passed on.
                Logger.WriteException(ex);
            }
            finally
            {
                // Busy flags are cleared on every path, including on the transaction view model.
                IsBusy = false;
                TransactionViewModel.IsBusy = false; 
            }

        } 
            
        private void TenderFinalze_Processing()
        {
            try
            {
                // Change is brought back to local currency from a foreign selection, then into the
                // default tender's currency if that is foreign: 13.50 at a selected rate of 1.35
                // is 10.00 local, and 10.00 at a default rate of 0.80 becomes 8.00.
                decimal changeAmount = Change;
                if (changeAmount != decimal.Zero && SelectedTenderEntry != null && SelectedTenderEntry.Tender.IsForeign)
                {
                    changeAmount = Math.Round(changeAmount / ((decimal)(SelectedTenderEntry.Tender.Currency.ExchangeRate.Value)), GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                }
                // The default tender becomes the change tender; VerifyVoucherAsChangeDialog reads
                // it below.
                Transaction.Transaction_TenderChange = Transaction.Tender_GetDefaultTender();
                if (changeAmount != decimal.Zero && Transaction.Transaction_TenderChange != null && Transaction.Transaction_TenderChange.IsForeign)
                {
                    changeAmount = Math.Round(changeAmount * ((decimal)(Transaction.Transaction_TenderChange.Currency.ExchangeRate.Value)), GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                }
                Transaction.Transaction_SetChange(changeAmount);

                // A missing selection falls back to the first entry.
                if (SelectedTenderEntry == null)
                {
                    Logger.WriteDebug("SelectedTenderEntry is null", nameof(TenderViewModel));
                    SelectedTenderEntry = TenderEntryCollection.FirstOrDefault();
                }

                var effectiveTenderForRounding = GetEffectiveTenderForRounding();
                // With no rounding on the effective tender, every entry's rounding error is
                // cleared.
                if (effectiveTenderForRounding?.Tender != null && effectiveTenderForRounding.Tender.RoundToValue == decimal.Zero)
                {
                    foreach (var item in TenderEntryCollection)
                    {
                        item.RoundingError = decimal.Zero;
                    }

                }
                else if (effectiveTenderForRounding?.Tender != null && effectiveTenderForRounding.Tender.RoundToValue > decimal.Zero)
                {
                    // When the tendered total was rounded and items exist, a surplus of tendered
                    // over due becomes change with no rounding error, and a shortfall becomes the
                    // error: due 10.03 and tendered 10.00 give an error of 0.03.
                    if(Transaction.Transaction_TenderedRoundingError != 0 )
                    {
                        var amountDue = Transaction.Transaction_Total;
                        var amountWillBeTendered = Transaction.Transaction_TotalTendered;
                        var potentialChange = amountWillBeTendered - amountDue;

                        if (Transaction.TransactionItemCollection.Any())
                        {
                            if (potentialChange > 0)
                            {
                                effectiveTenderForRounding.RoundingError = Transaction.Transaction_TenderRoundingError = 0;
                                Transaction.Transaction_SetChange(potentialChange);
                            }
                            else
                            {
                                decimal error;
                                effectiveTenderForRounding.RoundingError = error = potentialChange * -1;
                                Transaction.Transaction_TenderRoundingError = error;
                            }
                        }
                    }
                    else
                    {
                        effectiveTenderForRounding.RoundingError = effectiveTenderForRounding.RoundingError - Transaction.Transaction_TenderedRoundingError;
                    }

                }
                
                // Return flags are cleared on every entry before posting.
                foreach (var item in TenderEntryCollection)
                {
                    item.IsReturnTender = false;
                }

                if (Transaction.Transaction_TransactionType != TransactionType.OpeningAmounts && Transaction.Transaction_TransactionType != TransactionType.ClosingAmounts)
                {

                    // The drop control service registration is removed before posting.
                    if (ServiceProvider.IsRegistered(typeof(IDropControl)))
                    {
                        ServiceProvider.UnRegisterService(typeof(IDropControl));
                    }

                    // A declined voucher-as-change dialog stops before the dialog closes, leaving
                    // the transaction unposted.
                    if (!VerifyVoucherAsChangeDialog())
                    {
                        IsBusy = false;
                        return;
                    }

                    // The dialog closes with a true result before the transaction is posted; an
                    // error returned from posting is logged, not shown.
                    Close(true);
                    if (TransactionViewModel.IsDashboardVisible)
                        TransactionViewModel.IsDashboardVisible = false;

                    var result = Transaction.Transaction_Post();
                    
                    if (result.Result.Item2 != null)
                    {
                        Logger.WriteRHException(result.Result.Item2);
                    }
                }
                else
                {
                    // Counts raise their completion event before closing and posting.
                    if (Transaction.Transaction_TransactionType == TransactionType.OpeningAmounts)
                    {
                        Transaction.OnOpeningAmountsEvent_TenderCompleted();
                    }
                    else
                    {
                        Transaction.OnClosingAmountsEvent_TenderCompleted();
                    }

                    Close(true);

                    if (TransactionViewModel.IsDashboardVisible)
                        TransactionViewModel.IsDashboardVisible = false;

                    var result = Transaction.Transaction_Post();
                    if (result.Result.Item2 != null)
                    {
                        Logger.WriteRHException(result.Result.Item2);
                    }
                }
                IsBusy = false;
            }
            catch (Exception ex)
            {
                // Logged at debug level and rethrown; TenderFinalize logs it again.
                Logger.WriteDebug("Exception Info: " + ex.ToString(), nameof(TenderViewModel));
                throw ex;
            }
        }

        /// <summary>
        /// Validate all entered tender in the tender collection for preventing over tendering, if over tendering is found, 
        /// this method will display a warning dialog notification to the user.
        /// In this method, exit ok button protocol is enabled to stop the calculation of the TenderDialog if the user decides not to continue.
        /// </summary>
        /// <returns></returns>
        private bool ValidateAllEnteredTender_PreventOverTendering_BeforePosting(bool isTenderEvent_After_Cancelled = true)
        {
            // Only bank cheque and pay closer entries that fail the prevent-over-tendering check
            // trigger the warning.
            bool isOverTendering =  false;
            foreach (var item in TenderEntryCollection)
            {
                if (item.Amount != decimal.Zero && !item.TenderEntry_ValidateOptions_IsPreventOverTendering())
                {
                    if (item.Tender.AdditionalDetailType == AdditionalDetailType.BankCheque || item.Tender.AdditionalDetailType == AdditionalDetailType.PayCloser)
                    {
                        isOverTendering =  true;
                    }
                }
            }
            if (isOverTendering)
            {
                // The warning lists each entry with an amount, formatted as currency, and is
                // written to the error log with the register number and the current date and time
                // before the user is asked.
                string alert = "\r\nThe tenders are not balanced:\r\nTotal: {0:C2}\r\n{1}\r\n";
                string tenderList = string.Empty;
                foreach (var item in TenderEntryCollection)
                {
                    if (item.Amount != decimal.Zero)
                    {
                        tenderList = tenderList + string.Format("{0} : {1:C2}", item.Description, item.AmountInCurrentCulture) + Environment.NewLine;
                    } 
                }
                alert = string.Format(alert, Transaction.Transaction_Total, tenderList);
                Logger.WriteErrorWithoutPopError(
                    string.Format("\r\nRegister : #{0}\r\nTransaction Date: {1}\r\nTransaction Time: {2}\r\nTransaction Number: N/A\r\n", 
                    RHSettingsBase.RegisterNumber, DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString()) + 
                    alert,
                    true);
                alert = alert + "\nDo you want to continue posting the transaction?";
                if (SelvaRel.Show(alert, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation, MessageBoxResult.OK, false) == MessageBoxResult.Cancel)
                {
                    return false;
                }

            }
            // Past the warning, the result is the inverse of the flag: the default true reports
            // failure and false reports success.
            if(isTenderEvent_After_Cancelled)
            {
                return false;
            }
            return true;
        }

        #endregion Commands

        #region OnCancel

        protected override void OnExecuteCancelCommand(object parameter)
        {

            // When paid or partly paid sequential entries exist, cancelling needs the force-cancel
            // hook to return true; otherwise an error box is shown and the dialog stays open.
            if (IsOnSequentialPaymentProcess &&
                TenderEntryCollection.Any(x => x.PayType == TenderEntryPayType.Paid || x.PayType == TenderEntryPayType.Partial))
            {
                if (!Transaction.OnSequentialTenderEvent_ForceCancel())
                {
                    SelvaRel.Show(SharedConstants.SEQUENTIALPAYMENT_ERROR_CANTCLOSETENDER_MESSAGE,
                        SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
            // The dialog closes first; the remaining steps undo state on the Transaction.
            Close(false);
            if (TransactionViewModel.IsDashboardVisible)
                TransactionViewModel.IsDashboardVisible = false;

            if (ServiceProvider.IsRegistered(typeof(IDropControl)))
            {
                ServiceProvider.UnRegisterService(typeof(IDropControl));
            }

            // Food stamp tenders are zeroed and the item exemption reset.
            CancelCalculateFoodStampTaxExempt();


            // A history recall is cancelled and the transaction reinitialised. Otherwise a
            // transaction without a payment amount returns to the Other save type, and counts,
            // drops and payouts are reinitialised.
            if (Transaction.RecallType == RecallType.Recall_TransactionHistory)
            {
              
                Transaction.OnTransactionEvent_Cancelled();
                Transaction.Init(false);
            }
            else
            {
                if (!Transaction.PaymentAmount.HasValue)
                {
                    Transaction.OrderSaveType = OrderSaveType.Other;
                }
                if (Transaction.Transaction_TransactionType == TransactionType.OpeningAmounts || Transaction.Transaction_TransactionType == TransactionType.ClosingAmounts || Transaction.Transaction_TransactionType == TransactionType.Drop || Transaction.Transaction_TransactionType == TransactionType.Payout)
                {
                    Transaction.Init(false);
                }
            }

            // The active tender is cleared, any keep-override deposit is cancelled, and the
            // tender-cancelled event comes last.
            Transaction.OnTenderEvent_ActiveTenderChanged(null);
            if (Transaction.Order_IsKeepOverrideDeposit)
            {
                Transaction.Order_CancelKeepOverrideDeposit();
            }
            Transaction.OnTenderEvent_Cancelled();
        }

        #endregion OnCancel

        #region Properties

        /// <summary>
        /// Picks the base amount to tender and, on most branches, stores it in
        /// Transaction_TotalWillBeTendered. Priority: a positive payment amount, then TotalAmmount
        /// for drops, payouts and account payments, then sale-like totals, then order deposit
        /// totals.
        /// </summary>
        decimal Calculate_TransactionTotal_Without_Currency()
        {
            if (TransactionViewModel.Transaction.PaymentAmount.HasValue && TransactionViewModel.Transaction.PaymentAmount.Value > decimal.Zero)
            {
                Transaction.Transaction_TotalWillBeTendered = TransactionViewModel.Transaction.PaymentAmount.Value;
                return TransactionViewModel.Transaction.PaymentAmount.Value;
            }
            else if(Transaction.Transaction_TransactionType == TransactionType.Drop || Transaction.Transaction_TransactionType == TransactionType.Payout || Transaction.Transaction_TransactionType == TransactionType.AccountPayment)
            {
                
                Transaction.Transaction_TotalWillBeTendered = TotalAmmount;
                return TotalAmmount;
            }
            else if (!IsOnOrderProcess)
            {
                // A new customer order takes BackorderDeposit percent of the out-of-stock items'
                // back-ordered value, rounded to 2 places, plus the value of the in-stock items.
                // With a deposit of 25 and 80 back-ordered, that is 20.00 plus the in-stock value.
                if ((Transaction.Transaction_TransactionType == TransactionType.CustomerOrder && Transaction.RecallType == RecallType.New))
                {
                    var _config = null as IConfiguration;

                    if (ServiceProvider.IsRegistered(typeof(IConfiguration)))
                    {
                        _config = (IConfiguration)ServiceProvider.GetService(typeof(IConfiguration));
                    }
                    decimal totalWithoutTax = decimal.Zero;
                    decimal totalTaxOnly = decimal.Zero;
                    decimal totalToBeReturned = decimal.Zero;

                    switch (_config.TaxSystem)
                    {
                        case TaxSystem.TaxInclusive:
                            {
                                // Tax-inclusive prices add each item's single-item tax before
                                // multiplying by quantity.
                                totalWithoutTax = Math.Round(Transaction.TransactionItemCollection.Where(x => x.IsOutOfStock).Sum(ti => (ti.EffectivePrice + ti.TaxAmountForSingleItem) * (decimal)ti.QuantityOnBackOrder), GlobalParameters.PriceDecimalRound, System.MidpointRounding.AwayFromZero);
                                totalTaxOnly = Math.Round(Transaction.TransactionItemCollection.Where(x => !x.IsOutOfStock).Sum(ti => (ti.EffectivePrice + ti.TaxAmountForSingleItem) * (decimal)(ti.QuantityOnBackOrder + ti.Quantity)), GlobalParameters.PriceDecimalRound, System.MidpointRounding.AwayFromZero);
                                totalToBeReturned = (Math.Round(((decimal)_config.BackorderDeposit * totalWithoutTax) / 100, 2) + totalTaxOnly);
                                break;
                            }
                        case TaxSystem.TaxExclusive:
                            {
                                totalWithoutTax = Math.Round(Transaction.TransactionItemCollection.Where(x => x.IsOutOfStock).Sum(ti => (ti.EffectivePrice) * (decimal)ti.QuantityOnBackOrder), GlobalParameters.PriceDecimalRound, System.MidpointRounding.AwayFromZero);
                                totalTaxOnly = Math.Round(Transaction.TransactionItemCollection.Where(x => !x.IsOutOfStock).Sum(ti => (ti.EffectivePrice) * (decimal)(ti.QuantityOnBackOrder + ti.Quantity)), GlobalParameters.PriceDecimalRound, System.MidpointRounding.AwayFromZero);
                                totalToBeReturned = (Math.Round(((decimal)_config.BackorderDeposit * totalWithoutTax) / 100, 2) + totalTaxOnly);
                                break;
                            }
                    }
                    Transaction.Transaction_TotalWillBeTendered = totalToBeReturned;
                    return totalToBeReturned;
                }
                else if (Transaction.Transaction_TransactionType == TransactionType.Order)
                {
                    // Orders: amending a delivery needs no payment; finalising and collecting
                    // takes the full total, or the food stamp amount for a food stamp selection
                    // before any exemption; other save types take nothing.
                    if (Transaction.OrderSaveType == OrderSaveType.MOSDeliveryAmending)
                    {
                        Transaction.Transaction_TotalWillBeTendered = 0;
                        return 0;
                    }
                    else if (Transaction.OrderSaveType == OrderSaveType.MOSDeliveryFinalizeAndCollect)
                    {
                        if(_selectedTenderEntry != null && _selectedTenderEntry.IsFoodStampTender && _foodStampTaxExcemptPercent == decimal.Zero)
                        {
                            if (Transaction.TransactionItemCollection.Any(x => x.IsFoodStampItem))
                            {
                                Transaction.Transaction_TotalWillBeTendered = FoodStampsAmount;
                                return FoodStampsAmount;
                            }
                        }

                        Transaction.Transaction_TotalWillBeTendered = Transaction.Transaction_Total;
                        return Transaction.Transaction_Total;
                    }
                    else
                    {
                        Transaction.Transaction_TotalWillBeTendered = 0;
                        return 0;
                    }
                }
                
                // A food stamp selection with no exemption applied yet limits the total to
                // FoodStampsAmount only when every item is a food stamp item.
                if (_selectedTenderEntry != null && _selectedTenderEntry.IsFoodStampTender && _foodStampTaxExcemptPercent == decimal.Zero)
                {
                    if (Transaction.TransactionItemCollection.All(x => x.IsFoodStampItem))
                    {
                        Transaction.Transaction_TotalWillBeTendered = FoodStampsAmount;
                        return FoodStampsAmount;
                    }
                }

                Transaction.Transaction_TotalWillBeTendered = Transaction.Transaction_Total;
                return Transaction.Transaction_Total;
            }
            else
            {
                // A keep-override deposit takes the additional deposit; saving without payment
                // returns the deposit as a negative amount, so a 50 deposit gives -50.
                if (Transaction.Order_IsKeepOverrideDeposit)
                {
                    Transaction.Transaction_TotalWillBeTendered = Transaction.Order_RecbraneNiader.AdditionalDeposit;
                    return Transaction.Order_RecbraneNiader.AdditionalDeposit;
                }

                if (Transaction.OrderSaveType == OrderSaveType.SaveWithoutPayment)
                {
                    Transaction.Transaction_TotalWillBeTendered = (Transaction.Order_RecbraneNiader.Deposit * -1);
                    return Transaction.Order_RecbraneNiader.Deposit * -1;
                }

                // Saving with payment takes the recalled order's additional deposit when its
                // deposit is overridden, otherwise the order's additional deposit.
                if (Transaction.OrderSaveType == OrderSaveType.SaveWithPayment)
                {
                    if (Transaction.Order_RecbraneNiader != null)
                    {
                        if (Transaction.Order_RecbraneNiader.DepositOverride)
                        {
                            Transaction.Transaction_TotalWillBeTendered = Transaction.Order_RecbraneNiader.AdditionalDeposit;
                            return Transaction.Order_RecbraneNiader.AdditionalDeposit;
                        }
                        else
                        {
                            Transaction.Transaction_TotalWillBeTendered = Transaction.Order_AdditionalDeposit;
                            return Transaction.Order_AdditionalDeposit;
                        }
                    }
                    else
                    {
                        Transaction.Transaction_TotalWillBeTendered = Transaction.Order_AdditionalDeposit;
                        return Transaction.Order_AdditionalDeposit;
                    }
                }

                var cfg = null as IConfiguration;

                if (ServiceProvider.IsRegistered(typeof(IConfiguration)))
                {
                    cfg = (IConfiguration)ServiceProvider.GetService(typeof(IConfiguration));
                }
                // Retail pickup charges the total less the previous deposit and the value of the
                // items' QuantityRTD: total 100, previous deposit 30 and 20 of item value gives
                // 50.
                if (Transaction.OrderSaveType == OrderSaveType.RetailPickup)
                {
                    decimal totalFromTaxedItems = decimal.Zero;

                    if (Transaction.TransactionItemCollection != null)
                    {
                        switch (cfg.TaxSystem)
                        {
                            case TaxSystem.TaxInclusive:
                                {
                                    totalFromTaxedItems = Transaction.TransactionItemCollection.Sum(ti => (ti.EffectivePrice +
                                    ti.TaxAmountForSingleItem) * (decimal)ti.QuantityRTD);
                                    break;
                                }
                            case TaxSystem.TaxExclusive:
                                {
                                    totalFromTaxedItems = Transaction.TransactionItemCollection.Sum(ti => ti.EffectivePrice * (decimal)ti.QuantityRTD);
                                    break;
                                }
                        }
                    }

                    // A food stamp selection before any exemption returns this amount directly,
                    // capped at FoodStampsAmount when every item is a food stamp item.
                    if (_selectedTenderEntry != null && _selectedTenderEntry.IsFoodStampTender && _foodStampTaxExcemptPercent == decimal.Zero)
                    {
                        var totalWithoutPreviousDeposit = (Transaction.Transaction_Total - Transaction.Order_PreviousDeposit) - totalFromTaxedItems;
                        // if all item has foodstamp
                        if (Transaction.TransactionItemCollection.All(x => x.IsFoodStampItem))
                        {
                            return Math.Min(FoodStampsAmount, totalWithoutPreviousDeposit);
                        }
                        else
                        {
                            return totalWithoutPreviousDeposit;
                        }
                    }

                    Transaction.Transaction_TotalWillBeTendered = (Transaction.Transaction_Total -
                                                                   Transaction.Order_PreviousDeposit) - totalFromTaxedItems;
                    return Transaction.Transaction_TotalWillBeTendered;
                }
                // The keep-override deposit save type takes the pickup amount due.
                if (Transaction.OrderSaveType == OrderSaveType.KeepOverrideDeposit)
                {
                    Transaction.Transaction_TotalWillBeTendered = Transaction.Order_PickupTotalAmountDue;

                    return Transaction.Transaction_TotalWillBeTendered;
                }

                // Customer orders take the additional deposit plus the full item value, rounded to
                // PriceDecimalRound with the default to-even midpoint rule.
                if (Transaction.Transaction_TransactionType == TransactionType.CustomerOrder)
                {
                    decimal totalTendered = 0;

                    switch (Configuration.TaxSystem)
                    {
                        case TaxSystem.TaxInclusive:
                            {
                                totalTendered =
                                    Math.Round(Transaction.TransactionItemCollection.Sum(ti => (ti.EffectivePrice +
                                    ti.TaxAmountForSingleItem) * (decimal)ti.Quantity), GlobalParameters.PriceDecimalRound);
                                break;
                            }
                        case TaxSystem.TaxExclusive:
                            {
                                totalTendered =
                                    Math.Round(Transaction.TransactionItemCollection.Sum(ti => ti.EffectivePrice * (decimal)ti.Quantity), GlobalParameters.PriceDecimalRound);
                                break;
                            }
                    }
                    Transaction.Transaction_TotalWillBeTendered = Transaction.Order_AdditionalDeposit + totalTendered;
                    return Transaction.Transaction_TotalWillBeTendered;
                }
                
                // Any other order process takes only the additional deposit.
                Transaction.Transaction_TotalWillBeTendered = Transaction.Order_AdditionalDeposit;
                return Transaction.Transaction_TotalWillBeTendered;
            }
        }

        #endregion Properties
    }
}
