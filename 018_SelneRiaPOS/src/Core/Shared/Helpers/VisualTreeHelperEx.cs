namespace SelneRia.POS.Core.Shared.Helpers
{
    using global::System.Windows;
    using global::System.Windows.Media;

    public static class VisualTreeHelperEx
    {
        /// <summary>
        /// The nearest visual parent of type T with the given name.
        /// </summary>
        public static T FindAncestor<T>(DependencyObject child, string name) where T : FrameworkElement
        {
            var parent = child == null ? null : VisualTreeHelper.GetParent(child);
            while (parent != null)
            {
                if (parent is T element && element.Name == name)
                {
                    return element;
                }
                parent = VisualTreeHelper.GetParent(parent);
            }
            return null;
        }

        /// <summary>
        /// The first visual descendant of type T with the given name, searched depth first.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string name) where T : FrameworkElement
        {
            for (int i = 0; parent != null && i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T element && element.Name == name)
                {
                    return element;
                }
                var found = FindChild<T>(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
