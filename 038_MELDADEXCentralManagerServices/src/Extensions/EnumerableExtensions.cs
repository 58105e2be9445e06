/*
 * Turns a sequence of T into a DataSet with a single DataTable. T's public properties become the
 * columns and each item becomes one row, with null property values stored as DBNull.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;

namespace MELDADEX.Central.Manager.Services.Extensions
{
    public static class EnumerableExtensions
    {
        public static DataSet ToDataSet<T>(this IEnumerable<T> list)
        {
            var type = typeof(T);
            var ds = new DataSet();
            var dt = new DataTable();

            ds.Tables.Add(dt);

            // Sets the column order. A property with DisplayAttribute Order uses that number; any
            // other property gets 1000 plus its declaration index. For example, if only the third
            // property has Order = 2, it comes first and the rest follow as 1000, 1001 in
            // declaration order.
            foreach (var prop in type.GetProperties().Select((pi, i)
                => System.Tuple.Create(
                    (pi.GetCustomAttributes(typeof(DisplayAttribute), true)
                        .FirstOrDefault() as DisplayAttribute)
                    ?.GetOrder()
                    ?? (i + 1000), pi))
                .OrderBy(tpl => tpl.Item1)
                .Select(tpl => tpl.Item2).ToArray())
            {
                var propertyTypeUnderlying = System.Nullable.GetUnderlyingType(prop.PropertyType)
                                             ?? prop.PropertyType;
                dt.Columns.Add(prop.Name, propertyTypeUnderlying);
            }

            foreach (var item in list)
            {
                var row = dt.NewRow();

                // Cells are set by column name, so the unsorted property order here does not
                // affect the column layout.
                foreach (var prop in type.GetProperties())
                {
                    row[prop.Name] = prop.GetValue(item, null) ?? System.DBNull.Value;
                }

                dt.Rows.Add(row);
            }

            return ds;
        }
    }
}
