/*
 * Two attached WPF properties that can be set from XAML. FocusOnLoaded gives an element keyboard
 * focus once it has loaded. SelectAllOnFocus selects all of a text box's content each time it gets
 * focus. Each property's change callback subscribes a shared static handler to the element's
 * event, and the handler finds the element again through the event's sender.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SelneRia.POS.Core.Shared.Helpers
{
    public static class FocusHelper
    {
        /// <summary>
        /// The default is false, and WPF runs the callback only when the value actually changes, so
        /// leaving it unset or setting false first subscribes nothing.
        /// </summary>
        public static readonly DependencyProperty FocusOnLoadedProperty = DependencyProperty.RegisterAttached(
            "FocusOnLoaded"
            , typeof(bool)
            , typeof(FocusHelper)
            , new UIPropertyMetadata(false, OnFocusOnLoadedPropertyChanged)
        );

        public static void SetFocusOnLoaded(DependencyObject obj, bool value)
        {
            obj.SetValue(FocusOnLoadedProperty, value);
        }

        public static bool GetFocusOnLoaded(DependencyObject obj)
        {
            return (bool)obj.GetValue(FocusOnLoadedProperty);
        }

        private static void OnFocusOnLoadedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as FrameworkElement;
            if (element == null) return;

            // Only a change to true is acted on. Elements that are not FrameworkElement are
            // ignored, because the Loaded event is needed.
            if ((bool)e.NewValue)
            {
                element.Loaded += Element_Loaded;
            }
        }

        /// <summary>
        /// One static handler serves every element, so the element to focus is taken from sender
        /// rather than stored anywhere.
        /// </summary>
        private static void Element_Loaded(object sender, RoutedEventArgs e)
        {
            var element = sender as FrameworkElement;
            if (element == null) return;
            element.Focus();
        }

        public static readonly DependencyProperty SelectAllOnFocusProperty = DependencyProperty.RegisterAttached(
            "SelectAllOnFocus"
            , typeof(bool)
            , typeof(FocusHelper)
            , new UIPropertyMetadata(false, OnSelectAllOnFocusPropertyChanged)
        );

        public static void SetSelectAllOnFocus(DependencyObject obj, bool value)
        {
            obj.SetValue(SelectAllOnFocusProperty, value);
        }

        public static bool GetSelectAllOnFocus(DependencyObject obj)
        {
            return (bool)obj.GetValue(SelectAllOnFocusProperty);
        }

        /// <summary>
        /// Only TextBoxBase elements (TextBox, RichTextBox) qualify. True adds the handler and
        /// false removes that same handler, and because the callback fires only on real changes,
        /// repeated true assignments don't stack subscriptions.
        /// </summary>
        private static void OnSelectAllOnFocusPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as TextBoxBase;
            if (element == null) return;

            if ((bool)e.NewValue)
            {
                element.GotFocus += GotFocus;
            }
            else
            {
                element.GotFocus -= GotFocus;
            }
        }

        /// <summary>
        /// This runs on every focus gain, whether it comes from a mouse click, the keyboard or
        /// code.
        /// </summary>
        private static void GotFocus(object sender, RoutedEventArgs e)
        {
            var element = sender as TextBoxBase;
            if (element != null) element.SelectAll();
        }
    }
}
