/*
 * Generic carrier queries plus lookup of one carrier model by its name.
 */
using MELDADEX.Central.Models;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data.ShippingCarriers
{
    public interface IShippingCarrierQueries : IQueries<ShippingCarrierModel>
    {
        Task<ShippingCarrierModel> GetModelByNameAsync(string name);
    }
}
