/*
 * RadWindow dialog code-behind that loads its XAML and nothing more, setting no data context; it
 * implements IDialogView and IView.
 */
using SelneRia.CustomExtension.Framework.MVVM;
using System.Windows.Controls;

namespace SelneRia.Loyalty.Manager.Views
{
  /// <summary>
  /// Interaction logic for AddLoyaltyRuleView.xaml
  /// </summary>
  public partial class AddLoyaltyRuleView : Telerik.Windows.Controls.RadWindow, IDialogView, IView
  {
    public AddLoyaltyRuleView()
    {
      InitializeComponent();
    }
  }
}
