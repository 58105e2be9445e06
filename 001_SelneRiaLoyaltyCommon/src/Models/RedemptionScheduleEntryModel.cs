/*
 * Represents one rule inside a redemption schedule: a RedemptionRule paired with a text Value and
 * linked to its schedule by RedemptionScheduleID. Changing the rule resets Value to the default
 * taken from the rule's RuleAttribute. Validation checks the entry against its siblings in the
 * parent's Children: a rule marked single may appear only once, and no two entries may share both
 * rule and value. Entries sort by rule, then by value text.
 */
namespace SelneRia.Loyalty.Common.Models
{
	using System;
	using System.ComponentModel.DataAnnotations;
	using System.Linq;

	using SelneRia.CustomExtension.Framework.Data;
	using SelneRia.CustomExtension.Framework.Helpers;
	using SelneRia.Loyalty.Common.Factories;
	using SelneRia.Loyalty.Common.Helpers;
	using SelneRia.Loyalty.Common.Models.Enums;
	using SelneRia.Loyalty.Common.Validations;
	using SelneRia.Loyalty.Resources;

	public class RedemptionScheduleEntryModel : LeafModelBase<RedemptionScheduleModel>
    {
        protected RedemptionScheduleEntryFactory RedemptionScheduleEntryFactory { get { return Factory as RedemptionScheduleEntryFactory; } }  
        public const string IDProperty = "ID";
        public const string RedemptionRuleProperty = "RedemptionRule";
        public const string RedemptionScheduleIDProperty = "RedemptionScheduleID";
        public const string ValueProperty = "Value";

        private Guid iD;

        private RedemptionRule redemptionRule;

        private Guid redemptionScheduleID;

        private string value;

        #region Methods

        /// <summary>
        /// The parent is looked up by RedemptionScheduleID on each call; Parent, used by
        /// OnValidate, depends on it.
        /// </summary>
        protected override RedemptionScheduleModel OnGetParent()
		    {
			    return RedemptionScheduleEntryFactory.GetParent(RedemptionScheduleID);
			  }

				/// <summary>
				/// When the rule changes, Value is reset to the rule's default with validation
				/// deferred, and then a Value notification is raised explicitly. That happens even
				/// when no attribute exists, so Value is revalidated against the new rule. The
				/// rule's own notification comes last.
				/// </summary>
				protected override void OnPropertyChanged(string propertyName)
				{
					if (propertyName == RedemptionRuleProperty)
					{
						RuleAttribute attribute = RuleEnumHelper<RedemptionRule>.GetAttribue(RedemptionRule);
						if (attribute != null)
						{
							using (DeferValidation())
							{
								Value = attribute.DefaultValue;
							}
						}
						base.OnPropertyChanged(ValueProperty);
					}
					base.OnPropertyChanged(propertyName);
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
						case RedemptionRuleProperty:
							// ReferenceEquals excludes only this instance, so a separate copy of
							// this entry inside Children still counts as a clash. With no parent,
							// the check is skipped.
							if (RuleEnumHelper<RedemptionRule>.IsSingle(RedemptionRule) && Parent != null && Parent.Children.Any(o => !ReferenceEquals(o, this) && o.RedemptionRule == RedemptionRule))
							{
								error = string.Format(Strings.ModelValidation_RuleExists, EnumHelper.GetLocalizedDescription(RedemptionRule));	
							}
							break;
						case ValueProperty:
							// Both rule and value must match for a duplicate, and Value is
							// compared as an exact, case-sensitive string. An empty check runs
							// only when there is no duplicate.
							if (Parent != null && Parent.Children.Any(o => !ReferenceEquals(o, this) && o.RedemptionRule == RedemptionRule && o.Value == Value))
							{
								error = string.Format(Strings.ModelValidation_RuleDuplicate, EnumHelper.GetLocalizedDescription(RedemptionRule));	
							}
							else
							{
								error = DataValidationHelper.ValidateEmpty(value);
							}
							break;
					}
					return error;
				}

				/// <summary>
				/// Objects that are not entries go to the base comparison. Otherwise entries are
				/// ordered by the enum order of RedemptionRule, and Value breaks ties.
				/// </summary>
				protected override int OnCompareTo(object obj)
        {
						RedemptionScheduleEntryModel model = obj as RedemptionScheduleEntryModel;
					  if (model == null)
						{
							return base.OnCompareTo(obj);
						}
					  if (this.RedemptionRule == model.RedemptionRule)
					  {
						  // Values compare as strings, so "10" sorts before "9". A null Value
						  // sorts before any other value.
						  return string.Compare(this.Value, model.Value);
					  }
					  return this.RedemptionRule.CompareTo(model.RedemptionRule);
        }
        #endregion

				#region Properties

        [Key]
        public Guid ID
        {
            get { return iD; }
            set { if (iD != value) { iD = value; OnPropertyChanged(IDProperty); } }
        }

        public RedemptionRule RedemptionRule
        {
            get { return redemptionRule; }
            set { if (redemptionRule != value) { redemptionRule = value; OnPropertyChanged(RedemptionRuleProperty); } }
        }

        public Guid RedemptionScheduleID
        {
            get { return redemptionScheduleID; }
            set { if (redemptionScheduleID != value) { redemptionScheduleID = value; OnPropertyChanged(RedemptionScheduleIDProperty); } }
        }

        public string Value
        {
            get { return this.value; }
            set { if (this.value != value) { this.value = value; OnPropertyChanged(ValueProperty); } }
        }
				#endregion
        #region IModel Members
        /// <summary>
        /// RedemptionRule is set before Value in the initializer. The rule setter first overwrites
        /// Value with the rule's default, and the later Value assignment then restores the copied
        /// value.
        /// </summary>
        protected override IModel OnClone()
        {
            return new RedemptionScheduleEntryModel
                   {
                       ID = this.ID, 
                       RedemptionRule = this.RedemptionRule, 
                       RedemptionScheduleID = this.RedemptionScheduleID, 
                       Value = this.Value
                   };
        }

        /// <summary>
        /// Throws for a source of another type before anything is changed.
        /// </summary>
        protected override void OnCloneFrom(IModel source)
        {
            RedemptionScheduleEntryModel lModel = source as RedemptionScheduleEntryModel;
            if (lModel == null)
            {
                throw new Exception(string.Format("Cannot clone from \"{0}\"", source.GetType().Name));
            }
            
            #region CloneFrom

            this.ID = lModel.ID;
            // The order matters: setting the rule resets Value to the rule default, so Value has
            // to be assigned after it to keep the source's value.
            this.RedemptionRule = lModel.RedemptionRule;
            this.RedemptionScheduleID = lModel.RedemptionScheduleID;
            this.Value = lModel.Value;
            
            #endregion
        }
        
        #endregion
    }
}
