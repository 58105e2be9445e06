/*
 * Exposes whether an entity is primary and a settable function yielding integer store identifiers.
 */
using System;
using System.Collections.Generic;

namespace MELDADEX.Central.Models.Interface
{
    public interface IEntityStoreGroupAssociatedStores
    {
        bool IsPrimaryEntity { get; }
        Func<IEnumerable<int>> Stores { get; set; }
    }
}
