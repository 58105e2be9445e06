/*
 * Converts a byte-array timestamp to an unsigned 64-bit number.
 */
using System;
using System.Linq;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Utilities
{
    public static class DataMapping
    {
        public static ulong TimeStampToULong(byte[] timeStamp)
        {
            if (timeStamp.Length > 0)
            {
                // Cloning keeps the reversal from altering the caller's array. A non-empty array
                // shorter than 8 bytes makes ToUInt64 throw.
                var bytes = (byte[])timeStamp.Clone();
                Array.Reverse(bytes);
                return BitConverter.ToUInt64(bytes, 0);
            }
            return 0;
        }
    }
}
