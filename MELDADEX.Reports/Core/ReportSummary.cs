using System.Collections.Generic;

namespace MELDADEX.Reports.Core
{
    /// <summary>
    /// The query parts of a report: statements to run first, an optional procedure, the tables
    /// (FROM and joins), the selection, the grouping, the sort order and the title.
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
    }
}
