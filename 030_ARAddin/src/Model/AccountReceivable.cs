/*
 * Plain data carrier for one receivable line, exposing amounts, dates and reference fields through
 * IAccountReceivable. The properties are auto-implemented and raise no change notifications of
 * their own.
 */
using System;
using System.Runtime.CompilerServices;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace ARAddin.Model
{
    public class AccountReceivable : BaseModel, IAccountReceivable
    {
        public decimal Balance { get; set; }
        public DateTime DueDate { get; set; }
        public decimal OriginalAmount { get; set; }
        public DateTime OriginalDate { get; set; }
        public decimal Payment { get; set; }
        public decimal PreviousBalance { get; set; }
        public string Reference { get; set; }
        public string TransactionNumber { get; set; }
    }
}
