/*
 * Extends the cacheable factory for tenders with four lookups: a collection taking no arguments,
 * the first cash tender, the first tender, and the tenders for one batch number together with
 * their tender totals.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;
using System.Collections.Generic;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata(
        "ITenderFactory",
        "ITenderFactory",
        "3e3893e8-3510-4089-b144-f6bb443221f6",
        true,
        false,
        "Factory")]
    public interface ITenderFactory : ICacheableFactory<ITender>
    {
        IEnumerable<ITender> GetCollectionWithFalseInactive();

        ITender GetFirstCashTender();

        ITender GetFirstTender();

        IEnumerable<ITender> GetCollectionByBatchNumberWithTenderTotals(int batchNumber);
    }
}
