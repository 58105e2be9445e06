/*
 * A WPF control for choosing a redemption rule and its value. Changing Rule looks up the rule's
 * enum attribute, which sets the expected ValueType and resets Value to that attribute's default.
 * The lookup lists for incentive groups, customer groups, reason codes and items come from a
 * LoyaltyTransactionModel. That model is resolved from the service provider on first use and then
 * cached.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Models.Enums;
using SelneRia.Loyalty.Common.PosModels;
using SelneRia.Loyalty.Common.Transactions;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace SelneRia.Loyalty.Common.UI.Controls
{
    public class RedemptionRuleEditor : Control
    {
        /// <summary>
        /// Defaults to RedemptionRule.None. WPF does not run the change callback for a default
        /// value, so ValueType and Value stay null until Rule is set to a different rule.
        /// </summary>
        public static readonly DependencyProperty RuleProperty = DependencyProperty.Register(nameof(Rule), typeof(RedemptionRule), typeof(RedemptionRuleEditor), new PropertyMetadata(RedemptionRule.None, OnRulePropertyChanged));
        /// <summary>
        /// Marked NotDataBindable and set only by the rule-change callback through the private
        /// setter.
        /// </summary>
        public static readonly DependencyProperty ValueTypeProperty = DependencyProperty.Register("ValueType", typeof(Type), typeof(RedemptionRuleEditor), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.NotDataBindable));
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(string), typeof(RedemptionRuleEditor), new PropertyMetadata(null));

        public RedemptionRule Rule
        {
            get { return (RedemptionRule)GetValue(RuleProperty); }
            set { SetValue(RuleProperty, value); }
        }

        public Type ValueType
        {
            get { return (Type)GetValue(ValueTypeProperty); }
            private set { SetValue(ValueTypeProperty, value); }
        }

        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private LoyaltyTransactionModel loyaltyTransactionModel = null;
        /// <summary>
        /// Resolved lazily and cached after the first successful lookup. Reading it throws when no
        /// LoyaltyTransactionModel is registered, so the control's collections need that
        /// registration before first access.
        /// </summary>
        public LoyaltyTransactionModel LoyaltyTransactionModel
        {
            get
            {
                if (loyaltyTransactionModel == null)
                {
                    if (ModelHelper.ServiceProvider.IsRegistered(typeof(LoyaltyTransactionModel)))
                    {
                        loyaltyTransactionModel = ModelHelper.ServiceProvider.GetService(typeof(LoyaltyTransactionModel)) as LoyaltyTransactionModel;
                    }
                    else
                    {
                        throw new Exception($"The {nameof(LoyaltyTransactionModel)} have not registered yet.");
                    }
                }
                return loyaltyTransactionModel;
            }
        }

        private ReadOnlyObservableCollection<IncentiveGroupModel> incentiveGroups = null;
        /// <summary>
        /// Fetched once and cached. Because the first read goes through LoyaltyTransactionModel, it
        /// can throw the same registration exception. The same applies to the other collection
        /// properties below.
        /// </summary>
        public ReadOnlyObservableCollection<IncentiveGroupModel> IncentiveGroups
        {
            get
            {
                if (incentiveGroups == null)
                {
                    incentiveGroups = LoyaltyTransactionModel.GetCollection<IncentiveGroupModel>();
                }
                return incentiveGroups;
            }
        }

        private ReadOnlyObservableCollection<CustomerGroupModel> customerGroups = null;
        public ReadOnlyObservableCollection<CustomerGroupModel> CustomerGroups
        {
            get
            {
                if (customerGroups == null)
                {
                    customerGroups = LoyaltyTransactionModel.GetCollection<CustomerGroupModel>();
                }
                return customerGroups;
            }
        }

        private ReadOnlyObservableCollection<ReasonCodeModel> reasonCodes = null;
        public ReadOnlyObservableCollection<ReasonCodeModel> ReasonCodes
        {
            get
            {
                if (reasonCodes == null)
                {
                    reasonCodes = LoyaltyTransactionModel.GetCollection<ReasonCodeModel>();
                }
                return reasonCodes;
            }
        }

        private ReadOnlyObservableCollection<ItemModel> items = null;
        public ReadOnlyObservableCollection<ItemModel> Items
        {
            get
            {
                if (items == null)
                {
                    items = LoyaltyTransactionModel.GetCollection<ItemModel>();
                }
                return items;
            }
        }

        /// <summary>
        /// Points the default style key at this type, so the control's look comes from a theme
        /// style keyed to RedemptionRuleEditor.
        /// </summary>
        static RedemptionRuleEditor()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RedemptionRuleEditor), new FrameworkPropertyMetadata(typeof(RedemptionRuleEditor)));
        }

        private static void OnRulePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // The callback is registered only on RuleProperty of this type, so the sender is
            // always a RedemptionRuleEditor.
            var re = sender as RedemptionRuleEditor;
            var attribute = RuleEnumHelper<RedemptionRule>.GetAttribue(re.Rule);
            re.ValueType = attribute.ValueType;
            // Any value already entered is replaced with the new rule's default on every rule
            // change.
            re.Value = attribute.DefaultValue;
        }
    }
}
