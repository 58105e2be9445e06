/*
 * Models one rule entry of a loyalty definition, as a leaf whose parent LoyaltyModel is fetched by
 * LoyaltyID through the LoyaltyEntryFactory. Choosing a LoyaltyRule resets Value to the default
 * given by the rule's attribute from RuleEnumHelper, and both changes are announced. Validation
 * compares the entry with its siblings in Parent.Children: a rule marked single may appear only
 * once, no two entries may share both rule and value, and Value must pass the empty check.
 */
namespace SelneRia.Loyalty.Common.Models
{
    using SelneRia.CustomExtension.Framework.Data;
    using SelneRia.CustomExtension.Framework.Helpers;
    using SelneRia.CustomExtension.Framework.MVVM;
    using SelneRia.Loyalty.Common.Factories;
    using SelneRia.Loyalty.Common.Helpers;
    using SelneRia.Loyalty.Common.Models.Enums;
    using SelneRia.Loyalty.Common.Validations;
    using SelneRia.Loyalty.Resources;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    public class LoyaltyEntryModel : LeafModelBase<LoyaltyModel>
    {

        #region Fields

        public const string IDProperty = "ID";

        public const string LoyaltyIDProperty = "LoyaltyID";

        public const string LoyaltyRuleProperty = "LoyaltyRule";

        public const string ValueProperty = "Value";
        #endregion


        #region Constructors


        /// <summary>
        /// Gets or sets the value of ID.
        /// </summary>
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
        /// Gets or sets the value of LoyaltyID.
        /// </summary>
        public Guid LoyaltyID
        {
            set
            {
                if (this.loyaltyID != value)
                {
                    this.loyaltyID = value;
                    OnPropertyChanged(LoyaltyIDProperty);
                }
            }
            get
            {
                return this.loyaltyID;
            }
        }

        /// <summary>
        /// Gets or sets the value of LoyaltyRule.
        /// </summary>
        public LoyaltyRule LoyaltyRule
        {
            set
            {
                if (this.loyaltyRule != value)
                {
                    this.loyaltyRule = value;
                    OnPropertyChanged(LoyaltyRuleProperty);
                }
            }
            get
            {
                return this.loyaltyRule;
            }
        }

        /// <summary>
        /// Gets or sets the value of Value.
        /// </summary>
        public string Value
        {
            set
            {
                if (this.value != value)
                {
                    this.value = value;
                    this.OnPropertyChanged(ValueProperty);
                }
            }
            get
            {
                return this.value;
            }
        }


        protected LoyaltyEntryFactory LoyaltyEntryFactory
        {
            get { return this.Factory as LoyaltyEntryFactory; }
        }

        #endregion

        #region Properties
        #endregion

        #region Methods
        /// <summary>
        /// LoyaltyRule is assigned before Value, so the default written by the rule change is then
        /// replaced by the copied Value; in the reverse order the clone would end with the rule's
        /// default whenever the rule has one.
        /// </summary>
        protected override IModel OnClone()
        {
            return new LoyaltyEntryModel
            {
                ID = this.ID,
                LoyaltyID = this.LoyaltyID,
                LoyaltyRule = this.LoyaltyRule,
                Value = this.Value
            };
        }

        protected override void OnCloneFrom(IModel source)
        {
            var model = source as LoyaltyEntryModel;

            if (model == null)
            {
                throw new Exception(string.Format("Cannot clone from \"{0}\"", source.GetType().Name));
            }

            this.ID = model.ID;
            this.LoyaltyID = model.LoyaltyID;
            // Same ordering as OnClone: the rule assignment may reset Value to its default, and
            // the next line overwrites it with the source's value.
            this.LoyaltyRule = model.LoyaltyRule;
            this.Value = model.Value;
        }

        protected override LoyaltyModel OnGetParent()
        {
            return this.LoyaltyEntryFactory.GetParent(this.LoyaltyID);
        }

        /// <summary>
        /// When the rule changes, the Value setter re-enters this override with ValueProperty and
        /// notifies only if the default differs; the explicit Value notification after it makes
        /// sure listeners always re-read Value, even when the default equals the old value or the
        /// rule has no attribute. The rule's own notification is raised last.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            if (propertyName == LoyaltyRuleProperty)
            {
                var attribue = RuleEnumHelper<LoyaltyRule>.GetAttribue(this.LoyaltyRule);
                if (attribue != null)
                {
                    using (this.DeferValidation())
                    {
                        this.Value = attribue.DefaultValue;
                    }
                }

                base.OnPropertyChanged(ValueProperty);
            }

            base.OnPropertyChanged(propertyName);
        }

        protected override string OnValidate(string propertyName)
        {
            // A non-blank base error is returned before the sibling checks run.
            var result = base.OnValidate(propertyName);

            if (!string.IsNullOrWhiteSpace(result))
            {
                return result;
            }

            switch (propertyName)
            {
                // Example: if the parent already has another entry with the same single rule, this
                // entry reports ModelValidation_RuleExists with the rule's localized description;
                // ReferenceEquals keeps the entry from matching itself, and a null Parent skips
                // the check.
                case LoyaltyRuleProperty:

                    // 不能输入重复输入的规则
                    if (RuleEnumHelper<LoyaltyRule>.IsSingle(this.LoyaltyRule)
                        && this.Parent != null
                        && this.Parent.Children.Any(o => !ReferenceEquals(o, this) && o.LoyaltyRule == this.LoyaltyRule))
                    {
                        result = string.Format(Strings.ModelValidation_RuleExists, this.LoyaltyRule.GetLocalizedDescription());
                    }

                    break;
                // A sibling with the same rule and the same Value returns the duplicate message at
                // once, skipping the empty check; for example two entries with the same rule and
                // Value "5" each report it, while "5" and "10" pass.
                case ValueProperty:

                    // 不允许存在值依然的规则
                    if (this.Parent != null && this.Parent.Children.Any(o => !ReferenceEquals(o, this) && o.LoyaltyRule == this.LoyaltyRule && o.Value == this.Value))
                    {
                        return string.Format(Strings.ModelValidation_RuleDuplicate, this.LoyaltyRule.GetLocalizedDescription());
                    }

                    result = DataValidationHelper.ValidateEmpty(this.value);
                    break;
                default:
                    break;
            }

            return result;
        }
        #endregion

        #region Private Fields

        private Guid iD;

        private Guid loyaltyID;

        private LoyaltyRule loyaltyRule;

        private string value;

        #endregion
    }
}
