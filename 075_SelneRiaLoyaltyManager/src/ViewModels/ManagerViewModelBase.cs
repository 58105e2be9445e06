/*
 * Provides the shared base for manager screens: a save command that is enabled while the
 * LoyaltyTransactionModel reports changed data, and a selection-changing command whose CanExecute
 * check asks the user to save pending edits before another screen is selected. Subclasses hook in
 * through virtual methods: OnValidateDataBeforeSave can veto any save, OnExecuteSaveCommand
 * commits, and OnDataReloaded runs whenever the transaction model raises its reload event. The
 * transaction model is resolved lazily on first access, which also subscribes to that event and
 * sets IsEditable.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.CustomExtension.Framework.Helpers;
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Common.Transactions;
using SelneRia.Loyalty.Resources;
using SelneRia.POS.Core.Shared.Commands;
using System;
using System.Windows.Input;

namespace SelneRia.Loyalty.Manager.ViewModels
{
    public abstract class ManagerViewModelBase : ViewModelBase
    {
        private ICommand saveCommand;

        public ManagerViewModelBase(IView view) : base(view)
        {

        }

        public ICommand SaveCommand
        {
            get
            {
                if (saveCommand == null)
                {
                    saveCommand = new DelegateCommand(ExecuteSaveCommand, CanExecuteSaveCommand);
                }
                return saveCommand;
            }
        }

        private ICommand selectionChangingCommand;
        public ICommand SelectionChangingCommand
        {
            get
            {
                if (selectionChangingCommand == null)
                {
                    // The bool argument tells whether the screen is being selected; the decision
                    // is made in the CanExecute check, not in Execute.
                    selectionChangingCommand = new DelegateCommand<bool>(ExecuteSelectionChangingCommand, CanExecuteSelectionChangingCommand);
                }
                return selectionChangingCommand;
            }
        }




        private LoyaltyTransactionModel loyaltyTransactionModel;
        public LoyaltyTransactionModel LoyaltyTransactionModel
        {
            get
            {
                if (loyaltyTransactionModel == null)
                {
                    if (ModelHelper.ServiceProvider.IsRegistered(typeof(LoyaltyTransactionModel)))
                    {
                        loyaltyTransactionModel = ModelHelper.ServiceProvider.GetService(typeof(LoyaltyTransactionModel)) as LoyaltyTransactionModel;
                        // The field is assigned before GetIsEditable runs, so its nested read of
                        // LoyaltyTransactionModel returns this instance instead of resolving
                        // again; the handler is attached only on this first resolve.
                        loyaltyTransactionModel.OnDataReloaded += LoyaltyTransactionModel_OnDataReloaded;
                        IsEditable = GetIsEditable();
                    }
                    else
                    {
                        throw new Exception("The LoyaltyTransactionModel have not registered yet.");
                    }
                }
                return loyaltyTransactionModel;
            }
        }

        private bool isEditable;
        public bool IsEditable
        {
            get => isEditable;
            set
            {
                if (isEditable != value)
                {
                    isEditable = value;
                    OnPropertyChanged(nameof(IsEditable));
                }
            }
        }

        /// <summary>
        /// Occurs after the control's IsSelected property changes.
        /// </summary>
        /// <param name="previousSelectedViewModel"></param>
        public virtual void OnAfterIsSelectedChanged(ManagerViewModelBase previousSelectedViewModel)
        {
        }

        protected virtual void OnExecuteSaveCommand()
        {
            LoyaltyTransactionModel.CommitData();
        }

        protected virtual bool OnValidateDataBeforeSave()
        {
            return true;
        }

        protected virtual bool OnCanExecuteSelectionChangingCommand(bool selected)
        {
            // Deselecting is always allowed; only selecting can trigger the save prompt.
            if (selected == false)
            {
                return true;
            }

            // SaveCommand can execute exactly when HasDataChanged is true, so the prompt appears
            // only with pending edits.
            if (SaveCommand.CanExecute(null))
            {
                var result = MessageHelper.Promt(Strings.SaveChangesConfirmation_Message);

                if (result == true)
                {
                    if (OnValidateDataBeforeSave())
                    {
                        OnExecuteSaveCommand();
                        return true;
                    }
                    else
                    {
                        // A failed validation returns false, which blocks the selection change and
                        // keeps the unsaved data in place.
                        return false;
                    }
                }
                else
                {
                    // Any answer other than true reloads the data instead of saving, and the
                    // change is then allowed.
                    LoyaltyTransactionModel.ReloadData();
                }
            }
            return true;
        }

        protected virtual void OnDataReloaded()
        {

        }

        protected virtual bool GetIsEditable()
        {
            return LoyaltyTransactionModel.CanUpdateConfig;
        }

        protected virtual bool AskForSaveChange()
        {
            // Unlike the selection-changing path, declining here returns false rather than
            // reloading; true means there was nothing to save or the save went through.
            if (LoyaltyTransactionModel.HasDataChanged)
            {
                var result = MessageHelper.Promt(Strings.SaveChangesConfirmation_Message);

                if (result == false)
                {
                    return false;
                }
                if (!OnValidateDataBeforeSave())
                {
                    return false;
                }
                OnExecuteSaveCommand();
            }
            return true;
        }

        private bool CanExecuteSaveCommand()
        {
            return LoyaltyTransactionModel.HasDataChanged;
        }

        private void ExecuteSaveCommand()
        {
            // When validation fails the commit is skipped here without a message; an override such
            // as the one in LoyaltyViewModel shows its own alert.
            if (OnValidateDataBeforeSave())
            {
                OnExecuteSaveCommand();
            }
        }

        private bool CanExecuteSelectionChangingCommand(bool selected)
        {
            return OnCanExecuteSelectionChangingCommand(selected);
        }

        private void ExecuteSelectionChangingCommand(bool selected)
        {

        }

        private void LoyaltyTransactionModel_OnDataReloaded(object sender, EventArgs e)
        {
            OnDataReloaded();
        }
    }
}
