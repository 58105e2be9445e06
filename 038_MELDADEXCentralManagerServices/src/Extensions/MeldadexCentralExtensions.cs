/*
 * Turns a captions table into option lists for titles, countries and states. Each public method
 * names a column and passes its flags to Values, which trims, filters, removes duplicates and
 * optionally sorts.
 */
using System;
using System.Data;
using System.Linq;

namespace MELDADEX.Central.Manager.Services.Extensions
{
    /// <summary>
    /// The entries the customer screen offers for titles, countries and states, taken from the
    /// values customers already hold (IMiscellaneousQueries.GetPromptsAndCaptionsAsync).
    /// </summary>
    public static class MeldadexCentralExtensions
    {
        public static string[] GetTitles(DataTable captions, bool addBlank, bool sorted, bool upperCase)
        {
            return Values(captions, "Title", addBlank, sorted, upperCase);
        }

        public static string[] GetCountries(DataTable captions, bool addBlank)
        {
            return Values(captions, "Country", addBlank, true, false);
        }

        public static string[] GetStates(DataTable captions, bool addBlank)
        {
            return Values(captions, "State", addBlank, true, false);
        }

        /// <summary>
        /// DBNull cells convert to empty text and are dropped, and duplicates that differ only in
        /// case keep the first spelling seen. Example: Title cells " mr", "Mr", "" and "dr", with
        /// sorted and addBlank set, give "", "dr", "mr". A column the table lacks throws from the
        /// row indexer.
        /// </summary>
        private static string[] Values(DataTable captions, string column, bool addBlank, bool sorted, bool upperCase)
        {
            var values = captions.Rows.Cast<DataRow>()
                .Select(r => Convert.ToString(r[column]).Trim())
                .Where(v => v.Length > 0)
                .Select(v => upperCase ? v.ToUpperInvariant() : v)
                .Distinct(StringComparer.OrdinalIgnoreCase);
            if (sorted)
            {
                values = values.OrderBy(v => v, StringComparer.OrdinalIgnoreCase);
            }
            return (addBlank ? new[] { string.Empty }.Concat(values) : values).ToArray();
        }
    }
}
