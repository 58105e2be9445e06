using System;

namespace MELDADEX.Store.Core.EntityFramework.Models
{
    /// <summary>
    /// A row of dbo.TransactionEntry: an item sold (positive quantity) or returned (negative) in a sale.
    /// </summary>
    public class TransactionEntryModel
    {
        public int Id { get; set; }
        public int TransactionNumber { get; set; }
        public int ItemID { get; set; }
        public DateTime TransactionTime { get; set; }
        public double Quantity { get; set; }
        public int ReturnReasonCodeID { get; set; }
    }
}
