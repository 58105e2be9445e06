/*
 * Binds the main window to MainViewModel. It copies the rows selected in the counts grid into
 * PhysicalInventoryViewModel.SelectedItems each time the selection changes.
 */
using MELDADEX.Store.PhysicalInventoryWpfDemo.Models;
using MELDADEX.Store.PhysicalInventoryWpfDemo.ViewModels;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Views
{
    public partial class MainWindow : Window
    {
        public MainWindow(MainViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }

        /// <summary>
        /// The counts selected in the list are the ones that Delete and Merge work on.
        /// </summary>
        private void Counts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // This handler must be attached to a DataGrid whose DataContext is a
            // PhysicalInventoryViewModel; any other sender or context makes these casts throw
            // InvalidCastException. OfType keeps only PhysicalInventoryExtendedModel rows and
            // drops any other entries the grid reports. A new collection is assigned on every
            // change instead of editing the old one.
            var grid = (DataGrid)sender;
            ((PhysicalInventoryViewModel)grid.DataContext).SelectedItems =
                new ObservableCollection<PhysicalInventoryExtendedModel>(grid.SelectedItems.OfType<PhysicalInventoryExtendedModel>());
        }
    }
}
