using System;
using System.Globalization;
using MELDADEX.APP.DB;

namespace MELDADEX.Central.Models
{
    /// <summary>
    /// The Central lists' filter values (the grid's item filter, the wizards, the memorized reports):
    /// the value written after a column and its operator, or, for the LIKE '%v%' and blank tests
    /// the grid hands its condition to, the whole condition.
    /// </summary>
    public static class rrCFilterCommon
    {
        /// <param name="escape">True doubles the single quotes of a text value, for a query.</param>
        /// <param name="filter">Given for the conditions written whole (LikeAround, NotLikeArround,
        /// Blank, BlankString).</param>
        public static string FormatValue(rrFilterComparisionOperator oper, rrTableColumn col, object val, object val2,
                                         bool escape, rrFilterConditionEdit filter = null)
        {
            string text = Text(val, escape);
            if (filter != null)
            {
                bool not = filter.LogicalNot;
                switch (oper)
                {
                    case rrFilterComparisionOperator.LikeAround:
                        return String.Format("{0} {1}LIKE '%{2}%'", col.Name, not ? "NOT " : "", text);
                    case rrFilterComparisionOperator.NotLikeArround:
                        return String.Format("{0} {1}LIKE '%{2}%'", col.Name, not ? "" : "NOT ", text);
                    case rrFilterComparisionOperator.Blank:
                    case rrFilterComparisionOperator.BlankString:
                        return String.Format(not ? "({0} IS NOT NULL AND {0} <> '')" : "({0} IS NULL OR {0} = '')", col.Name);
                }
            }
            if (val == null)
            {
                return String.Empty;
            }
            switch (oper)
            {
                case rrFilterComparisionOperator.LikeAfter:
                    return String.Format("'{0}%'", text);
                case rrFilterComparisionOperator.LikeBefore:
                    return String.Format("'%{0}'", text);
                case rrFilterComparisionOperator.Between:
                    return String.Format("{0} AND {1}", Value(col, val, text), Value(col, val2, Text(val2, escape)));
            }
            return Value(col, val, text);
        }

        private static string Value(rrTableColumn col, object val, string text)
        {
            switch (col.Type)
            {
                case rrTableColumnType.Text:
                case rrTableColumnType.Code:
                    return String.Format("'{0}'", text);
                case rrTableColumnType.Date:
                case rrTableColumnType.Time:
                case rrTableColumnType.DateTime:
                    return val is DateTime d ? String.Format("'{0:yyyy-MM-dd HH:mm:ss}'", d) : String.Format("'{0}'", text);
                case rrTableColumnType.Boolean:
                    return Convert.ToBoolean(val, CultureInfo.InvariantCulture) ? "1" : "0";
            }
            return text;
        }

        private static string Text(object val, bool escape)
        {
            string text = Convert.ToString(val, CultureInfo.InvariantCulture) ?? String.Empty;
            return escape ? text.Replace("'", "''") : text;
        }
    }
}
