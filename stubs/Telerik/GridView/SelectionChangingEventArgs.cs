// Stand-in for Telerik UI for WPF: the arguments of RadGridView.SelectionChanging.
using System.Collections.Generic;
using System.ComponentModel;

namespace Telerik.Windows.Controls
{
    /// <summary>The rows a selection change adds and removes; setting Cancel undoes the rows it adds.</summary>
    public class SelectionChangingEventArgs : CancelEventArgs
    {
        public SelectionChangingEventArgs(IList<object> removedItems, IList<object> addedItems)
        {
            RemovedItems = removedItems;
            AddedItems = addedItems;
        }

        public IList<object> AddedItems { get; }

        public IList<object> RemovedItems { get; }
    }
}
