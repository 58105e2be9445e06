/*
 * TextBox that marks typed text as handled, so it is not inserted, unless every character
 * satisfies Char.IsNumber.
 */
using System.Windows.Controls;

namespace SelneRia.POS.Core.Controls
{
    public class NumericTextBox :TextBox
    {
        protected override void OnPreviewTextInput(System.Windows.Input.TextCompositionEventArgs e)
        {
            e.Handled = !AreAllValidNumericChars(e.Text);
            base.OnPreviewTextInput(e);
        }

        /// <summary>
        /// Char.IsNumber accepts any Unicode number, so signs and decimal separators are rejected;
        /// an empty string passes.
        /// </summary>
        private bool AreAllValidNumericChars(string str)
        {
            foreach (char c in str)
            {
                if (!System.Char.IsNumber(c))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
