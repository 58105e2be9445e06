/*
 * Exposes a cancel command for a dialog: executing CancelCommand raises the OnCancelCommand event,
 * and the command can always execute.
 */
using System;
using System.Windows.Input;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;

namespace SelneRia.POS.Core.ViewModels
{
    /// <summary>
    /// The second argument is true, so any code that references this type fails to compile instead
    /// of only getting a warning.
    /// </summary>
    [Obsolete("Depricated, no longer used", true)]
    public class DialogViewModel : BaseViewModel
    {
        private RelayCommand cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                {
                    cancelCommand = new RelayCommand(OnCancel, this.CanExecuteCancel);
                }
                return cancelCommand;
            }
        }

        public void OnCancel(object parameter)
        {
            // The event is raised with null as its EventArgs, and nothing happens when there are
            // no subscribers.
            if (OnCancelCommand != null)
                this.OnCancelCommand.Invoke(this, null);
        }

        public bool CanExecuteCancel(object parameter)
        {
            return true;
        }

        public event EventHandler OnCancelCommand;
    }
}
