using ARAddin.ARModels;
using SelneRia.POS.Core.Shared.BaseClasses;

namespace ARAddin.Model
{
    /// <summary>
    /// An open ledger entry that a charge or credit can be applied to (the apply-entries step):
    /// its balance, the most that may be applied to it, and the amount applied.
    /// </summary>
    public class ApplyInvoiceEntry : NotifyPropertyChangedBase
    {
        private decimal _amountToApply;
        private bool _apply;

        public ApplyInvoiceEntry(AccountJournalEntry journalEntry)
        {
            JournalEntry = journalEntry;
        }

        public AccountJournalEntry JournalEntry { get; }

        public decimal Balance => JournalEntry.Balance;

        public decimal MaximumBalance { get; set; }

        public decimal AmountToApply
        {
            get { return _amountToApply; }
            set
            {
                _amountToApply = value;
                NotifyPropertyChanged("AmountToApply");
            }
        }

        public bool Apply
        {
            get { return _apply; }
            set
            {
                _apply = value;
                NotifyPropertyChanged("Apply");
            }
        }
    }
}
