/*
 * Keeps per-property validation messages for a model that reports errors through a string indexer
 * and an Error property. The indexer runs OnValidate for one property, records a non-blank message
 * in Errors and drops the entry when the message is blank. Nothing is validated until HasChanged
 * is set. Any property change notification clears that property's recorded message, so the next
 * indexer read validates it afresh.
 */
using System.Collections.Generic;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Core.Shared.BaseClasses
{
    public abstract class BaseValidationModel : BaseModel, IValidationModel
    {
        #region Public Properties

        public string this[string propertyName]
        {
            get
            {
                if (!this.HasChanged)
                {
                    return string.Empty;
                }

                // Assigning Error raises a notification for "Error", which through the override
                // below also sets HasChanged and removes any entry keyed "Error".
                this.Error = this.OnValidate(propertyName);
                if (string.IsNullOrWhiteSpace(this.Error))
                {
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
        }

        public string Error
        {
            get
            {
                return this.error;
            }

            set
            {
                if (this.error != value)
                {
                    this.error = value;
                    this.NotifyPropertyChanged("Error");
                }
            }
        }

        public bool HasChanged
        {
            get
            {
                return this.hasChanged;
            }

            set
            {
                if (this.hasChanged != value)
                {
                    this.hasChanged = value;
                }
            }
        }

        #endregion
        #region Protected Properties

        protected Dictionary<string, string> Errors
        {
            get
            {
                if (this.errors == null)
                {
                    this.errors = new Dictionary<string, string>();
                }

                return this.errors;
            }
        }

        #endregion
        #region Public Methods

        public bool HasError(string propertyName)
        {
            if (this.Errors.ContainsKey(propertyName))
            {
                return true;
            }

            // With no recorded entry this reads the indexer, which validates and may record a
            // message as a side effect.
            return !string.IsNullOrWhiteSpace(this[propertyName]);
        }

        public bool HasError()
        {
            // Counts only recorded messages, so a property whose indexer has not been read since
            // its last change is not included.
            return this.Errors.Count > 0;
        }

        public void ClearErrorStatus()
        {
            this.Errors.Clear();
            // Setting a non-empty Error back to empty raises a notification, and that notification
            // marks the model changed.
            this.Error = string.Empty;
        }
        #endregion
        #region Protected Methods

        protected virtual string OnValidate(string propertyName)
        {
            // The default reports a message that other code placed in Errors, until the property
            // changes again; subclasses override this to compute a message.
            if (this.Errors.ContainsKey(propertyName))
            {
                return this.Errors[propertyName];
            }

            return string.Empty;
        }

        protected override void NotifyPropertyChanged(string propertyName)
        {
            this.HasChanged = true;
            base.NotifyPropertyChanged(propertyName);
            if (this.Errors.ContainsKey(propertyName))
            {
                this.Errors.Remove(propertyName);
            }
        }

        public void NotifyPropertyChangedWithoutHasChanged(string propertyName)
        {
            // Clears the same way as the override, but HasChanged stays as it is, so a model that
            // has not changed keeps reading as valid.
            base.NotifyPropertyChanged(propertyName);
            if (this.Errors.ContainsKey(propertyName))
            {
                this.Errors.Remove(propertyName);
            }
        }
        #endregion
        #region Private Instance Fields

        private string error;
        private Dictionary<string, string> errors;
        private bool hasChanged;

        #endregion;
    }
}
