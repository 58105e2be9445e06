using System;

namespace MELDADEX.Communication.Core.Helpers
{
    /// <summary>
    /// Sync GUIDs as the central server's extensions make them: the first three hex digits name
    /// the store (central is 0), the rest is random. The store's sync client has its own, with
    /// the database look-ups (MELDADEX.SyncClientHelper.Helpers.SyncGuidHelpers).
    /// </summary>
    public static class SyncGuidHelpers
    {
        public static Guid GenerateSyncGuid(int storeId)
        {
            if (storeId < 0 || storeId > 4095)
            {
                throw new ArgumentOutOfRangeException(nameof(storeId), storeId, "The store ID has to be greater than -1 and lower than 4096.");
            }
            return Guid.Parse(storeId.ToString("x").PadLeft(3, '0') + Guid.NewGuid().ToString().Substring(3));
        }
    }
}
