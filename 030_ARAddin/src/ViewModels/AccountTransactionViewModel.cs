/*
 * Drives an accounts-receivable dialog for a POS tender entry and exposes the results to the POS
 * through the IAccountTranBase contract. Init(tenderEntry) builds an AccountTranBaseModel, starts
 * a register transaction for the tender amount and registers this view model as the
 * IAccountTranBase service. The dialog then moves through steps: Next fetches the account's ledger
 * entries and spreads a FIFO payment or credit across them, Back returns to the first step, and
 * Finish checks credit, account status and dates before loading the static batch and request.
 * Cancel closes the dialog and flags the model as cancelled. Indirect and new-account actions hand
 * the model to subscribers through events. After the dialog, the POS calls RunTransaction,
 * PostTransaction, UpdateTransactionReference or RemoveAREntriesOnTransactionCancelled, all of
 * which work on the same _accTranBaseModel, so one of the Init overloads must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Resources;
using MELDADEX.AR.AddIn;
using ARAddin.Model;
using ARAddin.ARModels;
using SelneRia.POS.Core.Shared.Commands;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows;
using ARAddin.BusinessLogicLayer;
using System.Collections.ObjectModel;
using SelneRia.POS.Core.Shared.BaseClasses;

namespace ARAddin.ViewModels
{
    /// <summary>
    /// The contract members near the end are what the POS calls once the dialog is closed. The
    /// command members above them are what the dialog binds to.
    /// </summary>
    public class AccountTransactionViewModel : BaseViewModel, SelneRia.POS.Core.Shared.Contracts.Models.IAccountTranBase
    {
        /// <summary>
        /// This is the single model that every command, property and contract method reads. It
        /// stays null until an Init overload sets it, so most members throw a
        /// NullReferenceException if used before Init.
        /// </summary>
        AccountTranBaseModel _accTranBaseModel;

        /// <summary>
        /// Null-conditional access makes this return true, not throw, when no model or account is
        /// loaded yet. It also returns true when the account's Reference is null or empty.
        /// </summary>
        public bool CanUpdateReference
        {
            get
            {
                return string.IsNullOrEmpty(_accTranBaseModel?.AccountBO?.Reference);
            }
        }
        public AccountTranBaseModel AccTranBaseModel
        {
            get { return _accTranBaseModel; }
        }

        public int ARTransactionID
        {
            get
            {
                return _accTranBaseModel.AR_TransactionID;
            }
        }

        public AccountTransactionViewModel() { }

        /// <summary>
        /// A nullable cache. It is seeded from the account's CreditLimitCheck on the first read and
        /// holds that value afterwards until the setter changes it, even if the account changes
        /// later.
        /// </summary>
        AccountCreditLimitCheck? _defaultOptionSelected;
        public AccountCreditLimitCheck AccountInfoOptionSelected
        {
            get
            {
                if (_defaultOptionSelected == null)
                {
                    // The value is converted through byte into the enum. This line throws if
                    // AccTranBaseModel or its AccountBO is still null on the first read.
                    _defaultOptionSelected = (AccountCreditLimitCheck)((byte)AccTranBaseModel.AccountBO.CreditLimitCheck);
                }
                return _defaultOptionSelected.Value;
            }
            set
            {
                if (value != _defaultOptionSelected)
                {
                    _defaultOptionSelected = value;
                }
            }
        }
        /// <summary>
        /// The PropertyChanged handler is attached before InitRegisterTran, so any AccountBO change
        /// raised during that call already reaches the handler. The return value tells the caller
        /// whether the model resolved the customer.
        /// </summary>
        public bool Init(SelneRia.POS.Core.Shared.Contracts.Models.ITenderEntry tenderEntry)
        {
            _accTranBaseModel = new AccountTranBaseModel();
            _accTranBaseModel.PropertyChanged += _accTranBaseModel_PropertyChanged;
            _accTranBaseModel.InitRegisterTran(tenderEntry.Amount);
            _accTranBaseModel.Request.TenderID = tenderEntry.TenderID;

            //register service to access A/R model locally
            base.ServiceProvider.UnRegisterService(typeof(SelneRia.POS.Core.Shared.Contracts.Models.IAccountTranBase));
            base.ServiceProvider.RegisterService(typeof(SelneRia.POS.Core.Shared.Contracts.Models.IAccountTranBase), this);

            return _accTranBaseModel.AccountTransaction.CustomerResolved;
        }

        /// <summary>
        /// This handler only reacts when AccountBO is set to a non-null account on a register
        /// transaction. It then passes the account's CreditLimitCheck, converted to a 16-bit
        /// number, to the selection handler.
        /// </summary>
        void _accTranBaseModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "AccountBO" && _accTranBaseModel.AccountBO != null && _accTranBaseModel.ARTransactionType == ARTranType.RegisterTransaction)
            {
                ExecuteSelectionChangeCustAccount(Convert.ToInt16(_accTranBaseModel.AccountBO.CreditLimitCheck));
            }
        }

        /// <summary>
        /// This overload only adopts an existing model. It attaches no PropertyChanged handler and
        /// registers no service, unlike the tender-entry overload.
        /// </summary>
        public void Init(AccountTranBaseModel accTranBaseModel)
        {
            _accTranBaseModel = accTranBaseModel;
        }
        #region Indirect_Account_Transaction

        /// <summary>
        /// Raised with the model after the journal batch has been recalculated, and before the
        /// dialog closes.
        /// </summary>
        public event Action<AccountTranBaseModel> onRunIndirectAccountTran;

        RelayCommand runIndirectTranAccouts;
        /// <summary>
        /// Each command is created on its first read and then reused, so every binding gets the
        /// same RelayCommand instance. The other command properties below follow the same pattern.
        /// </summary>
        public ICommand RunIndirectAccountTranCommand
        {
            get
            {
                if (runIndirectTranAccouts == null)
                {
                    runIndirectTranAccouts = new RelayCommand(p => ExecuteIndirectAccountTran(p), p => CanExecuteIndirectAccountTran(p));
                }

                return runIndirectTranAccouts;
            }
        }

        /// <summary>
        /// The dialog closes only when the recalculation and the event handlers finish without an
        /// exception. On an exception, the message is shown and the dialog stays open.
        /// </summary>
        private void ExecuteIndirectAccountTran(object paramater)
        {
            #region rebuild the indirect transactions
            try
            {
                // This clears BOR on the model's own BOAccountJournalBatch. It is a different
                // batch from the static AccountTranBaseModel.BATCH that finishing assigns.
                _accTranBaseModel.BOAccountJournalBatch.BOR = null;
                _accTranBaseModel.BOAccountJournalBatch.Calculate();
                if (onRunIndirectAccountTran != null)
                    onRunIndirectAccountTran(_accTranBaseModel);
                
                #endregion
            }
            catch (Exception ex)
            {
                SelvaRel.Show(ex.Message, Strings.AR_ACCOUNTRECEIVABLES_TITLE);
                return;
            }
            Close(null);
        }

        /// <summary>
        /// Indirect transactions are offered only while the model is running a register
        /// transaction.
        /// </summary>
        public bool CanExecuteIndirectAccountTran(object paramter)
        {
            return _accTranBaseModel.ARTransactionType == ARTranType.RegisterTransaction;
        }

        #endregion Indirect_Account_Transaction

        #region CreateNewARAccountCommand

        public event Action<AccountTranBaseModel> onRunCreateNewARAccount;

        RelayCommand runCreateArAccountCommand;
        public ICommand RunCreateNewARAccountCommand
        {
            get
            {
                if (runCreateArAccountCommand == null)
                {
                    // The command can always execute. Exceptions thrown by subscribers are shown
                    // to the user, and the dialog then stays open.
                    runCreateArAccountCommand = new RelayCommand(p => ExecuteCreateARAccountCommand(p), p => true);
                }
                return runCreateArAccountCommand;
            }
        }

        private void ExecuteCreateARAccountCommand(object parameter)
        {
            try
            {
                if (onRunCreateNewARAccount != null)
                    onRunCreateNewARAccount(_accTranBaseModel);
            }
            catch (Exception ex)
            {
                SelvaRel.Show(ex.Message, Strings.AR_ACCOUNTRECEIVABLES_TITLE);
                return;
            }

            Close(null);
        }

        #endregion CreateNewARAccountCommand

        #region FinishTransaction
        RelayCommand finishRegisterTransactionCommand;
        public ICommand FinishRegisterTransactionCommand
        {
            get
            {
                if (finishRegisterTransactionCommand == null)
                {
                    finishRegisterTransactionCommand = new RelayCommand(p => ExecuteFinishRegisterTran(p), p => CanExecuteFinishRegTran(p));
                }
                return finishRegisterTransactionCommand;
            }
        }

        /// <summary>
        /// Finish requires a loaded account. It is enabled on the ApplyEntry step and on any step
        /// other than RegisterTranOrPayment. On RegisterTranOrPayment it is enabled only for a
        /// non-zero BalanceForward amount. For example, a FIFO amount of 50 on that step leaves
        /// Finish disabled, and the user must use Next first.
        /// </summary>
        private bool CanExecuteFinishRegTran(object parameter)
        {
            if (_accTranBaseModel.AccountBO == null)
                return false;

            if (_accTranBaseModel.ActiveStep == TranStep.ApplyEntry)
                return true;

            if (_accTranBaseModel.ActiveStep == TranStep.RegisterTranOrPayment)
            {
                if (_accTranBaseModel.AccountBO.Amount != 0 && _accTranBaseModel.AccountBO.ApplicationMethod == AccountApplicationMethod.BalanceForward)
                    return true;
            }
            if (_accTranBaseModel.ActiveStep != TranStep.RegisterTranOrPayment) { 
                return true;
            }
            return false;
        }
        #region checkPermission
        /// <summary>
        /// The checks run in this order, and the first one that fails shows its message and returns
        /// false, which keeps the dialog open. Only when all checks pass are the batch and the
        /// request filled in.
        /// </summary>
        private bool FinishRegisterTrans_Process(object parameter)
        {
            // A missing SummaryAvailableCredit counts as no credit. For example, -0.01 is rejected
            // and 0 passes.
            if (_accTranBaseModel.AccountBO.SummaryAvailableCredit == null || (_accTranBaseModel.AccountBO.SummaryAvailableCredit != null && _accTranBaseModel.AccountBO.SummaryAvailableCredit.Value < 0))
            {
                SelvaRel.Show(Strings.AR_ACTION_INSUFFICIENTAVAILABLECREDITLIMITCANNOTPERFORMACCOUNTTRANSACTION_MESAGE, Strings.AR_ACCOUNTRECEIVABLES_TITLE);
                return false;
            }

            // Only the Stop, Blocked and Inactive statuses stop the transaction. Every other
            // status falls through to the date check.
            switch ((ARAddin.Model.AccountStatus)_accTranBaseModel.AccountTransaction.ARAccount.Status)
            {
                case Model.AccountStatus.Stop:
                    SelvaRel.Show(Strings.AR_ACTION_PREVENT_ARACCOUNT_ONSTOP_MESAGE, Strings.AR_ACCOUNTRECEIVABLES_TITLE);
                    return false;
                case Model.AccountStatus.Blocked:
                    SelvaRel.Show(Strings.AR_ACTION_PREVENT_ARACCOUNT_BLOCKED_MESAGE, Strings.AR_ACCOUNTRECEIVABLES_TITLE);
                    return false;
                case Model.AccountStatus.Inactive:
                    SelvaRel.Show(Strings.AR_ACTION_PREVENT_ARACCOUNT_INACTIVE_MESAGE, Strings.AR_ACCOUNTRECEIVABLES_TITLE);
                    return false;
            }
            // Only the date parts are compared, so the time of day is ignored and a due date equal
            // to the posting date is accepted.
            if (_accTranBaseModel.AccountBO.DueDate.Date < _accTranBaseModel.AccountBO.PostingDate.Date)
            {
                SelvaRel.Show(Strings.AR_MESSAGE_POSTING_DUE_DATE_CANT_LESS_THAN_POSTING_DATE, Strings.AR_ACCOUNTRECEIVABLES_TITLE);
                return false;
            }


            if (_accTranBaseModel.AccountBO.Indirect == true)
            {
                _accTranBaseModel.AccountBO.EndEdit();
            }
            // BATCH is reached through the type name, so this assignment is shared by every
            // AccountTranBaseModel instance, not only this one.
            AccountTranBaseModel.BATCH.BOR = _accTranBaseModel.AccountBO;   //set the batch with the completed IAccountReceiable object
            _accTranBaseModel.Request.GUID = AccountTranBaseModel.BATCH.GUID;
            // Cashier and BatchCurrent come from the base class's Transaction and must be non-null
            // at this point.
            _accTranBaseModel.Request.CashierID = this.Transaction.Cashier.ID;
            _accTranBaseModel.Request.BatchNumber = this.Transaction.BatchCurrent.BatchNumber;

            return true;
        }
        #endregion
        /// <summary>
        /// The dialog closes only when the validation succeeds. Exceptions are shown, and the
        /// dialog stays open.
        /// </summary>
        private void ExecuteFinishRegisterTran(object parameter)
        {
            try
            {
                if (FinishRegisterTrans_Process(parameter))
                {
                    Close(null);
                }
            }
            catch (Exception ex)
            {
                SelvaRel.Show(ex.Message, Strings.AR_ACCOUNTRECEIVABLES_TITLE);
            }
        }

        /// <summary>
        /// Runs whenever any applied entry changes. It first sums what has already been applied,
        /// then uses the signed amount left over to cap every entry that has nothing applied yet.
        /// For example, with Amount -100 and 60 already applied, the room left is 40: an untouched
        /// entry with balance 70 gets a cap of 40, and one with balance 25 keeps 25.
        /// </summary>
        private void Ientry_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            decimal amtToApply = _accTranBaseModel.AccountBO.ApplyingInvoiceList.Sum(x => x.AmountToApply);
            decimal maxBalanceAvailable  = -_accTranBaseModel.AccountBO.Amount - amtToApply;

            foreach (ApplyInvoiceEntry item in _accTranBaseModel.AccountBO.ApplyingInvoiceList)
            {
                // For positive balances, the cap is the smaller of the entry's balance and the
                // room left.
                if (item.Balance > 0 && item.AmountToApply == 0)
                {
                    if (item.Balance <= maxBalanceAvailable)
                    {
                        item.MaximumBalance = item.Balance;
                    }
                    else if (item.Balance > maxBalanceAvailable)
                    {
                        item.MaximumBalance = maxBalanceAvailable;
                    }
                }
                else if (item.Balance < 0 && item.AmountToApply == 0)
                {
                    if (item.Balance <= maxBalanceAvailable)
                    {
                        item.MaximumBalance = maxBalanceAvailable;
                    }
                    else if (item.Balance > maxBalanceAvailable)
                    {
                        item.MaximumBalance = item.Balance;
                    }
                }
            }
            // This stores the signed amount not yet applied. In the example above it is -100 + 60
            // = -40.
            _accTranBaseModel.ApplyingInvoices_Balance = _accTranBaseModel.AccountBO.Amount + amtToApply;

        }

        #endregion FinishTransaction

        #region CancelTransaction

        RelayCommand cancelRegTranCommand;
        public ICommand CancelRegisterTransactionCommand
        {
            get
            {
                if (cancelRegTranCommand == null)
                {
                    cancelRegTranCommand = new RelayCommand(p => ExecuteCancelRegTran(p), p => CanExeuteCancelRegTran(p));
                }
                return cancelRegTranCommand;
            }
        }

        private bool CanExeuteCancelRegTran(object parameter)
        {
            return true;
        }

        /// <summary>
        /// The dialog is closed first. Then the model is flagged as cancelled, which
        /// TransactionCancelled reports, and Request is cleared, so later reads of Request get
        /// null.
        /// </summary>
        private void ExecuteCancelRegTran(object parameter)
        {
            Close(null);
            _accTranBaseModel.CancelARTran = true;
            _accTranBaseModel.Request = null;
        }

        #endregion CancelTransaction

        #region BackCommand

        RelayCommand bckCommand;
        public ICommand BackCommand
        {
            get
            {
                if (bckCommand == null)
                {
                    bckCommand = new RelayCommand(p => ExecuteBackCommand(p), p => CanExecuteBackCommand(p));
                }
                return bckCommand;
            }
        }

        /// <summary>
        /// Back is disabled on page 0, so this command never takes ActivePage below zero.
        /// </summary>
        private bool CanExecuteBackCommand(object parameter)
        {
            return _accTranBaseModel.ActivePage != 0;
        }

        /// <summary>
        /// Going back always resets the step. This makes the next Next rebuild the application list
        /// from the ledger, which throws away any amounts the user edited.
        /// </summary>
        private void ExecuteBackCommand(object parameter)
        {
            _accTranBaseModel.ActivePage--;
            _accTranBaseModel.ActiveStep = TranStep.RegisterTranOrPayment;
        }

        #endregion BackCommand

        #region NextCommand

        RelayCommand nextCommand;
        public ICommand NextCommand
        {
            get
            {
                if (nextCommand == null)
                {
                    nextCommand = new RelayCommand(p => ExecuteNextCommand(p), p => CanExecuteNextcommand(p));
                }
                return nextCommand;
            }
        }

        /// <summary>
        /// Next is only enabled for non-zero FIFO amounts, and the list is rebuilt only when the
        /// step is not already ApplyEntry. A negative amount is spread as a credit over entries
        /// with positive balances. A positive amount is spread as a payment over entries with
        /// negative balances.
        /// </summary>
        private void ExecuteNextCommand(object parameter)
        {
            try
            {
                _accTranBaseModel.ActivePage++;

                if (_accTranBaseModel.AccountBO.ApplicationMethod == AccountApplicationMethod.FIFO)
                {
                    if (_accTranBaseModel.ActiveStep != TranStep.ApplyEntry)
                    {
                        // Both lists are replaced with new empty ones, so entries from a previous
                        // pass are not carried over. The unapplied balance starts at the account
                        // balance.
                        _accTranBaseModel.AccountBO.EntryList = new List<AccountJournalEntry>();
                        _accTranBaseModel.AccountBO.ApplyingInvoiceList = new ObservableCollection<ApplyInvoiceEntry>();
                        _accTranBaseModel.ApplyingInvoices_Balance = _accTranBaseModel.AccountBO.Balance;

                        List<AccountJournalEntry> entryList = ARInternalService.Instance.AR_LedgerEntryModel_GetList(_accTranBaseModel.AccountBO.AccountID);

                        if (_accTranBaseModel.AccountBO.Amount < 0)
                        {
                            decimal creditAmount = -_accTranBaseModel.AccountBO.Amount;
                            PopulateAndApplyCredit(entryList, creditAmount);
                        }
                        else if (_accTranBaseModel.AccountBO.Amount > 0)
                        {
                            decimal paymentAmount = _accTranBaseModel.AccountBO.Amount;
                            PopulateAndApplyPayment(entryList, paymentAmount);
                        }

                        // Moving to ApplyEntry disables Next, whose CanExecute needs
                        // RegisterTranOrPayment, and enables Finish.
                        _accTranBaseModel.ActiveStep = TranStep.ApplyEntry;
                    }
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Strings.AR_ACCOUNTRECEIVABLES_TITLE);
            }
        }

        /// <summary>
        /// The first pass wraps every ledger entry and keeps only those with a positive balance.
        /// Each kept entry gets a cap equal to the smaller of its balance and the whole credit. The
        /// second pass applies the credit in ledger order. For example, a credit of 100 against
        /// balances 30, 50 and 40 applies 30 (70 left), then 50 (20 left), then 20 to the last
        /// entry, which is not flagged Apply.
        /// </summary>
        private void PopulateAndApplyCredit(List<AccountJournalEntry> entryList, decimal creditAmount)
        {
            foreach (AccountJournalEntry entry in entryList)
            {
                ApplyInvoiceEntry entryGridview = new ApplyInvoiceEntry(entry);
                entryGridview.PropertyChanged += Ientry_PropertyChanged;
                if (entryGridview.Balance > 0)
                {
                    #region Loges CheckMaximumBalance_Credit

                    if (entryGridview.Balance <= creditAmount)
                    {
                        entryGridview.MaximumBalance = entryGridview.Balance;
                    }
                    else if (entryGridview.Balance > creditAmount)
                    {
                        entryGridview.MaximumBalance = creditAmount;
                    }

                    #endregion

                    _accTranBaseModel.AccountBO.ApplyingInvoiceList.Add(entryGridview);
                }
            }

            foreach (ApplyInvoiceEntry item in _accTranBaseModel.AccountBO.ApplyingInvoiceList)
            {
                if (item.Balance > 0 && creditAmount != 0)
                {
                    if (item.Balance <= creditAmount)
                    {
                        item.AmountToApply = item.Balance;
                        // Here MaximumBalance equals Balance, because the balance fits in the
                        // remaining credit, and the remaining credit never exceeds the credit used
                        // to set the cap.
                        creditAmount -= item.MaximumBalance;
                        item.Apply = true;
                    }
                    else if (item.Balance > creditAmount)
                    {
                        // Only the first entry that does not fit gets the remainder. Setting
                        // creditAmount to zero then skips every later entry.
                        item.AmountToApply = creditAmount;

                        creditAmount = 0;
                    }
                }
            }

        }

        /// <summary>
        /// This mirrors the credit case with negative balances. The cap is the larger of the
        /// balance and minus the payment. For example, a payment of 100 against balances -30, -50
        /// and -40 applies -30 (70 left), then -50 (20 left), then -20 to the last entry.
        /// </summary>
        private void PopulateAndApplyPayment(List<AccountJournalEntry> entryList, decimal paymentAmount)
        {
            foreach (AccountJournalEntry entry in entryList)
            {
                ApplyInvoiceEntry entryGridview = new ApplyInvoiceEntry(entry);
                entryGridview.PropertyChanged += Ientry_PropertyChanged;
                if (entryGridview.Balance < 0)
                {
                    #region Check Maximum Balance Payment
                    if (entryGridview.Balance <= (-paymentAmount))
                    {
                        entryGridview.MaximumBalance = -paymentAmount;
                    }
                    else
                    {
                        entryGridview.MaximumBalance = entryGridview.Balance;
                    }
                    #endregion

                    _accTranBaseModel.AccountBO.ApplyingInvoiceList.Add(entryGridview);
                }
            }

            foreach (ApplyInvoiceEntry item in _accTranBaseModel.AccountBO.ApplyingInvoiceList)
            {
                if (item.Balance < 0 && paymentAmount != 0)
                {
                    if (item.Balance >= (-paymentAmount))
                    {
                        item.AmountToApply = item.Balance;
                        // MaximumBalance is negative and equals Balance here, so adding it reduces
                        // the payment still left to apply.
                        paymentAmount += item.MaximumBalance;
                        item.Apply = true;
                    }
                    else
                    {
                        item.AmountToApply = -paymentAmount;
                        paymentAmount = 0;
                    }
                }
            }

        }

        private void CustomPaymentProfileModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Next is enabled only on the first step with a non-zero FIFO amount. BalanceForward
        /// amounts finish directly through the Finish command instead.
        /// </summary>
        private bool CanExecuteNextcommand(object parameter)
        {
            if (_accTranBaseModel.AccountBO == null)
                return false;

            if (_accTranBaseModel.ActiveStep == TranStep.RegisterTranOrPayment && _accTranBaseModel.AccountBO.Amount != 0 && _accTranBaseModel.AccountBO.ApplicationMethod == AccountApplicationMethod.FIFO)
                return true;


            return false;
        }

        #endregion NextCommand
        #region Customer Account Selection

        private RelayCommand addPayProfileEntry;
        public ICommand AddPaymentProfileEntryCommand
        {
            get
            {
                if (addPayProfileEntry == null)
                    addPayProfileEntry = new RelayCommand(p => ExecuteAddPaymentProfileEntry(p), p => CanExecuteAddPayProfileEntry(p));

                return addPayProfileEntry;
            }
        }

        private bool CanExecuteAddPayProfileEntry(object parameter)
        {
            return true;
        }

        private void ExecuteAddPaymentProfileEntry(object parameter)
        {
            _accTranBaseModel.CustomPaymentProfileModel.Add();
        }


        private RelayCommand deleteEntryComand;
        public ICommand DeletePaymentProfileCommand
        {
            get
            {
                if (deleteEntryComand == null)
                {
                    deleteEntryComand = new RelayCommand(p => ExecuteDeleteEntryCommand(p), p => CanExecuteDeleteEntry(p));
                }

                return deleteEntryComand;
            }
        }

        /// <summary>
        /// The Execute method checks the selection again, because a RelayCommand can be executed
        /// without CanExecute being asked first.
        /// </summary>
        public bool CanExecuteDeleteEntry(object parameter)
        {
            return (_accTranBaseModel.CustomPaymentProfileModel.SelectedItem != null);
        }

        private void ExecuteDeleteEntryCommand(object parameter)
        {
            if (_accTranBaseModel.CustomPaymentProfileModel.SelectedItem != null)
            {
                _accTranBaseModel.CustomPaymentProfileModel.Delete(_accTranBaseModel.CustomPaymentProfileModel.SelectedItem);
            }
        }

        private RelayCommand cmdAccountCustSelCommand;
        public ICommand AccountCustSelCommand
        {
            get
            {
                if (cmdAccountCustSelCommand == null)
                    cmdAccountCustSelCommand = new RelayCommand(param => ExecuteSelectionChangeCustAccount(param));
                return cmdAccountCustSelCommand;
            }
        }

        /// <summary>
        /// Convert.ToInt16 throws for parameters that cannot be converted to a 16-bit integer.
        /// </summary>
        private void ExecuteSelectionChangeCustAccount(object parameter)
        {
            short option = Convert.ToInt16(parameter);
        }
        #endregion

        RelayCommand _cmdSelectEntryCommand;
        public ICommand SelectEntryApplicationCommand
        {
            get
            {
                if (_cmdSelectEntryCommand == null)
                    _cmdSelectEntryCommand = new RelayCommand(param => ExecuteSelectEntryApplicationCommand(param));
                return _cmdSelectEntryCommand;
            }
        }

        /// <summary>
        /// Every entry in the journal entry list gets the same Apply value as the select-all check
        /// box. Convert.ToBoolean returns false for a null parameter.
        /// </summary>
        private void ExecuteSelectEntryApplicationCommand(object parameter)
        {
            bool isCheck = Convert.ToBoolean(parameter);

            foreach (AccountJournalEntry item in _accTranBaseModel.BOJournalEntry.EntryList)
            {
                item.Apply = isCheck;
            }
        }

        public bool? EntryApplicationCheckedStatus { get; set; }


        #region IAccountTranBase implementation
        //This is the code to be used by POS internals at the end of a Register Transaction to:
        //-Run the A/R Database transaction for an A/R level transaction
        //-Evaluat the result to determin if the Customer being rung was held up pending authorization from the A/R service 
        public void RunTransaction()
        {
            // AccountBO is replaced by the result of the batch's Create(false). Subscribers are
            // notified only when the customer was resolved.
            _accTranBaseModel.AccountBO = _accTranBaseModel.BOAccountJournalBatch.Create(false);
            if (onRunAccountTransaction != null && _accTranBaseModel.AccountTransaction.CustomerResolved)
            {
                onRunAccountTransaction(_accTranBaseModel);
            }
        }

        public event Action<AccountTranBaseModel> onRunAccountTransaction;


        //The cancelled flag indicates if the Register Transaction was cancelled by the user
        public bool TransactionCancelled
        {
            get
            {
                return _accTranBaseModel.CancelARTran;
            }
        }
        //This is the code that will run an A/R Database pose transaction. If it is a Register transaction (Credit/debit) prefix is a transaction tyoe which is defined in the A/R config. This is meant to be done during POS Transaction save 
        public void PostTransaction(string tranPrefix, int ReferenceNumber)
        {
           // The receipt fields are updated before the result is checked. When there is no
           // response, or the response has ID 0, a note such as "Missing Txn:1234" is written to
           // the transaction's AR log with the account's ID and name.
           MELDADEX.AR.AddIn.recAccountState resp = _accTranBaseModel.PostTransaction(tranPrefix, ReferenceNumber, null);
            SetReceiptProperties(resp);
            if (resp == null || (resp != null && resp.ID == 0))
            {
                string msg = "Missing Txn:" + ReferenceNumber.ToString();
                ARAddin.ARModels.AccountModel acc = new ARAddin.ARModels.AccountModel();
                acc.ID = _accTranBaseModel.AccountBO.AccountID;
                acc.Name = _accTranBaseModel.AccountBO.ARAccount.Name;
                acc.Notes = msg;
                this.Transaction.OnAREvent_InvokeWriteLogHandler(acc);
            }
        }

        /// <summary>
        /// The previous balance falls back to 0 when SummaryBalance is null. The new balance is
        /// taken from the post response.
        /// </summary>
        private void SetReceiptProperties(MELDADEX.AR.AddIn.recAccountState resp)
        {
            if (resp != null && (this.Transaction.Transaction_TransactionType != SelneRia.POS.Core.Shared.Enumerations.TransactionType.Refund))//skip issue of incorrect balance on receipt if this is a credit
            {
                this.Transaction.Customer.PreviousBalance = _accTranBaseModel.AccountBO.SummaryBalance.GetValueOrDefault();
                this.Transaction.Customer.AccountBalance = resp.Balance;
            }
        }

        //Updates the POS transaction reference value after the transaction is saved and assigned a pos txn number
        public void UpdateTransactionReference(string prefix, int transactionNumber)
        {
            _accTranBaseModel.UpdateTransactionReference(prefix, transactionNumber);
        }

        /// <summary>
        /// If the transaction is cancelled in POS we need to cancel any open NonPostedAR and TenderWithheld lines
        /// these are the AR lines that are not yest committed to A/R database
        /// </summary>
        public void RemoveAREntriesOnTransactionCancelled()
        {
            _accTranBaseModel.RemoveAREntriesOnTransactionCancelled();
        }


        #endregion
    }
}
