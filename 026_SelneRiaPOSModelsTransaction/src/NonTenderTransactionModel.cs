/*
 * Holds a transaction record with no tender fields, keyed on ID, with store, type, batch, time,
 * cashier, a comment and a reason code ID. All members are plain auto-properties with no logic or
 * change notification.
 */
namespace SelneRia.POS.Models.Transaction
{
    using System;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.Enumerations;

    /// <summary>
    /// Summary description for NonTenderTransaction.
    /// </summary>
    public class NonTenderTransactionModel : BaseModel, INonTenderTransaction
    {
        #region Properties

        [System.ComponentModel.DataAnnotations.Key]
        public int ID { get; set; }

        public int StoreID { get; set; }

        public TransactionType TransactionType { get; set; }

        public int BatchNumber { get; set; }

        public DateTime Time { get; set; }

        public int CashierID { get; set; }

        public string Comment { get; set; }

        public int ReasonCodeID { get; set; }

        #endregion
    }

}
