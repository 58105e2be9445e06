/*
 * Holds small generic helpers. GetIndexOf returns the index of the first array element that meets
 * a condition, ToHashSet copies a sequence into a HashSet with an optional comparer, and As casts
 * an object to a chosen type.
 */
using System;
using System.Collections.Generic;

namespace MELDADEX.Central.Manager.Interfaces.Extensions
{
    public static class ArrayExtensions
    {
        public static int GetIndexOf<T>(this T[] array, Func<T, bool> condition)
        {
            // A null or empty array returns -1, the same as no match. For example, [3, 5, 7] with
            // the condition x > 4 returns 1.
            if (array == null || array.Length == 0)
            {
                return -1;
            }

            for (int i = 0; i < array.Length; i++)
            {
                if (condition(array[i]))
                {
                    return i;
                }
            }

            return -1;
        }
    }

    public static class EnumerableExtensions
    {
        public static HashSet<T> ToHashSet<T>(this IEnumerable<T> enumerable, IEqualityComparer<T> comparer = null)
        {
            var hs = comparer == null ? new HashSet<T>() : new HashSet<T>(comparer);

            foreach (var t in enumerable)
            {
                // Duplicates, as judged by the comparer or default equality, are dropped because
                // Add does not insert an existing element.
                hs.Add(t);
            }

            return hs;
        }
    }

    public static class GlobalExtensions
    {
        /// <summary>
        /// A plain cast: it throws InvalidCastException on a type mismatch, and
        /// NullReferenceException when a null is unboxed to a non-nullable value type.
        /// </summary>
        public static T As<T>(this object obj) => (T)obj;
    }
}
