/*
 * Updates and inserts supplier discounts as SupplierDiscountModel within the caller's transaction;
 * delete takes a SupplierDiscountViewModel, the type the discount queries return.
 */
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface ISupplierDiscountCommands
    {
        Task UpdateSupplierDiscountAsync(IMeldadexTransactionContext context, SupplierDiscountModel suppDiscount);
        Task<SupplierDiscountModel> InsertSupplierDiscountAsync(IMeldadexTransactionContext context, SupplierDiscountModel suppDiscount);
        Task DeleteSupplierDiscountAsync(IMeldadexTransactionContext context, SupplierDiscountViewModel sDisc);
    }
}
