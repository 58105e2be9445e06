using System;
using System.Windows.Input;
using SelneRia.POS.Core.Shared.Commands;

namespace SelneRia.POS.Core.BaseDialogs
{
    /// <summary>
    /// The dialogs' command: 018's RelayCommand under the name the dialog view models use.
    /// </summary>
    public class UICommand : RelayCommand
    {
        public UICommand(Action<object> execute) : base(execute)
        {
        }

        public UICommand(Action<object> execute, Predicate<object> canExecute) : base(execute, canExecute)
        {
        }

        /// <summary>
        /// Has the bound controls ask CanExecute again.
        /// </summary>
        public void NotifyCanExecuteChanged()
        {
            CommandManager.InvalidateRequerySuggested();
        }
    }
}
