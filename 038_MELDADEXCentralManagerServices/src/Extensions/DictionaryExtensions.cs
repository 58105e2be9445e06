/*
 * Reads a value by key and falls back to the caller's default when the dictionary itself is null
 * or the key is absent.
 */
using System.Collections.Generic;

namespace MELDADEX.Central.Manager.Services.Extensions
{
    public static class DictionaryExtensions
    {
        public static TValue GetOrDefault<TKey, TValue>(
            this IDictionary<TKey, TValue> dict,
            TKey key,
            TValue defaultValue)
        {
            if (dict == null)
            {
                return defaultValue;
            }

            if (!dict.TryGetValue(key, out var value))
            {
                return defaultValue;
            }

            return value;
        }
    }
}
