using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace MELDADEX.Reports.Core
{
    /// <summary>
    /// A column of a report: its SQL field or expression, its title, whether it aggregates and
    /// whether it is shown, how it filters, drills down, formats and totals.
    /// </summary>
    public class Column
    {
        public string FieldName { get; set; }

        public string Title { get; set; }

        public bool HasAggregateFunction { get; set; }

        public bool ColNotDisplayable { get; set; }

        public bool ColHidden { get; set; }

        public bool FilterDisabled { get; set; }

        public ColumnDataType DataType { get; set; }

        /// <summary>
        /// A SQL expression selected instead of FieldName, such as a CASE that names states.
        /// </summary>
        public string Formula { get; set; }

        public string DrillDownFieldName { get; set; }

        public string DrillDownReportName { get; set; }

        public string ColFormat { get; set; }

        /// <summary>
        /// The width in twips; the grid shows a ninth of it in pixels.
        /// </summary>
        public int ColWidth { get; set; }

        public ColumnGroupMethod GroupMethod { get; set; }

        public ColumnAlignment Alignment { get; set; }

        /// <summary>
        /// The filter field the report window made for this column (a MELDADEX.APP rrTableColumn).
        /// </summary>
        public object FilterColumn { get; set; }

        /// <summary>
        /// The alias the column's values come back under, which is the grid column's key: the title.
        /// </summary>
        public string FieldNameAlias => Title ?? string.Empty;

        /// <summary>
        /// The texts the formula's CASE gives, keyed by their WHEN condition: "CASE WHEN S=0 THEN
        /// 'Open' WHEN S=1 THEN 'Closed' END" gives {S=0: Open, S=1: Closed}.
        /// </summary>
        public SortedDictionary<string, string> ExtractedFormula
        {
            get
            {
                var values = new SortedDictionary<string, string>();
                if (string.IsNullOrEmpty(Formula))
                    return values;
                foreach (Match m in Regex.Matches(Formula, @"WHEN\s+(.+?)\s+THEN\s+'((?:[^']|'')*)'", RegexOptions.IgnoreCase | RegexOptions.Singleline))
                    values[m.Groups[1].Value] = m.Groups[2].Value.Replace("''", "'");
                return values;
            }
        }

        /// <summary>
        /// "field AS [Title]" (the formula where there is one), the alias numbered when an earlier
        /// column already took it: [Title2], [Title3] ...
        /// </summary>
        public string GetFieldNameDisplayable(string[] usedAliases)
        {
            var alias = FieldNameAlias;
            for (int i = 2; usedAliases.Contains(alias); i++)
                alias = FieldNameAlias + i;
            return (string.IsNullOrEmpty(Formula) ? FieldName : Formula) + " AS [" + alias.Replace("]", "]]") + "]";
        }
    }
}
