/*
 * Order factory that adds lookups by id, with or without closed orders and in full form, and lists
 * of recall orders by type, optionally narrowed to a customer.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    using System.Collections.Generic;
    using BaseClasses;
    using MetaData;

    [InterfaceMetadata("IOrderFactory",
                       "IOrderFactory",
                       "3e3893e8-3510-4089-b144-f6bb443221f6",
                       true,
                       false,
                       "Factory")]
    public interface IOrderFactory : IFactory<IOrder>, IReadOnlyFactory<IOrder>
    {
        IOrder GetByID(int id, bool withClosed);
        IOrder GetFullByID(int id);
        /// <summary>
        /// type is an int here, not the TransactionType enum on IOrder.Type, so callers pass a cast
        /// value.
        /// </summary>
        IEnumerable<IOrder> GetCollectionRecallOrdersByType(int type);
        IEnumerable<IOrder> GetCollectionRecallOrdersByTypeAndCustomerID(int type, int customerID);
    }
}
