using System;
using System.Collections.Generic;

namespace MELDADEX.Central.POS.Extension.Transaction.Helpers
{
	/// <summary>
	/// This class contains a list of extension methods.
	/// </summary>
	public static class ExtensionMethods
	{
		/// <summary>
		/// Distincts the by.
		/// </summary>
		/// <typeparam name="TSource">The type of the t source.</typeparam>
		/// <typeparam name="TKey">The type of the t key.</typeparam>
		/// <param name="source">The source.</param>
		/// <param name="keySelector">The key selector.</param>
		/// <returns>IEnumerable&lt;TSource&gt;.</returns>
		public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
		{
			// This keeps the first element for each key in source order, using the default
			// equality comparer. It runs lazily, with a fresh set on each enumeration.
			HashSet<TKey> seenKeys = new HashSet<TKey>();
			foreach (TSource element in source)
			{
				if (seenKeys.Add(keySelector(element)))
				{
					yield return element;
				}
			}
		}
	}
}
