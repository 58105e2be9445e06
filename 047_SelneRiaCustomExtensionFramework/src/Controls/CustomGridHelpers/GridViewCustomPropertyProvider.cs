/*
 * Gives Telerik's persistence framework a custom "Columns" property for a RadGridView, so column
 * widths can be saved and restored. On save, ProvideValue turns each named column into a
 * ColumnProxy. On load, RestoreValue matches the proxies back to columns by unique name and copies
 * each width across. Column order, visibility and other column settings are not part of what this
 * provider stores.
 */
using System.Collections.Generic;
using Telerik.Windows.Controls;
using Telerik.Windows.Persistence.Services;

namespace SelneRia.CustomExtension.Framework.Controls.CustomGridHelpers
{
    public class GridViewCustomPropertyProvider : ICustomPropertyProvider
    {
        public CustomPropertyInfo[] GetCustomProperties()
        {
            // This is the only declared property. Its name must match the "Columns" checks in
            // ProvideValue and RestoreValue, which return null or do nothing for any other name.
            var result = new CustomPropertyInfo[]
            {
                new CustomPropertyInfo("Columns", typeof(List<ColumnProxy>))
            };
            return result;
        }

        public void InitializeObject(object context)
        {
        }

        public object InitializeValue(CustomPropertyInfo customPropertyInfo, object context)
        {
            return null;
        }

        public object ProvideValue(CustomPropertyInfo customPropertyInfo, object context)
        {
            var grid = context as RadGridView;
            if (customPropertyInfo.Name == "Columns")
            {
                var result = new List<ColumnProxy>();
                foreach (var column in grid.Columns)
                {
                    // Columns without a unique name are left out, because RestoreValue could never
                    // find them again by name.
                    if (string.IsNullOrWhiteSpace(column.UniqueName))
                    {
                        continue;
                    }
                    result.Add(new ColumnProxy
                    {
                        UniqueName = column.UniqueName,
                        Width = column.Width
                    });
                }
                return result;
            }
            return null;
        }

        public void RestoreValue(CustomPropertyInfo customPropertyInfo, object context, object value)
        {
            var grid = context as RadGridView;
            if (customPropertyInfo.Name == "Columns")
            {
                var columns = value as List<ColumnProxy>;
                if (columns != null)
                {
                    foreach (var buttonType in columns)
                    {
                        if (string.IsNullOrWhiteSpace(buttonType.UniqueName))
                        {
                            continue;
                        }

                        // A width is applied only when this lookup returns a column; if it returns
                        // null, the saved entry is passed over.
                        var column = grid.Columns[buttonType.UniqueName];
                        if (column != null)
                        {
                            column.Width = buttonType.Width;
                        }
                    }
                }
            }
        }
    }
}
