// Stand-in for Telerik UI for WPF: the visual tree helpers (ChildrenOfType, ParentOfType).
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public static class UIElementExtensions
    {
        /// <summary>Every visual descendant of type T, depth first.</summary>
        public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            if (element == null)
            {
                yield break;
            }
            var count = VisualTreeHelper.GetChildrenCount(element);
            for (var i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                if (child is T match)
                {
                    yield return match;
                }
                foreach (var descendant in ChildrenOfType<T>(child))
                {
                    yield return descendant;
                }
            }
        }

        /// <summary>
        /// The nearest ancestor of type T, through the visual tree and then the logical one, or null.
        /// A RadWindow of the stand-in is its own host window, so asked for its Window it gives itself.
        /// </summary>
        public static T ParentOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            var current = element == null ? null : GetParent(element);
            while (current != null)
            {
                if (current is T match)
                {
                    return match;
                }
                current = GetParent(current);
            }
            return element is WindowBase && element is T self ? self : null;
        }

        private static DependencyObject GetParent(DependencyObject element)
        {
            var parent = element is Visual || element is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetParent(element) : null;
            return parent ?? LogicalTreeHelper.GetParent(element);
        }
    }
}
