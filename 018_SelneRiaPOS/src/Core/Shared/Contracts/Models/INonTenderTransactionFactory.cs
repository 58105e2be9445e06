/*
 * Factory contract for non-tender transactions: it joins the generic writable and read-only
 * factories for INonTenderTransaction and adds one lookup that returns a collection keyed by an
 * item id.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    using System.Collections.Generic;
    using BaseClasses;
    using MetaData;

    [InterfaceMetadata("INonTenderTransactionFactory",
                       "INonTenderTransactionFactory",
                       "3e3893e8-3510-4089-b144-f6bb443221f6",
                       true,
                       false,
                       "Factory")]
    public interface INonTenderTransactionFactory : IFactory<INonTenderTransaction>, IReadOnlyFactory<INonTenderTransaction>
    {
        IEnumerable<INonTenderTransaction> GetCollectionByItemID(int itemID);
    }
}
