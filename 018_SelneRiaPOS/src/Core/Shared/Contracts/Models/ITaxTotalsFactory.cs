/*
 * Extends IFactory, not ICacheableFactory, for tax totals. It adds a full fetch by ID and a lookup
 * of every total that belongs to one batch number.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;
using System.Collections.Generic;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata(
        "ITaxTotalsFactory",
        "ITaxTotalsFactory",
        "3e3893e8-3510-4089-b144-f6bb443221f6",
        true,
        false,
        "Factory")]
    public interface ITaxTotalsFactory : IFactory<ITaxTotals>
    {
        ITaxTotals GetFullByID(int id);

        IEnumerable<ITaxTotals> GetCollectionByBatchNumber(int batchNumber);
    }
}
