// Stand-in for Telerik UI for WPF: the RadGridView columns, built on the WPF DataGrid's columns.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    /// <summary>A grid column; it shows its CellTemplate, or else the text of its binding.</summary>
    public class GridViewColumn : DataGridBoundColumn
    {
        public static readonly DependencyProperty TagProperty = DependencyProperty.Register(
            nameof(Tag), typeof(object), typeof(GridViewColumn));

        public static readonly DependencyProperty CellTemplateProperty = DependencyProperty.Register(
            nameof(CellTemplate), typeof(DataTemplate), typeof(GridViewColumn));

        public static readonly DependencyProperty CellEditTemplateProperty = DependencyProperty.Register(
            nameof(CellEditTemplate), typeof(DataTemplate), typeof(GridViewColumn));

        public static readonly DependencyProperty HeaderCellStyleProperty = DependencyProperty.Register(
            nameof(HeaderCellStyle), typeof(Style), typeof(GridViewColumn), new PropertyMetadata((d, e) => ((GridViewColumn)d).headerCell.Style = (Style)e.NewValue));

        private readonly GridViewHeaderCell headerCell;
        private string uniqueName;

        public GridViewColumn()
        {
            headerCell = new GridViewHeaderCell(this);
            base.Header = headerCell;
        }

        public object Tag
        {
            get => GetValue(TagProperty);
            set => SetValue(TagProperty, value);
        }

        /// <summary>The header's content; the DataGrid shows it inside a GridViewHeaderCell.</summary>
        public new object Header
        {
            get => headerCell.Content;
            set => headerCell.Content = value;
        }

        public Style HeaderCellStyle
        {
            get => (Style)GetValue(HeaderCellStyleProperty);
            set => SetValue(HeaderCellStyleProperty, value);
        }

        public DataTemplate CellTemplate
        {
            get => (DataTemplate)GetValue(CellTemplateProperty);
            set => SetValue(CellTemplateProperty, value);
        }

        public DataTemplate CellEditTemplate
        {
            get => (DataTemplate)GetValue(CellEditTemplateProperty);
            set => SetValue(CellEditTemplateProperty, value);
        }

        /// <summary>The column's name; by default the path of its binding.</summary>
        /// <summary>The column's own command bindings.</summary>
        public System.Windows.Input.CommandBindingCollection CommandBindings { get; } = new System.Windows.Input.CommandBindingCollection();

        public string UniqueName
        {
            get => uniqueName ?? (Binding as Binding)?.Path?.Path;
            set => uniqueName = value;
        }

        public bool IsVisible
        {
            get => Visibility == Visibility.Visible;
            set => Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>The grid that holds the column.</summary>
        internal DataGrid Owner { get; set; }

        /// <summary>Focuses this column's cell in the grid's current row.</summary>
        public bool Focus()
        {
            var item = Owner?.CurrentItem;
            var cell = item == null ? null : GetCellContent(item)?.Parent as DataGridCell;
            return cell != null && cell.Focus();
        }

        public bool IsSortable
        {
            get => CanUserSort;
            set => CanUserSort = value;
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            if (CellTemplate != null)
            {
                return new ContentPresenter { ContentTemplate = CellTemplate, Content = dataItem };
            }
            // Every column without a CellTemplate shows its bound value as text, and editing below
            // always uses a TextBox. Telerik's GridViewDataColumn picks the display and editor by
            // data type, so a bool column shows and edits a check box.
            var text = new TextBlock { Margin = new Thickness(2, 0, 2, 0), VerticalAlignment = VerticalAlignment.Center };
            if (Binding != null)
            {
                BindingOperations.SetBinding(text, TextBlock.TextProperty, Binding);
            }
            return text;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            if (CellEditTemplate != null)
            {
                return new GridViewEditorPresenter { ContentTemplate = CellEditTemplate, Content = dataItem };
            }
            if (Binding == null || IsReadOnly)
            {
                return GenerateElement(cell, dataItem);
            }
            var box = new TextBox { BorderThickness = new Thickness(0) };
            BindingOperations.SetBinding(box, TextBox.TextProperty, Binding);
            return box;
        }

        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            (editingElement as TextBox)?.SelectAll();
            editingElement.Focus();
            return null;
        }
    }

    /// <summary>A column bound to a member of the row's item.</summary>
    public class GridViewBoundColumnBase : GridViewColumn
    {
        public Binding DataMemberBinding
        {
            get => Binding as Binding;
            set => Binding = value;
        }
    }

    public class GridViewDataColumn : GridViewBoundColumnBase
    {
    }

    /// <summary>A column with a button that shows or hides the row's details.</summary>
    public class GridViewToggleRowDetailsColumn : GridViewColumn
    {
        public GridViewToggleRowDetailsColumn()
        {
            IsReadOnly = true;
            CanUserSort = false;
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            var toggle = new ToggleButton { Content = "+", MinWidth = 20 };
            toggle.SetBinding(ToggleButton.IsCheckedProperty, new Binding(nameof(DataGridRow.DetailsVisibility))
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(DataGridRow), 1),
                Converter = new DetailsVisibilityConverter(),
                Mode = BindingMode.TwoWay,
            });
            return toggle;
        }

        private sealed class DetailsVisibilityConverter : IValueConverter
        {
            public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return value is Visibility visibility && visibility == Visibility.Visible;
            }

            public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return value is bool isChecked && isChecked ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }

    /// <summary>A column with a check box that selects the row.</summary>
    public class GridViewSelectColumn : GridViewColumn
    {
        public GridViewSelectColumn()
        {
            IsReadOnly = true;
            CanUserSort = false;
        }

        /// <summary>
        /// Only the rows get check boxes and the header stays a plain header cell. Telerik's
        /// GridViewSelectColumn also puts a check box in the header that selects or clears all
        /// rows.
        /// </summary>
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            var check = new CheckBox { HorizontalAlignment = HorizontalAlignment.Center };
            check.SetBinding(ToggleButton.IsCheckedProperty, new Binding(nameof(DataGridRow.IsSelected))
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(DataGridRow), 1),
                Mode = BindingMode.TwoWay,
            });
            return check;
        }
    }

    /// <summary>The grid's columns, kept in step with the DataGrid's own column list.</summary>
    public class GridViewColumnCollection : ObservableCollection<GridViewColumn>
    {
        private readonly ObservableCollection<DataGridColumn> target;

        private readonly DataGrid owner;

        internal GridViewColumnCollection(DataGrid owner, ObservableCollection<DataGridColumn> target)
        {
            this.owner = owner;
            this.target = target;
        }

        /// <summary>The column with that UniqueName, or null.</summary>
        public GridViewColumn this[string uniqueName] => this.FirstOrDefault(c => c.UniqueName == uniqueName);

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (GridViewColumn column in e.OldItems)
                {
                    column.Owner = null;
                    target.Remove(column);
                }
            }
            if (e.NewItems != null)
            {
                foreach (GridViewColumn column in e.NewItems)
                {
                    column.Owner = owner;
                    if (!target.Contains(column))
                    {
                        target.Add(column);
                    }
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                target.Clear();
                foreach (var column in this)
                {
                    column.Owner = owner;
                    target.Add(column);
                }
            }
            base.OnCollectionChanged(e);
        }
    }
}
