/*
 * Lets the UI read, change and reset the base font size. The constructor pulls the transaction,
 * the transaction view model and the main window from the ServiceProvider singleton when they are
 * registered. BaseFontSize keeps its value on the transaction view model, and each set pushes it
 * into the theme, saves it as a shared user preference and raises PropertyChanged.
 * ResetFontCommand works out a size from the screen height in use through ThemeHelper and assigns
 * it through that same setter.
 */
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Helpers;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Input;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Views;

namespace SelneRia.POS.ViewModels
{
    public class BaseFontSizeViewModel : INotifyPropertyChanged
    {
        private RelayCommand _resetFontCommand;

        ServiceProvider serviceProvider = ServiceProvider.Instance;

        public BaseFontSizeViewModel()
        {
            serviceProvider = ServiceProvider.Instance;

            if (serviceProvider.IsRegistered(typeof(ITransaction)))
            {
                Transaction = (ITransaction)serviceProvider.GetService(typeof(ITransaction));
            }

            if (serviceProvider.IsRegistered(typeof(ITransactionViewModel)))
            {
                TransactionViewModel = (ITransactionViewModel)serviceProvider.GetService(typeof(ITransactionViewModel));
            }

            if (serviceProvider.IsRegistered(typeof(IPOSMainWindow)))
            {
                // The service registered under IPOSMainWindow is cast directly to MainWindow, so
                // it must be that concrete type.
                mainWindow = (MainWindow)serviceProvider.GetService(typeof(IPOSMainWindow));
            }
        }

        MainWindow mainWindow = null;
        public ICommand ResetFontCommand 
        {
            get
            {
                if (this._resetFontCommand == null)
                {
                    // Built lazily on first read; later reads return the same command instance.
                    this._resetFontCommand = new RelayCommand(
                        (p) => ResetFont(p),
                        (p) => CanExecuteResetFont(p)
                    );
                }

                return this._resetFontCommand;
            }
        }

        private void ResetFont(object parameter)
        {
            int targetHeight;
            // Uses the height of the AppController's current resolution when the window's
            // DataContext is an AppController that has one, otherwise the primary screen height; a
            // 1080-high resolution yields GetBestFontSize(1080).
            if (mainWindow != null && mainWindow.DataContext != null)
            {
                AppController appController = mainWindow.DataContext as AppController;
                if (appController != null && appController.CurrentResolution != null)
                {
                    targetHeight = appController.CurrentResolution.Height;
                }
                else
                {
                    targetHeight = Screen.PrimaryScreen.Bounds.Height;
                }
            }
            else
            {
                targetHeight = Screen.PrimaryScreen.Bounds.Height;
            }

            // Assigning through the property also applies the theme, saves the preference and
            // notifies listeners.
            this.BaseFontSize = ThemeHelper.GetBestFontSize(targetHeight);
        }

        private bool CanExecuteResetFont(object parameter)
        {
            return true;
        }

        public ITransaction Transaction { get; set; }
        public ITransactionViewModel TransactionViewModel { get; set; }

        public double BaseFontSize
        {
            get
            {
                // Needs TransactionViewModel to have been registered before construction, since it
                // is read without a null check.
                return (double)TransactionViewModel.BaseFontSize;
            }
            set
            {
                // Stored first so SetThemeFontSize reads the new value, with notification last,
                // after the theme changes.
                TransactionViewModel.BaseFontSize = (double)value;
                ThemeHelper.SetThemeFontSize(TransactionViewModel.BaseFontSize);
                UserPreferences.SetShared("BaseFontSize", value);
                NotifyPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
