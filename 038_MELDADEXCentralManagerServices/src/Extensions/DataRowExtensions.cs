/*
 * Builds a new T from a DataRow by matching each column name to a writable public property of T
 * and converting the cell to that property's type. Any conversion or assignment that throws is
 * swallowed, so the property keeps whatever value the parameterless constructor gave it.
 */
using System;
using System.Data;

namespace MELDADEX.Central.Manager.Services.Extensions
{
    public static class DataRowExtensions
    {
        public static T GetWorksheetContentObjectByDataRow<T>(this DataRow row)
            where T : new()
        {
            var t = new T();
            var p = (System.Reflection.PropertyInfo) null;
            foreach (DataColumn column in row.Table.Columns)
            {
                p = t.GetType().GetProperty(column.ColumnName);
                // Columns with no matching settable property, and DBNull cells, are skipped and
                // leave the property at its constructed value.
                if (p != null && p.CanWrite && row[column] != DBNull.Value)
                {
                    // se der erro o catch ignora
                    try
                    {
                        object safeValue;
                        // Convert.ChangeType cannot target Nullable<>, so for a property of type
                        // int? the cell is converted to int and then boxed into the property.
                        if (p.PropertyType.IsGenericType &&
                            p.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
                        {
                            safeValue = Convert.ChangeType(row[column], p.PropertyType.GetGenericArguments()[0]);
                        }
                        else
                        {
                            safeValue = Convert.ChangeType(row[column], p.PropertyType);
                        }

                        p.SetValue(t, safeValue);
                    }
                    catch
                    {
                    }
                }
            }

            return t;
        }
    }
}
