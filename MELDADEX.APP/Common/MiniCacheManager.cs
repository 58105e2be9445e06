using System;

namespace MELDADEX.APP.Common
{
    /// <summary>
    /// Factory class for creating a cache suitable for workgroup needs
    /// </summary>
    public static class MiniCacheManager
    {
        /// <summary>
        /// Creates a simple LRU cache with a size and keepalive.
        /// </summary>
        /// <param name="name">Cache name for identification</param>
        /// <param name="size">Max number of items to remote.  Use 0 for unlimited cache size.</param>
        /// <param name="keepalive">Max number of minutes to keep an entry (0 = unlimited time)</param>
        public static MiniCache Create(string name, int size, int keepalive)
        {
            // size and keepalive are passed through unchanged: a negative size acts as 0,
            // keepalive is in minutes, and both zero yields a 10-item limit.
            return new MiniCache(size, keepalive);
        }


        /// <summary>
        /// Returns the key to use based on type.  Checks for a "Number" attribute, using
        /// full typename if not found.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetKey(Type type)
        {
            // inherit is false, so only a NumberAttribute declared on the type itself counts, not
            // one on a base class.
            object[] Numbers = type.GetCustomAttributes(typeof(NumberAttribute), false);

            // The first NumberAttribute wins, and the key is its number as a decimal string, so it
            // equals GetKey(int) for the same number.
            if (Numbers.GetLength(0) > 0)
                return GetKey(((NumberAttribute)Numbers[0]).Number);

            return type.FullName;
        }

        /// <summary>
        /// Returns the key to use for the given object ID
        /// </summary>
        /// <param name="ID">Object ID</param>
        public static string GetKey(int ID)
        {
            return ID.ToString();
        }

        /// <summary>
        /// Returns the class name for a type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetShortKey(Type type)
        {
            // Name has no namespace, so same-named types in different namespaces share this key.
            return type.Name;
        }
    }
}
