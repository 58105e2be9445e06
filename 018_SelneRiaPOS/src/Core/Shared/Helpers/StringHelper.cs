/*
 * Strips every character except ASCII letters, digits, underscore and period, so "a-b c.txt"
 * becomes "abc.txt".
 */
using System;
using System.Text.RegularExpressions;

namespace SelneRia.POS.Core.Shared.Helpers {
    public static class StringHelper {
        public static string RemoveSpecialCharacters(string stringValue) {
            return Regex.Replace(stringValue, @"[^a-zA-Z0-9_.]+", "", RegexOptions.Compiled);
        }
    }
}
