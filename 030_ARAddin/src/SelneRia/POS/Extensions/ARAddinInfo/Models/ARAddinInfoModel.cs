/*
 * Holds a customer's credit limit, current balance and last invoice due date, and raises a
 * property-change notification whenever one of them changes, so bound views stay current;
 * available credit is worked out from the other two on each read.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using System;
using System.ComponentModel.DataAnnotations;

namespace SelneRia.POS.Extensions.ARAddinInfo.Models
{
    public class ARAddinInfoModel : BaseValidationModel
    {
        private decimal creditLimit;
        private decimal currentBalance;
        private DateTime? lastInvoiceDueDate;

        public decimal CreditLimit
        {
            get
            {
                return creditLimit;
            }
            set
            {
                // Assigning the same value raises no notification.
                if (creditLimit != value)
                {
                    creditLimit = value;
                    NotifyPropertyChanged("CreditLimit");
                    // AvailableCredit has no setter, so this setter announces its change as well.
                    NotifyPropertyChanged("AvailableCredit");
                }
            }
        }

        public decimal CurrentBalance
        {
            get
            {
                return currentBalance;
            }
            set
            {
                if (currentBalance != value)
                {
                    currentBalance = value;
                    NotifyPropertyChanged("CurrentBalance");
                    NotifyPropertyChanged("AvailableCredit");
                }
            }
        }

        public decimal AvailableCredit
        {
            get
            {
                // With a limit of 500 and a balance of 120 this gives 380; a balance above the
                // limit gives a negative value, as nothing clamps it.
                return CreditLimit - CurrentBalance;
            }
        }
        public DateTime? LastInvoiceDueDate
        {
            get
            {
                return lastInvoiceDueDate;
            }
            set
            {
                // Null compared with null counts as equal, while null against a date counts as a
                // change.
                if (lastInvoiceDueDate != value)
                {
                    lastInvoiceDueDate = value;
                    NotifyPropertyChanged("LastInvoiceDueDate");
                }
            }
        }
    }
}
