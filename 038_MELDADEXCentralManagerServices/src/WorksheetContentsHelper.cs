using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.Services
{
    /// <summary>
    /// Puts the items a worksheet works on into a temporary table (their ID, and WSStoreID 0: for
    /// every store) on the given connection, and gives its name for the worksheet queries to join with.
    /// </summary>
    public static class WorksheetContentsHelper
    {
        public static Task<string> PrepareItemsForWorksheet(ItemModel[] items, SqlConnection connection, IMeldadexTransactionContext context)
        {
            var table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            foreach (var item in items ?? new ItemModel[0])
                table.Rows.Add(item.ID);
            return PrepareItemsForWorksheet(connection, table, context?.Transaction);
        }

        /// <summary>
        /// The ID of each row comes from the column mapped to ID, else from the first column.
        /// </summary>
        public static async Task<string> PrepareItemsForWorksheet(SqlConnection connection, DataTable items,
            SqlTransaction transaction = null, IEnumerable<SqlBulkCopyColumnMapping> mappings = null)
        {
            var tableName = "#WorksheetItems" + Guid.NewGuid().ToString("N");
            var source = mappings?.FirstOrDefault(m => string.Equals(m.DestinationColumn, "ID", StringComparison.OrdinalIgnoreCase))?.SourceColumn;
            var column = source != null ? items.Columns[source] : items.Columns[0];
            using (var command = new SqlCommand($"CREATE TABLE [{tableName}] ([ID] int NOT NULL, [WSStoreID] int NOT NULL DEFAULT 0)", connection, transaction))
                await command.ExecuteNonQueryAsync();
            foreach (DataRow row in items.Rows)
            {
                using (var command = new SqlCommand($"INSERT INTO [{tableName}] ([ID]) VALUES (@ID)", connection, transaction))
                {
                    command.Parameters.AddWithValue("@ID", row[column]);
                    await command.ExecuteNonQueryAsync();
                }
            }
            return tableName;
        }

        /// <summary>
        /// Copies the worksheet contents into a new temporary table with the same columns, on the
        /// transaction's connection, and gives the table's name; the worksheet commands insert
        /// the contents from it.
        /// </summary>
        public static async Task<string> PrepareForWorksheetContents(SqlTransaction transaction, DataTable contents)
        {
            var tableName = "#WorksheetContents" + Guid.NewGuid().ToString("N");
            var columns = contents.Columns.Cast<DataColumn>().ToArray();
            var definition = string.Join(", ", columns.Select(c => $"[{c.ColumnName}] {SqlTypeOf(c.DataType)} NULL"));
            using (var command = new SqlCommand($"CREATE TABLE [{tableName}] ({definition})", transaction.Connection, transaction))
                await command.ExecuteNonQueryAsync();
            var insert = $"INSERT INTO [{tableName}] ({string.Join(", ", columns.Select(c => $"[{c.ColumnName}]"))}) VALUES ({string.Join(", ", columns.Select((c, i) => "@p" + i))})";
            foreach (DataRow row in contents.Rows)
            {
                using (var command = new SqlCommand(insert, transaction.Connection, transaction))
                {
                    for (var i = 0; i < columns.Length; i++)
                        command.Parameters.AddWithValue("@p" + i, row[columns[i]] ?? DBNull.Value);
                    await command.ExecuteNonQueryAsync();
                }
            }
            return tableName;
        }

        private static string SqlTypeOf(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(int) || type == typeof(short) || type == typeof(byte) || type.IsEnum) return "int";
            if (type == typeof(long)) return "bigint";
            if (type == typeof(decimal)) return "decimal(19,4)";
            if (type == typeof(double) || type == typeof(float)) return "float";
            if (type == typeof(bool)) return "bit";
            if (type == typeof(DateTime)) return "datetime";
            if (type == typeof(Guid)) return "uniqueidentifier";
            return "nvarchar(max)";
        }
    }
}
