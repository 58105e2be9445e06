/*
 * Invoice and credit-note reads: a list filtered by doc_type, one document by id, and its item and
 * charge lines. Both kinds of line come back as InvoiceItemChargeEntry and are keyed by InvoiceID.
 */
using MELDADEX.Central.Models.Invoice_CreditNotes;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data.Invoice_CreditNote
{
    public interface IInvoice_CreditNotesQueries
    {
        Task<IEnumerable<InvoiceModel>> GetInvoicesAsync(int doc_type);
        Task<InvoiceModel> GetInvoice_CreditNoteByIDAsync(int id);
        Task<IEnumerable<InvoiceItemChargeEntry>> GetItemEntryByIdAsync(int InvoiceID);
        Task<IEnumerable<InvoiceItemChargeEntry>> GetChargeEntryByIdAsync(int InvoiceID);
    }
}
