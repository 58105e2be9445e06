/*
 * Groups a customer's receivable lines with applied credit, total payments, a receivable ID and a
 * balance, on top of BaseValidationModel.
 */
using System.ComponentModel.DataAnnotations;
using System.Collections.ObjectModel;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Models.Transaction
{
    public class CustomerAccountReceivableModel : BaseValidationModel, ICustomerAccountReceivable
    {
        // Private Fields 

        // Public Properties 
        public ObservableCollection<IAccountReceivable> AccountReceivables { get; } = new ObservableCollection<IAccountReceivable>();
        /// <summary>
        /// AccountReceivables is created once and has no setter, so lines are added or removed in
        /// place and observers keep one collection. Balance is stored, not summed from those lines.
        /// </summary>
        public decimal AppliedCredit { get; set; }
        public decimal TotalPayments { get; set; }
        public int ReceivableId { get; set; }
        public decimal Balance { get; set; }
        // Construction Code 

        // Event Handlers 

        // Public Methods 

        // Commands 

        // Private Methods 
    }
}
