/*
 * User control that creates its LayoutSettingsModel when constructed and, whenever it loads, loads
 * the model and sets it as DataContext.
 */
using SelneRia.POS.Core.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace SelneRia.POS.Core.Controls
{
    /// <summary>
    /// Interaction logic for LayoutSettings.xaml
    /// </summary>
    public partial class LayoutSettings : UserControl
    {
        private LayoutSettingsModel Model;

        public LayoutSettings()
        {
            InitializeComponent();
            Model = new LayoutSettingsModel();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Load runs first so that bindings attach to populated values.
            Model.Load();
            DataContext = Model;
        }
    }
}
