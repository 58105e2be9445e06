using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using System;
using System.Windows.Forms;
using System.Reflection;


namespace MELDADEX.Central.Manager.WinUI
{
    public class LookupManager
    {
        /// <summary>
        /// Returns null when the dialog is cancelled or no row is picked, so callers must check for
        /// null.
        /// </summary>
        public T ViewLookupDialog<T>(DataSourceKind dsk, string basicFilter = null) where T : class, new()
        {
            var f = new GridForm(dsk, basicFilter);

            switch (dsk)
            {
                case DataSourceKind.Items_All:
                case DataSourceKind.Items_Combined:
                    f.Icon = Resources.ItemsIcon;
                    break;
                case DataSourceKind.Category:
                    f.Icon = Resources.Category_1_161;
                    break;
                case DataSourceKind.Department:
                    f.Icon = Resources.DepartmentsIcon;
                    break;
                case DataSourceKind.Supplier:
                    f.Icon = Resources.SupplierIcon;
                    break;
            }

            // The row is read as the dialog closes: a grid whose controller is disposed once the
            // form has closed (the items grid) lists no rows by the time ShowDialog returns.
            System.Collections.Generic.IDictionary<string, object> row = null;
            f.FormClosing += (s, e) => row = f.GetSelectedRow;
            var dialogResult = f.ShowDialog();

            if (dialogResult != DialogResult.OK || row == null)
            {
                return null;
            }

            var model = new T();

            foreach (var property in typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                // Only public writable properties named by a row key with a non-DBNull value are
                // set; the rest keep their values from new T().
                if (property.CanWrite && row.ContainsKey(property.Name)
                    && row[property.Name] != DBNull.Value)
                {

                    if (property.PropertyType == typeof(bool))
                    {
                        // Only the text "1" maps to true; "0", "True" or any other value gives
                        // false.
                        var check = (row[property.Name].ToString() == "1" ? true : false);
                        property.SetValue(model, check);
                   }
                    else
                    {
                        // The value is assigned unconverted, so its type must fit the property or
                        // SetValue throws; but a decimal property takes any number (the items
                        // list's Price and Cost, a UNION of money and float columns, read as double).
                        property.SetValue(model, property.PropertyType == typeof(decimal) ? Convert.ToDecimal(row[property.Name]) : row[property.Name]);
                   }

                }
            }
            return model;
        }
    }
}
