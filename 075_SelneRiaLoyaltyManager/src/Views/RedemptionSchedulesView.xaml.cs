/*
 * Code-behind for the redemption schedules view. After loading its XAML, it creates a
 * RedemptionSchedulesViewModel that holds this view and sets it as the DataContext.
 */
using SelneRia.Loyalty.Manager.ViewModels;

namespace SelneRia.Loyalty.Manager.Views
{
    /// <summary>
    /// Interaction logic for RedemptionSchedulesView.xaml
    /// </summary>
    public partial class RedemptionSchedulesView : ManagerTabViewBase
    {
        public RedemptionSchedulesView()
        {
            InitializeComponent();
            DataContext = new RedemptionSchedulesViewModel(this);
        }
    }
}
