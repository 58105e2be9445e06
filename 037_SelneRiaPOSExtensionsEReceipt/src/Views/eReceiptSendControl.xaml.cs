/*
 * Code-behind for the e-receipt send screen. Init creates a new eReceiptViewModel and makes it the
 * DataContext, so bindings and commands work only after Init, and each further call replaces the
 * model. When the control loads, keyboard focus goes to the email box so the address can be typed
 * at once.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Views;

using SelneRia.POS.Extensions.EReceipt.ViewModels;

namespace SelneRia.POS.Extensions.EReceipt.Views
{
    /// <summary>
    /// Interaction logic for eReceiptSendControl.xaml
    /// </summary>
    public partial class eReceiptSendControl: BaseRHControl, IeReceiptSendControl
    {

        private eReceiptViewModel _viewModel;
        public eReceiptSendControl()
        {
            InitializeComponent();

        }

 
        public void Init()
        {
            _viewModel = new eReceiptViewModel();

            //Set the DataContext for the dialog
            this.DataContext = _viewModel;
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Set focus to the text field
            Keyboard.Focus(this.txtEnterEmailAddress);
        }
    }
}
