/*
 * Telerik RadWindow used as a dialog: the code-behind loads its XAML, sets no data context, and
 * implements IDialogView and IView.
 */
using SelneRia.CustomExtension.Framework.MVVM;
using System.Windows.Controls;

namespace SelneRia.Loyalty.Manager.Views
{
  /// <summary>
  /// Interaction logic for AddCustomerGroupEntryView.xaml
  /// </summary>
  public partial class AddCustomerGroupEntryView : Telerik.Windows.Controls.RadWindow, IDialogView, IView
  {
    public AddCustomerGroupEntryView()
    {
      InitializeComponent();
    }
  }
}
