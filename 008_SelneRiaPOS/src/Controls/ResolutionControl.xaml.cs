/*
 * Code-behind for a resolution picker: when the selection in its list changes, the drop-down
 * button that hosts the list is closed if it is open.
 */
using System.Windows.Controls;

namespace SelneRia.POS.Controls
{
    /// <summary>
    /// Interaction logic for ResolutionControl.xaml
    /// </summary>
    public partial class ResolutionControl : UserControl
    {
        public ResolutionControl()
        {
            InitializeComponent();
        }

        private void UIResolutionList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ResolutionSelectDropDownButton.IsOpen)
            {
                ResolutionSelectDropDownButton.IsOpen = false;
            }
        }
    }
}
