/*
 * An attached string property that turns the culture name into an XmlLanguage and assigns it to
 * the FrameworkElement's Language, letting XAML choose the culture an element formats with.
 */
using System;
using System.Windows;
using System.Windows.Markup;

namespace SelneRia.POS.Core.Shared.Behaviors
{
    public class CultureBehavior
    {
        public static DependencyProperty CultureProperty =
            DependencyProperty.RegisterAttached("Culture", typeof(string), typeof(CultureBehavior), new UIPropertyMetadata(OnCultureChanged));

        public static void SetCulture(FrameworkElement target, string value)
        {
            target.SetValue(CultureProperty, value);
        }

        public static string GetCulture(FrameworkElement target)
        {
            return (string)target.GetValue(CultureProperty);
        }

        private static void OnCultureChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            // Any exception from an invalid culture name is swallowed, and the element keeps its
            // previous Language. A null value is ignored in the same way, without resetting
            // Language.
            try
            {
                FrameworkElement element = target as FrameworkElement;
                if (element != null && e.NewValue != null)
                {
                    element.Language = XmlLanguage.GetLanguage(e.NewValue.ToString());
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
