/*
 * Code-behind for the custom button panel. It builds the XAML content and assigns a new
 * CustomButtonViewModel as DataContext, so each view instance has its own button list.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Views.TaskPad.ViewModels;
using System.Windows.Controls;
namespace SelneRia.POS.Views.TaskPad.Views
{
    /// <summary>
    /// Interaction logic for CustomButtonView.xaml
    /// </summary>
    public partial class CustomButtonView : UserControl, IView
    {
        public CustomButtonView()
        {
            InitializeComponent();
            DataContext = new CustomButtonViewModel();
        }
    }
}
