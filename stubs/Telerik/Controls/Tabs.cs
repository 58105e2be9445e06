// Stand-in for Telerik UI for WPF: RadTabControl, RadTabItem and RadTreeViewItem, on the WPF TabControl, TabItem and TreeViewItem; DataControl (the base of RadListBox) on the WPF ListBox.
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public delegate void RadSelectionChangedEventHandler(object sender, RadSelectionChangedEventArgs e);

    public class RadSelectionChangedEventArgs : SelectionChangedEventArgs
    {
        public RadSelectionChangedEventArgs(RoutedEvent routedEvent, IList removedItems, IList addedItems)
            : base(routedEvent, removedItems, addedItems)
        {
        }
    }

    public class RadTabControl : TabControl
    {
        /// <summary>
        /// This is a plain CLR event raised only for this control's own selection, so selection
        /// changes of controls inside the tabs never reach its handlers. Telerik's RadTabControl
        /// raises a routed SelectionChanged that such nested changes bubble into.
        /// </summary>
        public new event RadSelectionChangedEventHandler SelectionChanged;

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            SelectionChanged?.Invoke(this, new RadSelectionChangedEventArgs(e.RoutedEvent, e.RemovedItems, e.AddedItems));
        }
    }

    public class RadTabItem : TabItem
    {
        private RoutedEventArgs pending;

        /// <summary>Called when the tab is selected or left; the base call tells the tab control.</summary>
        protected virtual void OnIsSelectedChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                base.OnSelected(pending);
            }
            else
            {
                base.OnUnselected(pending);
            }
        }

        protected override void OnSelected(RoutedEventArgs e)
        {
            pending = e;
            OnIsSelectedChanged(false, true);
        }

        protected override void OnUnselected(RoutedEventArgs e)
        {
            pending = e;
            OnIsSelectedChanged(true, false);
        }
    }

    public class RadTreeViewItem : TreeViewItem
    {
    }

    /// <summary>A list of items with a shared selection that a binding can reach: SelectedItems follows
    /// the list's own selection, and the list follows SelectedItems.</summary>
    public class DataControl : ListBox
    {
        private bool syncing;

        public DataControl()
        {
            SelectedItems.CollectionChanged += (s, e) => Sync(() =>
            {
                if (SelectionMode == SelectionMode.Single)
                {
                    SelectedItem = SelectedItems.LastOrDefault();
                    return;
                }
                base.SelectedItems.Clear();
                foreach (var item in SelectedItems)
                {
                    base.SelectedItems.Add(item);
                }
            });
        }

        public new System.Collections.ObjectModel.ObservableCollection<object> SelectedItems { get; } = new System.Collections.ObjectModel.ObservableCollection<object>();

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            Sync(() =>
            {
                foreach (var item in e.RemovedItems)
                {
                    SelectedItems.Remove(item);
                }
                foreach (var item in e.AddedItems)
                {
                    if (!SelectedItems.Contains(item))
                    {
                        SelectedItems.Add(item);
                    }
                }
            });
        }

        private void Sync(System.Action action)
        {
            if (syncing)
            {
                return;
            }
            syncing = true;
            try
            {
                action();
            }
            finally
            {
                syncing = false;
            }
        }
    }
}
