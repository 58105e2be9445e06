// Stand-in for Telerik UI for WPF: the event arguments of RadGridView.
using System;
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    public enum GridViewEditAction
    {
        Commit,
        Cancel,
    }

    public class SelectionChangeEventArgs : EventArgs
    {
        public SelectionChangeEventArgs(IList<object> removedItems, IList<object> addedItems)
        {
            RemovedItems = removedItems;
            AddedItems = addedItems;
        }

        public IList<object> AddedItems { get; }

        public IList<object> RemovedItems { get; }
    }

    public class GridViewSortingEventArgs : EventArgs
    {
        public GridViewSortingEventArgs(GridViewColumn column, SortingState oldSortingState, SortingState newSortingState)
        {
            Column = column;
            OldSortingState = oldSortingState;
            NewSortingState = newSortingState;
        }

        public GridViewColumn Column { get; }

        public SortingState OldSortingState { get; }

        public SortingState NewSortingState { get; set; }

        /// <summary>True keeps the grid's sort as it was.</summary>
        public bool Cancel { get; set; }
    }

    public class GridViewSortedEventArgs : EventArgs
    {
        public GridViewSortedEventArgs(GridViewColumn column)
        {
            Column = column;
        }

        public GridViewColumn Column { get; }
    }

    public class GridViewPreparingCellForEditEventArgs : EventArgs
    {
        public GridViewPreparingCellForEditEventArgs(GridViewColumn column, GridViewRow row, FrameworkElement editingElement)
        {
            Column = column;
            Row = row;
            EditingElement = editingElement;
        }

        public GridViewColumn Column { get; }

        public GridViewRow Row { get; }

        public FrameworkElement EditingElement { get; }

        /// <summary>True ends the edit at once.</summary>
        public bool Cancel { get; set; }
    }

    public class GridViewRowEditEndedEventArgs : EventArgs
    {
        public GridViewRow Row { get; set; }

        public object NewData { get; set; }

        /// <summary>The item's property values from before the edit, by property name.</summary>
        public IDictionary<string, object> OldValues { get; set; }

        public GridViewEditAction EditAction { get; set; }

        public GridViewEditOperationType EditOperationType { get; set; }

        /// <summary>Errors that the handler found; the row shows them.</summary>
        public IList<string> UserDefinedErrors { get; } = new List<string>();
    }

    public class EditorCreatedEventArgs : EventArgs
    {
        public EditorCreatedEventArgs(FrameworkElement editor)
        {
            Editor = editor;
        }

        public FrameworkElement Editor { get; }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public enum GridViewEditOperationType
    {
        None,
        Insert,
        Edit,
    }

    public class GridViewAddingNewEventArgs : EventArgs
    {
        /// <summary>The item to add; left null, the grid makes one.</summary>
        public object NewObject { get; set; }

        public bool Cancel { get; set; }
    }

    public class GridViewCellEditEndedEventArgs : EventArgs
    {
        public GridViewCellEditEndedEventArgs(GridViewColumn column, object item, GridViewEditAction editAction)
        {
            Column = column;
            Item = item;
            EditAction = editAction;
        }

        public GridViewColumn Column { get; }

        public object Item { get; }

        public GridViewEditAction EditAction { get; }
    }

    public class GridViewSelectedCellsChangedEventArgs : EventArgs
    {
        public GridViewSelectedCellsChangedEventArgs(IList<GridViewCellInfo> addedCells, IList<GridViewCellInfo> removedCells)
        {
            AddedCells = addedCells;
            RemovedCells = removedCells;
        }

        public IList<GridViewCellInfo> AddedCells { get; }

        public IList<GridViewCellInfo> RemovedCells { get; }
    }
}
