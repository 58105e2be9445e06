// Stand-in for Telerik UI for WPF: the event arguments of RadGridView.
using System;
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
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
        public GridViewSortingEventArgs(GridViewColumn column, SortingState newSortingState)
        {
            Column = column;
            NewSortingState = newSortingState;
        }

        public GridViewColumn Column { get; }

        /// <summary>The sort the click asks for; a handler may change it.</summary>
        public SortingState NewSortingState { get; set; }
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
        public GridViewPreparingCellForEditEventArgs(FrameworkElement editingElement)
        {
            EditingElement = editingElement;
        }

        public FrameworkElement EditingElement { get; }

        /// <summary>True ends the edit at once.</summary>
        public bool Cancel { get; set; }
    }

    public class GridViewRowEditEndedEventArgs : EventArgs
    {
        public object NewData { get; set; }

        /// <summary>The item's property values from before the edit, by property name.</summary>
        public IDictionary<string, object> OldValues { get; set; }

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
    }

    public class GridViewSelectedCellsChangedEventArgs : EventArgs
    {
        public GridViewSelectedCellsChangedEventArgs(IList<GridViewCellInfo> addedCells)
        {
            AddedCells = addedCells;
        }

        public IList<GridViewCellInfo> AddedCells { get; }
    }
}
