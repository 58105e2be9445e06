/*
 * Holds one editable rule/value entry that belongs to an accelerator, with change notification and
 * validation. Each setter stores a new value and raises a notification only when the value
 * differs. Changing AcceleratorRule resets Value to that rule's default and then announces Value.
 * The parent accelerator is fetched through the factory by AcceleratorID. Validation compares this
 * entry with its siblings in Parent.Children to reject repeated single-use rules and duplicate
 * rule/value pairs.
 */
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

namespace SelneRia.Loyalty.Common.Models
{
    /// <summary>Represents POA_AcceleratorEntry table</summary>
    public class AcceleratorEntryModel : LeafModelBase<AcceleratorModel>
    {
        #region Private Properties

        /// <summary>
        /// Backing fields for the public properties; a setter writes its field only when the new
        /// value differs, so assigning an unchanged value raises no notification.
        /// </summary>
        private Guid acceleratorID;
        private AcceleratorRule acceleratorRule;
        private Guid iD;
        private string value;

        #endregion

        #region Public Properties

        /// <summary>
        /// Links the entry to its accelerator. OnGetParent passes this ID to the factory, so Parent
        /// and the sibling checks in OnValidate depend on it being set.
        /// </summary>
        public Guid AcceleratorID
        {
            get => acceleratorID;
            set
            {
                if (acceleratorID != value)
                {
                    acceleratorID = value;
                    OnPropertyChanged(AcceleratorIDProperty);
                }
            }
        }

        /// <summary>(NOT NULL)</summary>
        public AcceleratorRule AcceleratorRule
        {
            get => acceleratorRule;
            set
            {
                if (acceleratorRule != value)
                {
                    acceleratorRule = value;
                    OnPropertyChanged(AcceleratorRuleProperty);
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

        /// <summary>(nvarchar(255),string,"", NOT NULL)</summary>
        public string Value
        {
            get => value;
            set
            {
                // The field has the same name as the setter's implicit parameter, so this.value is
                // the stored string and value is the incoming one.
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
        /// Casts the base Factory with as, which yields null when Factory is not an
        /// AcceleratorEntryFactory.
        /// </summary>
        protected AcceleratorEntryFactory AcceleratorEntryFactory => Factory as AcceleratorEntryFactory;

        #endregion

        #region Protected Methods

        /// <summary>
        /// AcceleratorRule is assigned before Value on the new instance. The rule setter first
        /// resets Value to the rule's default, and the later Value assignment then restores the
        /// source's actual value.
        /// </summary>
        protected override IModel OnClone()
        {
            return new AcceleratorEntryModel
            {
                AcceleratorID = AcceleratorID,
                AcceleratorRule = AcceleratorRule,
                ID = ID,
                Value = Value
            };
        }

        /// <summary>
        /// Overwrites this instance through its setters, so only properties that differ raise
        /// notifications. A source that is not an AcceleratorEntryModel throws. As in OnClone,
        /// Value is copied after AcceleratorRule so the rule's default does not replace the copied
        /// value.
        /// </summary>
        protected override void OnCloneFrom(IModel source)
        {
            var model = source as AcceleratorEntryModel;
            if (model == null)
                throw new Exception($"Cannot clone from \"{source.GetType().Name}\"");

            AcceleratorID = model.AcceleratorID;
            AcceleratorRule = model.AcceleratorRule;
            ID = model.ID;
            Value = model.Value;
        }

        /// <summary>
        /// The parent is looked up by AcceleratorID rather than held as a reference, so reassigning
        /// AcceleratorID changes the parent the next lookup returns.
        /// </summary>
        protected override AcceleratorModel OnGetParent()
        {
            return AcceleratorEntryFactory.GetParent(AcceleratorID);
        }

        /// <summary>
        /// On a rule change, Value is replaced with that rule's default before the base
        /// notification for AcceleratorRule is raised. No default is applied when the rule has no
        /// attribute.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            if (propertyName == AcceleratorRuleProperty)
            {
                var attr = RuleEnumHelper<AcceleratorRule>.GetAttribue(AcceleratorRule);
                if (attr != null)
                {
                    using (DeferValidation())
                    {
                        // For Promo, the default is today's date in yyyy-MM-dd form, written twice
                        // and separated by a slash, followed by "/0/0/0". Every other rule takes
                        // the DefaultValue declared on its attribute.
                        if (AcceleratorRule == AcceleratorRule.Promo)
                        {
                            // Set the default Promo value
                            Value = string.Format("{0:yyyy-MM-dd}/{0:yyyy-MM-dd}/0/0/0", DateTime.Now.Date);
                        }
                        else
                        {
                            Value = attr.DefaultValue;
                        }
                    }
                }
                // Value is announced even when the default equalled the old value or no attribute
                // was found, because in those cases the setter raises nothing.
                OnPropertyChanged(ValueProperty);
            }
            // The base notification for the original property runs last, after any Value reset has
            // finished.
            base.OnPropertyChanged(propertyName);
        }

        protected override string OnValidate(string propertyName)
        {
            // A non-blank message from the base check wins, so the rule checks below run only when
            // the base found nothing.
            var result = base.OnValidate(propertyName);
            if (!string.IsNullOrWhiteSpace(result))
                return result;

            switch (propertyName)
            {
                case AcceleratorRuleProperty:
                    // The repeat check applies only to rules that RuleEnumHelper reports as
                    // single. It is skipped while the entry has no parent.
                    if (RuleEnumHelper<AcceleratorRule>.IsSingle(AcceleratorRule) && Parent != null)
                    {
                        // ReferenceEquals leaves this entry out of the sibling scan, so the entry
                        // does not count as its own duplicate.
                        if (Parent.Children.Any(o => !ReferenceEquals(o, this) && o.AcceleratorRule == AcceleratorRule))
                            return string.Format(Strings.ModelValidation_RuleExists,
                                AcceleratorRule.GetLocalizedDescription());
                    }
                    break;

                case ValueProperty:
                    // Two entries clash only when both rule and value match. Example: two entries
                    // with the same rule and Value "5" fail, while values "5" and "6" pass this
                    // check.
                    if (Parent != null && Parent.Children.Any(o => !ReferenceEquals(o, this) && o.AcceleratorRule == AcceleratorRule && o.Value == Value))
                    {
                        return string.Format(Strings.ModelValidation_RuleDuplicate, AcceleratorRule.GetLocalizedDescription());
                    }
                    // With no duplicate, the result is whatever ValidateEmpty returns for the
                    // stored value.
                    return DataValidationHelper.ValidateEmpty(value);
            }
            // Any other property returns the base result unchanged.
            return result;
        }

        #endregion

        #region Constants

        /// <summary>
        /// These names are passed to OnPropertyChanged and matched in OnValidate and
        /// OnPropertyChanged, so they must equal the property names.
        /// </summary>
        public const string AcceleratorIDProperty = "AcceleratorID";
        public const string AcceleratorRuleProperty = "AcceleratorRule";
        public const string IDProperty = "ID";
        public const string ValueProperty = "Value";

        #endregion
    }
}
