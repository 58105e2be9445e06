/*
 * Adds to the generic IQueries reads a lookup that returns several shipping addresses for the
 * given CustID.
 */
using MELDADEX.Central.Models.Customer;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IShippingAddressQueries : IQueries<ShippingAddressModel>
    {
        Task<IEnumerable<ShippingAddressModel>> GetShippingAddressByAutoID(int CustID);
    }
}
