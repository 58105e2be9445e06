using System.Windows;
using System.Windows.Media;

namespace SelneRia.POS.Core.Shared.Helpers
{
    public static class UIHelper
    {
        /// <summary>
        /// Returns the nearest visual ancestor of type T, not counting child itself, or null at the
        /// root. child must be a Visual or Visual3D for VisualTreeHelper.GetParent.
        /// </summary>
        public static T FindVisualParent<T>(DependencyObject child)
          where T : DependencyObject
        {
            //get parent item
            DependencyObject parentObject = VisualTreeHelper.GetParent(child);

            //we've reached the end of the tree
            if (parentObject == null) return null;

            //check if the parent matches the type we're looking for
            T parent = parentObject as T;
            if (parent != null)
            {
                return parent;
            }
            else
            {
                //use recursion to proceed with next level
                return FindVisualParent<T>(parentObject);
            }
        }
    }
}
