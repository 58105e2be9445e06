using System;
using System.Collections.Generic;
using System.Globalization;

namespace MELDADEX.Reports.Core
{
    /// <summary>
    /// A memorized report: its summary (the query parts), its columns and its saved filters.
    /// </summary>
    public class ReportDefinition
    {
        /// <summary>
        /// The database the report read last runs on (drill-downs look their records up there).
        /// </summary>
        public static string ConnectionString { get; set; }

        public ReportSummary Summary { get; set; } = new ReportSummary();

        public List<Column> Columns { get; set; } = new List<Column>();

        public List<Filter> Filters { get; set; } = new List<Filter>();

        /// <summary>
        /// The report's GROUP BY list, empty when it groups nothing.
        /// </summary>
        public string GetGroupByCriteria()
        {
            return Summary.GroupBy ?? string.Empty;
        }

        /// <summary>
        /// A saved filter limit as the column's value: a named period (&lt;Today&gt;,
        /// &lt;MonthStart&gt; ...) as its date, a number or date read in the current culture, a
        /// blank limit as DBNull; text that does not read as the column's type stays text.
        /// </summary>
        public object ExtractFieldValue(Column column, string text)
        {
            if (text == null || text.Trim().Length == 0)
                return DBNull.Value;
            var value = text.Trim();
            DateTime? period = DateTimeFormat.GetPeriod(value);
            if (period.HasValue)
                return period.Value;
            switch (column?.DataType)
            {
                case ColumnDataType.Int:
                case ColumnDataType.Date:
                case ColumnDataType.Time:
                    return int.TryParse(value, NumberStyles.Integer, CultureInfo.CurrentCulture, out int number) ? (object)number : text;
                case ColumnDataType.Double:
                    return double.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out double amount) ? (object)amount : text;
                case ColumnDataType.Datetime:
                    return DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime date) ? (object)date : text;
                case ColumnDataType.Bool:
                    return bool.TryParse(value, out bool flag) ? (object)flag : value == "1";
                default:
                    return text;
            }
        }
    }
}
