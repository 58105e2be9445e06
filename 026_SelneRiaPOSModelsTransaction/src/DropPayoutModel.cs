/*
 * Carries one drop or payout record as settable properties: a float amount, the batch, cashier,
 * reason code and store it belongs to, a recipient, a comment and a time.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System;
using System.ComponentModel.DataAnnotations;

namespace SelneRia.POS.Models.Transaction
{
    public class DropPayoutModel : BaseModel, IDropPayout
    {
        #region Properties

        public float Amount { get; set; }
        public int BatchNumber { get; set; }
        public int CashierID { get; set; }
        public string Comment { get; set; }

        /// <summary>
        /// ID is marked as the data-annotation key.
        /// </summary>
        [Key]
        public int ID { get; set; }
        public int ReasonCodeID { get; set; }
        public string Recipient { get; set; }
        public int StoreID { get; set; }
        public DateTime Time { get; set; }

        #endregion Properties
    }
}
