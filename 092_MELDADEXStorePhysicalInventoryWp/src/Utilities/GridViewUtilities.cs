/*
 * Adds an attached property for RadGridView. When it is set to true, the grid subscribes to
 * SelectionChanged and scrolls toward the selected row.
 */
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Utilities
{
    public class GridViewUtilities
    {
        public static readonly DependencyProperty ScrollSelectedIntoViewProperty =
            DependencyProperty.RegisterAttached("ScrollSelectedIntoView",
            typeof(bool), typeof(GridViewUtilities),
            new FrameworkPropertyMetadata(false,
                ScrollSelectedIntoViewPropertyChanged));

        public static bool GetScrollSelectedIntoView(DependencyObject obj)
        {
            return (bool)obj.GetValue(ScrollSelectedIntoViewProperty);
        }

        public static void SetScrollSelectedIntoView(DependencyObject obj,
            bool value)
        {
            obj.SetValue(ScrollSelectedIntoViewProperty, value);
        }
        private static void ScrollSelectedIntoViewPropertyChanged(
    DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast throws if the property is attached to anything other than a RadGridView.
            RadGridView c = (RadGridView)d;

            if ((bool)e.NewValue)
            {
                // Setting the value to true twice subscribes twice, so the handler then runs twice
                // per change.
                c.SelectionChanged += RadGridView_SelectionChanged;
            }
            else
            {
                c.SelectionChanged -= RadGridView_SelectionChanged;
            }
        }

        static void RadGridView_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            RadGridView grid = (RadGridView)sender;

            if (grid.SelectedItem != null)
            {
                // Estimates the row's offset as index times RowHeight, assuming uniform rows.
                // Example: index 12 with height 25 gives 300.
                double rowIndex =
                    grid.Items.IndexOf(grid.SelectedItem) * grid.RowHeight;

                // First throws if the grid has no scroll viewer yet, for example before its
                // template is applied.
                GridViewScrollViewer scroller = grid.ChildrenOfType<GridViewScrollViewer>().First();

                double scrollerOffset = scroller.VerticalOffset;

                double scrollerHeight = scroller.ViewportHeight;

                // Example: with offset 100 and viewport 200, a row at 320 lies past 300, so the
                // view scrolls to put it at the top. A row at 250 leaves the offset unchanged.
                if (rowIndex < scrollerOffset || rowIndex > scrollerOffset + scrollerHeight)
                {
                    scroller.ScrollToVerticalOffset(rowIndex);
                }
                else
                {
                    scroller.ScrollToVerticalOffset(scrollerOffset);
                }
            }

        }
    }
}
