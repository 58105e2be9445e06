/*
 * Declares writes inside a caller-supplied transaction context for two GL account models,
 * Invoice_GLAccountModel and Batch_GLAccountModel.
 */
using System.Threading.Tasks;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IGLAccountCommand
    {
        Task<Invoice_GLAccountModel> InsertInv_GLAccAsync(IMeldadexTransactionContext context, Invoice_GLAccountModel invoice_GLAccountModel);
        Task UpdateInv_GLAccAsync(IMeldadexTransactionContext context, Invoice_GLAccountModel invoice_GLAccountModel);
        Task DeleteInv_GLAccAsync(IMeldadexTransactionContext context, int ID);
        Task<Batch_GLAccountModel> InsertAccountingAsync(IMeldadexTransactionContext context, Batch_GLAccountModel batch_GLAccountModel);
        /// <summary>
        /// Unlike the other updates in this interface, this one returns an int.
        /// </summary>
        Task<int> UpdateAccountingAsync(IMeldadexTransactionContext context, Batch_GLAccountModel batch_GLAccountModel);
        /// <summary>
        /// Takes the same Batch_GLAccountModel type as UpdateAccountingAsync.
        /// </summary>
        Task UpdateAccountingAmountAsync(IMeldadexTransactionContext context, Batch_GLAccountModel batch_GLAccount);
        /// <summary>
        /// These three deletes take only the transaction context, with no id or model to narrow
        /// them.
        /// </summary>
        Task DeleteDepartmentFromAccounting(IMeldadexTransactionContext context);
        Task DeleteTaxFromAccounting(IMeldadexTransactionContext context);
        Task DeleteTenderFromAccounting(IMeldadexTransactionContext context);
    }
}
