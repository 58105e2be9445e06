/*
 * Updates or inserts sales tax models within the caller's transaction context; only the insert
 * returns a model.
 */
using System.Threading.Tasks;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface ISalesTaxesCommand
    {
        Task UpdateSalesTax(IMeldadexTransactionContext context, SalesTaxModel salesTaxes);
        Task<SalesTaxModel> InsertSalesTaxAsync(IMeldadexTransactionContext context, SalesTaxModel salesTaxes);
    }
}
