/*
 * Generic service queries plus the services for one id, returned as a List.
 */
using MELDADEX.Central.Models;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data.ShippingCarriers
{
    public interface IShippingServiceQueries : IQueries<ShippingServiceModel>
    {
        Task<List<ShippingServiceModel>> GetShippingServiceByCarrierAsync(int id);
    }
}
