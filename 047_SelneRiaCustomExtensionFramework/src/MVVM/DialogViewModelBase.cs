/*
 * Base view model for a modal dialog shown in its own window. The constructor binds the view
 * through ViewModelBase and makes the application's main window its owner. Active shows the dialog
 * through the OnActive hook. SaveCommand and CancelCommand set both the view's DialogResult and
 * this model's DialogResult, then call Deactive, which closes the view. Subclasses change
 * behaviour by overriding the protected virtual On... methods.
 */
using SelneRia.POS.Core.Shared.Commands;
using System.Windows;
using System.Windows.Controls;

namespace SelneRia.CustomExtension.Framework.MVVM
{
    public abstract class DialogViewModelBase : ViewModelBase
    {
        /// <summary>
        /// Both commands are created on first access and reused afterwards.
        /// </summary>
        private DelegateCommand<object> saveCommand;
        private DelegateCommand cancelCommand;

        private readonly IDialogView dialog;
        private ContentControl owner;
        private bool? dialogResult;
        
        public DialogViewModelBase(IDialogView view)
            :base(view)
        {
            dialog = view;
            // This runs during construction, so Application.Current must already exist.
            dialog.Owner = Application.Current.MainWindow;            
        }

        public DelegateCommand<object> SaveCommand
        {
            get 
            {
                if(null == saveCommand)
                {
                    // Whether Save is enabled comes straight from OnCanExecuteSaveCommand, so an
                    // override of that method controls the button state.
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

        public IDialogView Dialog
        {
            get
            {
                return dialog;
            }
        }

        /// <summary>
        /// This value is only stored and announced, and it does not change the owner window
        /// assigned to the dialog in the constructor.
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
        /// The dialog's outcome as seen by bindings: true after save, false after cancel, and null
        /// before either.
        /// </summary>
        public bool? DialogResult
        {
            get
            {
                return dialogResult;
            }
            set
            {
                if(dialogResult != value)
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
            Dialog.ShowDialog();
        }

        protected virtual void OnDeactive()
        {
            Dialog.Close();
        }


        protected virtual void OnExecuteSaveCommand(object parameter)
        {
            // Both results are set before Deactive closes the view, so they are already readable
            // when closing completes.
            Dialog.DialogResult = true;            
            DialogResult = true;
            Deactive();
        }

        /// <summary>
        /// By default Save is always enabled.
        /// </summary>
        protected virtual bool OnCanExecuteSaveCommand(object parameter)
        {
            return true;
        }

        protected virtual void OnExecuteCancelCommand()
        {
            // Cancel mirrors save with false and leaves everything else untouched.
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
