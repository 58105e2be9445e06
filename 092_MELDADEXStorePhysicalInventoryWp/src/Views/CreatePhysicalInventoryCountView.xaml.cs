/*
 * Binds the new-count window to its view model and closes the window whenever the view model
 * raises RequestClose.
 */
using MELDADEX.Store.PhysicalInventoryWpfDemo.ViewModels;
using System.Windows;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Views
{
    public partial class CreatePhysicalInventoryCountView : Window
    {
        public CreatePhysicalInventoryCountView(CreatePhysicalInventoryCountViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            // The result argument is ignored, so both Create (true) and Cancel (null) simply close
            // the window.
            viewModel.RequestClose += (sender, result) => Close();
        }
    }
}
