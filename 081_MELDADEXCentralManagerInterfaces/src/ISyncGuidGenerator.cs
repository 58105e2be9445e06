/*
 * Declares sync GUID creation for a store ID, defaulting to 0, plus a MaxStoreId property.
 */
using System;

namespace MELDADEX.Central.Manager.Interfaces
{
    public interface ISyncGuidGenerator
    {
        Guid GenerateSyncGuid(ushort storeId = 0);

        ushort MaxStoreId { get; }
    }
}
