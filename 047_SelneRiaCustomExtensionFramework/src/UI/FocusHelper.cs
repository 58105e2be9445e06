/*
 * Attached property FocusOnLoaded: setting it to true makes a FrameworkElement take keyboard focus
 * when its Loaded event fires.
 */
using System.Windows;
using System.Windows.Controls;

namespace SelneRia.CustomExtension.Framework.UI
{
    public static class FocusHelper
    {
        public static readonly DependencyProperty FocusOnLoadedProperty =
            DependencyProperty.RegisterAttached("FocusOnLoaded", typeof(bool),
                typeof(FocusHelper), new UIPropertyMetadata(false, OnFocusOnLoadedPropertyChanged));

        public static bool GetFocusOnLoaded(DependencyObject obj)
        {
            return (bool)obj.GetValue(FocusOnLoadedProperty);
        }

        public static void SetFocusOnLoaded(DependencyObject obj, bool value)
        {
            obj.SetValue(FocusOnLoadedProperty, value);
        }        

        private static void OnFocusOnLoadedPropertyChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var element = d as FrameworkElement;
            // Elements that are not FrameworkElements have no Loaded event here and are ignored.
            if (element == null)
            {
                return;
            }

            // Only a change to true acts. Each such change adds one Loaded handler, and switching
            // back to false removes none.
            if ((bool)e.NewValue)
            {
                element.Loaded += Element_Loaded;
            }
        }

        private static void Element_Loaded(object sender, RoutedEventArgs e)
        {
            var element = sender as FrameworkElement;
            if (element == null)
            {
                return;
            }
            // Focus runs each time Loaded fires, so the element takes focus again whenever it is
            // reloaded.
            element.Focus();
        }
    }
}
