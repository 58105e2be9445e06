/*
 * Bracket-quotes SQL identifiers and column titles so they can be embedded in statements, escaping
 * each closing bracket by doubling it. A name that is already bracketed is unwrapped first, so
 * quoting is not applied twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELDADEX.Central.Manager.Services.Extensions
{
    public static class SQLIdentifierExtension
    {
        /// <summary>
        /// Transform a string into a sql formatted column
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string ToSqlColumnNamedFormat(this string name)
        {
            if (string.IsNullOrEmpty(name))
                return name;

            // Each dot-separated part is quoted on its own, so "dbo.Sales" becomes
            // "[dbo].[Sales]"; null or empty input is returned unchanged.
            var splits = name.Split('.');
            var list = new List<string>();
            foreach (var item in splits)
            {
                list.Add(QuoteName(item));
            }
            return string.Join(".", list);
        }

        /// <summary>
        /// Transform column's Title to a displayable sql column
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string ToFormattedSqlColumnTitle(this string name)
        {
            if (string.IsNullOrEmpty(name))
                return name;

            return QuoteName(name);
        }

        private static string QuoteName(string name)
        {
            var trimmed = name.Trim();
            // "[a]]b]" is unwrapped to "a]b" and quoted again as "[a]]b]", the same text it
            // started as.
            if (trimmed.Length >= 2 && trimmed.StartsWith("[") && trimmed.EndsWith("]"))
                name = trimmed.Substring(1, trimmed.Length - 2).Replace("]]", "]");
            return $"[{name.Replace("]", "]]")}]";
        }
    }
}
