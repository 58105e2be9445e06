/*
 * Models a collection schedule whose CollectionType is a PointCollectionType, as the root of a
 * parent-child pair whose children are CollectionScheduleEntryModel items. Each property setter
 * stores the new value and raises a change notification only when the value differs, using the
 * name constants that OnValidate also switches on. Children are loaded on demand by passing this
 * schedule's ID to the CollectionScheduleFactory that the base class holds as Factory. Cloning
 * copies the four scalar properties through their setters, and validation adds a non-empty Name
 * and a chosen CollectionType on top of the base rules.
 */
namespace SelneRia.Loyalty.Common.Models
{
    using SelneRia.CustomExtension.Framework.Data;
    using SelneRia.CustomExtension.Framework.MVVM;
    using SelneRia.Loyalty.Common.Factories;
    using SelneRia.Loyalty.Common.Models.Enums;
    using SelneRia.Loyalty.Common.Validations;
    using SelneRia.Loyalty.Resources;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    public class CollectionScheduleModel : RootModelBase< CollectionScheduleEntryModel>
    {

        #region Fields

        /// <summary>
        /// These names must match the property names exactly, since they are both raised in change
        /// notifications and matched in OnValidate's switch.
        /// </summary>
        public const string IDProperty = "ID";

        public const string NameProperty = "Name";

        public const string DescriptionProperty = "Description";

        public const string CollectionTypeProperty = "CollectionType";

        #endregion

        #region Constructor

        #endregion

        #region Properties



        [Key]
        public Guid ID
        {
            set
            {
                if (this.iD != value)
                {
                    this.iD = value;
                    OnPropertyChanged(IDProperty);
                }
            }
            get
            {
                return this.iD;
            }
        }

        /// <summary>
        /// Gets or sets the value of Name.
        /// </summary>
        public string Name
        {
            set
            {
                if (this.name != value)
                {
                    this.name = value;
                    OnPropertyChanged(NameProperty);
                }
            }
            get
            {
                return this.name;
            }
        }

        /// <summary>
        /// Gets or sets the value of Description.
        /// </summary>
        public string Description
        {
            set
            {
                if (this.description != value)
                {
                    this.description = value;
                    OnPropertyChanged(DescriptionProperty);
                }
            }
            get
            {
                return this.description;
            }
        }

        /// <summary>
        /// Gets or sets the value of CollectionType.
        /// </summary>
        public PointCollectionType CollectionType
        {
            set
            {
                if (this.collectionType != value)
                {
                    this.collectionType = value;
                    OnPropertyChanged(CollectionTypeProperty);
                }
            }
            get
            {
                return this.collectionType;
            }
        }

        /// <summary>
        /// The cast uses as, so if Factory is missing or not a CollectionScheduleFactory this
        /// returns null and OnGetChildren throws a NullReferenceException.
        /// </summary>
        protected CollectionScheduleFactory CollectionScheduleFactory
        {
            get { return this.Factory as CollectionScheduleFactory; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Builds a new instance through the object initializer, so every copied value passes
        /// through the setters; children are not copied here.
        /// </summary>
        protected override IModel OnClone()
        {
            return new CollectionScheduleModel
            {
                ID = this.ID,
                Name = this.Name,
                Description = this.Description,
                CollectionType = this.CollectionType
            };
        }

        /// <summary>
        /// Accepts only another CollectionScheduleModel; any other type throws with that type's
        /// name, and a null source throws a NullReferenceException from GetType before the message
        /// is built.
        /// </summary>
        protected override void OnCloneFrom(IModel source)
        {
            var model = source as CollectionScheduleModel;

            if (model == null)
            {
                throw new Exception(string.Format("Cannot clone from \"{0}\"", source.GetType().Name));
            }

            this.ID = model.ID;
            this.Name = model.Name;
            this.Description = model.Description;
            this.CollectionType = model.CollectionType;
        }

        protected override IEnumerable<CollectionScheduleEntryModel> OnGetChildren()
        {
            return this.CollectionScheduleFactory.GetChildren(this.ID);
        } 

        protected override string OnValidate(string propertyName)
        {
            // Base errors take precedence: a non-blank base result is returned without running the
            // checks below.
            var result = base.OnValidate(propertyName);

            if (!string.IsNullOrWhiteSpace(result))
            {
                return result;
            }

            switch (propertyName)
            {
                case NameProperty:
                    result = DataValidationHelper.ValidateEmpty(this.Name);
                    break;
                case CollectionTypeProperty:
                    // PointCollectionType.None is treated as no selection and reported with the
                    // localized resource message.
                    if (this.CollectionType == PointCollectionType.None)
                    {
                        result = Strings.ModelValidation_NotSelectPointCollectionType;
                    }
                    break;
            }

            return result;
        }

        #endregion

        #region Data

        private string name = string.Empty;

        private string description = string.Empty;

        private Guid iD;

        private PointCollectionType collectionType;

        #endregion
    }
}
