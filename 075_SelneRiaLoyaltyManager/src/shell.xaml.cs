/*
 * Main window that stays hidden until a login dialog has run, and closes itself when login fails.
 * For non-admin users, the settings view is collapsed in the constructor. When loaded, it
 * configures its hosting WPF window and runs a LoginViewModel. When closed, it closes the mutex
 * held by that view model.
 */
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.Loyalty.Manager.ViewModels;
using SelneRia.POS.Core.Shared.Helpers;
using System;
using System.Windows;
using Telerik.Windows.Controls;

namespace SelneRia.Loyalty.Manager
{
  /// <summary>
  /// The main window that hosts the loyalty manager screens
  /// </summary>
  public partial class Shell : IDialogView, IView
  {
    #region Private Variables 
    /// <summary>
    /// Kept after login so the shell can close its mutex when the shell closes.
    /// </summary>
    private LoginViewModel dialog;
    #endregion

    public Shell()
    {
      this.InitializeComponent();
      this.DataContext = new ShellViewModel(this);
      this.Loaded += new RoutedEventHandler(Shell_Loaded);
      this.Closed += new EventHandler<WindowClosedEventArgs>(Shell_Closed);
      if (RHSettingsBase.IsAdmin == false)
      {
        SettingsView.Visibility = Visibility.Collapsed;
      }
    }

    private void Shell_Loaded(object sender, RoutedEventArgs e)
    {
      // The RadWindow is hosted in a WPF Window, which gets a taskbar entry, the title and the
      // icon (an Image's source or the icon itself as an ImageSource).
      Window window = this.ParentOfType<Window>();
      if (window != null)
      {
        window.ShowInTaskbar = true;
        System.Windows.Controls.Image image = this.Icon as System.Windows.Controls.Image;
        window.Icon = (image != null) ? image.Source : this.Icon as System.Windows.Media.ImageSource;
        window.Title = "MELDADEX Store Loyalty Manager";
      }
      Visibility = Visibility.Hidden;
      dialog = new LoginViewModel(false);
      dialog.Active();
      // DialogResult is read when Active returns: false closes the shell, while true or null shows
      // it.
      if (dialog.DialogResult == false)
      {
        this.Close();
        return;
      }
      Visibility = Visibility.Visible;
    }

    private void Shell_Closed(object sender, WindowClosedEventArgs e)
    {
      CloseMutex();
    }

    private void CloseMutex()
    {
      if (dialog.mutex != null)
      {
        dialog.mutex.Close();
      }
    }

  }
}
