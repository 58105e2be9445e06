namespace SelneRia.POS.Core.Shared.BaseClasses
{
    #region

    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Threading;

    using SelneRia.POS.Core.Shared.Extensions;
    using SelneRia.POS.Core.Shared.Helpers;
    using DeferRefresh = SelneRia.POS.Core.Shared.Helpers.DeferRefresh;
    using SuppressiblePropertyChanged = SelneRia.POS.Core.Shared.Helpers.SuppressiblePropertyChanged;

    #endregion

    /// <summary>
    ///     The notify property changed base class
    /// </summary>
    public abstract class NotifyPropertyChangedBase : INotifyPropertyChanged, DeferRefresh.IDeferRefresh, SuppressiblePropertyChanged.ISuppressibleNotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// While true, NotifyPropertyChanged queues property names instead of raising them.
        /// </summary>
        private bool isInDeferValidation;

        /// <summary>
        ///     The defered properties
        /// </summary>
        private List<string> deferedProperties = new List<string>();

        #endregion

        #region Events

        /// <summary>
        ///     The property changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Public Properties

        /// <summary>
        ///     Gets or sets a value indicating whether this instance is in defer validation.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is in defer validation; otherwise, <c>false</c>.
        /// </value>
        public bool IsInDeferValidation
        {
            get
            {
                return isInDeferValidation;
            }
            set
            {
                // Only a change from true to false flushes the queue. Setting false when it is
                // already false does nothing.
                if (isInDeferValidation != value)
                {
                    isInDeferValidation = value;
                    if (!value)
                    {
                        this.OnReleaseDefer();
                    }
                }
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether this instance is suppressible NotifyPropertyChanged.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is suppressible NotifyPropertyChanged; otherwise, <c>false</c>.
        /// </value>
        public bool IsSuppressibleNotifyPropertyChanged
        {
            get;
            set;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     Support refreshing notification in Property Changed Event
        /// </summary>
        /// <returns>
        ///     DeferObject
        /// </returns>
        public DeferRefresh.DeferObject DeferRefresh()
        {
            return new DeferRefresh.DeferObject(this);
        }

        /// <summary>
        ///     Suppress the notification in Property Changed Event
        /// </summary>
        /// <returns>
        ///     DeferObject
        /// </returns>
        public SuppressiblePropertyChanged.SuppressibleNotifyPropertyChangedObject SuppressNotifyPropertyChanged()
        {
            return new SuppressiblePropertyChanged.SuppressibleNotifyPropertyChangedObject(this);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Releases the defer.
        /// </summary>
        protected virtual void OnReleaseDefer()
        {
            if (this.deferedProperties.Count > 0)
            {
                // The idle timer is reset once per flush, not once per property.
                POS.Core.Shared.Helpers.SercurityIdleTimeHelper.Instance.Reset();

                if (this.PropertyChanged != null)
                {
                    foreach (string deferedProperty in deferedProperties)
                    {
                        this.PropertyChanged(this, new PropertyChangedEventArgs(deferedProperty));
                    }

                    // Pumps the calling thread's dispatcher after raising, so bindings process the
                    // changes before this returns.
                    DispatcherExtensions.DoEvents(Dispatcher.CurrentDispatcher);
                }
            }
        }

        protected virtual void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // Suppression drops the notification outright; it is neither raised nor queued for
            // later.
            if (IsSuppressibleNotifyPropertyChanged)
            {
                return;
            }
            if (this.IsInDeferValidation)
            {
                // A name is queued only when someone is subscribed, and only once. Changing Price
                // three times while deferred raises Price a single time on release.
                if (this.PropertyChanged != null && !this.deferedProperties.Contains(propertyName))
                {
                    this.deferedProperties.Add(propertyName);
                }
            }
            else
            {
                // Every immediate notification resets the idle timer, even when nobody is
                // subscribed.
                POS.Core.Shared.Helpers.SercurityIdleTimeHelper.Instance.Reset();
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion
    }
}
