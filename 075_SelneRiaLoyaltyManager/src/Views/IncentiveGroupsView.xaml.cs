/*
 * A tab page whose constructor loads the XAML and then uses a new IncentiveGroupsViewModel, given
 * this view, as its DataContext.
 */
using Telerik.Windows.Controls;

using SelneRia.Loyalty.Manager.ViewModels;

namespace SelneRia.Loyalty.Manager.Views
{
    /// <summary>
    /// Interaction logic for IncentiveGroupsView.xaml
    /// </summary>
    public partial class IncentiveGroupsView : ManagerTabViewBase
    {
        public IncentiveGroupsView()
        {
            InitializeComponent();

            DataContext = new IncentiveGroupsViewModel(this);
        }
    }
}
