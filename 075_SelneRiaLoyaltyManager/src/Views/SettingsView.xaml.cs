/*
 * Code-behind for the settings view. After InitializeComponent, it sets a SettingsViewModel built
 * around this view as the DataContext.
 */
using SelneRia.Loyalty.Manager.ViewModels;

namespace SelneRia.Loyalty.Manager.Views
{
    /// <summary>
    /// Interaction logic for SettingsView.xaml
    /// </summary>
    public partial class SettingsView : ManagerTabViewBase
    {
        public SettingsView()
        {
            InitializeComponent();
            DataContext = new SettingsViewModel(this);
        }
    }
}
