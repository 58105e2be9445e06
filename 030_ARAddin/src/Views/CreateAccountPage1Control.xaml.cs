/*
 * First page of the create-account flow. Its one action opens the account's properties in a modal
 * Telerik window. The DataContext must be an ARAccountCreateViewModel: it is cast when the button
 * is clicked and wrapped in an ArAccountViewModel for the new window. The window is sized and
 * placed over the POS main window, which is found through the service provider.
 */
using System.Windows;
using System.Windows.Controls;
using SelneRia.POS.Core.Shared.BaseClasses;
using System.ComponentModel.DataAnnotations;
using ARAddin.ViewModels;
using Telerik.Windows.Controls;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Resources;

namespace ARAddin.Views
{
    /// <summary>
    /// Interaction logic for CreateAccountPage1Control.xaml
    /// </summary>
    public partial class CreateAccountPage1Control : UserControl
    {
        #region Variables
        private ServiceProvider serviceProvider = ServiceProvider.Instance;
        #endregion Variables
        #region Constructors
        public CreateAccountPage1Control()
        {
            InitializeComponent();
        }
        #endregion Constructors
        #region Events               
        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
        }
        private void btnViewAcc_Click(object sender, RoutedEventArgs e)
        {
            // The cast throws if the DataContext is not an ARAccountCreateViewModel.
            int AccountId = ((ARAccountCreateViewModel)DataContext).AccountCreate.AccountID;
            ViewAccountRecord(AccountId);
        }
        private void ViewAccountRecord(int accountId)
        {
            RadWindow showWindow = GetAddinWindow();
            ArAccountViewModel arClient = new ArAccountViewModel((ARAccountCreateViewModel)DataContext);
            AccountPropertiesControl control = new AccountPropertiesControl();
            showWindow.Content = control;
            // The view model is set on the window rather than on the control, so the control picks
            // it up through WPF DataContext inheritance.
            showWindow.DataContext = arClient;
            // ShowDialog blocks until the window closes.
            showWindow.ShowDialog();
        }
        private RadWindow GetAddinWindow()
        {
            RadWindow win = new RadWindow();
            IPOSMainWindow posService = null;
            if (serviceProvider.IsRegistered(typeof(IPOSMainWindow)))
            {
                posService = ((IPOSMainWindow)serviceProvider.GetService(typeof(IPOSMainWindow)));
            }
            var posMainWindow = posService.GetMainWindow();
            win.ResizeMode = ResizeMode.NoResize;
            win.Header = null;
            // Width, height, left and top are copied from the main window, so the dialog covers it
            // exactly.
            win.Width = posMainWindow.ActualWidth;
            // With CanClose false and a zero caption height, the window has no built-in way to be
            // closed.
            win.CanClose = false;
            win.CaptionHeight = 0;
            win.HideMaximizeButton = true;
            win.HideMinimizeButton = true;
            win.Left = posMainWindow.Left;
            win.Top = posMainWindow.Top;
            win.Height = posMainWindow.ActualHeight;
            win.Header = null;
            win.CanMove = true;
            // This header replaces the null values assigned above.
            win.Header = Strings.AR_Action_MELDADEX_POS_Account_Receivable_Header;
            return win;
        }
        #endregion Events
    }
}
