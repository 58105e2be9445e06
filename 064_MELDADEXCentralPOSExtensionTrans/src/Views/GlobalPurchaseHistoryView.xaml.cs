/*
 * A purchase-history dialog control. It captures its init argument before the base initialization
 * runs, then builds a GlobalPurchaseHistoryViewModel that carries the customer from that argument.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using MELDADEX.Central.POS.Extension.Transaction.Models;
using MELDADEX.Central.POS.Extension.Transaction.ViewModels;
using System.ComponentModel.Composition;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;

namespace MELDADEX.Central.POS.Extension.Transaction.Views
{
    /// <summary>
    /// Interaction logic for GlobalPurchaseHistoryView.xaml
    /// </summary>
    public partial class GlobalPurchaseHistoryView : BaseRHControl
    {
        InitPurchaseHistoryDialogArgument arg;

        public GlobalPurchaseHistoryView()
        {
            InitializeComponent();
        }

        protected override void OnInit(InitRHDialogArgument argument)
        {
            // Stored before base.OnInit, so arg is already set if that call leads to
            // OnCreateViewModel.
            arg = argument as InitPurchaseHistoryDialogArgument;
            base.OnInit(argument);
        }

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            var viewModel = new GlobalPurchaseHistoryViewModel();
            // When the argument is not an InitPurchaseHistoryDialogArgument, arg is null and
            // Customer is left unset.
            if (arg != null)
                viewModel.Customer = arg.Customer;
            return viewModel;
        }
    }
}
