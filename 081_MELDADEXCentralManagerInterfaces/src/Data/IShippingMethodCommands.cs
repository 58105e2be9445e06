/*
 * Deletes by id, updates and inserts shipping methods within a caller-supplied transaction
 * context; the insert returns a ShippingMethodsModel.
 */
using System.Threading.Tasks;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IShippingMethodCommands
    {
        Task DeleteShippingMethodAsync(IMeldadexTransactionContext context, int Id);
        Task UpdateShippingMethodAsync(IMeldadexTransactionContext context, ShippingMethodsModel shippingMethods);
        Task<ShippingMethodsModel> InsertShippingMethodAsync(IMeldadexTransactionContext context, ShippingMethodsModel shippingMethods);
    }
}
