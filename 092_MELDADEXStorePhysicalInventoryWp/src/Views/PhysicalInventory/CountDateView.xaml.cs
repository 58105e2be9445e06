using MELDADEX.Store.PhysicalInventoryWpfDemo.ViewModels.PhysicalInventory;
using System;
using System.Windows;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Views.PhysicalInventory
{
    public partial class CountDateView : Window
    {
        public CountDateView(CountDateViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            // The view model is opened again in a new view, so this one lets it go when it closes.
            EventHandler<object> close = (sender, result) => Close();
            viewModel.RequestClose += close;
            Closed += (sender, e) => viewModel.RequestClose -= close;
        }
    }
}
