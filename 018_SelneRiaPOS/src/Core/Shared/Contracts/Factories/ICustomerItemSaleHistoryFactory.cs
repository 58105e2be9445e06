/*
 * Read-only factory for customer item sale history with no save members: besides GetAll and
 * GetByID, it lists the history rows matching both an item ID and a customer ID.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.MetaData;
using System.Collections.Generic;
using SelneRia.POS.Core.Shared.BaseClasses;

namespace SelneRia.POS.Core.Shared.Contracts.Factories
{
    [InterfaceMetadata("ICustomerItemSaleHistoryFactory", "ICustomerItemSaleHistoryFactory", "70F41106-0E17-47A2-8BD0-07C07F96DC77", true, false, "Factory")]
    public interface ICustomerItemSaleHistoryFactory : IReadOnlyFactory<ICustomerItemSaleHistory>
    {
        IEnumerable<ICustomerItemSaleHistory> GetItemHistoryByItemIDAndCustomerID(int itemID, int customerID);
    }
}
