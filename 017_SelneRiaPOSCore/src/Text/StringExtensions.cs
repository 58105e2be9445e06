/*
 * String helpers for cutting text to a given length with an optional suffix, removing spaces, and
 * checking whether text parses as a number.
 */
using System;
using System.Globalization;
using System.Threading;

namespace SelneRia.POS.Core.Text
{
    public static class StringExtensions
    {
        /// <summary>
        /// The arithmetic reduces to Substring(0, count - endings.Length) plus endings, so the
        /// result is exactly count characters. Example: "Hello World" with count 8 and "..." gives
        /// "Hello...". A string no longer than count comes back unchanged.
        /// </summary>
        public static string Reduce(this string s, int count, string endings)
        {
            if (count < endings.Length)
                throw new Exception("Failed to reduce to less then endings length.");

            int baseLength = s.Length;
            int tailLength = baseLength;

            if (!string.IsNullOrEmpty(endings))
                tailLength += endings.Length;

            if (count >= baseLength)
                return s;

            s = s.Substring(0, baseLength - tailLength + count);

            if (!string.IsNullOrEmpty(endings))
                s += endings;

            return s;
        }

        public static string Reduce(this string s, int count)
        {
            // Negative counts become 0, which turns any nonempty string into an empty one.
            return Reduce(s, Math.Max(0, count), "");
        }

        public static string RemoveSpaces(this string s)
        {
            return s.Replace(" ", "");
        }

        /// <summary>
        /// Spaces are removed first, so "1 000" counts as a number. Floating point uses
        /// NumberStyles.Any with the current UI culture; integers use int.TryParse with the current
        /// culture.
        /// </summary>
        public static bool IsNumber(this string s, bool floatpoint)
        {
            int result;
            double result2;

            var filtred = s.RemoveSpaces();
            if (floatpoint)
            {
                return double.TryParse(filtred, NumberStyles.Any, Thread.CurrentThread.CurrentUICulture, out result2);
            }
            else
            {
                return int.TryParse(filtred, out result);
            }
        }
    }
}
