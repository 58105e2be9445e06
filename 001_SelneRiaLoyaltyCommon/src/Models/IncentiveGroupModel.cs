/*
 * Root model for an incentive group: an ID key, name, description and a permission flag, with
 * IncentiveGroupEntryModel children loaded through its factory. Setters raise change notifications
 * under the name constants only when a value really changes. OnClone copies every field including
 * ID, while OnCloneFrom copies everything except ID. OnValidate keeps a non-blank base message and
 * otherwise requires a non-empty name.
 */
namespace SelneRia.Loyalty.Common.Models
{
    #region Using Directives

    using System;
    using System.ComponentModel.DataAnnotations;

    using SelneRia.CustomExtension.Framework.Data;
    using SelneRia.CustomExtension.Framework.MVVM;
    using SelneRia.Loyalty.Common.Factories;
    using SelneRia.Loyalty.Common.Validations;

    #endregion

    public class IncentiveGroupModel : RootModelBase<IncentiveGroupEntryModel>
    {
        #region Constant and Read-only Fields

        /// <summary>
        /// These constants are the names passed to OnPropertyChanged and compared in OnValidate, so
        /// they must stay equal to the property names.
        /// </summary>
        public const string IdProperty = "ID";

        public const string NameProperty = "Name";

        public const string DescriptionProperty = "Description";
        public const string RequirePermissionProperty = "RequirePermission";

        #endregion

        #region Fields

        private Guid id;
        /// <summary>
        /// Name and description start as empty strings rather than null.
        /// </summary>
        private string name = string.Empty;
        private string description = string.Empty;
        private bool requirePermission;
        #endregion

        #region Properties

        [Key]
        public Guid ID
        {
            get { return this.id; }
            set
            {
                if (this.id != value)
                {
                    this.id = value;
                    this.OnPropertyChanged(IdProperty);
                }
            }
        }

        public string Name
        {
            get { return this.name; }
            set
            {
                if (this.name != value)
                {
                    this.name = value;
                    this.OnPropertyChanged(NameProperty);
                }
            }
        }

        public string Description
        {
            get { return this.description; }
            set
            {
                if (this.description != value)
                {
                    this.description = value;
                    this.OnPropertyChanged(DescriptionProperty);
                }
            }
        }
        public bool RequirePermission
        {
            get { return this.requirePermission; }
            set
            {
                if (this.requirePermission != value)
                {
                    this.requirePermission = value;
                    this.OnPropertyChanged(RequirePermissionProperty);
                }
            }
        }
        protected IncentiveGroupFactory IncentiveGroupFactory
        {
            // The as cast yields null when the base Factory is missing or of another type.
            // OnGetChildren relies on it being an IncentiveGroupFactory.
            get { return base.Factory as IncentiveGroupFactory; }
        }
        #endregion

        #region Methods

        protected override IModel OnClone()
        {
            // The clone keeps the same ID, so it refers to the same group as the original.
            return new IncentiveGroupModel
                {
                    Name = this.Name,
                    Description = this.Description,
                    RequirePermission = this.RequirePermission,
                    ID = this.ID,
                };
        }

        protected override void OnCloneFrom(IModel source)
        {
            // Any source that is not an IncentiveGroupModel is rejected with an exception naming
            // the source's type.
            var temp = source as IncentiveGroupModel;
            if (temp == null)
            {
                throw new Exception(string.Format("Cannot clone from \"{0}\"", source.GetType().Name));
            }

            // ID is not copied, so the receiving model keeps its own key and takes only the
            // editable values.
            this.Name = temp.Name;
            this.Description = temp.Description;
            this.RequirePermission = temp.RequirePermission;
        }

        protected override string OnValidate(string propertyName)
        {
            var message = base.OnValidate(propertyName);
            if (!string.IsNullOrWhiteSpace(message))
            {
                return message;
            }

            // Only Name has a rule of its own. For every other property, the base message is
            // returned unchanged.
            if (propertyName == IncentiveGroupModel.NameProperty)
            {
                message = DataValidationHelper.ValidateEmpty(this.Name);
            }

            return message;
        }

        protected override System.Collections.Generic.IEnumerable<IncentiveGroupEntryModel> OnGetChildren()
        {
            // Children are requested by this group's ID, so ID must be set before the children are
            // loaded.
            return this.IncentiveGroupFactory.GetChildren(this.ID);
        }
        #endregion
    }
}
