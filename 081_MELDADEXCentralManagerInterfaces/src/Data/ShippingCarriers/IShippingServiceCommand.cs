/*
 * Generic service commands plus one transactional update of a carrier's shipping services together
 * with a set of store ids.
 */
using MELDADEX.Central.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data.ShippingCarriers
{
    public interface IShippingServiceCommand : ICommands<ShippingServiceModel>
    {
        Task UpdateShippingServiceAsync(IMeldadexTransactionContext context, IEnumerable<ShippingServiceModel> services, ShippingCarrierModel carrier, IEnumerable<int> stores);
    }
}
