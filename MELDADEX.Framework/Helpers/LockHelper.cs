using System.Collections.Concurrent;

namespace MELDADEX.Framework.Helpers
{
    public static class LockHelper
    {
        private static readonly ConcurrentDictionary<string, object> locks = new ConcurrentDictionary<string, object>();

        /// <summary>
        /// One lock object per name, the same for every caller of the process.
        /// </summary>
        public static object Lock(string name)
        {
            return locks.GetOrAdd(name, _ => new object());
        }
    }
}
