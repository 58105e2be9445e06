/*
 * Adds transactional insert, update and delete of shipping addresses to ICommands for the same
 * model; delete takes the whole model, not an id.
 */
using MELDADEX.Central.Models.Customer;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IShippingAddressCommands : ICommands<ShippingAddressModel>
    {
        Task<ShippingAddressModel> InsertAsync(IMeldadexTransactionContext context, ShippingAddressModel model);
        Task UpdateAsync(IMeldadexTransactionContext context, ShippingAddressModel model);
        Task DeleteAsync(IMeldadexTransactionContext context, ShippingAddressModel model);
    }
}
