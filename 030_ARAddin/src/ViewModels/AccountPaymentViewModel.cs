/*
 * Drives the register dialog that takes a payment on a customer's receivable account. Init builds
 * an AccountTranBaseModel and a PaymentModel for the customer, then registers this instance as the
 * IAccountTranBase service. The cancel and finish commands close the dialog and copy the outcome
 * onto the current Transaction. Later the register calls the communication methods through that
 * service: PostTransaction posts through the base model, and SetReceiptProperties fills the
 * customer's receivable receipt from the response. Properties that read _accTranBaseModel need
 * Init to have run first, because the constructor leaves it null.
 */
using ARAddin.Model;
using SelneRia.POS.Core;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Services;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Resources;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
namespace ARAddin.ViewModels
{
    public class AccountPaymentViewModel : BaseViewModel,  IAccountTranBase
    {
        private AccountTranBaseModel _accTranBaseModel;

        private RelayCommand cancelRegTranCommand;

        private RelayCommand finishRegisterTransactionCommand;

        private RelayCommand applyLocalCr;

        private RelayCommand payAllCommand;

        private RelayCommand payNoneCommand;

        /// <summary>
        /// True when no reference is set yet. It is also true when the model or its AccountBO is
        /// null, because the null-conditional chain then yields null.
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
            get { return _accTranBaseModel.AR_TransactionID; }
        }
        public PaymentModel PaymentModel { get; set; }

        public bool TransactionCancelled
        {
            get { return _accTranBaseModel.CancelARTran; }
        }

        public AccountPaymentViewModel()
        {
        }

        /// <summary>
        /// Returns false when the base model cannot start the payment for this customer, and then
        /// PaymentModel and the service registration stay as they were. Each call replaces
        /// _accTranBaseModel with a new instance.
        /// </summary>
        public bool Init(ICustomer customer)
        {
            _accTranBaseModel = new AccountTranBaseModel();


            if (_accTranBaseModel.InitRegisterAccountPayment(customer))
            {
                PaymentModel = new PaymentModel();
                PaymentModel.Load(_accTranBaseModel.AccountBO);

                //register the service
                ServiceProvider.UnRegisterService(typeof(IAccountTranBase));
                // Unregistering first means this instance replaces any view model left registered
                // by an earlier payment.
                ServiceProvider.RegisterService(typeof(IAccountTranBase), this);

                return true;
            }
            else
                return false;
        }


        public ICommand CancelRegisterTransactionCommand
        {
            get
            {
                if (cancelRegTranCommand == null)
                {
                    cancelRegTranCommand = new RelayCommand(ExecuteCancelRegTran, CanExeuteCancelRegTran);
                }

                return cancelRegTranCommand;
            }
        }

