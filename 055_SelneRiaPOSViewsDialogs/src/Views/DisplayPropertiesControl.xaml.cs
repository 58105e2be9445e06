/*
 * Code-behind for a BaseRHControl view whose constructor just loads its XAML layout and supplies
 * no view model.
 */
using SelneRia.POS.Core.Shared.BaseClasses;

namespace SelneRia.POS.Views.Dialogs.Views
{
    /// <summary>
    /// Interaction logic for DisplayPropertiesControl.xaml
    /// </summary>
    public partial class DisplayPropertiesControl : BaseRHControl
    {
        public DisplayPropertiesControl()
        {
            InitializeComponent();
        }
    }
}
