/*
 * Extends the cacheable factory for tender denominations with a lookup of the denominations that
 * belong to one tender ID. The lookup returns IEnumerable, so callers get no list or count without
 * enumerating it.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;
using System.Collections.Generic;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata(
        "ITenderDenominationsFactory",
        "ITenderDenominationsFactory",
        "3e3893e8-3510-4089-b144-f6bb443221f6",
        true,
        false,
        "Factory")]
    public interface ITenderDenominationsFactory : ICacheableFactory<ITenderDenominations>
    {
        IEnumerable<ITenderDenominations> GetCollectionByTenderID(int tenderId);
    }
}
