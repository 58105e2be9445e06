/*
 * Appends the platform newline to non-empty text; null or empty text becomes an empty string.
 */
using System;

namespace MELDADEX.Central.Manager.WinUI.Extensions
{
    public static class TextStringExtensions
    {
       public static string ToTextWithNewLineBreak(this string text) {
          return (string.IsNullOrEmpty(text) ? string.Empty : text + Environment.NewLine);
       }
    }
}
