/*
 * Keeps a journal and, when constructed, copies the journal's transaction type into the receipt's
 * transaction type.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptData
{
    using SelneRia.POS.Core.Shared.Contracts.Models;

    internal class JournalReceiptData : ReceiptDataBase
    {
        #region Constants and Fields

        private readonly IJournal journal;

        #endregion

        #region Constructors and Destructors

        public JournalReceiptData(IJournal journal)
        {
            this.journal = journal;
            // This must come after the field assignment, because the Journal property just returns
            // that field.
            this.TransactionType = this.Journal.TransactionType;
        }

        #endregion

        #region Public Properties

        public IJournal Journal
        {
            get
            {
                return this.journal;
            }
        }

        #endregion
    }
}
