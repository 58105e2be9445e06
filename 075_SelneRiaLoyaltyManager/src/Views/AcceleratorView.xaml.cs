/*
 * Code-behind for the accelerator tab that loads its XAML and attaches an AcceleratorViewModel,
 * which is given this view.
 */
using SelneRia.Loyalty.Manager.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace SelneRia.Loyalty.Manager.Views
{
  /// <summary>
  /// Interaction logic for AcceleratorView.xaml
  /// </summary>
  public partial class AcceleratorView : ManagerTabViewBase
  {
    public AcceleratorView()
    {
      InitializeComponent();
      DataContext = new AcceleratorViewModel(this);
    }
  }
}
