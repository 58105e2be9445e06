/*
 * A UserControl that implements IView by passing the interface's DataContext straight through to
 * the WPF DataContext, so both names read and write the same value.
 */
using System.Windows.Controls;
using SelneRia.POS.Core.Shared.BaseClasses;

namespace MELDADEX.Central.POS.Extension.Transaction.Views
{
    /// <summary>
    /// Interaction logic for CustomerPanelContentView.xaml
    /// </summary>
    public partial class CustomerPanelContentView : UserControl, IView
    {
        public CustomerPanelContentView()
        {
            InitializeComponent();
        }

        object IView.DataContext { get { return DataContext; } set { DataContext = value; } }
    }
}
