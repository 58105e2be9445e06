/*
 * Order entry factory: beyond the generic factories it finds one entry by order id or by order and
 * item id, lists an order's entries, and deletes by model with a bool result.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    using System.Collections.Generic;
    using BaseClasses;
    using MetaData;

    [InterfaceMetadata("IOrderEntryFactory",
                       "IOrderEntryFactory",
                       "3e3893e8-3510-4089-b144-f6bb443221f6",
                       true,
                       false,
                       "Factory")]
    public interface IOrderEntryFactory : IFactory<IOrderEntry>, IReadOnlyFactory<IOrderEntry>
    {
        IOrderEntry GetByOrderID(int id);
        IOrderEntry GetByOrderIDAndItemID(int orderID, int itemID);
        IOrderEntry GetFullByOrderID(int id);
        /// <summary>
        /// isUseCurrentPrices defaults to false, so a call with only the order id uses that mode.
        /// </summary>
        IEnumerable<IOrderEntry> GetCollectionByOrderID(int orderID, bool isUseCurrentPrices = false);
        bool Delete(IOrderEntry orderEntry);
    }
}
