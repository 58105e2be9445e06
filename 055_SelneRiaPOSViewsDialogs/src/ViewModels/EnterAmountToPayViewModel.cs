/*
 * Captures an on-account payment amount, stores it on the transaction when confirmed and hands
 * control to the transaction's completion handler, which decides whether tendering starts here.
 * Cancel closes the dialog and resets the transaction type to StartOfDay.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Service.Logging;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class EnterAmountToPayViewModel : RHDialogViewModelBase
    {
        private decimal _amount;

        public EnterAmountToPayViewModel()
        { }

        public decimal Amount
        {
            get { return _amount; }
            set
            {
                // Raises the change notification only when the value actually differs.
                if (_amount != value)
                {
					_amount = value;
					NotifyPropertyChanged("Amount");
                }
            }
        }

       protected override void OnExecuteOkCommand(object parameter)
        {
            try
            {
                if (Transaction != null)
                {
                    // The dialog is closed and the dashboard hidden before the amount is recorded;
                    // an exception in any step is logged and swallowed.
                    Close(true);

                    // --- hide dashboard if it is visible
                    if (TransactionViewModel.IsDashboardVisible)
                    {
                        TransactionViewModel.IsDashboardVisible = false;
                    }

                    // --- record the amount to pay
                    base.Transaction.AccountOnPayment_Amount = Amount;

                    // Tendering begins here only when the completion handler returns false; a true
                    // return leaves the next step to the transaction.
                    if (!Transaction.OnCustomerEvent_EnterAmountToPayCompleted())
                    {
                        // --- request tendering control for this transaction
                        base.Transaction.Transaction_TenderBegin();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
        }

        protected override void OnExecuteCancelCommand(object parameter)
        {
            this.Close(false);

            // Resetting the type to StartOfDay happens without recording any amount, so nothing
            // entered here reaches the transaction.
            base.Transaction.Transaction_TransactionType =TransactionType.StartOfDay;

            // --- hide dashboard if it is visible
            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
        }
    }
}
