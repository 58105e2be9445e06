/*
 * Receipt data wrapping one journal; the constructor copies the journal's transaction type, which
 * PrintSession uses to choose the template, so the journal must not be null.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData
{
    public class JournalReceiptData : ReceiptDataBase
    {
        private readonly IJournal journal;
        public JournalReceiptData(IJournal journal)
        {
            this.journal = journal;
            TransactionType = journal.TransactionType;            
        }

        public IJournal Journal
        {
            get { return journal; }
        }
    }
}
