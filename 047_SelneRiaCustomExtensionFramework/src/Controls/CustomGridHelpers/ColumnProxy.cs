/*
 * Holds one grid column's unique name and width as a plain record, used when saving and restoring
 * grid layout.
 */
using Telerik.Windows.Controls;

namespace SelneRia.CustomExtension.Framework.Controls.CustomGridHelpers
{
    public class ColumnProxy
    {
        public string UniqueName { get; set; }

        public GridViewLength Width { get; set; }
    }
}
