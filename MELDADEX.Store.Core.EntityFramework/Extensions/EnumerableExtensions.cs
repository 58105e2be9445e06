using System;
using System.Collections.Generic;

namespace MELDADEX.Store.Core.EntityFramework.Extensions
{
    /// <summary>
    /// Work on each element of a sequence.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Runs the action on each element, in order.
        /// </summary>
        public static void Each<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var element in source)
            {
                action(element);
            }
        }
    }
}
