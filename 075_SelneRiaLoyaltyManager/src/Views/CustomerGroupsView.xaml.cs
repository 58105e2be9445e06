/*
 * A tab page for customer groups. The constructor loads the XAML and then sets DataContext to a
 * new CustomerGroupsViewModel given this view.
 */
using Telerik.Windows.Controls;

using SelneRia.Loyalty.Manager.ViewModels;

namespace SelneRia.Loyalty.Manager.Views
{
    /// <summary>
    /// Interaction logic for CustomerGroupsView.xaml
    /// </summary>
    public partial class CustomerGroupsView : ManagerTabViewBase
    {
        public CustomerGroupsView()
        {
            InitializeComponent();

            DataContext = new CustomerGroupsViewModel(this);
        }
    }
}
