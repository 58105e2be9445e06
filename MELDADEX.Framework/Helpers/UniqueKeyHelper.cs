using System;
using System.Text;

namespace MELDADEX.Framework.Helpers
{
    public static class UniqueKeyHelper
    {
        /// <summary>
        /// A random key of upper-case hex digits, as long as asked (the store key of a store).
        /// </summary>
        public static string GenerateUniqueKey(int length)
        {
            var key = new StringBuilder(length);
            while (key.Length < length)
            {
                key.Append(Guid.NewGuid().ToString("N").ToUpperInvariant());
            }
            return key.ToString(0, length);
        }
    }
}
