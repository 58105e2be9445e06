/*
 * Represents a loyalty program at the root of a tree: it holds an id, a name and a description,
 * and its LoyaltyEntryModel children are loaded by the LoyaltyFactory keyed on ID. The only
 * model-level validation is that Name must not be empty. Cloning copies the three scalar
 * properties.
 */
namespace SelneRia.Loyalty.Common.Models
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;

    using SelneRia.CustomExtension.Framework.Data;
    using SelneRia.Loyalty.Common.Factories;
    using SelneRia.Loyalty.Common.Validations;

    public class LoyaltyModel : RootModelBase<LoyaltyEntryModel>
    {
				/// <summary>
				/// Null when Factory is not a LoyaltyFactory, in which case OnGetChildren throws.
				/// </summary>
				protected LoyaltyFactory LoyaltyFactory { get { return Factory as LoyaltyFactory; } } 
        public const string DescriptionProperty = "Description";
        public const string IDProperty = "ID";
        public const string NameProperty = "Name";

        /// <summary>
        /// Starts as an empty string, not null, so a new program compares and validates against "".
        /// </summary>
        private string description = string.Empty;

        private Guid iD;

        private string name = string.Empty;

				#region Properties

        public string Description
        {
            get { return description; }
            set { if (description != value) { description = value; OnPropertyChanged(DescriptionProperty); } }
        }

       [Key]
       public Guid ID
        {
            get { return iD; }
            set { if (iD != value) { iD = value; OnPropertyChanged(IDProperty); } }
        }

        public string Name
        {
            get { return name; }
            set { if (name != value) { name = value; OnPropertyChanged(NameProperty); } }
        }

        #endregion

				#region Methods 
				/// <summary>
				/// The copy gets no Factory, so it cannot load children until one is assigned.
				/// </summary>
				protected override IModel OnClone()
        {
            return new LoyaltyModel
            {
                Description = this.Description, 
                ID = this.ID, 
                Name = this.Name
            };
        }

        protected override void OnCloneFrom(IModel source)
        {
            LoyaltyModel lModel = source as LoyaltyModel;
            if (lModel == null)
            {
                throw new Exception(string.Format("Cannot clone from \"{0}\"", source.GetType().Name));
            }
            this.Description = lModel.Description;
            this.ID = lModel.ID;
            this.Name = lModel.Name;
        }

        /// <summary>
        /// Children are fetched by the current ID, so changing ID points this model at a different
        /// set of entries.
        /// </summary>
        protected override IEnumerable<LoyaltyEntryModel> OnGetChildren()
        {
            return LoyaltyFactory.GetChildren(this.ID);
        }


        protected override string OnValidate(string propertyName)
        {
            string error = base.OnValidate(propertyName);
            if (!string.IsNullOrWhiteSpace(error))
            {
                return error;
            }
            // Only Name is checked here; other properties pass unless base validation reports an
            // error.
            if (propertyName == NameProperty)
            {
                error = DataValidationHelper.ValidateEmpty(this.Name);
            }
            return error;
        }
				#endregion 
    }
}
