/*
 * Dialog for creating an AR account. It builds its own CustomerARCreationViewModel, exposes it
 * through the interface, and uses it as the binding source.
 */
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Views.Dialogs.ViewModels;
using System.Windows.Controls;

namespace SelneRia.POS.Views.Dialogs.Views
{
    /// <summary>
    /// Interaction logic for CreateAsARAccountControl.xaml
    /// </summary>
    public partial class CreateAsARAccountControl : UserControl, ICreateAsARAccountControl
    {

        private CustomerARCreationViewModel _viewModel;
        public ICustomerARCreationViewModel ViewModel => _viewModel;
        public CreateAsARAccountControl()
        {
            InitializeComponent();
            _viewModel = new CustomerARCreationViewModel();
            // Bindings resolve only once DataContext is set, so this step comes after
            // InitializeComponent.
            DataContext = _viewModel;
        }
    }
}
