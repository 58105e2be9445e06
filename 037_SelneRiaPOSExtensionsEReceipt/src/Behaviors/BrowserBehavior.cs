/*
 * Attached property that lets XAML bind an HTML string to a WPF WebBrowser. Each change of the
 * value re-renders the browser through NavigateToString, so the browser shows whatever markup the
 * bound source holds.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;

namespace SelneRia.POS.Extensions.EReceipt.Behaviors
{
    public class BrowserBehavior
    {
        /// <summary>
        /// Registered with OnHtmlChanged as its change callback, so a binding or SetHtml drives the
        /// browser; setting an equal value raises no callback.
        /// </summary>
        public static readonly DependencyProperty HtmlProperty = 
            DependencyProperty.RegisterAttached(
                "Html", typeof(string), typeof(BrowserBehavior), new FrameworkPropertyMetadata(OnHtmlChanged));
       
        [AttachedPropertyBrowsableForType(typeof(WebBrowser))]
        public static string GetHtml(WebBrowser browser)
        {
            return (string)browser.GetValue(HtmlProperty);
        }

        public static void SetHtml(WebBrowser browser, string value)
        {
            browser.SetValue(HtmlProperty, value);
        }

        static void OnHtmlChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            if (dependencyObject is WebBrowser browser)
            {
                if (e.NewValue != null)
                {
                    browser.NavigateToString(e.NewValue.ToString());
                }
                else
                {
                    // A null value still navigates, to a bare html tag, so the previous page is
                    // replaced instead of staying on screen.
                    browser.NavigateToString("<html>");
                }
            }
        }
    }
}
