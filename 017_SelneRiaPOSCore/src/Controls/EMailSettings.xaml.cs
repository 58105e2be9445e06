/*
 * User control that builds its EMailSettingsViewModel once, then on each load calls Load and makes
 * the model the data context.
 */
using SelneRia.POS.Core.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace SelneRia.POS.Core.Controls
{
    /// <summary>
    /// Interaction logic for EMailSettings.xaml
    /// </summary>
    public partial class EMailSettings : UserControl
    {
        private EMailSettingsViewModel Model;

        public EMailSettings()
        {
            InitializeComponent();
            Model = new EMailSettingsViewModel();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loading before assigning DataContext lets the first binding pass read loaded values.
            Model.Load();
            DataContext = Model;
        }
    }
}
