// Stand-in for Telerik UI for WPF: GridViewLength, a column width, the same as the DataGrid's DataGridLength.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public struct GridViewLength
    {
        private readonly DataGridLength length;

        private GridViewLength(DataGridLength length)
        {
            this.length = length;
        }

        public static implicit operator GridViewLength(DataGridLength length)
        {
            return new GridViewLength(length);
        }

        public static implicit operator DataGridLength(GridViewLength length)
        {
            return length.length;
        }
    }
}
