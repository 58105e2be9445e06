/*
 * Code-behind for a font-size control that loads its XAML and then binds the view to a
 * BaseFontSizeViewModel instance it creates and keeps for itself.
 */
using System.Windows.Controls;
using SelneRia.POS.ViewModels;
using Telerik.Windows.Controls;

namespace SelneRia.POS.Controls
{
    /// <summary>
    /// Interaction logic for BaseFontSizeControl.xaml
    /// </summary>
    public partial class BaseFontSizeControl : UserControl
    {
        private BaseFontSizeViewModel Model = new BaseFontSizeViewModel();
        public BaseFontSizeControl()
        {
            InitializeComponent();
            DataContext = this.Model;
        }
    }
}
