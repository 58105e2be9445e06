/*
 * Adds to a ledger entry a local id, a transaction number, an original balance and an amount to
 * apply that is held between zero and BalanceACY. The Apply flag drives that amount: setting it
 * fills AmountToApply with the whole balance or with zero, and both go through the same clamping
 * setter.
 */
using ARAddin.ARModels.DTOs;
using MELDADEX.Central.POS.Extension.Transaction.Helpers;
using Newtonsoft.Json;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared.Helpers;
using MELDADEX.Store.Core.EntityFramework.Enums;
using MELDADEX.Store.Core.EntityFramework.Models;
using SelneRia.POS.Resources;
using System.Security.Policy;
using System.Windows;

namespace ARAddin.ARModels
{
    public class AccountJournalEntry: ARLedgerEntryModel
    {
       
        public int LocalId
        {
            get; set;
        }
        public int TransactionNumber { get; set; }
        
        /// <summary>
        /// Backing field of AmountToApply; writing it directly skips the clamping.
        /// </summary>
        public decimal? _amountToApply;
        public decimal? AmountToApply
        {
            get
            {
                return _amountToApply;
            }
            set
            {
                // When Positive is true the value is held within 0..BalanceACY, otherwise within
                // BalanceACY..0. With BalanceACY 100, 150 becomes 100 and -5 becomes 0; with
                // BalanceACY -40 and Positive false, -60 becomes -40 and 10 becomes 0. A null
                // value fails every lifted comparison and is stored as null.
                if (this.Positive)
                {
                    if (value < 0)
                    {
                        value = 0;
                    }
                    if (value >= this.BalanceACY)
                    {
                        value = this.BalanceACY;
                    }
                }
                else
                {
                    if (value > 0)
                    {
                        value = 0;
                    }
                    if (value <= this.BalanceACY)
                    {
                        value = this.BalanceACY;
                    }
                }
                _amountToApply = value;
            }
        }
        public bool _apply;
        
        public bool Apply
        {
            get
            {
                return _apply;
            }
            set
            {

                // Assigning through AmountToApply rather than the field keeps the amount within
                // the clamping range.
                if (value)// if value is true
                {
                    this.AmountToApply = this.BalanceACY;
                }
                else
                {
                    decimal zero = new decimal();
                    this.AmountToApply = zero;
                }

                _apply = value;
            }
        }

        public decimal OriginalBalance { get; set; }
    }
}
