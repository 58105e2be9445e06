// Stand-in for Telerik UI for WPF: the rows, cells and header cells of RadGridView, built on the WPF DataGrid's.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewRow : DataGridRow
    {
        /// <summary>The row's cells that have been created, in column order.</summary>
        public IList<GridViewCell> Cells
        {
            get
            {
                return this.ChildrenOfType<DataGridCell>()
                    .Select(c => new GridViewCell(c))
                    .OrderBy(c => c.Column?.DisplayIndex ?? 0)
                    .ToList();
            }
        }
    }

    /// <summary>A grid cell: the DataGrid's cell seen through the Telerik members.</summary>
    public class GridViewCell
    {
        private readonly DataGridCell cell;

        internal GridViewCell(DataGridCell cell)
        {
            this.cell = cell;
        }

        public GridViewColumn Column => cell.Column as GridViewColumn;

        /// <summary>What the cell shows: the editor presenter while in edit.</summary>
        public object Content => cell.Content;

        public bool IsInEditMode => cell.IsEditing;

        public bool Focus()
        {
            return cell.Focus();
        }

        /// <summary>Ends the edit and keeps the new value.</summary>
        public bool CommitEdit()
        {
            var grid = ItemsControl.ItemsControlFromItemContainer(DataGridRow.GetRowContainingElement(cell)) as DataGrid;
            return grid != null && grid.CommitEdit(DataGridEditingUnit.Cell, true);
        }

        public override bool Equals(object obj)
        {
            return obj is GridViewCell other && other.cell == cell;
        }

        public override int GetHashCode()
        {
            return cell.GetHashCode();
        }
    }

    /// <summary>Holds a cell's editor while the cell is in edit.</summary>
    public class GridViewEditorPresenter : ContentPresenter
    {
    }

    /// <summary>The content of a column's header; its style is the column's HeaderCellStyle.</summary>
    public class GridViewHeaderCell : ContentControl
    {
        internal GridViewHeaderCell(GridViewColumn column)
        {
            Column = column;
        }

        public GridViewColumn Column { get; }

        public GridViewColumn DataColumn => Column;
    }

    /// <summary>The grid's scroll viewer.</summary>
    public class GridViewScrollViewer : ScrollViewer
    {
    }
}
