/*
 * Binds the quick-scan window to its view model and closes the window whenever the view model
 * raises RequestClose.
 */
using MELDADEX.Store.PhysicalInventoryWpfDemo.ViewModels.PhysicalInventory;
using System.Windows;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Views.PhysicalInventory
{
    public partial class ItemQuickScanView : Window
    {
        public ItemQuickScanView(ItemQuickScanViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            // The result argument is ignored; any RequestClose closes the window.
            viewModel.RequestClose += (sender, result) => Close();
        }
    }
}
