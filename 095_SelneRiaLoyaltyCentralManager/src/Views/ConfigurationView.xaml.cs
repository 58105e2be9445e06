/*
 * Code-behind for the central configuration tab. It loads the XAML content, then binds it to a
 * CentralConfigurationViewModel that receives this view.
 */
using SelneRia.Loyalty.CentralManager.ViewModels;
using SelneRia.Loyalty.Manager.Views;
using System.Windows;
using System.Windows.Controls;

namespace SelneRia.Loyalty.CentralManager.Views
{
    /// <summary>
    /// Interaction logic for ConfigurationView.xaml
    /// </summary>
    public partial class ConfigurationView : ManagerTabViewBase
    {
        public ConfigurationView()
        {
            InitializeComponent();

            this.DataContext = new CentralConfigurationViewModel(this);
        }
    }
}
