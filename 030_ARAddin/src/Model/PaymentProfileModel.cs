using SelneRia.POS.Core.Shared.BaseClasses;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace ARAddin.Model
{
    /// <summary>
    /// A custom payment profile: the amount of an account charge spread over instalments.
    /// </summary>
    public class PaymentProfileModel : NotifyPropertyChangedBase
    {
        public decimal Amount { get; set; }

        public ObservableCollection<PaymentProfileEntry> Entries { get; } = new ObservableCollection<PaymentProfileEntry>();

        public PaymentProfileEntry SelectedItem { get; set; }

        /// <summary>
        /// The part of the amount no instalment holds yet.
        /// </summary>
        public decimal Balance => Amount - Entries.Sum(x => x.Amount);

        /// <summary>
        /// Adds an instalment of the balance, due today.
        /// </summary>
        public void Add()
        {
            Entries.Add(new PaymentProfileEntry { DueDate = DateTime.Today, Amount = Balance });
            NotifyPropertyChanged("Balance");
        }

        public void Delete(PaymentProfileEntry entry)
        {
            Entries.Remove(entry);
            NotifyPropertyChanged("Balance");
        }
    }
}
