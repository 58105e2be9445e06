using System;
using System.Diagnostics;
using System.Windows.Input;

namespace SelneRia.POS.Core.Shared.Commands
{
    /// <summary>
    ///   A command whose sole purpose is to
    ///   relay its functionality to other
    ///   objects by invoking delegates. The
    ///   implementation is based on the excellent
    ///   MSDN Magazine article on MVVM:
    ///   http://msdn.microsoft.com/en-us/magazine/dd419663.aspx
    /// </summary>
    public class RelayCommand : ICommand
    {
        readonly Action<object> _execute;
        readonly Predicate<object> _canExecute;

        public RelayCommand(Action<object> execute) : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // Only execute is required. A null canExecute means the command is always enabled.
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            _execute = execute;
            _canExecute = canExecute;
        }

        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            // A missing predicate counts as always executable.
            return _canExecute == null || _canExecute(parameter);
        }

        /// <summary>
        /// Handlers go straight to CommandManager.RequerySuggested, so WPF re-queries CanExecute on
        /// input and focus changes. Nothing here raises the event by hand.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
            // This pumps the dispatcher queue so work queued by the action runs before the
            // transaction view takes focus again.
            Extensions.DispatcherExtensions.DoEvents(System.Windows.Threading.Dispatcher.CurrentDispatcher);

            //Very shaky solution to force focus of items even when no click event was fire

            if (Services.ServiceProvider.Instance.IsRegistered(typeof(Contracts.ViewModels.ITransactionViewModel)))
            {
                ((Contracts.ViewModels.ITransactionViewModel)Services.ServiceProvider.Instance.GetService(typeof(Contracts.ViewModels.ITransactionViewModel))).TransactionView_Focus();
            }
        }
    }
}
