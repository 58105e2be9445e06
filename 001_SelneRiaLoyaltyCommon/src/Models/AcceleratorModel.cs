/*
 * Holds an accelerator header whose child entries are loaded from the factory by the header's ID.
 * Setters raise a notification only when a value changes. Validation requires a non-empty Name and
 * an AcceleratorType other than None. The child entries find this model again through their own
 * AcceleratorID and use its Children to check for duplicates among themselves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Factories;
using SelneRia.Loyalty.Common.Models.Enums;
using SelneRia.Loyalty.Common.Validations;
using SelneRia.Loyalty.Resources;

namespace SelneRia.Loyalty.Common.Models
{
    /// <summary>Represents POA_Accelerator table</summary>
    public class AcceleratorModel : RootModelBase<AcceleratorEntryModel>
    {
        #region Constructors

        /// <summary>
        /// Parameterless constructor; OnClone builds its copy through it with an object
        /// initializer.
        /// </summary>
        public AcceleratorModel()
        {
        }

        #endregion

        #region Public Properties

        public AcceleratorType AcceleratorType
        {
            get => acceleratorType;
            set
            {
                if (acceleratorType != value)
                {
                    acceleratorType = value;
                    OnPropertyChanged(AcceleratorTypeProperty);
                }
            }
        }

        public string Description
        {
            get => description;
            set
            {
                if (description != value)
                {
                    description = value;
                    OnPropertyChanged(DescriptionProperty);
                }
            }
        }

        /// <summary>(PRIMARY KEY, NOT NULL, uniqueidentifier,GUID,NEWSEQUENTIALID())</summary>
        [Key]
        public Guid ID
        {
            get => iD;
            set
            {
                if (iD != value)
                {
                    iD = value;
                    OnPropertyChanged(IDProperty);
                }
            }
        }

        /// <summary>(nvarchar(50),string,"", NOT NULL)</summary>
        public string Name
        {
            get => name;
            set
            {
                if (name != value)
                {
                    name = value;
                    OnPropertyChanged(NameProperty);
                }
            }
        }

        #endregion

        #region Protected Properties

        /// <summary>
        /// Casts the base Factory with as, so it yields null when Factory is some other type.
        /// </summary>
        protected AcceleratorFactory AcceleratorFactory => Factory as AcceleratorFactory;

        #endregion

        #region Protected Methods

        /// <summary>
        /// Copies only the four scalar properties into a new instance. Child entries are not copied
        /// by this method.
        /// </summary>
        protected override IModel OnClone()
        {
            return new AcceleratorModel
            {
                AcceleratorType = AcceleratorType,
                Description = Description,
                ID = ID,
                Name = Name
            };
        }

        /// <summary>
        /// Copies the scalar properties onto this instance through the setters, so only changed
        /// values raise notifications. It throws when the source is of another model type.
        /// </summary>
        protected override void OnCloneFrom(IModel source)
        {
            var model = source as AcceleratorModel;
            if (model == null)
                throw new Exception($"Cannot clone from \"{source.GetType().Name}\"");

            AcceleratorType = model.AcceleratorType;
            Description = model.Description;
            ID = model.ID;
            Name = model.Name;
        }

        /// <summary>
        /// Children come from the factory keyed by this model's ID, so ID must be set before the
        /// children are requested.
        /// </summary>
        protected override IEnumerable<AcceleratorEntryModel> OnGetChildren()
        {
            return AcceleratorFactory.GetChildren(ID);
        }

        /// <summary>
        /// A non-blank base result is returned first. After that, Name and AcceleratorType get
        /// their own checks, and any other property passes through with the base result.
        /// </summary>
        protected override string OnValidate(string propertyName)
        {
            var result = base.OnValidate(propertyName);
            if (!string.IsNullOrWhiteSpace(result))
                return result;

            switch (propertyName)
            {
                case NameProperty:
                    // Name is checked by ValidateEmpty; its field starts as an empty string rather
                    // than null.
                    result = DataValidationHelper.ValidateEmpty(Name);
                    break;

                case AcceleratorTypeProperty:
                    // None ("nothing selected") is rejected.
                    if (AcceleratorType == AcceleratorType.None)
                        result = Strings.ModelValidation_NotSelectAcceleratorType;
                    break;
            }
            return result;
        }

        #endregion

        #region Private Properties

        private AcceleratorType acceleratorType;
        /// <summary>
        /// Description and Name start as empty strings, so a new model holds "" rather than null
        /// until they are set.
        /// </summary>
        private string description = string.Empty;
        private Guid iD;
        private string name = string.Empty;

        #endregion

        #region Constants

        public const string AcceleratorTypeProperty = "AcceleratorType";
        public const string DescriptionProperty = "Description";
        public const string IDProperty = "ID";
        public const string NameProperty = "Name";

        #endregion
    }
}
