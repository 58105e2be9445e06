/*
 * Gives the current machine's country name and a fixed list of countries with their phone calling
 * codes. GetCountryList builds a new list on every call, so a caller may change it without
 * affecting other callers. Country holds the member names used to bind that list.
 */
using System.Collections.Generic;
using System.Globalization;

namespace MELDADEX.APP.Common
{
    /// <summary>
    /// Facts about the machine the application runs on: its country, and the countries a phone
    /// number can be entered for.
    /// </summary>
    public static class SystemHelper
    {
        /// <summary>
        /// The member names of datCountryPhone, for binding lists.
        /// </summary>
        public static class Country
        {
            /// <summary>
            /// These strings must stay equal to datCountryPhone's member names, because binding
            /// looks members up by these names.
            /// </summary>
            public const string Name = "Name";
            public const string Code = "Code";
        }

        public static string CountryName
        {
            // RegionInfo.CurrentRegion follows the user's regional settings, and EnglishName gives
            // that country's name in English whatever the display language is.
            get { return RegionInfo.CurrentRegion.EnglishName; }
        }

        public static List<datCountryPhone> GetCountryList()
        {
            // The entries are sorted by name. Canada and the United States share the code "1", so
            // a calling code alone does not identify a country.
            return new List<datCountryPhone>
            {
                new datCountryPhone("Australia", "61"),
                new datCountryPhone("Austria", "43"),
                new datCountryPhone("Belgium", "32"),
                new datCountryPhone("Brazil", "55"),
                new datCountryPhone("Canada", "1"),
                new datCountryPhone("China", "86"),
                new datCountryPhone("Denmark", "45"),
                new datCountryPhone("France", "33"),
                new datCountryPhone("Germany", "49"),
                new datCountryPhone("India", "91"),
                new datCountryPhone("Ireland", "353"),
                new datCountryPhone("Italy", "39"),
                new datCountryPhone("Japan", "81"),
                new datCountryPhone("Mexico", "52"),
                new datCountryPhone("Netherlands", "31"),
                new datCountryPhone("New Zealand", "64"),
                new datCountryPhone("Norway", "47"),
                new datCountryPhone("Poland", "48"),
                new datCountryPhone("Portugal", "351"),
                new datCountryPhone("Singapore", "65"),
                new datCountryPhone("South Africa", "27"),
                new datCountryPhone("Spain", "34"),
                new datCountryPhone("Sweden", "46"),
                new datCountryPhone("Switzerland", "41"),
                new datCountryPhone("United Kingdom", "44"),
                new datCountryPhone("United States", "1"),
                new datCountryPhone("Vietnam", "84")
            };
        }
    }
}
