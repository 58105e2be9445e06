/*
 * Handles button clicks from this resource dictionary's templates by moving keyboard focus to the
 * clicked button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace SelneRia.POS.XAMLStylesheets
{
    public partial class TelerikThemeExt : ResourceDictionary
    {
        public void ButtonClick(object sender, RoutedEventArgs e)
        {
            var p = sender as Button;
            Keyboard.Focus(p);
        }
    }
}
