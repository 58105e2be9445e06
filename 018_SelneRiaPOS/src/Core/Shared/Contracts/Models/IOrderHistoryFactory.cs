/*
 * Order history factory with lookups keyed by order id: a full record, the last record, or every
 * record.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    using System.Collections.Generic;
    using BaseClasses;
    using MetaData;

    [InterfaceMetadata("IOrderHistoryFactory",
                       "IOrderHistoryFactory",
                       "3e3893e8-3510-4089-b144-f6bb443221f6",
                       true,
                       false,
                       "Factory")]
    public interface IOrderHistoryFactory : IFactory<IOrderHistory>, IReadOnlyFactory<IOrderHistory>
    {
        IOrderHistory GetFullByOrderID(int orderId);
        /// <summary>
        /// An order id can map to several histories, as GetCollectionByOrderID shows; this method
        /// returns a single one.
        /// </summary>
        IOrderHistory GetLastByOrderID(int orderID);
        IEnumerable<IOrderHistory> GetCollectionByOrderID(int orderId);
    }
}
