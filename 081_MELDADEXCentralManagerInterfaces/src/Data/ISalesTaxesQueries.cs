/*
 * Reads sales taxes and checks whether another sales tax matches a code and description, given the
 * id of the one being checked.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface ISalesTaxesQueries
    {
        Task<IEnumerable<SalesTaxModel>> GetSalesTaxes();
        Task<SalesTaxModel> GetSalesTaxByIDAsync(int SalesTaxID);
        Task<bool> HasOtherSalesTaxWithCodeAndDescAsync(int SalesTaxId, string code, string description);
    }
}
