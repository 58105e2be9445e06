/*
 * Defines EventArgs carrying a non-tender transaction together with a purchase history and a
 * batch. Every property is settable and starts as null.
 */
using System;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    /// <summary>
    /// What TransactionEvent_NonTenderTransactionPosted hands its subscribers.
    /// </summary>
    public class TransactionEventNonTenderTransactionPostedArgs : EventArgs
    {
        public INonTenderTransaction NonTenderTransaction { get; set; }

        public IPurchaseHistory PurchaseHistory { get; set; }

        public IBatch Batch { get; set; }
    }
}
