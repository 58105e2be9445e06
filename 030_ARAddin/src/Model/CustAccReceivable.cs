/*
 * Groups a customer's receivable lines with summary figures such as applied credit, total payments
 * and balance. The line collection is created empty on first read and the same instance is
 * returned from then on. Callers therefore fill it in place, and bound views see the additions
 * through ObservableCollection.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace ARAddin.Model
{
    public class CustAccReceivable : BaseModel, ICustomerAccountReceivable
    {
        private ObservableCollection<IAccountReceivable> _receivables;

        public ObservableCollection<IAccountReceivable> AccountReceivables 
        {
            get
            {
                // Created lazily; with no setter, this one instance is the only collection ever
                // exposed.
                if (_receivables == null)
                {
                    _receivables = new ObservableCollection<IAccountReceivable>();
                }

                return _receivables;
            }
        } 
        public decimal AppliedCredit { get; set; }
        public int ReceivableId { get; set; }
        public string Reference { get; set; }
        public decimal TotalPayments { get; set; }
        public string TransactionNumber { get; set; }
        public decimal Balance { get; set; }

        //Notification when a property changes
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
