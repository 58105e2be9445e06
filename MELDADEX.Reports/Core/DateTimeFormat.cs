/*
 * Computes report period boundaries from a cached day. That day is captured when the type
 * initializes and changes only when SetUpDateTimes runs, so a process that runs past midnight must
 * call it again before the periods move. Every getter derives its date from that cached day, and
 * GetPeriod maps a token to the matching getter.
 */
using System;
using System.Globalization;

namespace MELDADEX.Reports.Core
{
    /// <summary>
    /// The named periods of report date filters (today, this week, last month ...), as dates
    /// (reports compare dates by day). SetUpDateTimes takes them from the current day.
    /// </summary>
    public static class DateTimeFormat
    {
        private static DateTime today = DateTime.Today;

        public static void SetUpDateTimes()
        {
            today = DateTime.Today;
        }

        public static DateTime GetDayStart() => today;
        public static DateTime GetDayEnd() => today;
        public static DateTime GetYestStart() => today.AddDays(-1);
        public static DateTime GetYestEnd() => today.AddDays(-1);

        public static DateTime GetWeekStart()
        {
            // Counts the days since the culture's first weekday, kept in 0 to 6 by adding 7 before
            // the modulo; e.g. Wednesday (3) with Monday first (1) gives 2, so the week began two
            // days earlier.
            int offset = ((int)today.DayOfWeek - (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek + 7) % 7;
            return today.AddDays(-offset);
        }

        public static DateTime GetWeekEnd() => GetWeekStart().AddDays(6);
        public static DateTime GetLastWeekStart() => GetWeekStart().AddDays(-7);
        public static DateTime GetLastWeekEnd() => GetWeekStart().AddDays(-1);
        public static DateTime GetMonthStart() => new DateTime(today.Year, today.Month, 1);
        /// <summary>
        /// Going one month past the first and back a day lands on the month's last day, e.g. 1
        /// March less one day is 28 or 29 February.
        /// </summary>
        public static DateTime GetMonthEnd() => GetMonthStart().AddMonths(1).AddDays(-1);
        public static DateTime GetLastMonthStart() => GetMonthStart().AddMonths(-1);
        /// <summary>
        /// The day before this month's first day is last month's end, whatever its length.
        /// </summary>
        public static DateTime GetLastMonthEnd() => GetMonthStart().AddDays(-1);
        public static DateTime GetYearStart() => new DateTime(today.Year, 1, 1);
        public static DateTime GetYearEnd() => new DateTime(today.Year, 12, 31);
        public static DateTime GetLastYearStart() => GetYearStart().AddYears(-1);
        public static DateTime GetLastYearEnd() => GetYearStart().AddDays(-1);

        /// <summary>
        /// The date a token such as "&lt;Today&gt;" or "&lt;LastMonthEnd&gt;" names; null for other text.
        /// </summary>
        public static DateTime? GetPeriod(string token)
        {
            // Surrounding spaces and case are ignored, so " <Today> " matches; null and unknown
            // text fall through to null.
            switch ((token ?? string.Empty).Trim().ToLowerInvariant())
            {
                case "<today>": return GetDayStart();
                case "<yesterday>": return GetYestStart();
                case "<weekstart>": return GetWeekStart();
                case "<weekend>": return GetWeekEnd();
                case "<lastweekstart>": return GetLastWeekStart();
                case "<lastweekend>": return GetLastWeekEnd();
                case "<monthstart>": return GetMonthStart();
                case "<monthend>": return GetMonthEnd();
                case "<lastmonthstart>": return GetLastMonthStart();
                case "<lastmonthend>": return GetLastMonthEnd();
                case "<yearstart>": return GetYearStart();
                case "<yearend>": return GetYearEnd();
                case "<lastyearstart>": return GetLastYearStart();
                case "<lastyearend>": return GetLastYearEnd();
                default: return null;
            }
        }
    }
}
