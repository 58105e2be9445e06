namespace SelneRia.POS.Core.Shared.BaseClasses
{
    #region

    using System.Windows.Controls;

    using SelneRia.POS.Core.Shared.Commands;

    #endregion

    /// <summary>
    ///     The RH lookup dialog view model base.
    /// </summary>
    public abstract class RHLookupDialogViewModelBase : RHDialogViewModelBase
    {
        #region Fields

        /// <summary>
        /// The search criteria.
        /// </summary>
        private string searchCriteria = string.Empty;

        /// <summary>
        /// The filter.
        /// </summary>
        private string filter = string.Empty;

        /// <summary>
        ///     The search command.
        /// </summary>
        private DelegateCommand searchCommand;

        /// <summary>
        ///     The clear search command.
        /// </summary>
        private DelegateCommand clearSearchCommand;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Protected, so only derived lookup dialogs can be constructed.
        /// </summary>
        protected RHLookupDialogViewModelBase()
        {
        }

        protected RHLookupDialogViewModelBase(string viewModelName)
            : base(viewModelName)
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the search command.
        /// </summary>
        public DelegateCommand SearchCommand
        {
            // Created on first read and reused, so RaiseCanExecuteChanged reaches the instance the
            // view is bound to.
            get
            {
                if (this.searchCommand == null)
                {
                    this.searchCommand = new DelegateCommand(
                        this.ExecuteSearchCommand, this.CanExecuteSearchCommand);
                }

                return this.searchCommand;
            }
        }

        /// <summary>
        /// Gets the clear search command.
        /// </summary>
        public DelegateCommand ClearSearchCommand
        {
            get
            {
                if (this.clearSearchCommand == null)
                {
                    this.clearSearchCommand = new DelegateCommand(
                        this.ExecuteClearSearchCommand, this.CanExecuteClearSearchCommand);
                }

                return this.clearSearchCommand;
            }
        }

        /// <summary>
        /// Gets or sets the search criteria.
        /// </summary>
        public string SearchCriteria
        {
            get
            {
                return this.searchCriteria;
            }

            set
            {
                // Null is ignored, so SearchCriteria never becomes null; it starts as an empty
                // string.
                if (this.searchCriteria != value && value != null)
                {
                    this.searchCriteria = value;
                    // Re-evaluates whether search is enabled as the text changes. Reading
                    // SearchCommand here also creates it if needed.
                    this.SearchCommand.RaiseCanExecuteChanged();
                    this.NotifyPropertyChanged("SearchCriteria");
                }
            }
        }

        /// <summary>
        /// Gets or sets the filter.
        /// </summary>
        public string Filter
        {
            get
            {
                return this.filter;
            }

            set
            {
                // Unlike SearchCriteria, Filter accepts null.
                if (this.filter != value)
                {
                    this.filter = value;
                    this.NotifyPropertyChanged("Filter");
                    
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called when [execute search command].
        /// </summary>
        protected virtual void OnExecuteSearchCommand()
        {
        }

        /// <summary>
        /// Called when [can execute search command].
        /// </summary>
        /// <returns>A value indicating whether the command can execute.</returns>
        protected virtual bool OnCanExecuteSearchCommand()
        {
            // Search stays disabled while the criteria is empty or only whitespace.
            return !string.IsNullOrWhiteSpace(this.SearchCriteria);
        }

        /// <summary>
        /// Called when [execute clear search command].
        /// </summary>
        protected virtual void OnExecuteClearSearchCommand()
        {
            // Setting an empty string passes the null check in the setter, so the search command's
            // enabled state is refreshed too.
            this.SearchCriteria = string.Empty;
            this.Filter = string.Empty;
        }

        /// <summary>
        /// Called when [can execute clear search command].
        /// </summary>
        /// <returns>A value indicating whether the command can execute.</returns>
        protected virtual bool OnCanExecuteClearSearchCommand()
        {
            // Clearing is always allowed, even when both fields are already empty.
            return true;
        }

        /// <summary>
        /// Executes the search command.
        /// </summary>
        private void ExecuteSearchCommand()
        {
            // These private wrappers give DelegateCommand fixed delegates while subclasses
            // override the virtual methods.
            this.OnExecuteSearchCommand();
        }

        /// <summary>
        /// Determines whether this instance [can execute search command].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can execute search command]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanExecuteSearchCommand()
        {
            return this.OnCanExecuteSearchCommand();
        }

        /// <summary>
        /// Executes the clear search command.
        /// </summary>
        private void ExecuteClearSearchCommand()
        {
            this.OnExecuteClearSearchCommand();
        }

        /// <summary>
        /// Determines whether this instance [can execute clear search command].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can execute clear search command]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanExecuteClearSearchCommand()
        {
            return this.OnCanExecuteClearSearchCommand();
        }
        #endregion
    }
}
