/*
 * Wraps delegates as ICommand objects. The generic class casts the untyped command parameter to T
 * before calling the execute and can-execute delegates. The non-generic class adapts parameterless
 * or object-typed delegates onto the generic one.
 */
using System;
using System.Windows.Input;

namespace SelneRia.POS.Core.Shared.Commands
{
    /// <summary>
    /// Command over an execute delegate and an optional can-execute delegate. Unlike RelayCommand
    /// it asks CanExecute again only when RaiseCanExecuteChanged is called.
    /// </summary>
    public class DelegateCommand<T> : ICommand
    {
        readonly Action<T> _execute;
        readonly Func<T, bool> _canExecute;

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // With no can-execute delegate this returns true. A null parameter becomes default(T),
            // so for int the delegate receives 0. A parameter of some other type throws
            // InvalidCastException.
            return _canExecute == null || _canExecute(parameter == null ? default(T) : (T)parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter == null ? default(T) : (T)parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class DelegateCommand : DelegateCommand<object>
    {
        /// <summary>
        /// The command parameter is dropped here, and a null canExecute stays null so that
        /// CanExecute reports true.
        /// </summary>
        public DelegateCommand(Action execute, Func<bool> canExecute = null)
            : base(o => execute(), canExecute == null ? (Func<object, bool>)null : o => canExecute())
        {
        }

        public DelegateCommand(Action<object> execute, Func<object, bool> canExecute = null)
            : base(execute, canExecute)
        {
        }
    }
}
