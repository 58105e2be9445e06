/*
 * Edits one loyalty rule and its value, which is stored as a string. Setting Rule reads that
 * rule's attribute through RuleEnumHelper and resets ValueType and Value to the attribute's type
 * and default, so a template can choose a matching input. Schedule lists for choosing that input
 * come from LoyaltyTransactionModel, which is resolved from the shared service provider on first
 * use. RedemptionSchedules is fetched once and cached. CollectionSchedules is one lasting
 * collection that is refilled whenever PointCollectionType changes.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.CustomExtension.Framework.UI;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Models.Enums;
using SelneRia.Loyalty.Common.Transactions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SelneRia.Loyalty.Common.UI.Controls
{
	public class LoyaltyRuleEditor : Control
	{
		/// <summary>
		/// All four properties are registered in the static constructor below.
		/// </summary>
		public static readonly DependencyProperty RuleProperty;
		public static readonly DependencyProperty ValueTypeProperty;
		public static readonly DependencyProperty ValueProperty;
		public static readonly DependencyProperty PointCollectionTypeProperty;
		private LoyaltyTransactionModel loyaltyTransactionModel;
		private ObservableRangeCollection<CollectionScheduleModel> collectionSchedules;
		private ReadOnlyObservableCollection<RedemptionScheduleModel> redemptionSchedules;

		public LoyaltyRule Rule
		{
			get
			{
				return (LoyaltyRule)GetValue(RuleProperty);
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

		public PointCollectionType PointCollectionType
		{
			get
			{
				return (PointCollectionType)GetValue(PointCollectionTypeProperty);
			}
			set
			{
				SetValue(PointCollectionTypeProperty, value);
			}
		}

		public ObservableRangeCollection<CollectionScheduleModel> CollectionSchedules
		{
			get
			{
				// The first read loads every collection schedule, unfiltered, whatever
				// PointCollectionType holds; filtering starts only once PointCollectionType
				// changes.
				if (collectionSchedules == null)
				{
					collectionSchedules = new ObservableRangeCollection<CollectionScheduleModel>();
					collectionSchedules.AddRange(LoyaltyTransactionModel.GetCollection<CollectionScheduleModel>());
				}
				return collectionSchedules;
			}
		}

		public ReadOnlyObservableCollection<RedemptionScheduleModel> RedemptionSchedules
		{
			get
			{
				if (redemptionSchedules == null)
				{
					redemptionSchedules = LoyaltyTransactionModel.GetCollection<RedemptionScheduleModel>();
				}
				return redemptionSchedules;
			}
		}

		static LoyaltyRuleEditor()
		{
			// Change callbacks fire only when the value differs. While Rule stays at None,
			// OnRulePropertyChanged never runs, so ValueType and Value both stay null.
			RuleProperty = DependencyProperty.Register("Rule", typeof(LoyaltyRule), typeof(LoyaltyRuleEditor), new PropertyMetadata(LoyaltyRule.None, OnRulePropertyChanged));
			// ValueType is not bindable and has a private setter, so the only way it is set is
			// from Rule.
			ValueTypeProperty = DependencyProperty.Register("ValueType", typeof(Type), typeof(LoyaltyRuleEditor), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.NotDataBindable));
			ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(LoyaltyRuleEditor), new PropertyMetadata(null));
			PointCollectionTypeProperty = DependencyProperty.Register("PointCollectionType", typeof(PointCollectionType), typeof(LoyaltyRuleEditor), new PropertyMetadata(PointCollectionType.None, OnPointCollectionTypePropertyChanged));
			// The default style is looked up by this control's own type.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(LoyaltyRuleEditor), new FrameworkPropertyMetadata(typeof(LoyaltyRuleEditor)));
		}

		private static void OnRulePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			var editor = sender as LoyaltyRuleEditor;
			// Any Value entered for the previous rule is overwritten by the new rule's default.
			// ValueType is set first, so code reacting to Value already sees the new type.
			var attribute = RuleEnumHelper<LoyaltyRule>.GetAttribue(editor.Rule);
			editor.ValueType = attribute.ValueType;
			editor.Value = attribute.DefaultValue;
		}

		private static void OnPointCollectionTypePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			var editor = sender as LoyaltyRuleEditor;

			// The same collection instance is cleared and refilled instead of replaced, so
			// bindings to CollectionSchedules keep working. Clearing through the property loads
			// the list first if it was never read. Schedules are fetched from the model again each
			// time. For example, a type X keeps only schedules whose CollectionType is X, while
			// None keeps them all.
			editor.CollectionSchedules.Clear();

			editor.collectionSchedules.AddRange(editor.LoyaltyTransactionModel.GetCollection<CollectionScheduleModel>().Where(o => editor.PointCollectionType == PointCollectionType.None || o.CollectionType == editor.PointCollectionType));
		}
	}
}
