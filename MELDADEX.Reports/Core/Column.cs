using System.Linq;

namespace MELDADEX.Reports.Core
{
    /// <summary>
    /// A column of a report: its SQL field or expression, its title, whether it aggregates and
    /// whether it is shown.
    /// </summary>
    public class Column
    {
        public string FieldName { get; set; }

        public string Title { get; set; }

        public bool HasAggregateFunction { get; set; }

        public bool ColNotDisplayable { get; set; }

        /// <summary>
        /// The title as a SQL alias: [Title].
        /// </summary>
        public string FieldNameAlias => "[" + (Title ?? string.Empty).Replace("]", "]]") + "]";

        /// <summary>
        /// "field AS [Title]", the alias numbered when an earlier column already took it:
        /// [Title2], [Title3] ...
        /// </summary>
        public string GetFieldNameDisplayable(string[] usedAliases)
        {
            var alias = FieldNameAlias;
            for (int i = 2; usedAliases.Contains(alias); i++)
                alias = "[" + (Title ?? string.Empty).Replace("]", "]]") + i + "]";
            return FieldName + " AS " + alias;
        }
    }
}
