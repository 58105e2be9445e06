/*
 * Telerik RadWindow dialog that only loads its XAML here, setting no data context, and implements
 * IDialogView and IView.
 */
using SelneRia.CustomExtension.Framework.MVVM;
using Telerik.Windows.Controls;

namespace SelneRia.Loyalty.Manager.Views
{
  /// <summary>
  /// Interaction logic for AddAcceleratorRuleView.xaml
  /// </summary>
  public partial class AddAcceleratorRuleView : RadWindow, IDialogView, IView
  {
    public AddAcceleratorRuleView()
    {
      InitializeComponent();
    }
  }
}
