namespace SelneRia.POS.Core.Shared.BaseClasses
{
    #region

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.Enumerations;

    #endregion

    /// <summary>
    ///     The validatable view-model base class.
    /// </summary>
    public class ValidatableViewModelBase : RHDialogViewModelBase, IDataErrorInfo
    {
        #region Fields

        /// <summary>
        /// The error.
        /// </summary>
        private string error = null;

        /// <summary>
        /// The errors.
        /// </summary>
        private Dictionary<string, string> errors;

        /// <summary>
        /// Gets or sets a value indicating whether the object has changed.
        /// </summary>
        private bool hasChanged = false;

        // The current state of the underlying model clas.

        /// <summary>
        /// The _model state.
        /// </summary>
        private ModelState _modelState = ModelState.None;

        #endregion

        #region Public Properties

        /// <summary>
        ///     Overriden Indexer for derived classes using this interface
        ///     Gets the error message for the property with the given name.
        /// </summary>
        public string this[string propertyName]
        {
            // Used by IDataErrorInfo bindings. Until some property has changed, it reports no
            // error, so a fresh form shows none.
            get
            {
                if (this.HasChanged)
                {
                    // Setting Error raises no notification, because the NotifyPropertyChanged
                    // override ignores "Error".
                    this.Error = this.OnValidate(propertyName);

                    // Modify the behavior to add the property itself if its error message is not null or blank
                    if (string.IsNullOrWhiteSpace(this.Error))
                    {
                        // A blank result removes the entry, and a non-blank one stores it. Errors
                        // therefore mirrors the latest validation of each property.
                        if (this.Errors.ContainsKey(propertyName))
                        {
                            this.Errors.Remove(propertyName);
                        }
                    }
                    else
                    {
                        this.Errors[propertyName] = this.Error;
                    }

                    return this.Error;
                }

                return string.Empty;
            }
        }

        #region Error

        /// <summary>
        ///     Gets the model level error message.
        /// </summary>
        public string Error
        {
            get
            {
                return this.error;
            }

            protected set
            {
                if (this.error != value)
                {
                    this.error = value;
                    // This call is swallowed by the override below and never reaches listeners.
                    this.NotifyPropertyChanged("Error");
                }
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether the object has changed.
        /// </summary>
        public bool HasChanged
        {
            get
            {
                return this.hasChanged;
            }

            // Raises no notification. It is set to true by any property notification other than
            // Error.
            set
            {
                if (this.hasChanged != value)
                {
                    this.hasChanged = value;
                }
            }
        }

        /// <summary>
        ///     Gets or sets the model state.
        /// </summary>
        public ModelState ModelState
        {
            get
            {
                return this._modelState;
            }

            set
            {
                if (this._modelState != value)
                {
                    this._modelState = value;
                    // Like any other notified property, this marks the model as changed.
                    this.NotifyPropertyChanged("ModelState");
                }
            }
        }

        /// <summary>
        ///     Gets the collection of errors associated with the model.
        /// </summary>
        /// <returns>
        ///     The System.Collections.Generic.Dictionary&lt;TKey, TValue&gt;.
        /// </returns>
        protected Dictionary<string, string> Errors
        {
            get
            {
                // Created on first access, so Errors is never null.
                if (this.errors == null)
                {
                    this.errors = new Dictionary<string, string>();
                }

                return this.errors;
            }
        }

        #endregion

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Inspects the state of the model for the feature.
        /// </summary>
        /// <param name="propertyName">
        /// Identifier for the property you want to check if there is an error.
        /// </param>
        /// <returns>
        /// Whether the property supplied has an associated error.
        /// </returns>
        public bool HasError(string propertyName)
        {
            // Checks stored errors first. Otherwise it runs the indexer, which validates only
            // after HasChanged is true.
            if (this.Errors.ContainsKey(propertyName))
            {
                return true;
            }

            return !string.IsNullOrWhiteSpace(this[propertyName]);
        }

        /// <summary>
        ///     Determines if the Model Has any validation errors.
        /// </summary>
        /// <returns>
        ///     The System.Boolean.
        /// </returns>
        public bool HasError()
        {
            // Counts only stored entries. A property never read through the indexer is not
            // counted.
            return Errors.Count > 0;
        }

        /// <summary>
        /// The clear error status.
        /// </summary>
        public void ClearErrorStatus()
        {
            // Leaves Error and HasChanged as they are.
            this.Errors.Clear();
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Validate the business object and any of the properties defined by the implementing type, typically used to call
        ///     Reference.
        /// </summary>
        /// <param name="propertyName">
        ///     Name of the model property, must be supplied to work appropriately.
        /// </param>
        /// <returns>
        ///     Returns text for the error message for the supplied property.
        /// </returns>
        protected virtual string OnValidate(string propertyName)
        {
            // The default only echoes errors already stored in Errors; derived classes override
            // this to add real rules.
            if (this.Errors.ContainsKey(propertyName))
            {
                return this.Errors[propertyName];
            }

            return string.Empty;
        }

        /// <summary>
        ///     The notify property changed.
        /// </summary>
        /// <param name="propertyName">
        ///     The property name.
        /// </param>
        protected override void NotifyPropertyChanged(string propertyName)
        {
            // Error is excluded so that setting it neither marks the model changed nor clears a
            // stored error.
            if (propertyName == "Error")
            {
                return;
            }

            // Any other change marks the model changed and drops that property's stored error, so
            // the next indexer read validates it afresh.
            this.HasChanged = true;
            if (this.Errors.ContainsKey(propertyName))
            {
                this.Errors.Remove(propertyName);
            }

            base.NotifyPropertyChanged(propertyName);
        }

        #endregion
    }
}
