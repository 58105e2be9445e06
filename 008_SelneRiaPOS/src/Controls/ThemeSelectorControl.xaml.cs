/*
 * Code-behind for a theme picker: a change of selection in the theme list closes the hosting
 * drop-down button if it is still open.
 */
using System.Windows.Controls;

namespace SelneRia.POS.Controls
{
    /// <summary>
    /// Interaction logic for ThemeSelectorControl.xaml
    /// </summary>
    public partial class ThemeSelectorControl : UserControl
    {
        public ThemeSelectorControl()
        {
            InitializeComponent();
        }

        private void UIThemeList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(ThemeSelectButton.IsOpen)
            {
                ThemeSelectButton.IsOpen = false;
            }
        }
    }
}
