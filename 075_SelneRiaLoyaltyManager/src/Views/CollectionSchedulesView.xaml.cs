/*
 * A tab page built from XAML. After InitializeComponent, its constructor sets DataContext to a new
 * CollectionSchedulesViewModel, passing this view in.
 */
using Telerik.Windows.Controls;

using SelneRia.Loyalty.Manager.ViewModels;

namespace SelneRia.Loyalty.Manager.Views
{
    /// <summary>
    /// Interaction logic for CollectionSchedulesView.xaml
    /// </summary>
    public partial class CollectionSchedulesView : ManagerTabViewBase
    {
        public CollectionSchedulesView()
        {
            InitializeComponent();

            DataContext = new CollectionSchedulesViewModel(this);
        }
    }
}
