/*
 * Main window of the central manager. On load it hides itself, runs the login dialog, and then
 * either closes or becomes visible depending on the result. When it closes, it closes the mutex
 * held by that login view model.
 */
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.Loyalty.CentralManager.Controller;
using SelneRia.Loyalty.Common.Helpers.Central;
using SelneRia.Loyalty.Manager.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Navigation;
using System.Data.SqlClient;
using System.Windows.Interop;

namespace SelneRia.Loyalty.CentralManager
{
    /// <summary>
    /// Interaction logic for Shell.xaml
    /// </summary>
    public partial class Shell : RadWindow, IDialogView
    {
        private LoginViewModel dialog;

        public Shell()
        {
            InitializeComponent();

            this.DataContext = new ShellViewModel(this);

            this.Loaded += Shell_Loaded;
            this.Closed += Shell_Closed;

            if (!CentralRHSettings.IsAdmin)
                this.SettingsView.Visibility = Visibility.Collapsed;
        }

        private void Shell_Loaded(object sender, RoutedEventArgs e)
        {
            var parentWindow = this.ParentOfType<Window>();

            if (parentWindow != null)
            {
                parentWindow.ShowInTaskbar = true;
                // If Icon is an Image control, its Source is used; otherwise Icon itself is used
                // as an ImageSource, which is null if it is neither.
                parentWindow.Icon = (this.Icon as Image == null ? this.Icon as ImageSource : (this.Icon as Image).Source);
            }

            if (parentWindow != null)
                parentWindow.Title = "MELDADEX Central Loyalty Manager";

            // Hidden so the shell stays out of view while the login runs.
            this.Visibility = Visibility.Hidden;

            dialog = new LoginViewModel(true);
            dialog.Active();

            // Only an explicit false closes the window; true or null makes the shell visible.
            if (dialog.DialogResult == false)
            {
                this.Close();
            }
            else
            {
                this.Visibility = Visibility.Visible;
            }
        }

        void Shell_Closed(object sender, WindowClosedEventArgs e)
        {
            this.CloseMutex();
        }

        void CloseMutex()
        {
            // The mutex is closed only when the login view model's field is set.
            if (dialog.mutex != null)
                dialog.mutex.Close();
        }
    }
}
