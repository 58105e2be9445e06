/*
 * Extends the cacheable factory for tax entries with a full fetch of one record by ID. It also
 * adds two collection lookups, one by transaction entry ID and one by transaction number.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;
using System.Collections.Generic;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata(
        "ITaxEntryFactory",
        "ITaxEntryFactory",
        "3e3893e8-3510-4089-b144-f6bb443221f6",
        true,
        false,
        "Factory")]
    public interface ITaxEntryFactory : ICacheableFactory<ITaxEntry>
    {
        ITaxEntry GetFullByID(int id);

        IEnumerable<ITaxEntry> GetCollectionByTransactionEntryID(int transactionEntryID);

        IEnumerable<ITaxEntry> GetCollectionByTransactionNumber(int transactionNumber);
    }
}
