/*
 * Represents a redemption schedule, the root of a tree whose RedemptionScheduleEntryModel children
 * are loaded by the RedemptionScheduleFactory keyed on ID. A schedule needs a non-empty name and a
 * RedemptionType other than None. Its clone keeps the same Factory, so the copy can still load the
 * children.
 */
namespace SelneRia.Loyalty.Common.Models
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;

    using SelneRia.CustomExtension.Framework.Data;
    using SelneRia.Loyalty.Common.Factories;
    using SelneRia.Loyalty.Common.Models.Enums;
    using SelneRia.Loyalty.Common.Validations;
    using SelneRia.Loyalty.Resources;

    public class RedemptionScheduleModel : RootModelBase<RedemptionScheduleEntryModel>
    {
        public const string DescriptionProperty = "Description";
        public const string IDProperty = "ID";
        public const string NameProperty = "Name";
        public const string RedemptionTypeProperty = "RedemptionType";

        /// <summary>
        /// Empty rather than null by default, so an unnamed new schedule fails the empty check
        /// instead of hitting a null.
        /// </summary>
        private string description = string.Empty;

        private Guid iD;

        private string name = string.Empty;

        private RedemptionType redemptionType;

        #region Methods

        /// <summary>
        /// Null when Factory is not a RedemptionScheduleFactory, in which case OnGetChildren
        /// throws.
        /// </summary>
        protected RedemptionScheduleFactory RedemptionScheduleFactory { get { return Factory as RedemptionScheduleFactory; } }

				/// <summary>
				/// Children are loaded by the current ID; entries use this list for their duplicate
				/// and single-rule checks.
				/// </summary>
				protected override IEnumerable<RedemptionScheduleEntryModel> OnGetChildren()
				{
					return RedemptionScheduleFactory.GetChildren(ID);
				}

				protected override string OnValidate(string propertyName)
				{
					string error = base.OnValidate(propertyName);
					if (!string.IsNullOrWhiteSpace(error))
					{
						return error;
					}
					switch (propertyName)
					{
						case NameProperty:
							error = DataValidationHelper.ValidateEmpty(Name);
							break;
						case RedemptionTypeProperty:
							// None is rejected, so a newly created schedule, whose RedemptionType
							// field starts at the enum's default, fails until a type is chosen;
							// this assumes None is that default.
							if (RedemptionType == RedemptionType.None)
							{
								error = Strings.ModelValidation_NotSelectRedemptionType;
							}
							break;
					}
					return error;
				}

				#endregion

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

        public RedemptionType RedemptionType
        {
            get { return redemptionType; }
            set { if (redemptionType != value) { redemptionType = value; OnPropertyChanged(RedemptionTypeProperty); } }
        }
				#endregion

        #region IModel Members
        /// <summary>
        /// Unlike the other models here, the clone also receives this model's Factory, so the copy
        /// can load children by the same ID.
        /// </summary>
        protected override IModel OnClone()
        {
            return new RedemptionScheduleModel
                   {
                       Description = this.Description, 
                       ID = this.ID, 
                       Name = this.Name,
											 RedemptionType = this.RedemptionType,
                       Factory = this.Factory
                   };
        }

        /// <summary>
        /// Factory is not copied here, so the target keeps its own factory.
        /// </summary>
        protected override void OnCloneFrom(IModel source)
        {
            RedemptionScheduleModel lModel = source as RedemptionScheduleModel;
            if (lModel == null)
            {
                throw new Exception(string.Format("Cannot clone from \"{0}\"", source.GetType().Name));
            }
            
            #region CloneFrom
                
                this.Description = lModel.Description;
                this.ID = lModel.ID;
                this.Name = lModel.Name;
								this.RedemptionType = lModel.RedemptionType;
                
                #endregion
        }
        
        #endregion
    }
}
