/*
 * Steps the file-import wizard between pages by changing the view model's SelectedPageIndex,
 * keeping it within 0 to 3. Close shuts the window without consulting the view model.
 */
using MELDADEX.Store.PhysicalInventoryWpfDemo.ViewModels.PhysicalInventory;
using System.Windows;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Views.PhysicalInventory
{
    public partial class FileImportWizardView : Window
    {
        /// <summary>
        /// This is kept alongside DataContext so the click handlers can reach the wizard without
        /// casting DataContext.
        /// </summary>
        private readonly FileImportWizardViewModel viewModel;

        public FileImportWizardView(FileImportWizardViewModel viewModel)
        {
            InitializeComponent();
            DataContext = this.viewModel = viewModel;
        }

        private void Back_Click(object sender, RoutedEventArgs e)
        {
            // At page 0 Back does nothing, so the index never goes negative.
            if (viewModel.SelectedPageIndex > 0)
            {
                viewModel.SelectedPageIndex--;
            }
        }

        private void Next_Click(object sender, RoutedEventArgs e)
        {
            // The upper bound of 3 means four pages (0 to 3). Adding a page means raising this
            // limit, or Next stops one page early.
            if (viewModel.SelectedPageIndex < 3)
            {
                viewModel.SelectedPageIndex++;
            }
        }

        private void Close_Click(object sender, RoutedEventArgs e) => Close();
    }
}
