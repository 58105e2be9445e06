/*
 * Holds a payment record with its batch, cashier, store, customer, time, amount and comment. It
 * derives from BaseValidationModel and adds no logic of its own.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.DataAnnotations;

namespace SelneRia.POS.Models.Transaction
{
    /// <summary>
    /// Exported through MEF under the IPayment contract, so a composition container supplies it to
    /// imports of IPayment rather than of PaymentModel.
    /// </summary>
    [Export(typeof(IPayment))]
    public class PaymentModel : BaseValidationModel, IPayment
    {
        [Key]
        public int ID
        {
            get;
            set;
        }
        public int BatchNumber
        {
            get;
            set;
        }
        public int CashierID
        {
            get;
            set;
        }
        public int StoreID
        {
            get;
            set;
        }
        public int CustomerID
        {
            get;
            set;
        }
        public DateTime Time
        {
            get;
            set;
        }
        public decimal Amount
        {
            get;
            set;
        }
        public string Comment
        {
            get;
            set;
        }
    }
}
