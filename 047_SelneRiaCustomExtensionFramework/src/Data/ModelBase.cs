/*
 * Base class for models that records which properties were edited, keeps a message per property,
 * and reports errors through IDataErrorInfo. Each change notification marks the model changed and
 * clears that property's stored error. Unless validation is deferred, it also records the property
 * as edited, and it refreshes Key when the key property changes. The indexer reports an error only
 * for properties already recorded as edited, so untouched fields look clean until the user changes
 * them. Cloning and comparison are left to derived classes.
 */
using SelneRia.CustomExtension.Framework.Helpers;
using MELDADEX.SyncClientHelper.Helpers;
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.POS.Core.Shared.Enumerations;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SelneRia.CustomExtension.Framework.Data
{
    public abstract class ModelBase : NotifyPropertyChangedBase, IModel, IComparable, SelneRia.POS.Core.Shared.BaseClasses.IModelExt
    {
        #region Fields

        private string error;
        private Dictionary<string, string> errors;
        private bool hasChanged;
        /// <summary>
        /// Names of the properties edited since HasChanged was last reset. The indexer uses this
        /// list to decide whether to show an error.
        /// </summary>
        private List<string> propertiesChanged;
        private ModelState modelState;
        private bool isInDeferValidation;
        private object tag;

        #endregion Fields

        #region Constructors

        protected ModelBase()
        {
            this.SyncGuid = SyncGuidHelpers.GenerateSyncGuidFromCurrentSettings();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Each read revalidates through OnValidate and then stores or removes the result in Errors
        /// before deciding what to return. For example, if Name has a stored "Required" error, the
        /// indexer returns an empty string until Name is edited once. HasError() still returns
        /// true, because the entry stays in Errors.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                // Validate
                this.Error = this.OnValidate(propertyName);

                // Storing the error message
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

                // Checking
                if (this.IsInDeferValidation || !this.PropertiesChanged.Contains(propertyName))
                {
                    // Valid or unchanged previously
                    return string.Empty;
                }

                // Showing error message
                return this.Error;
            }
        }

        public string Error
        {
            get => this.error;
            protected set
            {
                if (this.error != value)
                {
                    this.error = value;
                    this.OnPropertyChanged(nameof(this.Error));
                }
            }
        }

        public bool HasChanged
        {
            get => this.hasChanged;
            set
            {
                if (this.hasChanged != value)
                {
                    this.hasChanged = value;
                    // Resetting to false clears the edited list, so errors stop showing in the
                    // indexer until properties are edited again. This setter raises no change
                    // notification of its own.
                    if (!this.hasChanged)
                    {
                        this.PropertiesChanged.Clear();
                    }
                }
            }
        }

        public ModelState ModelState
        {
            get
            {
                return this.modelState;
            }
            set
            {
                if (this.modelState != value)
                {
                    this.modelState = value;
                    // Because this goes through OnPropertyChanged, a state change also sets
                    // HasChanged and records ModelState as edited. The same holds for Tag and
                    // IsInDeferValidation.
                    this.OnPropertyChanged(nameof(this.ModelState));
                }
            }
        }

        /// <inheritdoc />
        public DeferValidation DeferValidation()
        {
            return new DeferValidation(this);
        }

        public object Key { get; set; }

        public object Tag
        {
            get => this.tag;
            set
            {
                if (this.tag != value)
                {
                    this.tag = value;
                    this.OnPropertyChanged(nameof(this.Tag));
                }
            }
        }

        public bool IsInDeferValidation
        {
            get { return this.isInDeferValidation; }
            internal set
            {
                if (this.isInDeferValidation != value)
                {
                    this.isInDeferValidation = value;
                    this.OnPropertyChanged(nameof(this.IsInDeferValidation));
                }
            }
        }

        /// <summary>
        /// The constructor assigns a value from SyncGuidHelpers to every new instance.
        /// </summary>
        public virtual Guid SyncGuid { get; set; }

        protected IFactory Factory { get; set; }

        /// <summary>
        /// Both collections are created on first access, so callers never see null.
        /// </summary>
        protected Dictionary<string, string> Errors => this.errors = this.errors ?? new Dictionary<string, string>();

        protected List<string> PropertiesChanged => this.propertiesChanged = this.propertiesChanged ?? new List<string>();

        /// <summary>
        /// This explicit implementation has its own backing storage. It is separate from the
        /// ModelState property above, so setting one leaves the other unchanged.
        /// </summary>
        SelneRia.POS.Core.Shared.Enumerations.ModelState SelneRia.POS.Core.Shared.BaseClasses.IModelExt.ModelState { get; set; }

        #endregion Properties

        #region Methods

        public IModel Clone()
        {
            // After the derived class makes the copy, the source's factory is given to the clone
            // and HasChanged is reset, which also empties the clone's edited list.
            var result = this.OnClone();
            (result as ModelBase).SetFactory(this.Factory);
            result.HasChanged = false;
            return result;
        }

        public void CloneFrom(IModel source)
        {
            this.OnCloneFrom(source);
        }

        public bool HasError(string propertyName)
        {
            if (this.Errors.ContainsKey(propertyName))
            {
                return true;
            }
            // When no error is stored, the indexer is consulted. That revalidates and may store a
            // new error, but it returns empty for properties not yet edited.
            return !string.IsNullOrWhiteSpace(this[propertyName]);
        }

        public bool HasError()
        {
            // Counts stored errors only, including errors on fields the indexer currently hides.
            return this.Errors.Count > 0;
        }

        public void ClearErrorStatus()
        {
            this.Errors.Clear();
        }

        public int CompareTo(object obj)
        {
            return this.OnCompareTo(obj);
        }

        internal void SetFactory(IFactory factory)
        {
            this.Factory = factory;
        }

        protected virtual int OnCompareTo(object obj)
        {
            // Returns 0 by default, so all models compare as equal unless a derived class
            // overrides this.
            return 0;
        }

        protected virtual IModel OnClone()
        {
            throw new NotImplementedException($"The Clone method of \"{this.GetType().Name}\" have not implemented yet. Please implement before use.");
        }

        protected virtual void OnCloneFrom(IModel source)
        {
            throw new NotImplementedException($"The CloneFrom method of \"{this.GetType().Name}\" have not implemented yet. Please implement before use.");
        }

        protected virtual string OnValidate(string propertyName)
        {
            // Validate is done in Business
            if (this.Errors.ContainsKey((propertyName)))
            {
                return this.Errors[propertyName];
            }
            return string.Empty;
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            // Error is set while the indexer validates. Returning here stops validation from
            // marking the model changed or recording Error as edited, and it also means no
            // PropertyChanged is raised for Error.
            if (propertyName == nameof(this.Error))
            {
                return;
            }

            // Has changed
            this.HasChanged = true;

            // Remove error of field
            if (this.Errors.ContainsKey(propertyName))
            {
                // The stored error is removed before the notification goes out, so bindings that
                // query the indexer again do not get the old message for the new value.
                this.Errors.Remove(propertyName);
            }

            // Add field to list changed
            if (!this.IsInDeferValidation && !this.PropertiesChanged.Contains(propertyName))
            {
                this.PropertiesChanged.Add(propertyName);
            }

            // Update key
            if (propertyName == this.GetKeyPropertyName())
            {
                // Lay key
                var mapping = this.GetType().GetProperty(propertyName);
                if (mapping != null)
                {
                    // Key is set by reflection to the value of whichever property
                    // GetKeyPropertyName names.
                    this.Key = mapping.GetValue(this);
                }
            }

            base.OnPropertyChanged(propertyName);
        }

        #endregion Methods
    }
}
