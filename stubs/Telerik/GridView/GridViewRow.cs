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

    /// <summary>
    /// The content of a column's header; its style is the column's HeaderCellStyle. A bound column's
    /// header has a filter button that opens a StringFilterEditor.
    /// </summary>
    public class GridViewHeaderCell : ContentControl
    {
        private static readonly ControlTemplate CellTemplate = (ControlTemplate)System.Windows.Markup.XamlReader.Parse(
            "<ControlTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' TargetType='ContentControl'>" +
            "<DockPanel><ToggleButton x:Name='PART_FilterButton' DockPanel.Dock='Right' Content='&#x25BE;' Padding='2,0' Margin='4,0,0,0' />" +
            "<Popup x:Name='PART_FilterPopup' StaysOpen='False' PlacementTarget='{Binding ElementName=PART_FilterButton}' IsOpen='{Binding IsChecked, ElementName=PART_FilterButton, Mode=TwoWay}' />" +
            "<ContentPresenter VerticalAlignment='Center' /></DockPanel></ControlTemplate>");

        private StringFilterEditorHost filter;

        internal GridViewHeaderCell(GridViewColumn column)
        {
            Column = column;
            Template = CellTemplate;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var button = GetTemplateChild("PART_FilterButton") as ToggleButton;
            var popup = GetTemplateChild("PART_FilterPopup") as Popup;
            if (button == null || popup == null)
            {
                return;
            }
            button.Visibility = Column is GridViewBoundColumnBase bound && bound.DataMemberBinding != null ? Visibility.Visible : Visibility.Collapsed;
            button.Checked += (s, e) =>
            {
                if (filter == null && Column.Owner is RadGridView grid)
                {
                    filter = new StringFilterEditorHost(grid, Column);
                }
                popup.Child = filter?.Editor;
            };
        }

        public GridViewColumn Column { get; }

        public GridViewColumn DataColumn => Column;
    }

    /// <summary>Makes a column's filter editor and filters the grid on its text.</summary>
    internal sealed class StringFilterEditorHost
    {
        internal StringFilterEditorHost(RadGridView grid, GridViewColumn column)
        {
            Editor = new Telerik.Windows.Controls.Filtering.Editors.StringFilterEditor { MinWidth = 120 };
            Editor.TextChanged += (s, e) => grid.SetColumnFilter(column, Editor.Text);
            grid.OnFieldFilterEditorCreated(Editor);
        }

        internal Telerik.Windows.Controls.Filtering.Editors.StringFilterEditor Editor { get; }
    }

    /// <summary>The grid's scroll viewer.</summary>
    public class GridViewScrollViewer : ScrollViewer
    {
    }
}
