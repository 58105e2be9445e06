using MELDADEX.Store.PhysicalInventoryWpfDemo.ViewModels.Item;
using System;
using System.Windows;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Views.Item
{
    public partial class ItemListView : Window
    {
        public ItemListView(ItemDisplayViewModel viewModel)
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
