// Stand-in for Telerik UI for WPF: the sort descriptors of RadGridView.
using System.Collections.ObjectModel;
using System.ComponentModel;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace Telerik.Windows.Data
{
    public interface ISortDescriptor
    {
        ListSortDirection SortDirection { get; set; }
    }

    public class SortDescriptorCollection : ObservableCollection<ISortDescriptor>
    {
    }
}

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>Sorts on a column's sort member.</summary>
    public class ColumnSortDescriptor : ISortDescriptor
    {
        public GridViewColumn Column { get; set; }

        public ListSortDirection SortDirection { get; set; }
    }
}
