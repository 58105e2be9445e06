/*
 * Reads the supplier item list as view models; includeAlias is false when omitted.
 */
using MELDADEX.Central.Manager.ViewModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface ISupplierItemQueries
    {
        Task<IEnumerable<SupplierItemListViewModel>> GetSupplierItemListByIdsAsync(bool includeAlias = false);
    }
}
