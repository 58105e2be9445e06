using MELDADEX.APP.Core.Shared;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Factories;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Models;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Utilities;
using MELDADEX.Store.PhysicalInventoryWpfDemo.ViewModels;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Views;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Services;
using System.Windows;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo
{
    /// <summary>
    /// The physical inventory program: registers the main view model and the session, starts loading the
    /// item and alias caches, lists the counts and shows the main window.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            var mainViewModel = new MainViewModel();
            ServiceProvider.Instance.RegisterService(typeof(IMainViewModel), mainViewModel);
            ServiceProvider.Instance.RegisterService(typeof(ApplicationSession), new ApplicationSession());
            DataCachedManager.RegisterFactory<ItemDisplayModel>((ICacheableFactory)ItemFactory.Instance);
            DataCachedManager.RegisterFactory<AliasDisplayModel>(AliasFactory.Instance);
            DataCachedManager.InitializeCacheDataAsync();
            mainViewModel.PhysicalInventoryViewModel.Referesh();
            MainWindow = new MainWindow(mainViewModel);
            MainWindow.Show();
        }
    }
}
