/*
 * Models a named customer group as the root over CustomerGroupEntryModel children, which are
 * loaded by passing this group's ID to the CustomerGroupFactory held as Factory. ID and Name raise
 * change notifications only when their value differs, cloning copies just those two properties
 * through the setters, and validation adds a non-empty Name check after the base rules.
 */
namespace SelneRia.Loyalty.Common.Models
{
    using SelneRia.CustomExtension.Framework.Data;
    using SelneRia.CustomExtension.Framework.MVVM;
    using SelneRia.Loyalty.Common.Factories;
    using SelneRia.Loyalty.Common.Validations;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    public class CustomerGroupModel : RootModelBase<CustomerGroupEntryModel>
    {

        #region Fields

        public const string IDProperty = "ID";

        public const string NameProperty = "Name";
        #endregion

        #region Constructors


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
        /// An as cast: if Factory is missing or not a CustomerGroupFactory this is null and
        /// OnGetChildren throws.
        /// </summary>
        protected CustomerGroupFactory CustomerGroupFactory
        {
            get { return this.Factory as CustomerGroupFactory; }
        }

        #endregion

        #region Methods
        protected override IModel OnClone()
        {
            return new CustomerGroupModel
            {
                ID = this.ID,
                Name = this.Name
            };
        }

        /// <summary>
        /// Copies ID and Name onto this instance via the setters, so listeners see a notification
        /// for each value that changes; a source of another type throws.
        /// </summary>
        protected override void OnCloneFrom(IModel source)
        {
            var model = source as CustomerGroupModel;

            if (model == null)
            {
                throw new Exception(string.Format("Cannot clone from \"{0}\"", source.GetType().Name));
            }

            this.ID = model.ID;
            this.Name = model.Name;
        }

        protected override IEnumerable<CustomerGroupEntryModel> OnGetChildren()
        {
            return this.CustomerGroupFactory.GetChildren(this.ID);
        } 

        protected override string OnValidate(string propertyName)
        {
            // A non-blank base error wins and is returned as is; only the Name check is added
            // here, and other property names fall through with the base result.
            var result = base.OnValidate(propertyName);

            if (!string.IsNullOrWhiteSpace(result))
            {
                return result;
            }

            if (propertyName == NameProperty)
            {
                result = DataValidationHelper.ValidateEmpty(this.Name);
            }

            return result;
        } 
        #endregion

        #region Private Fields

        private string name = string.Empty;

        #endregion

        private Guid iD;
    }
}
