// TEMPORARY: until 035's MELDADEX.SyncClientHelper project lands on main; removed then.
using System;

namespace MELDADEX.SyncClientHelper.Helpers
{
    public static class SyncGuidHelpers
    {
        public static int StoreId { get; set; }

        public static Guid GenerateSyncGuid(int storeId)
        {
            return Guid.Parse(string.Format("{0}{1}", storeId.ToString("x").PadLeft(3, '0'), Guid.NewGuid().ToString().Substring(3)));
        }

        public static Guid GenerateSyncGuidFromCurrentSettings()
        {
            return GenerateSyncGuid(StoreId);
        }
    }
}
