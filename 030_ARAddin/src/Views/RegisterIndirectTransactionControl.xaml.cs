/*
 * Register-side host for an indirect transaction. It embeds an ARControl in ctlMain and adapts it
 * for this use.
 */
using ARAddin.Model;
using ARAddin.ViewModels;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Services;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Resources;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace ARAddin.Views
{
    /// <summary>
    /// Interaction logic for RegisterIndirectTransactionControl.xaml
    /// </summary>
    public partial class RegisterIndirectTransactionControl : BaseRHControl
    {
        public RegisterIndirectTransactionControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Expects ctlMain to already hold an ARControl. It hides the payment-profile picker and
        /// its label, with Hidden keeping their layout space, and enables the amount box for
        /// typing.
        /// </summary>
        public void Init()
        {
            var arControl = (ARControl)ctlMain.Content;
            arControl.cmbPaymentProfile.Visibility = Visibility.Hidden;
            arControl.lblPaymentProfile.Visibility = Visibility.Hidden;
            arControl.txtAmount.IsEnabled = true;
        }
    }
}
