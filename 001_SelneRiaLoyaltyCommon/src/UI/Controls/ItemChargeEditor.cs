/*
 * Edits an ItemCharge value through the shared MultiValueEditor behaviour. It also supplies the
 * lookup lists a template can bind to: the transaction model's charges, and its items filtered by
 * one ItemType value. Both lists and the LoyaltyTransactionModel service are fetched on first read
 * and cached. After the template is applied, HasChargeTable records whether the model holds a
 * table of charges.
 */
using SelneRia.Loyalty.Common.Models.Helper;
using SelneRia.Loyalty.Common.PosModels;
using SelneRia.Loyalty.Common.Transactions;
using SelneRia.POS.Core.Shared.Enumerations;
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace SelneRia.Loyalty.Common.UI.Controls
{
	public class ItemChargeEditor : MultiValueEditor<ItemCharge>
	{
		private LoyaltyTransactionModel loyaltyTransactionModel;
		public bool HasChargeTable
		{
			get
			{
				object value = base.GetValue(ItemChargeEditor.HasChargeTableProperty);
				return (value != null) ? ((bool)value) : false;
			}
			set
			{
				base.SetValue(ItemChargeEditor.HasChargeTableProperty, value);
			}
		}

		/// <summary>
		/// Stays false until OnApplyTemplate asks the model.
		/// </summary>
		public static readonly DependencyProperty HasChargeTableProperty = DependencyProperty.Register("HasChargeTable", typeof(bool), typeof(ItemChargeEditor), new PropertyMetadata(false));
		private ReadOnlyObservableCollection<POA_ChargeModel> charges;
		private ReadOnlyObservableCollection<ItemModel> items;
		public ReadOnlyObservableCollection<POA_ChargeModel> Charges
		{
			get
			{
				if (charges == null)
				{
					// A null result is not cached, so the next read asks the model again.
					charges = LoyaltyTransactionModel.GetCollection<POA_ChargeModel>();
				}
				return charges;
			}
		}
		public ReadOnlyObservableCollection<ItemModel> Items
		{
			get
			{
				if (items == null)
				{
					// The filtered items are copied into a new ObservableCollection, so items the
					// model gains later do not appear in this list.
					items = new ReadOnlyObservableCollection<ItemModel>(new ObservableCollection<ItemModel>(LoyaltyTransactionModel.GetItems<ItemModel>(delegate(ItemModel o)
					{
						ItemType itemType = o.ItemType;
						return itemType == (ItemType)7;
					})));
				}
				return items;
			}
		}
		private LoyaltyTransactionModel LoyaltyTransactionModel
		{
			get
			{
				object service;
				// The model is resolved once and cached. Before the type is registered, this
				// throws, and so does every list getter and OnApplyTemplate. A non-matching
				// service gives null through "as", and the next read tries again.
				if (loyaltyTransactionModel == null)
				{
					if (CustomExtension.Framework.Data.ModelHelper.ServiceProvider.IsRegistered(typeof(LoyaltyTransactionModel)))
					{
						loyaltyTransactionModel = (CustomExtension.Framework.Data.ModelHelper.ServiceProvider.GetService(typeof(LoyaltyTransactionModel)) as LoyaltyTransactionModel);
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

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			HasChargeTable = LoyaltyTransactionModel.HasTable<POA_ChargeModel>();
		}
	}
}
