/*
 * Backs the dialog that confirms or cancels a single indirect entry in the shared
 * AccountTranBaseModel supplied by Init. Register closes with a true result and clears AccountBO
 * unless EditIndirectAccountTran is set. Cancel always clears AccountBO and closes with null.
 */
using System.Windows.Input;
using ARAddin.Model;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;

namespace ARAddin.ViewModels
{

    public class RegisterIndirectAccountViewModel : BaseViewModel
    {
        private AccountTranBaseModel _accTranBaseModel;

        /// <summary>
        /// The caller sets this before registering so that AccountBO is kept after a confirmed
        /// edit.
        /// </summary>
        public bool EditIndirectAccountTran { get; set; }

        public void Init(AccountTranBaseModel accTranBaseModel)
        {
            _accTranBaseModel = accTranBaseModel;
        }

        public AccountTranBaseModel AccTranBaseModel
        {
            get { return _accTranBaseModel; }
        }
        #region "RegisterIndirectCommand"

        private RelayCommand regIndirectCommand;
        public ICommand RegisterIndirectCommand
        {
            get
            {
                if (regIndirectCommand == null)
                {
                    regIndirectCommand = new RelayCommand(ExecuteRegisterIndirectCommand, this.CanExecuteRegIndirectAccountCommand);
                }
                return regIndirectCommand;
            }
        }

        private void ExecuteRegisterIndirectCommand(object parameter)
        {
            // Closes with true first; AccountBO is cleared afterwards only for a new entry.
            this.Close(true);


            if (!EditIndirectAccountTran)
            {
                _accTranBaseModel.AccountBO = null;
            }
        }

        private bool CanExecuteRegIndirectAccountCommand(object parameter)
        {
            // Registration needs an entry with a positive AmountABS: 12.50 enables it, while 0
            // leaves it disabled.
            return (_accTranBaseModel.AccountBO != null && _accTranBaseModel.AccountBO.AmountABS > 0);
        }

        #endregion

        #region "Cancel Register Indirect Account Entry Command"


        private RelayCommand cancelRegisterIndirectAccEntry;
        public ICommand CancelRegisterIndirectAccountEntryCommand
        {
            get
            {
                if (cancelRegisterIndirectAccEntry == null)
                {
                    cancelRegisterIndirectAccEntry = new RelayCommand(ExecuteCancelRegisterIndirectAccEntry, this.CanExecuteCancelRegisterIndirectAccEntry);
                }

                return cancelRegisterIndirectAccEntry;
            }
        }

        private bool CanExecuteCancelRegisterIndirectAccEntry(object parameter)
        {
            return true;
        }

        private void ExecuteCancelRegisterIndirectAccEntry(object parameter)
        {
            // Clearing happens before Close, the reverse of the order on the register path.
            _accTranBaseModel.AccountBO = null;

            this.Close(null);
        }

        #endregion
    }
}
