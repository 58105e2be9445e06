using System;
using System.Linq;

namespace MELDADEX.Reports.Core
{
    /// <summary>
    /// The report columns whose filter offers the rows of a lookup table (departments, categories,
    /// suppliers, cashiers) to choose from.
    /// </summary>
    public static class FillableColumnValuesHolder
    {
        private static readonly string[] FillableTables = { "Department", "Category", "Supplier", "Cashier" };

        /// <summary>
        /// For a column "Table.Field" of a lookup table, (table, field); null for any other column.
        /// </summary>
        public static Tuple<string, string> GetFillableTableAndColumnName(Column column)
        {
            if (!string.IsNullOrEmpty(column.Formula) || string.IsNullOrEmpty(column.FieldName))
                return null;
            var parts = column.FieldName.Replace("[", "").Replace("]", "").Split('.');
            if (parts.Length != 2)
                return null;
            var table = FillableTables.FirstOrDefault(t => t.Equals(parts[0].Trim(), StringComparison.OrdinalIgnoreCase));
            return table == null ? null : Tuple.Create(table, parts[1].Trim());
        }
    }
}
