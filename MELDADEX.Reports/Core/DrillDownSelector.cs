using System;
using System.Data.SqlClient;
using System.Linq;

namespace MELDADEX.Reports.Core
{
    /// <summary>
    /// Finds the record a report cell names, for the window to open its card.
    /// </summary>
    public static class DrillDownSelector
    {
        private static readonly string[] Tables = { "Item", "Department", "Category", "Customer" };

        /// <summary>
        /// For a drill-down field "Table.Field" of items, departments, categories or customers,
        /// the first record of the central database whose field holds the value; null for other
        /// fields or when none does.
        /// </summary>
        public static DrillDownData GetTableIdentifierByDrillDownColumnForCentral(string connectionString, string drillDownFieldName, object value)
        {
            var parts = (drillDownFieldName ?? string.Empty).Replace("[", "").Replace("]", "").Split('.');
            var table = parts.Length == 2 ? Tables.FirstOrDefault(t => t.Equals(parts[0].Trim(), StringComparison.OrdinalIgnoreCase)) : null;
            if (table == null)
                return null;
            var key = table == "Customer" ? "AutoID" : "ID";
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Open();
                var command = new SqlCommand($"SELECT {key} FROM [{table}] WHERE [{parts[1].Trim().Replace("]", "]]")}] = @value", connection);
                command.Parameters.AddWithValue("@value", value ?? DBNull.Value);
                var id = command.ExecuteScalar();
                if (id == null || id == DBNull.Value)
                    return null;
                return table == "Customer"
                    ? new DrillDownData { TableName = table, AutoID = Convert.ToInt32(id) }
                    : new DrillDownData { TableName = table, ID = Convert.ToInt32(id) };
            }
        }
    }
}
