namespace SelneRia.POS.Core.Shared.BaseClasses
{
    #region

    using System;
    using System.ComponentModel;

    #endregion

    /// <summary>
    ///     Backing model for a window, typically surfaced in MVVM pattern but can be extended to something else.
    /// </summary>
    public abstract class ViewModelBase : NotifyPropertyChangedBase, IViewModel
    {
        #region Fields

        /// <summary>
        ///     The view.
        /// </summary>
        private IView view;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewModelBase"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        public ViewModelBase(IView view)
        {
            // The view must not be null; the next line dereferences it.
            this.view = view;
            // Only the constructor assigns DataContext. The View setter does not set it on a new
            // view.
            this.view.DataContext = this;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The view.
        /// </summary>
        public IView View
        {
            get
            {
                return this.view;
            }

            set
            {
                if (this.view != value)
                {
                    this.view = value;
                    this.NotifyPropertyChanged("View");
                }
            }
        }

        #endregion

        #region Public Events

        /// <summary>
        ///     Notification that a property has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        ///     Protected helper method to perform the actual notification to the subscribers.
        /// </summary>
        /// <param name="propertyName">
        ///     The supplied property name.
        /// </param>
        protected void NotifyPropertyChanged(string propertyName)
        {
            // Raises only the event declared in this class. The deferral, suppression and
            // idle-timer handling of NotifyPropertyChangedBase are not involved here.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// Occurs when [request close].
        /// </summary>
        public event EventHandler<bool> RequestClose;

        /// <summary>
        /// Called when [request close].
        /// </summary>
        protected virtual void OnRequestClose(bool dialogResult = true)
        {
            // dialogResult defaults to true. With no subscriber, nothing happens.
            if (this.RequestClose != null)
            {
                this.RequestClose(this, dialogResult);
            }
        }

        /// <summary>
        /// Occurs when [request dispose].
        /// </summary>
        public event EventHandler RequestDispose;

        /// <summary>
        /// Called when [request dispose].
        /// </summary>
        protected virtual void OnRequestDispose()
        {
            if (this.RequestDispose != null)
            {
                // Passes null rather than EventArgs.Empty, so handlers must not rely on the args.
                this.RequestDispose(this, null);
            }
        }
    }
}
