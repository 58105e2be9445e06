/*
 * Runs the same save and cancel lifecycle as DialogViewModelBase, but hosts the view inside an
 * RHDialog that it creates itself. Active shows that RHDialog with the view, cast to IRHControl,
 * as its content. Deactive closes it, passing null. The commands set the RHDialog's DialogResult
 * and this model's DialogResult before closing. Subclasses hook in through the protected virtual
 * On... methods.
 */
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.BaseClasses;
using System.Windows.Controls;

namespace SelneRia.CustomExtension.Framework.MVVM
{
    public abstract class RHDialogViewModelBase : ViewModelBase
    {
        private DelegateCommand<object> saveCommand;
        private DelegateCommand cancelCommand;

        private readonly RHDialog dialog;
        private ContentControl owner;
        private bool? dialogResult;

        public RHDialogViewModelBase(IView view)
            : base(view)
        {
            // Each view model gets its own RHDialog, and no owner is assigned to it here.
            dialog = new RHDialog();
        }

        public DelegateCommand<object> SaveCommand
        {
            get
            {
                if (null == saveCommand)
                {
                    // Whether Save is enabled comes straight from OnCanExecuteSaveCommand.
                    saveCommand = new DelegateCommand<object>(ExecuteSaveCommand, OnCanExecuteSaveCommand);
                }
                return saveCommand;
            }
        }

        public DelegateCommand CancelCommand
        {
            get
            {
                if (null == cancelCommand)
                {
                    cancelCommand = new DelegateCommand(ExecuteCancelCommand);
                }
                return cancelCommand;
            }
        }


        public RHDialog Dialog
        {
            get
            {
                return dialog;
            }
        }

        /// <summary>
        /// Owner is only stored and announced, and it is never handed to the RHDialog.
        /// </summary>
        public ContentControl Owner
        {
            get
            {
                return owner;
            }
            set
            {
                if (owner != value)
                {
                    owner = value;
                    OnPropertyChanged("Owner");
                }
            }
        }

        /// <summary>
        /// Null until save sets it to true or cancel sets it to false.
        /// </summary>
        public bool? DialogResult
        {
            get
            {
                return dialogResult;
            }
            set
            {
                if (dialogResult != value)
                {
                    dialogResult = value;
                    OnPropertyChanged("DialogResult");
                }
            }
        }

        public void Active()
        {
            OnActive();
        }

        public void Deactive()
        {
            OnDeactive();
        }

        protected virtual void OnActive()
        {
            // A view that does not implement IRHControl makes this argument null.
            Dialog.ShowDialog(View as IRHControl);
        }

        protected virtual void OnDeactive()
        {
            Dialog.Close(null);
        }
        
        protected virtual void OnExecuteSaveCommand(object parameter)
        {
            // The results are set before the dialog is closed, so they are readable once it has
            // closed.
            Dialog.DialogResult = true;
            DialogResult = true;
            Deactive();
        }

        protected virtual bool OnCanExecuteSaveCommand(object parameter)
        {
            // By default Save is always enabled.
            return true;
        }

        protected virtual void OnExecuteCancelCommand()
        {
            // Cancel mirrors save with false.
            Dialog.DialogResult = false;
            DialogResult = false;
            Deactive();
        }

        #region Delegates
        private void ExecuteSaveCommand(object parameter)
        {
            OnExecuteSaveCommand(parameter);
        }

        private bool CanExecuteSaveCommand(object parameter)
        {
            return OnCanExecuteSaveCommand(parameter);
        }

        private void ExecuteCancelCommand()
        {
            OnExecuteCancelCommand();
        }
        #endregion
    }
}
