using System.Collections.Generic;

using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// Contract for the ShippingAddressFactory entity
    /// </summary>
    [InterfaceMetadata("IShippingAddressFactory", "IShippingAddressFactory", "3e3893e8-3510-4089-b144-f6bb443221f6", true, false, "Factory")]
    public interface IShippingAddressFactory : IFactory<IShippingAddress>, IReadOnlyFactory<IShippingAddress>
    {
        /// <summary>
        /// This method fetches the shippingAddress object by searching for passed 'id'.
        /// </summary>
        /// <param name="id">ShippingAddress id to be searched</param>
        /// <returns>ShippingAddress object</returns>
        IShippingAddress GetFullByID(int id);

        /// <summary>
        /// This method returns shippingAddresses by using customerID
        /// </summary>
        /// <param name="customerID">Customer ID to found shipping addresses </param>
        /// <returns>returns list of shipping addresses</returns>
        IEnumerable<IShippingAddress> GetCollectionByCustomerID(int customerID);

        /// <summary>
        /// This method deletes the shippingAddress
        /// </summary>
        /// <param name="shippingAddress">The ShippingAddress to delete</param>
        /// <returns>Indicates wheather Shipping Address has been successfully deleted or not.</returns>
        bool Delete(IShippingAddress shippingAddress);
    }
}
