/*
 * Defines an attachable Culture string property for WPF elements. Setting it replaces the
 * element's Language, which WPF uses for culture-dependent formatting such as binding conversions.
 */
using System;
using System.Windows;
using System.Windows.Markup;

namespace SelneRia.POS.Core.Utilities
{
    public class CultureBehavior
    {
        //Using a DependencyProperty as the backing store for Culture.  This enables animation, styling, binding, etc...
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
            try
            {
                var element = target as FrameworkElement;
                // A null value leaves Language unchanged, and targets that are not
                // FrameworkElements are ignored.
                if (element != null && e.NewValue != null)
                {
                    // GetLanguage throws on a malformed tag; the empty catch swallows it, and
                    // Language keeps its previous value.
                    element.Language = XmlLanguage.GetLanguage(e.NewValue.ToString());
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
