/*
 * User control that constructs a POSSettingsViewModel up front and, on each Loaded event, loads it
 * before binding it as DataContext.
 */
using SelneRia.POS.Core.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace SelneRia.POS.Core.Controls
{
    /// <summary>
    /// Interaction logic for POSSettings.xaml
    /// </summary>
    public partial class POSSettings : UserControl
    {
        private POSSettingsViewModel Model;

        public POSSettings()
        {
            InitializeComponent();
            Model = new POSSettingsViewModel();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // On first load, populating the model first means bindings never show it unloaded.
            Model.Load();
            DataContext = Model;
        }
    }
}
