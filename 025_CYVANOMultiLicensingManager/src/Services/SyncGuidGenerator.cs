/*
 * Builds a random Guid whose first three hex digits encode a store ID, so the store can be read
 * back from the Guid's string form.
 */
using System;
using CYVANO.MultiLicensingManager.Interfaces;

namespace CYVANO.MultiLicensingManager.Services
{
    public sealed class SyncGuidGenerator : ISyncGuidGenerator
    {
        /// <summary>
        /// 65535 shifted right by 4 gives 4095, or 0xFFF, the largest value that fits in three hex
        /// digits.
        /// </summary>
        ushort ISyncGuidGenerator.MaxStoreId => ushort.MaxValue >> 4; // or 4095;

        Guid ISyncGuidGenerator.GenerateSyncGuid(ushort storeId)
        {
            if (storeId > ((ISyncGuidGenerator)this).MaxStoreId)
            {
                throw new ArgumentException(string.Format("Store ID and be beteen 0 and {0} while it is {1}", ((ISyncGuidGenerator)this).MaxStoreId, storeId));
            }
            Guid guid = Guid.NewGuid();
            // Example: storeId 26 gives "1A", which is padded to "01A" and replaces the first
            // three characters of a new random Guid string.
            return Guid.Parse(storeId.ToString("X").PadLeft(3, '0') + guid.ToString().Substring(3));
        }
    }
}
