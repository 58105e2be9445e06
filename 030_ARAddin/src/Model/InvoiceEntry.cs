using ARAddin.ARModels;
using SelneRia.POS.Core.Shared.BaseClasses;
using System;

namespace ARAddin.Model
{
    /// <summary>
    /// An open ledger entry of the account as a payment lists it (an invoice, or a credit memo):
    /// its figures, and the amount of the payment applied to it.
    /// </summary>
    public class InvoiceEntry : NotifyPropertyChangedBase
    {
        private decimal _amountToApply;
        private bool _apply;

        public InvoiceEntry(AccountJournalEntry journalEntry)
        {
            JournalEntry = journalEntry;
        }

        public AccountJournalEntry JournalEntry { get; }

        public decimal Amount => JournalEntry.Amount;

        public decimal Balance => JournalEntry.Balance;

        public DateTime PostingDate => JournalEntry.PostingDate;

        public DateTime DueDate => JournalEntry.DueDate;

        public string Reference => JournalEntry.Reference;

        public int TransactionNumber => JournalEntry.TransactionNumber != 0 ? JournalEntry.TransactionNumber : JournalEntry.DocumentID;

        /// <summary>
        /// The part of the balance paid now.
        /// </summary>
        public decimal AmountToApply
        {
            get { return _amountToApply; }
            set
            {
                _amountToApply = value;
                NotifyPropertyChanged("AmountToApply");
            }
        }

        /// <summary>
        /// Ticking pays the whole balance, unticking pays nothing.
        /// </summary>
        public bool Apply
        {
            get { return _apply; }
            set
            {
                _apply = value;
                AmountToApply = value ? Balance : 0;
                NotifyPropertyChanged("Apply");
            }
        }
    }
}
