/*
 * Carries one journal entry for a register transaction: store, register, cashier, customer, batch
 * and transaction identifiers, time and type, receipt content in text and byte form, and a total.
 * Apart from JournalID, which reads and writes ID, every member is a plain auto-property with no
 * change notification. A second constructor builds a new entry from an existing one through the
 * CopyFrom extension.
 */
using SelneRia.POS.Core.Shared.Extensions;
namespace SelneRia.POS.Models.Transaction
{
	using System;
    using System.ComponentModel.Composition;
	using SelneRia.POS.Core.Shared.BaseClasses;
	using SelneRia.POS.Core.Shared.Contracts.Models;
	using SelneRia.POS.Core.Shared.Enumerations;

    /// <summary>
    /// Summary description for JournalModel.
    /// </summary>
    [Export(typeof(IJournal))]
    public class JournalModel : BaseModel, IJournal
    {
        /// <summary>
        /// No member has an initializer, so this leaves everything at its default and ID and
        /// JournalID start at 0.
        /// </summary>
        public JournalModel()
        {}

        /// <summary>
        /// A copy of the journal (its JournalExt row is written from it).
        /// </summary>
        public JournalModel(JournalModel journal)
        {
            this.CopyFrom(journal);
        }

        /// <summary>
        /// ID is the key, and JournalID is only another name for it, so setting either changes
        /// both.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        public int ID { get; set; }

        public int JournalID
        {
            get { return ID; }
            set { ID = value; }
        }

        public int StoreID { get; set; }

        public DateTime Time { get; set; }

        public TransactionType TransactionType { get; set; }

        public int ReferenceID { get; set; }

        public int CashierID { get; set; }

        public int CustomerID { get; set; }

        public int OrderHistoryID { get; set; }

        public int BatchNumber { get; set; }

        public string ReceiptText { get; set; }

        public Boolean Compressed { get; set; }

		/// <summary>
		/// Customer and CustomerID, like Cashier and CashierID, are separate properties that this
		/// class never keeps in step.
		/// </summary>
		public ICustomer Customer { get; set; }

        public ICashier Cashier { get; set; }

        public byte[] ReceiptCompressed { get; set; }

        public string PrinterNumber { get; set; }

        public int Register { get; set; }

        public string Receipt { get; set; }

        public string Number { get; set; }

        public string Page { get; set; }

        public string Zoom { get; set; }

        public int TransactionNumber { get; set; }

        public string CustomerName { get; set; }

        public decimal Total { get; set; }

        public string AccountNumber { get; set; }

        public int RegisterID { get; set; }

        public bool IsGift { get; set; }
    }
}
