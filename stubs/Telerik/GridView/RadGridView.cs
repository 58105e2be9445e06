// Stand-in for Telerik UI for WPF: RadGridView, built on the WPF DataGrid.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>The DataGrid-based grid that RadGridView is.</summary>
    public class GridViewDataControl : DataGrid
    {
    }

    public class RadGridView : GridViewDataControl
    {
        /// <summary>
        /// The template holds only the column headers, the rows and the scroll bars. There is no
        /// group panel above the headers, which RadGridView shows by default for dragging column
        /// headers to group by.
        /// </summary>
        private static readonly ControlTemplate GridTemplate = (ControlTemplate)System.Windows.Markup.XamlReader.Parse(
            "<ControlTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' " +
            "xmlns:gv='clr-namespace:Telerik.Windows.Controls.GridView;assembly=Telerik.Windows.Controls' TargetType='DataGrid'>" +
            "<Border Background='{TemplateBinding Background}' BorderBrush='{TemplateBinding BorderBrush}' BorderThickness='{TemplateBinding BorderThickness}' Padding='{TemplateBinding Padding}'>" +
            "<gv:GridViewScrollViewer x:Name='DG_ScrollViewer' Focusable='False' CanContentScroll='True'><gv:GridViewScrollViewer.Template>" +
            "<ControlTemplate TargetType='ScrollViewer'><Grid><Grid.ColumnDefinitions><ColumnDefinition Width='*' /><ColumnDefinition Width='Auto' /></Grid.ColumnDefinitions>" +
            "<Grid.RowDefinitions><RowDefinition Height='Auto' /><RowDefinition Height='*' /><RowDefinition Height='Auto' /></Grid.RowDefinitions>" +
            "<DataGridColumnHeadersPresenter x:Name='PART_ColumnHeadersPresenter' />" +
            "<ScrollContentPresenter x:Name='PART_ScrollContentPresenter' Grid.Row='1' CanContentScroll='{TemplateBinding CanContentScroll}' />" +
            "<ScrollBar x:Name='PART_VerticalScrollBar' Grid.Row='1' Grid.Column='1' Orientation='Vertical' Maximum='{TemplateBinding ScrollableHeight}' ViewportSize='{TemplateBinding ViewportHeight}' " +
            "Value='{Binding VerticalOffset, Mode=OneWay, RelativeSource={RelativeSource TemplatedParent}}' Visibility='{TemplateBinding ComputedVerticalScrollBarVisibility}' />" +
            "<ScrollBar x:Name='PART_HorizontalScrollBar' Grid.Row='2' Orientation='Horizontal' Maximum='{TemplateBinding ScrollableWidth}' ViewportSize='{TemplateBinding ViewportWidth}' " +
            "Value='{Binding HorizontalOffset, Mode=OneWay, RelativeSource={RelativeSource TemplatedParent}}' Visibility='{TemplateBinding ComputedHorizontalScrollBarVisibility}' />" +
            "</Grid></ControlTemplate></gv:GridViewScrollViewer.Template><ItemsPresenter /></gv:GridViewScrollViewer></Border></ControlTemplate>");

        private readonly Dictionary<GridViewColumn, string> filters = new Dictionary<GridViewColumn, string>();
        private readonly Dictionary<object, Dictionary<string, object>> oldValues = new Dictionary<object, Dictionary<string, object>>();
        private bool applyingSort;

        public RadGridView()
        {
            Columns = new GridViewColumnCollection(this, base.Columns);
            SortDescriptors = new SortDescriptorCollection();
            SortDescriptors.CollectionChanged += (s, e) => ApplySortDescriptors();
            CanUserAddRows = false;
            // Row headers are hidden, so no row indicator column shows, while RadGridView shows
            // one by default.
            HeadersVisibility = DataGridHeadersVisibility.Column;
            Template = GridTemplate;
            base.SelectionChanged += OnBaseSelectionChanged;
            base.SelectedCellsChanged += OnBaseSelectedCellsChanged;
        }

        /// <summary>The grid's columns; each one is also a column of the underlying DataGrid.</summary>
        public new GridViewColumnCollection Columns { get; }

        public SortDescriptorCollection SortDescriptors { get; }

        public new GridViewRowDetailsVisibilityMode RowDetailsVisibilityMode
        {
            get => (GridViewRowDetailsVisibilityMode)base.RowDetailsVisibilityMode;
            set => base.RowDetailsVisibilityMode = (DataGridRowDetailsVisibilityMode)value;
        }

        public new GridViewColumn CurrentColumn
        {
            get => base.CurrentColumn as GridViewColumn;
            set => base.CurrentColumn = value;
        }

        /// <summary>The current cell as item and column.</summary>
        public GridViewCellInfo CurrentCellInfo
        {
            get => base.CurrentCell.IsValid ? new GridViewCellInfo(base.CurrentCell.Item, base.CurrentCell.Column as GridViewColumn) : null;
            set
            {
                if (value == null || value.Item == null || value.Column == null)
                {
                    base.CurrentCell = default(DataGridCellInfo);
                }
                else
                {
                    base.CurrentCell = new DataGridCellInfo(value.Item, value.Column);
                }
            }
        }

        /// <summary>The cell of the current item and column, when its row has been created.</summary>
        public new GridViewCell CurrentCell
        {
            get
            {
                var info = base.CurrentCell;
                if (!info.IsValid)
                {
                    return null;
                }
                var row = GetRowForItem(info.Item);
                return row?.Cells.FirstOrDefault(c => c.Column == info.Column);
            }
        }

        public new event EventHandler<SelectionChangeEventArgs> SelectionChanged;

        /// <summary>Raised as the selection changes, before SelectionChanged; a handler that cancels it takes the added rows out again.</summary>
        public event EventHandler<SelectionChangingEventArgs> SelectionChanging;

        public new event EventHandler<GridViewSelectedCellsChangedEventArgs> SelectedCellsChanged;

        public event EventHandler<GridViewRowEditEndedEventArgs> RowEditEnded;

        public event EventHandler<GridViewAddingNewEventArgs> AddingNewDataItem;

        public new event EventHandler<GridViewPreparingCellForEditEventArgs> PreparingCellForEdit;

        public event EventHandler<GridViewCellEditEndedEventArgs> CellEditEnded;

        public new event EventHandler<GridViewSortingEventArgs> Sorting;

        public event EventHandler<GridViewSortedEventArgs> Sorted;

        /// <summary>Raised when a column's filter editor is made; this stand-in shows no filter editors.</summary>
        public event EventHandler<EditorCreatedEventArgs> FieldFilterEditorCreated;

        /// <summary>Gives the commands that a key runs on the grid; with none, the key does what the DataGrid does with it.</summary>
        public IKeyboardCommandProvider KeyboardCommandProvider { get; set; }

        /// <summary>Selects the items, beside those already selected.</summary>
        public void Select(System.Collections.IEnumerable items)
        {
            foreach (var item in items)
            {
                if (!SelectedItems.Contains(item))
                {
                    SelectedItems.Add(item);
                }
            }
        }

        /// <summary>Scrolls the item at the index into view.</summary>
        public void BringIndexIntoView(int index)
        {
            if (index >= 0 && index < Items.Count)
            {
                ScrollIntoView(Items[index]);
            }
        }

        internal void OnFieldFilterEditorCreated(FrameworkElement editor)
        {
            FieldFilterEditorCreated?.Invoke(this, new EditorCreatedEventArgs(editor));
        }

        /// <summary>Keeps only the items whose value in the column contains the text (any case); an empty text drops the column's filter.</summary>
        internal void SetColumnFilter(GridViewColumn column, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                filters.Remove(column);
            }
            else
            {
                filters[column] = text;
            }
            Items.Filter = filters.Count == 0 ? (Predicate<object>)null : item => filters.All(f => Contains(f.Key, item, f.Value));
        }

        private static bool Contains(GridViewColumn column, object item, string text)
        {
            object value = item;
            var path = (column as GridViewBoundColumnBase)?.DataMemberBinding?.Path?.Path;
            if (!string.IsNullOrEmpty(path))
            {
                foreach (var name in path.Split('.'))
                {
                    value = value?.GetType().GetProperty(name)?.GetValue(value);
                }
            }
            return value != null && value.ToString().IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        /// <summary>The row of the item, when it has been created.</summary>
        public GridViewRow GetRowForItem(object item)
        {
            return item == null ? null : ItemContainerGenerator.ContainerFromItem(item) as GridViewRow;
        }

        public void ScrollIntoViewAsync(object item)
        {
            ScrollIntoViewAsync(item, null, null);
        }

        /// <summary>Scrolls the item into view, then hands its row to the callback once it is laid out.</summary>
        public void ScrollIntoViewAsync(object item, Action<FrameworkElement> scrollFinishedCallback)
        {
            ScrollIntoViewAsync(item, null, scrollFinishedCallback);
        }

        public void ScrollIntoViewAsync(object item, GridViewColumn column, Action<FrameworkElement> scrollFinishedCallback)
        {
            if (item == null)
            {
                return;
            }
            if (column != null)
            {
                ScrollIntoView(item, column);
            }
            else
            {
                ScrollIntoView(item);
            }
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() => scrollFinishedCallback?.Invoke(GetRowForItem(item))));
        }

        /// <summary>Reads the items again from the source.</summary>
        public void Rebind()
        {
            Items.Refresh();
        }

        /// <summary>Starts editing the current cell.</summary>
        public new bool BeginEdit()
        {
            return base.BeginEdit();
        }

        /// <summary>Asked before a row's edit is committed; false keeps the row in edit.</summary>
        public virtual bool CommitRowEdit(GridViewRow gridViewRow)
        {
            // Calling this commits nothing here. It only returns true and serves as the hook
            // OnRowEditEnding asks before a commit. In Telerik, CommitRowEdit commits the row's
            // pending edit and reports whether it succeeded.
            return true;
        }

        protected virtual void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            OnItemsCollectionChanged(Items, e);
        }

        protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            var commands = KeyboardCommandProvider?.ProvideCommandsForKey(e.Key)?.ToList();
            if (commands != null && commands.Count > 0)
            {
                foreach (var command in commands)
                {
                    if (command is System.Windows.Input.RoutedCommand routed)
                    {
                        if (routed.CanExecute(null, this))
                        {
                            routed.Execute(null, this);
                        }
                    }
                    else if (command.CanExecute(null))
                    {
                        command.Execute(null);
                    }
                }
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new GridViewRow();
        }

        /// <summary>Columns made from the items' properties are data columns, as the grid's own are.</summary>
        protected override void OnAutoGeneratingColumn(DataGridAutoGeneratingColumnEventArgs e)
        {
            e.Column = new GridViewDataColumn
            {
                DataMemberBinding = new System.Windows.Data.Binding(e.PropertyName),
                Header = e.PropertyName,
                IsReadOnly = e.Column.IsReadOnly,
            };
            base.OnAutoGeneratingColumn(e);
        }

        protected override void OnAutoGeneratedColumns(EventArgs e)
        {
            foreach (var column in base.Columns.OfType<GridViewColumn>().Where(c => !Columns.Contains(c)).ToList())
            {
                Columns.Add(column);
            }
            foreach (var column in Columns.Where(c => !base.Columns.Contains(c)).ToList())
            {
                Columns.Remove(column);
            }
            base.OnAutoGeneratedColumns(e);
        }

        protected override void OnBeginningEdit(DataGridBeginningEditEventArgs e)
        {
            base.OnBeginningEdit(e);
            var item = e.Row.Item;
            if (!e.Cancel && item != null && !oldValues.ContainsKey(item))
            {
                oldValues[item] = item.GetType().GetProperties()
                    .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                    .ToDictionary(p => p.Name, p => { try { return p.GetValue(item); } catch (Exception) { return null; } });
            }
        }

        protected override void OnPreparingCellForEdit(DataGridPreparingCellForEditEventArgs e)
        {
            base.OnPreparingCellForEdit(e);
            var args = new GridViewPreparingCellForEditEventArgs(e.EditingElement);
            PreparingCellForEdit?.Invoke(this, args);
            if (args.Cancel)
            {
                Dispatcher.BeginInvoke(new Action(() => CancelEdit(DataGridEditingUnit.Cell)));
            }
        }

        protected override void OnCellEditEnding(DataGridCellEditEndingEventArgs e)
        {
            base.OnCellEditEnding(e);
            if (!e.Cancel)
            {
                Dispatcher.BeginInvoke(new Action(() => CellEditEnded?.Invoke(this, new GridViewCellEditEndedEventArgs())));
            }
        }

        protected override void OnRowEditEnding(DataGridRowEditEndingEventArgs e)
        {
            base.OnRowEditEnding(e);
            var row = e.Row as GridViewRow;
            if (!e.Cancel && e.EditAction == DataGridEditAction.Commit && row != null && !CommitRowEdit(row))
            {
                e.Cancel = true;
                return;
            }
            if (e.Cancel)
            {
                return;
            }
            var item = e.Row.Item;
            oldValues.TryGetValue(item, out var old);
            oldValues.Remove(item);
            var args = new GridViewRowEditEndedEventArgs
            {
                NewData = item,
                OldValues = old ?? new Dictionary<string, object>(),
                EditOperationType = e.Row.IsNewItem ? GridViewEditOperationType.Insert : GridViewEditOperationType.Edit,
            };
            RowEditEnded?.Invoke(this, args);
            if (row != null)
            {
                row.ToolTip = args.UserDefinedErrors.Count > 0 ? string.Join(Environment.NewLine, args.UserDefinedErrors) : null;
            }
        }

        protected override void OnAddingNewItem(AddingNewItemEventArgs e)
        {
            base.OnAddingNewItem(e);
            var args = new GridViewAddingNewEventArgs();
            AddingNewDataItem?.Invoke(this, args);
            if (args.NewObject != null)
            {
                e.NewItem = args.NewObject;
            }
            if (args.Cancel)
            {
                Dispatcher.BeginInvoke(new Action(() => CancelEdit(DataGridEditingUnit.Row)));
            }
        }

        protected override void OnSorting(DataGridSortingEventArgs eventArgs)
        {
            var column = eventArgs.Column as GridViewColumn;
            var oldState = ToSortingState(eventArgs.Column.SortDirection);
            var newState = oldState == SortingState.None ? SortingState.Ascending
                : oldState == SortingState.Ascending ? SortingState.Descending : SortingState.None;
            var args = new GridViewSortingEventArgs(column, newState);
            Sorting?.Invoke(this, args);
            eventArgs.Handled = true;
            if (column == null)
            {
                return;
            }
            // Every header click replaces all sort descriptors, Shift held or not, so this path
            // only ever sorts by one column. RadGridView keeps the earlier columns' sorting and
            // adds the clicked one when Shift is held.
            SortDescriptors.Clear();
            if (args.NewSortingState != SortingState.None)
            {
                SortDescriptors.Add(new ColumnSortDescriptor
                {
                    Column = column,
                    SortDirection = args.NewSortingState == SortingState.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending,
                });
            }
            Sorted?.Invoke(this, new GridViewSortedEventArgs(column));
        }

        private static SortingState ToSortingState(ListSortDirection? direction)
        {
            return direction == null ? SortingState.None : direction == ListSortDirection.Ascending ? SortingState.Ascending : SortingState.Descending;
        }

        /// <summary>Puts the sort descriptors on the items' view and marks the sorted columns.</summary>
        private void ApplySortDescriptors()
        {
            if (applyingSort)
            {
                return;
            }
            applyingSort = true;
            try
            {
                foreach (var column in Columns)
                {
                    column.SortDirection = null;
                }
                Items.SortDescriptions.Clear();
                foreach (var descriptor in SortDescriptors)
                {
                    string member = null;
                    if (descriptor is ColumnSortDescriptor columnSort && columnSort.Column != null)
                    {
                        columnSort.Column.SortDirection = columnSort.SortDirection;
                        member = columnSort.Column.SortMemberPath;
                    }
                    if (!string.IsNullOrEmpty(member))
                    {
                        Items.SortDescriptions.Add(new SortDescription(member, descriptor.SortDirection));
                    }
                }
            }
            finally
            {
                applyingSort = false;
            }
        }

        private void OnBaseSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource == this)
            {
                var changing = new SelectionChangingEventArgs(e.RemovedItems.Cast<object>().ToList(), e.AddedItems.Cast<object>().ToList());
                SelectionChanging?.Invoke(this, changing);
                // Cancelling acts after the base selection has already changed. The added items
                // are taken out again, but the items the change removed are never put back.
                // Telerik raises SelectionChanging before the selection changes, so a cancel there
                // leaves the selection as it was.
                if (changing.Cancel)
                {
                    foreach (var item in changing.AddedItems) SelectedItems.Remove(item);
                    return;
                }
                SelectionChanged?.Invoke(this, new SelectionChangeEventArgs(e.RemovedItems.Cast<object>().ToList(), e.AddedItems.Cast<object>().ToList()));
            }
        }

        private void OnBaseSelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            // Only the base event's added cells are passed on and its removed cells are dropped,
            // while Telerik's event args report removed cells too.
            SelectedCellsChanged?.Invoke(this, new GridViewSelectedCellsChangedEventArgs(
                e.AddedCells.Select(c => new GridViewCellInfo(c.Item, c.Column as GridViewColumn)).ToList()));
        }
    }

    public enum GridViewRowDetailsVisibilityMode
    {
        Collapsed = DataGridRowDetailsVisibilityMode.Collapsed,
        Visible = DataGridRowDetailsVisibilityMode.Visible,
        VisibleWhenSelected = DataGridRowDetailsVisibilityMode.VisibleWhenSelected,
    }

    public enum SortingState
    {
        None,
        Ascending,
        Descending,
    }

    /// <summary>An item and a column of a grid.</summary>
    public class GridViewCellInfo
    {
        public GridViewCellInfo(object item, GridViewColumn column)
        {
            Item = item;
            Column = column;
        }

        public object Item { get; }

        public GridViewColumn Column { get; }
    }
}
