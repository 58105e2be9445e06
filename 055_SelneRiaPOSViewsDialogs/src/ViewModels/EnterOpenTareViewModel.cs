/*
 * Collects a tare weight for a weighed transaction item and checks it before closing. OnInit
 * stores the item and unit, then resets the weight to 0 through Amount, which reads and writes
 * Transaction.Weight directly. On OK, the item's quantity becomes the gross weight. The tare is
 * rejected if it exceeds a nonzero scale capacity or the gross weight; otherwise the dialog closes
 * with the tare. Cancel zeroes the transaction weight and closes with false. Both the relay
 * commands and the base-class command overrides carry this logic.
 */
using System;
using System.Windows;
using System.Windows.Input;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class EnterOpenTareViewModel : RHDialogViewModelBase
    {
        RelayCommand okCommand;
        RelayCommand cancelCommand;

        /// <summary>
        /// Built lazily, so every read returns the same command instance.
        /// </summary>
        public ICommand OKCommand
        {
            get
            {
                if (okCommand == null)
                {
                    okCommand = new RelayCommand(OnOK, CanExecuteOK);
                }
                return okCommand;
            }
        }

        private void OnOK(Object parameter)
        {
            GrossWeight = TransactionItem.Quantity;
            // A capacity of 0 skips this check. Example: with capacity 30, a tare of 35 is
            // rejected. With capacity 0, a tare of 2 against a gross of 1.5 fails the second
            // check. A tare equal to the gross passes.
            if (Configuration.Register.MaxScaleCapacity != 0 && TareWeight > Configuration.Register.MaxScaleCapacity)
            {
                SelvaRel.Show(SharedConstants.WAM_ACTION_OPENTAREWEIGHTLESSTHANMAXIMUMSCALECAPACITY, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation, false);
                return;
            }
            else if (TareWeight > GrossWeight)
            {
                SelvaRel.Show(SharedConstants.WAM_ACTION_OPENTAREWEIGHTLESSTHANGROSSWEIGHT, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation, false);
                return;
            }
            // Close runs before OnRequestDispose, and the dashboard is hidden only after a
            // successful close. A rejected tare returns earlier and leaves the dialog open.
            Close(TareWeight);
            OnRequestDispose();
            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
        }

        private bool CanExecuteOK(Object parameter)
        {
            // Always true, so validation happens inside OnOK rather than by disabling the button.
            return true;
        }

        public ICommand CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                {
                    cancelCommand = new RelayCommand(OnCancel, CanExecuteCancel);
                }
                return cancelCommand;
            }
        }

        private void OnCancel(Object parameter)
        {
            // Clears any weight written through Amount, so a cancelled entry leaves the
            // transaction weight at 0.
            Transaction.Weight = 0;
            Close(false);
            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
        }

        private bool CanExecuteCancel(Object parameter)
        {
            return true;
        }

        private double _amount;
        public double Amount
        {
            // Reads the transaction's weight cast to double, not the _amount field, so the
            // displayed value follows Transaction.Weight.
            get { return (double)Transaction.Weight; }
            set
            {
                _amount = value;
                Transaction.Weight = value;
                NotifyPropertyChanged("Amount");

            }
        }

        private String _unit;
        public String Unit
        {
            get { return _unit; }
            set
            {
                _unit = value;
                NotifyPropertyChanged("Unit");
            }
        }

        public ITransactionItem TransactionItem { get; set; }
        private double tareWeight;
        private double grossWeight;

        public double TareWeight
        {
            get { return tareWeight; }
            set
            {
                if (tareWeight != value)
                {
                    tareWeight = value;
                    NotifyPropertyChanged("TareWeight");
                }
            }
        }

        public double GrossWeight
        {
            get { return grossWeight; }

            set
            {
                if (grossWeight != value)
                {
                    grossWeight = value;
                    NotifyPropertyChanged("GrossWeight");
                }
            }
        }
        public EnterOpenTareViewModel()
        {
            // Runs the Amount setter, which writes 0 to Transaction.Weight as early as
            // construction.
            Amount = 0;
        }

        #region "Override's"
        protected override void OnExecuteOkCommand(object parameter)
        {
            GrossWeight = TransactionItem.Quantity;
            if (Configuration.Register.MaxScaleCapacity != 0 && TareWeight > Configuration.Register.MaxScaleCapacity)
            {
                // Applies the same checks as OnOK; only the arguments passed to SelvaRel.Show
                // differ.
                SelvaRel.Show(SharedConstants.WAM_ACTION_OPENTAREWEIGHTLESSTHANMAXIMUMSCALECAPACITY, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK);
                return;
            }
            else if (TareWeight > GrossWeight)
            {
                SelvaRel.Show(SharedConstants.WAM_ACTION_OPENTAREWEIGHTLESSTHANGROSSWEIGHT, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK);
                return;
            }
            Close(TareWeight);
            OnRequestDispose();
            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
        }

        protected override void OnExecuteCancelCommand(object parameter)
        {
            Transaction.Weight = 0;
            Close(false);
            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
        }

        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);
            var args = argument as InitEnterOpenTareControlArgs;
            if (args != null)
            {
                TransactionItem = args.TransactionItem;
                Unit = args.Unit;
            }
            // Resets the weight whatever the argument type.
            Amount = 0;
        }
        #endregion
    }
}
