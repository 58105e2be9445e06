/*
 * Telerik RadWindow dialog that only initializes its XAML, setting no data context, and implements
 * IDialogView and IView.
 */
using SelneRia.CustomExtension.Framework.MVVM;
using System.Windows.Controls;

namespace SelneRia.Loyalty.Manager.Views
{
  /// <summary>
  /// Interaction logic for AddLoyaltyView.xaml
  /// </summary>
  public partial class AddLoyaltyView : Telerik.Windows.Controls.RadWindow, IDialogView, IView
  {
    public AddLoyaltyView()
    {
      InitializeComponent();
    }
  }
}
