/*
 * Turns filter settings into text. Logic maps a logical-operator value to its SQL keyword, and
 * FormatValue renders a condition's value according to the column's type.
 */
namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Models.Table
{
    using System;
    using Enums;
    using MELDADEX.Store.PhysicalInventoryWpfDemo.DataAccess.Enums;

    public class FilterCommon
    {
        /// <summary>
        /// Gets the operator.
        /// </summary>
        /// <param name="logicalOperator">The logical operator.</param>
        /// <returns> <see cref="string"/></returns>
        public static string Logic(FilterLogicOperator logicalOperator)
        {
            // Any value other than AND, OR or NOT yields an empty string rather than an error.
            switch (logicalOperator)
            {
                case FilterLogicOperator.AND:
                    return "AND";

                case FilterLogicOperator.OR:
                    return "OR";

                case FilterLogicOperator.NOT:
                    return "NOT";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Formats the value.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="val">The value.</param>
        /// <param name="val2">The value 2.</param>
        /// <returns> <see cref="string"/></returns>
        public static string FormatValue(TableColumnModel column, object val, object val2)
        {
            // Text and Code values are wrapped in single quotes, so abc shows as 'abc'. A null
            // value in any case falls through to the empty string at the end.
            switch (column.Type)
            {
                case TableColumnType.Text:
                case TableColumnType.Code:
                    if (val != null)
                    {
                        return string.Format("'{0}'", val);
                    }

                    break;
                case TableColumnType.Date:
                case TableColumnType.Time:
                case TableColumnType.DateTime:
                    if (val != null)
                    {
                        // The d specifier gives the short date pattern of the current culture,
                        // dropping any time part of a DateTime.
                        return string.Format("{0:d}", val);
                    }

                    break;
                case TableColumnType.Option:
                    if (val != null)
                    {
                        // For Option columns the second argument is shown instead of the first,
                        // and only when the first is non-null.
                        return Convert.ToString(val2);
                    }

                    break;
            }

            return val != null ? val.ToString() : string.Empty;
        }
    }
}
