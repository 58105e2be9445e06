/*
 * Picks a cell template by converting the item to text with Converter. "true" or "false", in any
 * letter case, chooses the checked or unchecked template. Anything else, a null item or a missing
 * converter chooses the text template.
 */
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace SelneRia.Loyalty.Common.UI
{
    public class ValueTemplateSelector : DataTemplateSelector
    {
        public DataTemplate TextValueTemplate { get; set; }

        public DataTemplate CheckedValueTemplate { get; set; }

        public DataTemplate UnCheckedValueTemplate { get; set; }

        public IValueConverter Converter { get; set; }


        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null || Converter == null)
            {
                return TextValueTemplate;
            }

            // For example, a converter result of "True" lowercases to "true" and selects
            // CheckedValueTemplate, while a null result selects TextValueTemplate.
            var textValue = Converter.Convert(item, typeof(string), null, Thread.CurrentThread.CurrentCulture)?.ToString()?.ToLower();

            if (textValue == "true")
            {
                return CheckedValueTemplate;
            }
            if (textValue == "false")
            {
                return UnCheckedValueTemplate;
            }
            return TextValueTemplate;
        }
    }
}
