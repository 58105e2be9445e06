/*
 * Pairs an item lookup code with a charge code and saves them as two quoted codes separated by a
 * slash. When reading, a quoted piece has its quotes stripped, while an unquoted piece is treated
 * as an id and resolved to a code through LoyaltyTransactionModel. GetItem and GetChargeItem look
 * up the item and the charge by those codes.
 */
using System.ComponentModel;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Common.PosModels;

namespace SelneRia.Loyalty.Common.Models.Helper
{
	[TypeConverter(typeof (ConvertableValueModelTypeConverter<ItemCharge>))]
	public class ItemCharge : ConvertableValueModel
	{
		private string itemLookupCode;
		private string chargeCode;

		public string ItemLookupCode
		{
			get { return itemLookupCode; }
			set
			{
				if (itemLookupCode != value)
				{
					itemLookupCode = value;
					OnPropertyChanged("ItemId");
				}
			}
		}

		public string ChargeCode
		{
			get { return chargeCode; }
			set
			{
				if (chargeCode != value)
				{
					chargeCode = value;
					OnPropertyChanged("ChargeId");
				}
			}
		}

		public ItemCharge()
		{
			ItemLookupCode = string.Empty;
			ChargeCode = string.Empty;
		}

		public POA_ChargeModel GetChargeItem()
		{
			var pocCharge = LoyaltyTransactionModel.GetItemByKey<POA_ChargeModel>(ChargeCode);
			return pocCharge;
		}

		public ItemModel GetItem()
		{
			var item = LoyaltyTransactionModel.GetItemByItemLookupCode(ItemLookupCode);
			return item;
		}

		public override string ToString()
		{
			// The item code wins when both codes are set; when neither is set, the text is empty.
			if (!string.IsNullOrWhiteSpace(ItemLookupCode))
			{
				return ItemLookupCode;
			}

			if (!string.IsNullOrWhiteSpace(ChargeCode))
			{
				return ChargeCode;
			}

			return string.Empty;
		}

		public override string ConvertTo()
		{
			// For example, item "A1" with no charge gives "\"A1\"/\"\"", which reads back as "A1"
			// and an empty charge.
			return string.Format(DataParser.DataSavingCulture, "\"{0}\"/\"{1}\"", ItemLookupCode, ChargeCode);
		}

		protected override bool ConvertPropertyFrom(int i, string value)
		{
			switch (i)
			{
				case 0:
					if (IsCode(value))
					{
						ItemLookupCode = value.Substring(1, value.Length - 2);
					}
					else
					{
						ItemLookupCode = LoyaltyTransactionModel.GetItemLookupCodeById(value);
					}
					return true;
				case 1:
					if (IsCode(value))
					{
						ChargeCode = value.Substring(1, value.Length - 2);
					}
					else
					{
						ChargeCode = LoyaltyTransactionModel.GetChargeCodeById(value);
					}
					return true;
				// Any piece past the second rejects the text.
				default:
					return false;
			}
		}

		private bool IsCode(string value)
		{
			return value.StartsWith("\"") && value.EndsWith("\"");
		}
	}
}
