/*
 * Holds one customer receivable line: reference and transaction number, original amount and date,
 * due date, and the previous balance, payment and current balance. All three balance figures are
 * stored separately, and nothing here works out Balance from PreviousBalance and Payment, so
 * callers must keep them consistent.
 */
using System;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public class AccountReceivableModel : BaseModel, IAccountReceivable
    {
        // Private Fields 

        // Public Properties 
        public string Reference { get; set; }
        public decimal Balance { get; set; }
        public DateTime DueDate { get; set; }
        public decimal OriginalAmount { get; set; }
        public DateTime OriginalDate { get; set; }
        public decimal Payment { get; set; }
        public decimal PreviousBalance { get; set; }
        public string TransactionNumber { get; set; }

        // Construction Code 

        // Event Handlers 

        // Public Methods 

        // Commands 

        // Private Methods 
    }
}
