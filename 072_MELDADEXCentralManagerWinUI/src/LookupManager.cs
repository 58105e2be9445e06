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

            var dialogResult = f.ShowDialog();

            if (dialogResult != DialogResult.OK || f.GetSelectedRow == null)
            {
                return null;
            }

            var row = f.GetSelectedRow;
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
                        // SetValue throws.
                        property.SetValue(model, row[property.Name]);
                   }

                }
            }
            return model;
        }
    }
}
