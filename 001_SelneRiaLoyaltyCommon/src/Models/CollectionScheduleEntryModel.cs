/*
 * Holds one rule/value entry of a collection schedule and checks it against its sibling entries. A
 * change of CollectionRule writes a default Value for some rules and then announces Value again.
 * Validation reads Parent.Children, and the parent is fetched through the factory by
 * CollectionScheduleID. Each rule may appear at most RuleEnumHelper.Maximum times, a rule/value
 * pair may not repeat, and an incentive or customer group may not be both included and excluded.
 * Included accelerators are also limited to one per accelerator type, which the factory resolves
 * from each entry's Value.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Factories;
using SelneRia.Loyalty.Common.Validations;
using SelneRia.Loyalty.Resources;
using System;
using System.Linq;
using SelneRia.Loyalty.Common.Models.Enums;
using System.ComponentModel.DataAnnotations;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.CustomExtension.Framework.Helpers;

namespace SelneRia.Loyalty.Common.Models
{
    public class CollectionScheduleEntryModel : LeafModelBase<CollectionScheduleModel>
    {
        #region Constants
        /// <summary>
        /// These names match the property names and are compared in OnPropertyChanged and
        /// OnValidate.
        /// </summary>
        public const string IDProperty = "ID";
        public const string CollectionScheduleIDProperty = "CollectionScheduleID";
        public const string CollectionRuleProperty = "CollectionRule";
        public const string ValueProperty = "Value";
        #endregion

        #region Private Properties
        /// <summary>
        /// Backing fields; a setter stores a new value and raises a notification only when it
        /// differs from the current one.
        /// </summary>
        private Guid iD;
        private Guid collectionScheduleID;
        private PointCollectionRule collectionRule;
        private string value;
        #endregion

        #region Public Properties
        [Key]
        public Guid ID
        {
            get { return iD; }
            set
            {
                if (iD != value)
                {
                    iD = value;
                    OnPropertyChanged(IDProperty);
                }
            }
        }

        /// <summary>
        /// Links the entry to its schedule. OnGetParent passes this ID to the factory, so the
        /// sibling checks depend on it.
        /// </summary>
        public Guid CollectionScheduleID
        {
            get { return collectionScheduleID; }
            set
            {
                if (collectionScheduleID != value)
                {
                    collectionScheduleID = value;
                    OnPropertyChanged(CollectionScheduleIDProperty);
                }
            }
        }

        public PointCollectionRule CollectionRule
        {
            get { return collectionRule; }
            set
            {
                if (collectionRule != value)
                {
                    collectionRule = value;
                    OnPropertyChanged(CollectionRuleProperty);
                }
            }
        }

        /// <summary>string</summary>
        public string Value
        {
            get { return value; }
            set
            {
                // this.value is the stored field and value is the setter's incoming argument.
                if (this.value != value)
                {
                    this.value = value;
                    OnPropertyChanged(ValueProperty);
                }
            }
        }
        #endregion

        #region Protected Properties
        /// <summary>
        /// Casts the base Factory with as, which yields null when Factory is not a
        /// CollectionScheduleEntryFactory.
        /// </summary>
        protected CollectionScheduleEntryFactory CollectionScheduleEntryFactory
        {
            get
            {
                return Factory as CollectionScheduleEntryFactory;
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// CollectionRule is assigned before Value. The rule setter may write a default such as
        /// "1.0", and the following Value assignment then restores the copied value.
        /// </summary>
        protected override IModel OnClone()
        {
            return new CollectionScheduleEntryModel
            {
                ID = this.ID,
                CollectionScheduleID = this.CollectionScheduleID,
                CollectionRule = this.CollectionRule,
                Value = this.Value,
            };
        }

        /// <summary>
        /// Copies onto this instance through the setters in the same rule-then-value order, so a
        /// rule default cannot overwrite the copied Value. A source of another type throws.
        /// </summary>
        protected override void OnCloneFrom(IModel source)
        {
            var model = source as CollectionScheduleEntryModel;
            if (model == null)
                throw new System.Exception($"Cannot clone from \"{source.GetType().Name}\"");

            ID = model.ID;
            CollectionScheduleID = model.CollectionScheduleID;
            CollectionRule = model.CollectionRule;
            Value = model.Value;
        }

        /// <summary>
        /// The parent is resolved by CollectionScheduleID on each lookup rather than stored as a
        /// reference.
        /// </summary>
        protected override CollectionScheduleModel OnGetParent()
        {
            return CollectionScheduleEntryFactory.GetParent(CollectionScheduleID);
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            // Unlike AcceleratorEntryModel, the base notification for the changed property runs
            // before any default Value is written.
            base.OnPropertyChanged(propertyName);

            if(propertyName == CollectionRuleProperty)
            {
                using (DeferValidation())
                {
                    // Example: switching to PointsPerUnit sets Value to "1.0", and MinimumPurchase
                    // or NewCustomerBonusPoints set "0.0". Any other rule keeps its current Value.
                    switch (CollectionRule)
                    {
                        case PointCollectionRule.PointsPerUnit:
                            Value = "1.0";
                            break;

                        case PointCollectionRule.MinimumPurchase:
                            Value = "0.0";
                            break;

                        case PointCollectionRule.NewCustomerBonusPoints:
                            Value = "0.0";
                            break;

                        default:
                            break;
                    }
                }
                // Value is announced even when no default applied or the default equalled the old
                // value, because in those cases the setter raises nothing.
                OnPropertyChanged(ValueProperty);
            }
        }

        protected override string OnValidate(string propertyName)
        {
            var result = base.OnValidate(propertyName);
            if (!string.IsNullOrWhiteSpace(result))
                return result;

            switch (propertyName)
            {
                case CollectionRuleProperty:
                    if (Parent != null)
                    {
                        // Example: if Maximum returns 2 and two other siblings already use this
                        // rule, the count 2 reaches the limit and RuleMaximum is returned. With a
                        // maximum of 1, a single other sibling yields RuleExists instead.
                        var maximum = RuleEnumHelper<PointCollectionRule>.Maximum(CollectionRule);
                        if (Parent.Children.Count(o => !ReferenceEquals(o, this) && o.CollectionRule == CollectionRule) >= maximum)
                        {
                            if (maximum == 1)
                            {
                                return string.Format(Strings.ModelValidation_RuleExists, CollectionRule.GetLocalizedDescription());
                            }
                            return string.Format(Strings.ModelValidation_RuleMaximum, maximum, CollectionRule.GetLocalizedDescription());
                        }
                    }
                    break;

                case ValueProperty:
                    // A clash needs both the same rule and the same value on another entry.
                    // ReferenceEquals keeps the entry from matching itself.
                    if (Parent != null && Parent.Children.Any(o => !ReferenceEquals(o, this) && o.CollectionRule == CollectionRule && o.Value == Value))
                    {
                        return string.Format(Strings.ModelValidation_RuleDuplicate, CollectionRule.GetLocalizedDescription());
                    }
                    // Checks run in a fixed order: duplicates first, then the include/exclude and
                    // accelerator rules, then the empty check. The first non-blank message is
                    // returned.
                    result = ValidateEntryValue();
                    if (!string.IsNullOrWhiteSpace(result))
                        return result;
                    return DataValidationHelper.ValidateEmpty(value);
            }
            return result;
        }

        /// <summary>
        /// Returns a non-empty message when this entry conflicts with a sibling, and an empty
        /// string otherwise or when there is no parent.
        /// </summary>
        private string ValidateEntryValue()
        {
            if (Parent == null)
                return string.Empty;

            if (CollectionRule == PointCollectionRule.ExcludeItemIncentiveGroup)
            {
                // Only siblings with the opposite rule are searched, so this entry cannot match
                // itself and no ReferenceEquals test is needed. Example: an exclude entry whose
                // value equals an include entry's value is rejected.
                var includeEntry = Parent.Children.FirstOrDefault(o => 
                    (o.CollectionRule == PointCollectionRule.IncludeItemIncentiveGroup)
                    && o.Value == this.Value);
                if (includeEntry != null)
                {
                    return "This Incentive group already include in the currnet Collection Schedule.";
                }
            }
            else if (CollectionRule == PointCollectionRule.IncludeItemIncentiveGroup)
            {
                var excludeEntry = Parent.Children.FirstOrDefault(o =>
                    (o.CollectionRule == PointCollectionRule.ExcludeItemIncentiveGroup)
                    && o.Value == this.Value);
                if (excludeEntry != null)
                {
                    return "This Incentive group already exclude in the currnet Collection Schedule.";
                }
            }
            else if (CollectionRule == PointCollectionRule.IncludeCustomerGroup)
            {
                // The same include/exclude pairing applies to customer groups: a group value may
                // not appear under both IncludeCustomerGroup and ExcludeCustomerGroup.
                var excludeEntry = Parent.Children.FirstOrDefault(o =>
                    (o.CollectionRule == PointCollectionRule.ExcludeCustomerGroup)
                    && o.Value == this.Value);
                if (excludeEntry != null)
                {
                    return "This Customer group already include in the currnet Collection Schedule.";
                }
            }
            else if (CollectionRule == PointCollectionRule.ExcludeCustomerGroup)
            {
                var includeEntry = Parent.Children.FirstOrDefault(o =>
                    (o.CollectionRule == PointCollectionRule.IncludeCustomerGroup)
                    && o.Value == this.Value);
                if (includeEntry != null)
                {
                    return "This Customer group already exclude in the currnet Collection Schedule.";
                }
            }
            else if (CollectionRule == PointCollectionRule.IncludeAccelerators)
            {
                // The factory maps this entry's Value to an accelerator type. When it finds none,
                // the entry passes this check.
                var accType = CollectionScheduleEntryFactory.GetAcceleratorType(this.Value);
                if (accType == null)
                {
                    return string.Empty;
                }

                // Because of the && short-circuit, GetAcceleratorType runs only for other siblings
                // that also use IncludeAccelerators. A match on the same resolved type means two
                // accelerators of one type, which is refused.
                var accEntry = Parent.Children.Any(o => !ReferenceEquals(o, this) &&
                    (o.CollectionRule == PointCollectionRule.IncludeAccelerators
                    && CollectionScheduleEntryFactory.GetAcceleratorType(o.value) == accType));
                if (accEntry)
                {
                    return $"Only one Accelerator {accType} is allowed.";
                }
            }

            return string.Empty;
        }
        #endregion
    }
}
