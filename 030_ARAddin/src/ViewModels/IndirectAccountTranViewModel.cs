/*
 * Drives a dialog for building a batch of indirect account journal entries held in a shared
 * AccountTranBaseModel, which Init must supply before any command runs. Adding asks the host
 * through OnAddIndirectAccountTran for an account, then creates an entry and hands the model to
 * OnCreateIndirectAccTranEntry. Cancel empties and recalculates the batch. Finish either creates a
 * Create(false) entry or publishes the batch through the static AccountTranBaseModel.BATCH and
 * copies its GUID to the request. Both close the dialog before touching the batch.
 */
using System;
using System.Windows.Input;
using ARAddin.Model;
using ARAddin.Views;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using MELDADEX.APP.Common;
using MELDADEX.RMS.AR.BO;

namespace ARAddin.ViewModels
{

    public class IndirectAccountTranViewModel : BaseViewModel
    {
        private AccountTranBaseModel _accTranBaseModel;

        /// <summary>
        /// Account picker supplied by the host; returning null aborts the add.
        /// </summary>
        public event Func<borAccountList> OnAddIndirectAccountTran;
        public event Action<AccountTranBaseModel> OnCreateIndirectAccTranEntry;
        public event Action<AccountTranBaseModel> OnCancelIndirectAccountTran;        



        public AccountTranBaseModel AccTranBaseModel
        {
            get { return _accTranBaseModel; }
        }

        /// <summary>
        /// Must run before any command or CanExecute check, since they all use the model directly.
        /// </summary>
        public void Init(AccountTranBaseModel accTranBaseModel)
        {
            _accTranBaseModel = accTranBaseModel;
        }


        public IndirectAccountTranViewModel()
        {
        }
       


        #region "CancelIndirectAccountTransCommand"


        private RelayCommand cancelIndirectAccountTrans;
        public ICommand CancelIndirectAccountTransCommand
        {
            get
            {
                if (cancelIndirectAccountTrans == null)
                {
                    cancelIndirectAccountTrans = new RelayCommand(ExecuteCancelIndirectAccountTranCommand, (obj) => true);
                }
                return cancelIndirectAccountTrans;
            }
        }

        private void ExecuteCancelIndirectAccountTranCommand(object parameter)
        {
            // Closes with a null result first, then clears the batch lines and recalculates so the
            // totals reflect the empty batch.
            this.Close(null);
            _accTranBaseModel.BOAccountJournalBatch.List.Clear();
            _accTranBaseModel.BOAccountJournalBatch.Calculate();
            // Replaces AccountBO with Create(false), the same call Finish makes for a non-indirect
            // batch, before the host is told.
            _accTranBaseModel.AccountBO = _accTranBaseModel.BOAccountJournalBatch.Create(false);


            if (this.OnCancelIndirectAccountTran != null)
            {
                OnCancelIndirectAccountTran(_accTranBaseModel);
            }
        }

        #endregion
        #region "DeleteIndirectAccTranEntry"

        private RelayCommand delIndirectAccTranEntryCommand;
        public ICommand DeleteIndirectAccTranEntry
        {
            get
            {
                if (delIndirectAccTranEntryCommand == null)
                {
                    delIndirectAccTranEntryCommand = new RelayCommand(ExecuteDeleteIndirectAccTranEntry, this.CanExeuteDeleteIndirectAccTranEntry);
                }
                return delIndirectAccTranEntryCommand;
            }
        }

        private bool CanExeuteDeleteIndirectAccTranEntry(object parameter)
        {
            // Enabled only when a current entry exists and is flagged Indirect.
            return (this._accTranBaseModel.AccountBO != null && _accTranBaseModel.AccountBO.Indirect);
        }

        private void ExecuteDeleteIndirectAccTranEntry(object parameter)
        {
        }

        #endregion
        #region "EditIndirectAccTranEntryCommand"

