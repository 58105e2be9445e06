using ARAddin.ARModels;
using ARAddin.BusinessLogicLayer;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace ARAddin.Model
{
    /// <summary>
    /// A payment on account: the amount received, the account's open invoices it pays (and the
    /// credit memos it may use), and the balance owed before it.
    /// </summary>
    public class PaymentModel : NotifyPropertyChangedBase
    {
        private decimal _paymentReceived;

        public event Action<IEnumerable<InvoiceEntry>> OnSelectionChanged;

        public event Action<InvoiceEntry> OnAmountChanged;

        /// <summary>
        /// The open entries with a balance owed.
        /// </summary>
        public ObservableCollection<InvoiceEntry> Invoices { get; } = new ObservableCollection<InvoiceEntry>();

        /// <summary>
        /// The open entries with a credit (negative balance).
        /// </summary>
        public ObservableCollection<InvoiceEntry> CreditMemoInvoiceList { get; } = new ObservableCollection<InvoiceEntry>();

        /// <summary>
        /// The account's balance before the payment.
        /// </summary>
        public decimal PreviousBalance { get; private set; }

        public decimal PaymentReceived
        {
            get { return _paymentReceived; }
            set
            {
                _paymentReceived = value;
                NotifyPropertyChanged("PaymentReceived");
            }
        }

        public decimal AmountEntered => PaymentReceived;

        public decimal AmountApplied => Invoices.Sum(x => x.AmountToApply);

        /// <summary>
        /// The credit the account's credit memos hold.
        /// </summary>
        public decimal ApplicableLocalCr => -CreditMemoInvoiceList.Sum(x => x.Balance);

        public bool ApplyLocalCredit { get; set; }

        /// <summary>
        /// A payment may be more than the balance owed (the rest stays on the account as a credit).
        /// </summary>
        public bool IsAllowingOverPayment { get; set; }

        /// <summary>
        /// A payment may pay the invoices ticked in part.
        /// </summary>
        public bool IsAllowingUnderPayment { get; set; }

        /// <summary>
        /// Lists the open entries of the journal's account and takes its balance.
        /// </summary>
        public void Load(AccountJournal journal)
        {
            PreviousBalance = journal.SummaryBalance ?? 0;
            Invoices.Clear();
            CreditMemoInvoiceList.Clear();
            foreach (var entry in ARInternalService.Instance.AR_LedgerEntryModel_GetList(journal.AccountID))
            {
                var invoice = new InvoiceEntry(entry);
                if (entry.Balance > 0)
                {
                    invoice.PropertyChanged += (sender, e) =>
                    {
                        if (e.PropertyName != "AmountToApply") return;
                        NotifyPropertyChanged("AmountApplied");
                        OnAmountChanged?.Invoke(invoice);
                    };
                    Invoices.Add(invoice);
                }
                else if (entry.Balance < 0)
                {
                    CreditMemoInvoiceList.Add(invoice);
                }
            }
        }

        /// <summary>
        /// Whether the payment can be taken: an amount must be received (or a local credit applied),
        /// and it may be more than the balance owed only when overpayment is allowed.
        /// </summary>
        public bool ValidateARProcess()
        {
            if (PaymentReceived <= 0 && !(ApplyLocalCredit && ApplicableLocalCr > 0))
            {
                MessageBox.Show("Enter the amount of the payment.", Strings.AR_ACCOUNTRECEIVABLES_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            if (PaymentReceived > PreviousBalance && !IsAllowingOverPayment)
            {
                MessageBox.Show("The payment cannot be more than the balance of the account.", Strings.AR_ACCOUNTRECEIVABLES_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Ticks every invoice (pays all of them) or none.
        /// </summary>
        public void TogglePayAll(bool pay)
        {
            foreach (var invoice in Invoices)
            {
                invoice.Apply = pay;
            }
            OnSelectionChanged?.Invoke(pay ? Invoices.ToList() : new List<InvoiceEntry>());
        }

        /// <summary>
        /// The rows the grid selected (pay) or unselected are ticked or unticked.
        /// </summary>
        public void SelectionChanged(IEnumerable<object> items, bool pay)
        {
            foreach (var invoice in items.OfType<InvoiceEntry>())
            {
                invoice.Apply = pay;
            }
        }

        /// <summary>
        /// Tells the bindings that every figure may have changed.
        /// </summary>
        public void InvokePropertyChanged()
        {
            NotifyPropertyChanged(string.Empty);
        }
    }
}
