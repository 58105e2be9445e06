/*
 * Lets the user edit the comment on the transaction's selected item. OnInit copies the item's
 * comment into the bound Comment property. OK writes it back and closes with true, while Cancel
 * closes with false without writing. Both paths also hide the transaction dashboard if it is
 * visible.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Service.Logging;
using System;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class ItemCommentViewModel : RHDialogViewModelBase
    {
        private string _comment;
        
        public ItemCommentViewModel()
        {
        }

        public string Comment
        {
            get { return _comment; }
            set
            {
                // Raises the change notification only when the value actually differs, so setting
                // the same text again fires nothing.
                if (_comment != value)
                {
                    _comment = value;
                    NotifyPropertyChanged("Comment");
                }
            }
        }

        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);

            // With no selected item, Comment keeps its current value, which is null on a fresh
            // instance.
            if (Transaction.SelectedItem != null)
            {
                this.Comment = Transaction.SelectedItem.Comment;
                
            }
        }

        protected override void OnExecuteOkCommand(object parameter)
        {
            try
            {
                if (Transaction != null)
                {
               

                // The edit reaches the item only here; until then it lives in Comment alone.
                Transaction.SelectedItem.Comment =Comment;
                Close(true);
                if(TransactionViewModel.IsDashboardVisible){
                        TransactionViewModel.IsDashboardVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed; if one is thrown before Close, the dialog
                // stays open.
                Logger.WriteException(ex);
                
            }
        }

        protected override void OnExecuteCancelCommand(object parameter)
        {
            Close(false);
            if(TransactionViewModel.IsDashboardVisible){
                        TransactionViewModel.IsDashboardVisible = false;
                    }
        }
    }
}
