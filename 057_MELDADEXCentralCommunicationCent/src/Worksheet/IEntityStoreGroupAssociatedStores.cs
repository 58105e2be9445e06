/*
 * Reports whether an entity is primary and exposes a settable delegate that computes its store IDs
 * each time it is invoked.
 */
namespace MELDADEX.Central.Communication.Central.Worksheet
{
    using System;
    using System.Collections.Generic;

    public interface IEntityStoreGroupAssociatedStores
    {
        bool IsPrimaryEntity { get; }
        Func<IEnumerable<int>> Stores { get; set; }
    }
}
