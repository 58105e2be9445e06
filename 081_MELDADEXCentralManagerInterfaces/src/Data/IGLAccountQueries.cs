/*
 * Declares GL account reads with no transaction context, most of them filtered by a store id.
 */
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Item;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IGLAccountQueries
    {
        Task<IEnumerable<Invoice_GLAccountModel>> GetInvoiceGLAccountDataAsync();
        Task<IEnumerable<DepartmentModel>> SelectDepartment(int StoreId);
        /// <summary>
        /// The only tender query here that takes no StoreId.
        /// </summary>
        Task<IEnumerable<TenderModel>> SelectTenderOpen();
        Task<IEnumerable<TenderModel>> SelectTender(int StoreId);
        Task<IEnumerable<ItemTaxModel>> SelectTax(int StoreId);
        Task<IEnumerable<Batch_GLAccountModel>> SelectAccountingDataAsync(int StoreID);
    }
}
