namespace MELDADEX.Central.Manager.Services
{
    using MELDADEX.Central.Manager.Interfaces;
    using System;

    /// <inheritdoc/>
    public sealed class SyncGuidGenerator : ISyncGuidGenerator
    {
        /// <inheritdoc />
        ushort ISyncGuidGenerator.MaxStoreId => 0xFFF;

        /// <inheritdoc />
        Guid ISyncGuidGenerator.GenerateSyncGuid(ushort storeId)
        {
            // A store ID must fit in three hex digits, so the valid range is 0 to 4095.
            if (storeId > ((ISyncGuidGenerator) this).MaxStoreId)
                throw new ArgumentException($"Store ID and be beteen 0 and {((ISyncGuidGenerator)this).MaxStoreId} while it is {storeId}");
            var guid = Guid.NewGuid();
            // The first three hex characters of a new GUID are replaced by the store ID. For
            // example, store 26 becomes "01A" followed by the rest of the random GUID.
            return Guid.Parse(storeId.ToString("X").PadLeft(3, '0') + guid.ToString().Substring(3));
        }

        /// <summary>
        /// Generate unique Guid for an object. 
        /// </summary>
        /// <param name="storeId">Store ID to crypt in the Guid.</param>
        /// <returns>Generated Guid.</returns>
        public static Guid GenerateSyncGuid(ushort storeId = 0)
        {
            // This overload has no range check. A store ID above 0xFFF gives four hex digits and a
            // 37-character string, which Guid.Parse rejects.
            var guid = Guid.NewGuid();
            return Guid.Parse(storeId.ToString("X").PadLeft(3, '0') + guid.ToString().Substring(3));
        }

        /// <summary>
        /// Check if syncGuid was generated on central side.
        /// </summary>
        /// <param name="syncGuid">Guid to verify.</param>
        /// <returns>True if was, otherwise false.</returns>
        public static bool IsSyncGuidFromCentralSide(Guid syncGuid)
        {
            // Store ID 0 marks the central side.
            return syncGuid.ToString().Substring(0, 3) == "000";
        }
    }
}
