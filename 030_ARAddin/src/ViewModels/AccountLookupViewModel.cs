/*
 * Backs an account lookup dialog. It holds a fresh boAccountModel for the view and exposes a
 * select command that closes the dialog with true.
 */
using ARAddin.Model;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Services;
using SelneRia.POS.Core.Shared.Services;
using MELDADEX.AR.DB;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace ARAddin.ViewModels
{
    public class AccountLookupViewModel : BaseViewModel
    {
        public AccountLookupViewModel()
        {
            AccountModel = new boAccountModel();
        }

        public boAccountModel AccountModel { get; private set; }

        RelayCommand selectAccountCommand;

        public ICommand SelectAccountCommand
        {
            get
            {
                // The command is created on first read, so every binding gets the same instance.
                // It can always execute, so selection is never blocked here.
                if (selectAccountCommand == null)
                {
                    selectAccountCommand = new RelayCommand(ExecuteSelectAccount, CanExecuteSelectAccount);
                }
                return selectAccountCommand;
            }
        }

        private void ExecuteSelectAccount(object parameter)
        {
            Close(true);
        }

        private bool CanExecuteSelectAccount(object parameter)
        {
            return true;
        }
    }

}
