/*
 * Backs a dialog that confirms the deposit kept on an order: OnInit prefills Amount from the
 * transaction, OK closes the dialog and passes the possibly edited Amount to
 * Order_KeepOverrideDeposit, and cancel only closes. Both paths hide a visible dashboard first.
 */
using System.ComponentModel.Composition;
using Telerik.Windows.Controls;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Arguments;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class KeepOrderDepositViewModel : RHDialogViewModelBase
    {
        private decimal _amount;
        public KeepOrderDepositViewModel()
        {
        }

        public decimal Amount
        {
            get
            {
                return _amount;
            }
            set
            {
                _amount = value;
                NotifyPropertyChanged("Amount");
            }
        }
        public IOrder Order { get; set; }

        protected override void OnExecuteOkCommand(object parameter)
        {
            this.Close(true);
            if (this.TransactionViewModel.IsDashboardVisible)
            {
                this.TransactionViewModel.IsDashboardVisible = false;
            }
            Transaction.Order_KeepOverrideDeposit(Amount);
        }

        protected override void OnExecuteCancelCommand(object parameter)
        {
            this.Close(false);
            if (this.TransactionViewModel.IsDashboardVisible)
            {
                this.TransactionViewModel.IsDashboardVisible = false;
            }
        }

        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);

            // Source precedence: a non-null Order_RecbraneNiader wins and yields the previous
            // deposit; otherwise an active override yields the override amount; otherwise the
            // additional deposit is used.
            if(Transaction.Order_RecbraneNiader !=null)
            {
                Amount = Transaction.Order_PreviousDeposit;
            }
            else if (Transaction.IsOverrideDeposit)
            {
                Amount = Transaction.Order_DepositOverride;
            }
            else
            {
                Amount = Transaction.Order_AdditionalDeposit;
            }
            var keepOrderDepositArg = argument as InitKeepOrderDepositControlArgs;
            // Without an InitKeepOrderDepositControlArgs the Order property is left unchanged,
            // though Amount has already been set above.
            if (keepOrderDepositArg == null) return;

            this.Order = keepOrderDepositArg.Order;
        }

    }
}