        private bool CanExeuteCancelRegTran(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Besides closing, this marks the AR transaction cancelled, clears the pending request and
        /// withdraws the service, so later lookups of IAccountTranBase no longer find this dialog.
        /// </summary>
        private void ExecuteCancelRegTran(object parameter)
        {            
            //close
            Close(null);

            _accTranBaseModel.CancelARTran = true;
            _accTranBaseModel.Request = null;

            //unregister service
            ServiceProvider.UnRegisterService(typeof(IAccountTranBase));
        }

        public ICommand FinishRegisterTransactionCommand
        {
            get
            {
                if (finishRegisterTransactionCommand == null)
                {
                    finishRegisterTransactionCommand = new RelayCommand(ExecuteFinishRegisterTran, CanExecuteFinishRegTran);
                }
                return finishRegisterTransactionCommand;
            }
        }

        private bool CanExecuteFinishRegTran(object parameter)
        {            
            return true;
        }

        /// <summary>
        /// If validation fails, the method returns and the dialog stays open. An exception is shown
        /// in a message box under the receivables title and also leaves the dialog open. On
        /// success, the received amount goes to the base model and onto Transaction, with the float
        /// field getting a narrowed copy. The account's reference and description are copied onto
        /// Transaction as well.
        /// </summary>
        private void ExecuteFinishRegisterTran(object parameter)
        {
            try
            {
                if (!PaymentModel.ValidateARProcess())
                    return;
               
                _accTranBaseModel.SetPaymentReceivedAmount(PaymentModel.PaymentReceived);

                Transaction.AccountOnPayment_Amount = PaymentModel.PaymentReceived;
                Transaction.AccountPayment_Amount = (float)PaymentModel.PaymentReceived;
                Transaction.Transaction_ReferenceNumber = _accTranBaseModel.AccountBO.Reference;
                Transaction.Transaction_Comment = _accTranBaseModel.AccountBO.Description;
                Close(null);
            }
            catch (Exception ex)
            {
                SelvaRel.Show(ex.Message, Strings.AR_ACCOUNTRECEIVABLES_TITLE);
            }
        }

        public ICommand ApplyLocalCredit
        {
            get
            {
                if (applyLocalCr == null)
                {
                    applyLocalCr = new RelayCommand((obj) =>
                    {


                        return;
                    }, CanExecuteApplyLocalCredit);
                }
                return applyLocalCr;
            }
        }

        private bool CanExecuteApplyLocalCredit(object parameter)
        {
            // Enabled only when the summary balance is present and below zero. For example, -25
            // enables it, but 0 or null does not.
            return (AccTranBaseModel.AccountBO.SummaryBalance != null && AccTranBaseModel.AccountBO.SummaryBalance.Value < 0);
        }

        public ICommand PayAllcommand
        {
            get
            {
                if (payAllCommand == null)
                {
                    // Both pay commands are enabled only when a payment model exists with at least
                    // one invoice. Pay all calls TogglePayAll with true, and pay none calls it
                    // with false.
                    payAllCommand = new RelayCommand((obj) => {
                        PaymentModel.TogglePayAll(true);
                    }, (obj) => {
                        return PaymentModel != null && PaymentModel.Invoices != null && PaymentModel.Invoices.Count > 0;
                    });
                }
                return payAllCommand;
            }
        }

        public ICommand PayNoneCommand
        {
            get
            {
                if (payNoneCommand == null)
                {
                    payNoneCommand = new RelayCommand((obj) => {
                        PaymentModel.TogglePayAll(false);
                    }, (obj) => {
                        return PaymentModel != null && PaymentModel.Invoices != null && PaymentModel.Invoices.Count > 0;
                    });
                }
                return payNoneCommand;
            }
        }


        #region communication methods

        /// <summary>
        /// Posts through the base model using the given prefix, reference number and current
        /// PaymentModel, then builds the receipt data from the returned account state.
        /// </summary>
        public void PostTransaction(string prefix, int referenceNumber)
        {
            var resp = _accTranBaseModel.PostTransaction(prefix, referenceNumber, PaymentModel);
            SetReceiptProperties(resp);
        }

        private void SetReceiptProperties(MELDADEX.AR.AddIn.recAccountState resp)
        {
            // A null response leaves the customer's receipt data untouched.
            if (resp != null)
            {
                //customer account receivable transactions
                Transaction.Customer.CustomerAccountReceivable = new CustAccReceivable();
                decimal localCredit = 0;
                // Local credit used is the part of the applied amount that cash does not cover,
                // capped by the applicable credit. For example, received 30, applied 100 and
                // applicable 50 gives max(0, 100-30)=70, then min(70, 50)=50. With local credit
                // off or none applicable, it stays 0.
                if (PaymentModel.ApplyLocalCredit && PaymentModel.ApplicableLocalCr > 0)
                {
                    var pmtBalance = Math.Max(0, PaymentModel.PaymentReceived);
                    localCredit = Math.Max(0, PaymentModel.AmountApplied - pmtBalance);
                    localCredit = Math.Min(localCredit, PaymentModel.ApplicableLocalCr);
                }
                Transaction.Customer.CustomerAccountReceivable.AppliedCredit = localCredit;
                Transaction.Customer.CustomerAccountReceivable.TotalPayments = PaymentModel.AmountApplied;
                Transaction.Customer.CustomerAccountReceivable.ReceivableId = _accTranBaseModel.Transaction.Transaction_Number;
                Transaction.Customer.PreviousBalance = PaymentModel.PreviousBalance;
                // A positive cash payment gives the previous balance minus the payment. Otherwise
                // the balance reported in the posting response is used.
                if (PaymentModel.PaymentReceived > 0)
                    Transaction.Customer.AccountBalance = Transaction.Customer.PreviousBalance - PaymentModel.PaymentReceived;
                else
                    Transaction.Customer.AccountBalance = resp.Balance;
                // When over-payment is allowed and more cash came in than was applied, the
                // receipt's total shows the cash received instead of the applied amount.
                if (PaymentModel != null && PaymentModel.IsAllowingOverPayment && PaymentModel.PaymentReceived > PaymentModel.AmountApplied)
                {
                    Transaction.Customer.CustomerAccountReceivable.TotalPayments = PaymentModel.PaymentReceived;
                }
                Transaction.Customer.CustomerAccountReceivable.Balance = Transaction.Customer.AccountBalance;

                SelneRia.POS.Core.Shared.Contracts.Models.IAccountReceivable accReceiveable = null;

                // Every invoice is listed, including those with nothing applied. Each line's new
                // balance is its old balance less AmountToApply, and its number is shown with a
                // leading #.
                foreach (var item in PaymentModel.Invoices)
                {
                    accReceiveable = new AccountReceivable();
                    accReceiveable.OriginalAmount = item.Amount;
                    accReceiveable.OriginalDate = item.PostingDate;
                    accReceiveable.DueDate = item.DueDate;
                    accReceiveable.Balance = (item.Balance - item.AmountToApply);
                    accReceiveable.PreviousBalance = item.Balance;
                    accReceiveable.Payment = item.AmountToApply;
                    accReceiveable.Reference = item.Reference;
                    accReceiveable.TransactionNumber = string.Format("#{0}", item.TransactionNumber);
                    Transaction.Customer.CustomerAccountReceivable.AccountReceivables.Add(accReceiveable);
                }

                if (PaymentModel.CreditMemoInvoiceList != null && PaymentModel.CreditMemoInvoiceList.Any())
                {
                    var localCreditBalance = localCredit;
                    // The local credit is spread over the applied credit memos in list order until
                    // it runs out, and each memo takes at most its absolute amount. For example,
                    // with 50 credit and memos of -40 and -20, the first gets payment -40 and
                    // balance 0, and the second gets payment -10 and balance -10.
                    foreach (var item in PaymentModel.CreditMemoInvoiceList.Where(x => x.Apply))
                    {
                        if (localCreditBalance <= 0)
                            break;

                        var invBalance = Math.Abs(item.Amount);
                        var amtUsed = Math.Min(localCreditBalance, invBalance);
                        accReceiveable = new AccountReceivable();
                        accReceiveable.OriginalAmount = item.Amount;
                        accReceiveable.OriginalDate = item.PostingDate;
                        accReceiveable.DueDate = item.DueDate;
                        accReceiveable.Payment = -amtUsed;
                        accReceiveable.PreviousBalance = item.Amount;
                        accReceiveable.Balance = item.Amount + amtUsed;
                        accReceiveable.Reference = item.Reference;
                        accReceiveable.TransactionNumber = string.Format("#{0}", item.TransactionNumber);
                        Transaction.Customer.CustomerAccountReceivable.AccountReceivables.Add(accReceiveable);

                        localCreditBalance -= amtUsed;
                    }
                }
            }
        }

        /// <summary>
        /// Both methods pass straight through to the base model. The register reaches them through
        /// the IAccountTranBase service registered in Init.
        /// </summary>
        public void UpdateTransactionReference(string prefix, int transactionNumber)
        {
            _accTranBaseModel.UpdateTransactionReference(prefix, transactionNumber);
        }

        public void RemoveAREntriesOnTransactionCancelled()
        {
            _accTranBaseModel.RemoveAREntriesOnTransactionCancelled();
        }

        #endregion
    }
}
