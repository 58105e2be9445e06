/*
 * Code-behind for the payment-profile grid. The DataContext must be an
 * AccountTransactionViewModel: when a row edit ends, the handler casts it and writes the custom
 * payment profile's balance, formatted as currency, into the balance label.
 */
using ARAddin.Model;
using ARAddin.ViewModels;
using SelneRia.POS.Core;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Resources;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace ARAddin.Views
{
    /// <summary>
    /// Interaction logic for PaymentProfileControl.xaml
    /// </summary>
    public partial class PaymentProfileControl : UserControl
    {
        public PaymentProfileControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reading the balance after each finished edit keeps the label in step with the edited
        /// profile amounts.
        /// </summary>
        private void payProfileEntries_RowEditEnded(object sender, GridViewRowEditEndedEventArgs e)
        {
            var arvm = (AccountTransactionViewModel)this.DataContext;
            txtBalance.Content = string.Format("{0:c}", arvm.AccTranBaseModel.CustomPaymentProfileModel.Balance);
        }

        private void payProfileEntries_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {

        }

        private void deletePayProfileEntry_Click(object sender, RoutedEventArgs e)
        {

        }

        private void payProfileEntries_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {

        }
    }
}
