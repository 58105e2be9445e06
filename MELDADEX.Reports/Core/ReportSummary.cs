using System.Collections.Generic;

namespace MELDADEX.Reports.Core
{
    /// <summary>
    /// The query parts of a report: statements to run first, an optional procedure, the tables
    /// (FROM and joins), the selection, the grouping, the sort order and the title; and how the
    /// window groups and prints it.
    /// </summary>
    public class ReportSummary
    {
        public List<KeyValuePair<string, string>> PreQueries { get; set; } = new List<KeyValuePair<string, string>>();

        public string ProcedureCall { get; set; }

        public string TablesQueried { get; set; }

        public string SelCriteria { get; set; }

        public string GroupBy { get; set; }

        public string SortOrder { get; set; }

        public string ReportTitle { get; set; }

        /// <summary>
        /// The grid's group-by columns, comma-separated.
        /// </summary>
        public string GroupByColumns { get; set; }

        public bool DisplayLogo { get; set; }

        public string LogoFileName { get; set; }
    }
}
