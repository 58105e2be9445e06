/*
 * Lets the user enter an order's deposit. OnInit pre-fills Amount from the transaction, remembers
 * that value and takes the target order from the init argument. OK checks the entry against the
 * transaction total and applies an override only when the amount has changed. Cancel just closes
 * the dialog and hides the dashboard.
 */
using System.ComponentModel.Composition;
using System.Windows;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Core.Shared.Service.Logging;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class EnterOrderDepositViewModel : RHDialogViewModelBase
    {
        private decimal _amount;
        /// <summary>
        /// Amount as pre-filled in OnInit; compared on OK so the override is skipped when the value
        /// was left unchanged.
        /// </summary>
        private decimal _originalAmount;

		public EnterOrderDepositViewModel()
        { }

        public decimal Amount
        {
            get { return _amount; }
            set
            {
                _amount = value;
                NotifyPropertyChanged("Amount");
            }
        }

        public IOrder Order { get; set; }

        protected override void OnExecuteOkCommand(object parameter)
        {
            // A deposit above the total shows a warning and returns without closing, so the user
            // can correct it; an amount equal to the total is accepted.
            if (this.Amount > base.Transaction.Transaction_Total)
            {
                SelvaRel.Show(SharedConstants.ORDER_ACTION_CANNOTENTERDEPOSITGREATERTHANTOTAL_MESSAGE,
                                  SharedConstants.GLOBAL_RMHPOS_TITLE,
                                  MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            this.Close(true);

            // --- hide dashboard if it is visible
            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }

            // Example: pre-filled 25 and left at 25 gives no override call; changed to 30, it
            // calls Order_OverrideDeposit with the order and 30.
            if (_originalAmount != Amount)
            {
                // --- update the order deposit amount
                base.Transaction.Order_OverrideDeposit(this.Order, this.Amount);
            }
        }

        protected override void OnExecuteCancelCommand(object parameter)
        {
            this.Close(false);

            // --- hide dashboard if it is visible
            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
        }


        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);

            // An existing Order_RecbraneNiader that is not being converted to a work order shows
            // previous plus additional deposit, e.g. 20 + 5 = 25. Otherwise an active override
            // wins, and the additional deposit is the fallback.
            if (base.Transaction.Order_RecbraneNiader != null && !base.Transaction.Order_IsConvertingToWorkOrder)
            {
                Amount = base.Transaction.Order_PreviousDeposit + base.Transaction.Order_AdditionalDeposit;
            }
            else if (base.Transaction.IsOverrideDeposit)
            {
                Amount = base.Transaction.Order_DepositOverride;
            }
            else
            {
                Amount = base.Transaction.Order_AdditionalDeposit;
            }

            // Captured from whichever branch above was taken, before the order is assigned.
            _originalAmount = Amount;

            var initOrderDepositControl = argument as InitOrderDepositControlArgs;
            // Any other argument type leaves Order unchanged, which is null on a fresh instance.
            if (initOrderDepositControl == null) return;
            this.Order = initOrderDepositControl.Order;
        }
    }
}