        private RelayCommand editIndirectAccTranEntryCommand;
        public ICommand EditIndirectAccTranEntryCommand
        {
            get
            {
                if (editIndirectAccTranEntryCommand == null)
                {
                    editIndirectAccTranEntryCommand = new RelayCommand(ExecuteEditIndirectAccTranEntry, this.CanExeuteEditIndirectAccTranEntry);
                }
                return editIndirectAccTranEntryCommand;
            }
        }

        private bool CanExeuteEditIndirectAccTranEntry(object parameter)
        {
            // Same rule as delete: an entry must exist and be indirect.
            return (this._accTranBaseModel.AccountBO != null && _accTranBaseModel.AccountBO.Indirect);
        }

        private void ExecuteEditIndirectAccTranEntry(object parameter)
        {
            // Editing reuses the create event, so the host receives the model with its existing
            // AccountBO.
            if (OnCreateIndirectAccTranEntry != null)
            {
                OnCreateIndirectAccTranEntry(this._accTranBaseModel);
            }
        }

        #endregion
        #region "FinishIndirectAccountTran"

        private RelayCommand finishIndirectAccountTran;
        public ICommand FinishIndirectAccountTran
        {
            get
            {
                if (finishIndirectAccountTran == null)
                {
                    finishIndirectAccountTran = new RelayCommand(ExecuteFinishIndirectAccountTran, this.CanExecuteFinishIndirectAccTran);
                }
                return finishIndirectAccountTran;
            }
        }

        private void ExecuteFinishIndirectAccountTran(object parameter)
        {
            this.Close(null);

            // For a non-indirect batch, a Create(false) entry goes into AccountBO and the host is
            // notified through the cancel event, the same event Cancel raises.
            if (!_accTranBaseModel.BOAccountJournalBatch.Indirect)
            {
                _accTranBaseModel.AccountBO = _accTranBaseModel.BOAccountJournalBatch.Create(false);
                if (OnCancelIndirectAccountTran != null)
                {
                    OnCancelIndirectAccountTran(_accTranBaseModel);
                }
            }
            else
            {
                // For an indirect batch, it is stored in a static field shared by every
                // AccountTranBaseModel, so a later finish replaces it. The request is then tagged
                // with the batch GUID.
                AccountTranBaseModel.BATCH = _accTranBaseModel.BOAccountJournalBatch;

                _accTranBaseModel.Request.GUID = AccountTranBaseModel.BATCH.GUID;
            }
        }

        private bool CanExecuteFinishIndirectAccTran(object parameter)
        {
            return true;
        }
        #endregion
        #region "AddIndirectAccTranEntry"

        private RelayCommand addIndirectAccTranEntry;
        public ICommand AddIndirectAccTranEntry
        {
            get
            {
                if (addIndirectAccTranEntry == null)
                {
                    addIndirectAccTranEntry = new RelayCommand(ExecuteAddIndirectAccTranEntry, this.CanExecuteAddIndirectAccTranEntry);
                }
                return addIndirectAccTranEntry;
            }
        }

        private void ExecuteAddIndirectAccTranEntry(object parameter)
        {
            // If no picker is attached or it returns null, nothing is created.
            borAccountList obj = null;
            if (OnAddIndirectAccountTran != null)
            {
                obj = OnAddIndirectAccountTran();
            }

            if (obj == null) return;

            // AccountBO is replaced only when a handler listens for the create event; otherwise
            // the picked account is ignored.
            if (OnCreateIndirectAccTranEntry != null)
            {
                _accTranBaseModel.AccountBO = _accTranBaseModel.BOAccountJournalBatch.Create(true);
                // The new entry is tied to the picked account by copying its ID into CustomerID.
                _accTranBaseModel.AccountBO.CustomerID = obj.ID;

                OnCreateIndirectAccTranEntry(this._accTranBaseModel);
            }
        }

        private bool CanExecuteAddIndirectAccTranEntry(object parameter)
        {
            return true;
        }

        #endregion
    }
}
