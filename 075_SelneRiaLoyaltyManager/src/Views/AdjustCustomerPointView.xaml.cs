/*
 * A tab page that creates its own AdjustCustomerPointViewModel and hands it a reference to this
 * view.
 */
using SelneRia.Loyalty.Manager.ViewModels;

namespace SelneRia.Loyalty.Manager.Views
{
    public partial class AdjustCustomerPointView : ManagerTabViewBase
    {
        public AdjustCustomerPointView()
        {
            InitializeComponent();

            DataContext = new AdjustCustomerPointViewModel(this);
        }
    }
}
