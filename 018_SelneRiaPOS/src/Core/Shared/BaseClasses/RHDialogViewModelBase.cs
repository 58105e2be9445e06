/*
 * Gives dialog view models lazily built OK and Cancel RelayCommands plus an IsBusy flag that
 * raises change notification. Each command wraps a private method, which forwards to a protected
 * virtual hook, so subclasses change behaviour by overriding the hooks. By default both commands
 * can always execute, Cancel calls Close(false) and OK does nothing. Init and DialogLoaded pass
 * straight through to the virtual OnInit and OnDialogLoaded hooks, which are empty here.
 */
namespace SelneRia.POS.Core.Shared.BaseClasses
{
    #region


    using SelneRia.POS.Core.Shared.Commands;
    using SelneRia.POS.Core.Shared.Contracts.Arguments;

    #endregion

    /// <summary>
    ///     The rh dialog view model base.
    /// </summary>
    public abstract class RHDialogViewModelBase : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// The is busy.
        /// </summary>
        private bool isBusy;

        /// <summary>
        ///     The cancel command.
        /// </summary>
        private RelayCommand cancelCommand;

        /// <summary>
        ///     The ok command.
        /// </summary>
        private RelayCommand okCommand;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="RHDialogViewModelBase" /> class.
        /// </summary>
        public RHDialogViewModelBase()
        {
        }

        /// <summary>
        /// Passes the view model name on to the BaseViewModel constructor; the parameterless
        /// overload passes nothing.
        /// </summary>
        public RHDialogViewModelBase(string viewModelName)
            : base(viewModelName)
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Cancel command bound by views; it is the same instance on every read after the first.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                {
                    // Built from the private wrappers rather than the virtual hooks, so the
                    // binding goes through the wrappers and overrides in subclasses still take
                    // effect.
                    cancelCommand = new RelayCommand(
                        this.ExecuteCancelCommand, this.CanExecuteCancelCommand);
                }

                return cancelCommand;
            }
        }

        /// <summary>
        /// OK command, created on first read and cached like CancelCommand.
        /// </summary>
        public RelayCommand OkCommand
        {
            get
            {
                if (okCommand == null)
                {
                    okCommand = new RelayCommand(
                        this.ExecuteOkCommand, this.CanExecuteOkCommand);
                }

                return okCommand;
            }
        }

        /// <summary>
        /// Busy flag for bindings; the setter notifies only when the value really changes.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return this.isBusy;
            }

            set
            {
                if (this.isBusy != value)
                {
                    this.isBusy = value;
                    // Passes the name as a literal string, so renaming the property means this
                    // string must be changed too.
                    this.NotifyPropertyChanged("IsBusy");
                }
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Raises PropertyChanged for the property the expression names (() => Property).
        /// </summary>
        protected void NotifyPropertyChanged<T>(System.Linq.Expressions.Expression<System.Func<T>> property)
        {
            // Reads the member name from the lambda body, so () => IsBusy raises "IsBusy"; a body
            // that is not a plain member access makes the cast throw InvalidCastException.
            this.NotifyPropertyChanged(((System.Linq.Expressions.MemberExpression)property.Body).Member.Name);
        }

        /// <summary>
        ///     The init.
        /// </summary>
        /// <param name="argument">
        ///     The argument.
        /// </param>
        public void Init(InitRHDialogArgument argument)
        {
            // Public entry point that does no work of its own; subclasses receive the argument in
            // OnInit.
            this.OnInit(argument);
        }

        #endregion

        /// <summary>
        /// The dialog loaded.
        /// </summary>
        internal void DialogLoaded()
        {
            // Internal so only this assembly can signal that the dialog has loaded; subclasses
            // react by overriding OnDialogLoaded.
            this.OnDialogLoaded();
        }

        #region Methods

        /// <summary>
        /// The on dialog loaded.
        /// </summary>
        protected virtual void OnDialogLoaded()
        {
        }

        /// <summary>
        ///     The on init.
        /// </summary>
        /// <param name="argument">
        ///     The argument.
        /// </param>
        protected virtual void OnInit(InitRHDialogArgument argument)
        {
        }

        /// <summary>
        /// Default Cancel action closes the dialog with a false result; overrides that skip the
        /// base call leave the dialog open.
        /// </summary>
        protected virtual void OnExecuteCancelCommand(object parameter)
        {
            this.Close(false);
        }

        /// <summary>
        /// Cancel can always execute unless a subclass overrides this.
        /// </summary>
        protected virtual bool OnCanExecuteCancelCommand(object parameter)
        {
            return true;
        }

        /// <summary>
        /// OK does nothing by default, so a subclass must override this for the dialog to accept or
        /// close.
        /// </summary>
        protected virtual void OnExecuteOkCommand(object parameter)
        {
        }

        /// <summary>
        /// OK is enabled unless a subclass adds a condition here.
        /// </summary>
        protected virtual bool OnCanExecuteOkCommand(object parameter)
        {
            return true; // default
        }

        /// <summary>
        /// Private wrappers fix the delegates handed to RelayCommand while dispatching to the
        /// overridable hooks below.
        /// </summary>
        private void ExecuteCancelCommand(object parameter)
        {
            this.OnExecuteCancelCommand(parameter);
        }

        private bool CanExecuteCancelCommand(object parameter)
        {
            return this.OnCanExecuteCancelCommand(parameter);
        }

        private void ExecuteOkCommand(object parameter)
        {
            this.OnExecuteOkCommand(parameter);
        }

        private bool CanExecuteOkCommand(object parameter)
        {
            return this.OnCanExecuteOkCommand(parameter);
        }

        #endregion
    }
}
