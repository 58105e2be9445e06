/*
 * Asks for a hold comment. On OK it parks the current transaction with that comment and
 * reinitialises the transaction for a new sale. Cancel only closes the dialog and hides the
 * dashboard.
 */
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
    public class EnterTransactionOnHoldCommentViewModel : RHDialogViewModelBase
    {
        private string _transactionHoldComment;

        public EnterTransactionOnHoldCommentViewModel()
        { }

        public string TransactionHoldComment
        {
            get { return _transactionHoldComment; }
            set
            {
                // Notifies only when the text actually changes.
                if (_transactionHoldComment != value)
                {
                    _transactionHoldComment = value;
                    NotifyPropertyChanged("TransactionHoldComment");
                }
            }
        }

        protected override void OnExecuteOkCommand(object parameter)
        {
            this.Close(true);

            // --- hide dashboard if it is visible
            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }

            // --- put the transaction on hold and start a new one
            base.Transaction.Transaction_PutOnHold(TransactionHoldComment);
            // Runs after the hold call, so the hold sees the transaction as it was before
            // reinitialising.
            base.Transaction.Init(false, null);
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

            // A recalled transaction's previous hold comment is pre-filled, so holding it again
            // keeps the old text unless edited; otherwise the field starts as null.
            if (base.Transaction.RecallTransaction != null)
            {
                TransactionHoldComment = base.Transaction.RecallTransaction.HoldComment;
            }
        }
   }
}
