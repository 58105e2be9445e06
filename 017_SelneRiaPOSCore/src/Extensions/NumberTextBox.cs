using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace SelneRia.POS.Core.Extensions
{
    /// <summary>
    /// A text box for a number: typed text other than digits, the decimal separator and the minus sign is rejected.
    /// </summary>
    public class NumberTextBox : TextBox
    {
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            var format = CultureInfo.CurrentCulture.NumberFormat;
            e.Handled = !e.Text.All(c => char.IsDigit(c) || format.NumberDecimalSeparator.IndexOf(c) >= 0 || format.NegativeSign.IndexOf(c) >= 0);
            base.OnPreviewTextInput(e);
        }
    }
}
