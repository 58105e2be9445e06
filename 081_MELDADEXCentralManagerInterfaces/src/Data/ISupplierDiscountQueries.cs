/*
 * Reads supplier discounts as view models for the supplier id passed in.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.ViewModels;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface ISupplierDiscountQueries
    {
        Task<IEnumerable<SupplierDiscountViewModel>> GetSupplierDiscountByIdsAsync(int suppID);
    }
}
