/*
 * Carries one accounts receivable transaction as plain column values with no behaviour. It ties an
 * amount to a customer, an order, a document, a tender and a cashier by bare integer IDs.
 */
using System;
using MELDADEX.Store.Core.EntityFramework.Enums;
using System.ComponentModel.DataAnnotations;

namespace MELDADEX.Store.Core.EntityFramework.Models
{
    /// <summary>
    /// A row of dbo.AR_Transaction: a sale charged to an account or a payment on account.
    /// </summary>
    public class ARTransactionModel : SynchronizableModel
    {
        [Key]
        public int ID { get; set; }
        public int UserID { get; set; }
        public int CustomerID { get; set; }
        public int OrderID { get; set; }
        public AccountDocumentType DocumentType { get; set; }
        public int DocumentID { get; set; }
        public decimal Amount { get; set; }
        public decimal Balance { get; set; }
        public int BatchNumber { get; set; }
        public int CashierID { get; set; }
        public int TenderID { get; set; }
        public int ReceivableID { get; set; }
        public string Reference { get; set; }
        public int Status { get; set; }
        public DateTime PostingDate { get; set; }
        /// <summary>
        /// PostingDate always holds a value, while PostedDate may stay null.
        /// </summary>
        public DateTime? PostedDate { get; set; }
    }
}
