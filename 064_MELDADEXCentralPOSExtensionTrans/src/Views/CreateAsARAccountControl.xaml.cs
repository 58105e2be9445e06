/*
 * A WPF user control that creates its CustomerARCreationViewModel when it is constructed. It makes
 * that view model the DataContext only after the control has loaded, and the ViewModel property
 * returns the same instance to callers.
 */
using System.Windows;
using System.Windows.Controls;
using SelneRia.POS.Core.Shared.Contracts.Views;
using MELDADEX.Central.POS.Extension.Transaction.ViewModels;

namespace MELDADEX.Central.POS.Extension.Transaction.Views
{
    public partial class CreateAsARAccountControl : UserControl, ICreateAsARAccountControl
    {
        CustomerARCreationViewModel _viewModel;

        public CreateAsARAccountControl()
        {
            InitializeComponent();
            _viewModel = new CustomerARCreationViewModel();
            Loaded += CreateAsARAccountControl_Loaded;
        }

        private void CreateAsARAccountControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Until Loaded fires, the DataContext stays unset, but ViewModel already returns the
            // instance built in the constructor.
            DataContext = _viewModel;
        }

        public ICustomerARCreationViewModel ViewModel
        {
            get
            {
                return _viewModel;
            }
        }
    }
}
