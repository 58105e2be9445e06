/*
 * Represents one row of a transaction search result: transaction number, customer account, name
 * and ID, time, comments, total and reference. All members are plain settable properties with no
 * logic.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using System;
using System.ComponentModel.DataAnnotations;

namespace SelneRia.POS.Models.Transaction
{
    public class TransactionLookupModel : BaseModel, ITransactionLookupModel
    {
        #region Properties

        public int TransactionNumber { get; set; }
        public string AccountNumber { get; set; }
        public string CustomerFullName { get; set; }
        public int CustomerID { get; set; }
        public DateTime Time { get; set; }
        public string Comment { get; set; }
        public string HoldComment { get; set; }
        public decimal Total { get; set; }
        public string Ref { get; set; }

        #endregion
    }
}
