/*
 * The loyalty tab page. Once InitializeComponent has run, its DataContext is set to a new
 * LoyaltyViewModel that holds this view.
 */
using System.Windows;
using SelneRia.Loyalty.Manager.ViewModels;
using Telerik.Windows.Controls;

namespace SelneRia.Loyalty.Manager.Views
{
    /// <summary>
    /// Interaction logic for LoyaltyView.xaml
    /// </summary>
    public partial class LoyaltyView : ManagerTabViewBase
    {
        public LoyaltyView()
        {
            InitializeComponent();

            DataContext = new LoyaltyViewModel(this);
        }
    }
}
