/*
 * A WPF control for editing one accelerator rule value. Setting Rule looks up that rule's
 * attribute, publishes its ValueType for the template to choose an editor, and resets Value to the
 * rule's default. Because Value binds two-way by default, that reset flows back to the bound
 * source. Customer groups for the template are read lazily from the registered
 * LoyaltyTransactionModel.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Transactions;
using SelneRia.Loyalty.Common.Models.Enums;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.CustomExtension.Framework.Data;

namespace SelneRia.Loyalty.Common.UI.Controls
{
    public class AcceleratorRuleEditor : Control
    {
        public static readonly DependencyProperty RuleProperty;
        public static readonly DependencyProperty ValueTypeProperty;
        public static readonly DependencyProperty ValueProperty;
        private LoyaltyTransactionModel loyaltyTransactionModel;
        private ReadOnlyObservableCollection<CustomerGroupModel> customerGroups;

        public AcceleratorRule Rule
        {
            get => (AcceleratorRule)GetValue(RuleProperty);
            set => SetValue(RuleProperty, value);
        }

        public Type ValueType
        {
            get => (Type)GetValue(ValueTypeProperty);
            // Written only by the Rule change callback; the registration marks it not
            // data-bindable, so a binding cannot target it.
            private set => SetValue(ValueTypeProperty, value);
        }

        public string Value
        {
            get => (string)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        /// <summary>
        /// Resolved from the service provider on first access and cached. If the type is not
        /// registered it throws, the field stays null, and the lookup is tried again on the next
        /// access.
        /// </summary>
        public LoyaltyTransactionModel LoyaltyTransactionModel => loyaltyTransactionModel ??
                    (loyaltyTransactionModel = ModelHelper.ServiceProvider.IsRegistered(typeof(LoyaltyTransactionModel)) ?
                    ModelHelper.ServiceProvider.GetService(typeof(LoyaltyTransactionModel)) as LoyaltyTransactionModel :
                    throw new Exception($"The {nameof(LoyaltyTransactionModel)} have not registered yet."));

        /// <summary>
        /// Fetched once and cached; the first read requires the transaction model to be registered.
        /// </summary>
        public ReadOnlyObservableCollection<CustomerGroupModel> CustomerGroups => customerGroups ?? (customerGroups = LoyaltyTransactionModel.GetCollection<CustomerGroupModel>());

        static AcceleratorRuleEditor()
        {
            RuleProperty = DependencyProperty.Register("Rule", typeof(AcceleratorRule), typeof(AcceleratorRuleEditor), new PropertyMetadata(AcceleratorRule.None, OnRulePropertyChanged));
            ValueTypeProperty = DependencyProperty.Register("ValueType", typeof(Type), typeof(AcceleratorRuleEditor), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.NotDataBindable));
            ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(AcceleratorRuleEditor), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValuePropertyChanged));
            // Points the default style key at this type so the theme style for
            // AcceleratorRuleEditor supplies the template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AcceleratorRuleEditor), new FrameworkPropertyMetadata(typeof(AcceleratorRuleEditor)));
        }

        private static void OnRulePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var editor = sender as AcceleratorRuleEditor;
            var rule = RuleEnumHelper<AcceleratorRule>.GetAttribue(editor.Rule);
            editor.ValueType = rule.ValueType;
            if (editor.Rule == AcceleratorRule.Promo)
            {
                // Promo rules start from fixed text instead of the attribute default: today's date
                // in both of the first two slots, then three zero fields.
                editor.Value = $"{DateTime.Now.Date:yyyy-MM-dd}/{DateTime.Now.Date:yyyy-MM-dd}/0/0/0";

                return;
            }
            // Every change of Rule overwrites Value, so a value entered for the previous rule is
            // discarded.
            editor.Value = rule.DefaultValue;
        }

        private static void OnValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {

        }
    }
}
