/*
 * Deletes, updates and inserts suppliers within a caller-supplied transaction, and checks a code
 * against a supplier id, returning an untyped object the caller must cast.
 */
using System.Threading.Tasks;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface ISupplierCommands
    {
        Task DeleteSupplierAsync(IMeldadexTransactionContext context, int supplierId);
        Task UpdateSupplierAsync(IMeldadexTransactionContext context, SupplierModel supplier);
        Task<SupplierModel> InsertSupplierAsync(IMeldadexTransactionContext context, SupplierModel supplier);
		Task<object> CheckExistedCode(IMeldadexTransactionContext context, int supplierId, string code);
		
	}
}
