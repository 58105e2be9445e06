/*
 * A tab page whose constructor builds the XAML and then binds it to a new ConfigurationViewModel
 * that receives this view.
 */
using System.Windows;
using SelneRia.Loyalty.Manager.ViewModels;
using Telerik.Windows.Controls;

namespace SelneRia.Loyalty.Manager.Views
{
    /// <summary>
    /// Interaction logic for ConfigurationView.xaml
    /// </summary>
    public partial class ConfigurationView : ManagerTabViewBase
    {
        public ConfigurationView()
        {
            InitializeComponent();

            DataContext = new ConfigurationViewModel(this);
        }
    }
}
