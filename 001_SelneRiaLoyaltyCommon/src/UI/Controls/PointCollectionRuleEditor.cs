/*
 * Edits one point collection rule and its value, which is stored as a string. Setting Rule asks
 * RuleEnumHelper for the rule's value type and stores it in ValueType. It then resets Value to a
 * string default picked by that type: bool.ToString for bool, and the string form of Guid.Empty
 * for the incentive group, customer group and accelerator model types. The lists a template offers
 * for picking a group or accelerator come from LoyaltyTransactionModel. That model is resolved
 * from the shared service provider on first use. Each list is fetched once and cached.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Models.Enums;
using SelneRia.Loyalty.Common.Transactions;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace SelneRia.Loyalty.Common.UI.Controls
{
	public class PointCollectionRuleEditor : Control
	{
		public static readonly DependencyProperty RuleProperty;
		public static readonly DependencyProperty ValueTypeProperty;
		public static readonly DependencyProperty ValueProperty;
		private LoyaltyTransactionModel loyaltyTransactionModel;
		public PointCollectionRule Rule
		{
			get
			{
				return (PointCollectionRule)GetValue(RuleProperty);
			}
			set
			{
				SetValue(RuleProperty, value);
			}
		}

		public Type ValueType
		{
			get
			{
				return (Type)GetValue(ValueTypeProperty);
			}
			private set
			{
				SetValue(ValueTypeProperty, value);
			}
		}

		public string Value
		{
			get
			{
				return (string)GetValue(ValueProperty);
			}
			set
			{
				SetValue(ValueProperty, value);
			}
		}

		public LoyaltyTransactionModel LoyaltyTransactionModel
		{
			get
			{
				object service;
				// Before LoyaltyTransactionModel is registered, this throws, and so does reading
				// IncentiveGroups, CustomerGroups or Accelerators.
				if (loyaltyTransactionModel == null)
				{
					if (ModelHelper.ServiceProvider.IsRegistered(typeof(LoyaltyTransactionModel)))
					{
						loyaltyTransactionModel = (ModelHelper.ServiceProvider.GetService(typeof(LoyaltyTransactionModel)) as LoyaltyTransactionModel);
						return loyaltyTransactionModel;
					}
					else
					{
						throw new Exception("The LoyaltyTransactionModel have not registered yet.");
					}
				}
				service = loyaltyTransactionModel;
				return (LoyaltyTransactionModel)service;
			}
		}

		private ReadOnlyObservableCollection<IncentiveGroupModel> incentiveGroups;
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

		private ReadOnlyObservableCollection<CustomerGroupModel> customerGroups;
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

		private ReadOnlyObservableCollection<AcceleratorModel> accelerators;
		public ReadOnlyObservableCollection<AcceleratorModel> Accelerators
		{
			get
			{
				if (accelerators == null)
				{
					accelerators = LoyaltyTransactionModel.GetCollection<AcceleratorModel>();
				}
				return accelerators;
			}
		}

		static PointCollectionRuleEditor()
		{
			// While Rule stays at None, the callback never runs, so ValueType stays null.
			RuleProperty = DependencyProperty.Register("Rule", typeof(PointCollectionRule), typeof(PointCollectionRuleEditor), new PropertyMetadata(PointCollectionRule.None, OnRulePropertyChanged));
			ValueTypeProperty = DependencyProperty.Register("ValueType", typeof(Type), typeof(PointCollectionRuleEditor), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.NotDataBindable));
			// The default for Value is string.Empty here, not null.
			ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(PointCollectionRuleEditor), new PropertyMetadata(string.Empty));
			DefaultStyleKeyProperty.OverrideMetadata(typeof(PointCollectionRuleEditor), new FrameworkPropertyMetadata(typeof(PointCollectionRuleEditor)));
		}

		private static void OnRulePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			var editor = sender as PointCollectionRuleEditor;

			// For a type matched by no branch below, such as a numeric one, Value keeps its
			// previous string, so text from the former rule can remain.
			editor.ValueType = RuleEnumHelper<PointCollectionRule>.GetType(editor.Rule);

			if (editor.ValueType == typeof(bool))
			{
				// bool.ToString gives "True".
				editor.Value = true.ToString();
			}
			else if (editor.ValueType == typeof(IncentiveGroupModel))
			{
				// The three model types all get the same Guid.Empty string.
				editor.Value = Guid.Empty.ToString();
			}
			else if (editor.ValueType == typeof(CustomerGroupModel))
			{
				editor.Value = Guid.Empty.ToString();
			}
			else if (editor.ValueType == typeof(AcceleratorModel))
			{
				editor.Value = Guid.Empty.ToString();
			}
		}
	}
}
