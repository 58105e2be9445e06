using System.Collections.Generic;

namespace MELDADEX.Reports.Core
{
    /// <summary>
    /// A memorized report: its summary (the query parts) and its columns.
    /// </summary>
    public class ReportDefinition
    {
        public ReportSummary Summary { get; set; } = new ReportSummary();

        public List<Column> Columns { get; set; } = new List<Column>();

        /// <summary>
        /// The report's GROUP BY list, empty when it groups nothing.
        /// </summary>
        public string GetGroupByCriteria()
        {
            return Summary.GroupBy ?? string.Empty;
        }
    }
}
