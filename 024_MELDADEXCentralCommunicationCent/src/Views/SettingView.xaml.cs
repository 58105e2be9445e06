using MELDADEX.Central.Communication.UI.ViewModels;
using MELDADEX.Framework.UI.MVVM;

namespace MELDADEX.Central.Communication.Central.Extension.BackwardCompatibility.Views
{
    /// <summary>
    /// Interaction logic for SettingView.xaml
    /// </summary>
    public partial class SettingView : IView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SettingView" /> class.
        /// </summary>
        public SettingView()
        {
            // Loads the markup from SettingView.xaml; it must run before any element is used.
            InitializeComponent();
        }

        /// <summary>
        /// Saves the stores' settings as they were edited.
        /// </summary>
        private void Save_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ((IExtensionConfigViewModel)DataContext).SaveConfig();
        }
    }
}
