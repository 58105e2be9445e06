using System.IO;
using System.Windows;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Contracts.InfoPanels;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Helpers;
using SelneRia.POS.ViewModels;
using Telerik.Windows.Controls;

namespace SelneRia.POS
{
    /// <summary>
    /// The till's main window. It registers itself as IPOSMainWindow, loads the extensions from
    /// RHSettings.ExtensionPath and shows the layout view that one of them supplies inside the
    /// docking container MainDockingContainer, whose layout AppController saves and restores. The
    /// info panel's contents go to the sale screen's view model.
    /// </summary>
    public class MainWindow : RadWindow, IPOSMainWindow
    {
        private readonly RadDocking docking = new RadDocking { Name = "MainDockingContainer" };

        public MainWindow()
        {
            var serviceProvider = ServiceProvider.Instance;
            serviceProvider.RegisterService(typeof(IPOSMainWindow), this);
            ExtensionLoader.Load(RHSettings.ExtensionPath, RHSettings.ExtensionMap, serviceProvider);
            if (serviceProvider.GetService(typeof(IInfoPanelController)) is IInfoPanelController infoPanel
                && serviceProvider.GetService(typeof(ITransactionViewModel)) is ITransactionViewModel transactionViewModel)
            {
                transactionViewModel.CustomInfoPanelContents = infoPanel.LoadContents();
            }

            this.Header = RHSettings.PRODUCTNAME;
            this.Content = this.docking;
            if (serviceProvider.GetService(typeof(ILayoutView)) is ILayoutView layoutView)
            {
                layoutView.Init();
                this.docking.Content = layoutView;
            }
            if (RHSettings.IsFullScreenMode)
            {
                this.WindowState = WindowState.Maximized;
            }
            this.DataContext = new AppController();
        }

        public RadWindow GetMainWindow()
        {
            return this;
        }

        public void LoadLayout(Stream source)
        {
            this.docking.LoadLayout(source);
        }

        public void SaveLayout(Stream destination)
        {
            this.docking.SaveLayout(destination);
        }
    }
}
