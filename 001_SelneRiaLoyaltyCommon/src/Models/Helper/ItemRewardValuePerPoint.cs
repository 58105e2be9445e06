/*
 * Holds a point count, a reward value and a discount, defaulting to 10, 1 and 1, and saves them as
 * three slash-separated fields in that order. Reading assigns the pieces back to Point,
 * RewardValue and Discount through FromString; a fourth piece rejects the text.
 */
using System.ComponentModel;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Resources;

namespace SelneRia.Loyalty.Common.Models.Helper
{
	[TypeConverter(typeof (ConvertableValueModelTypeConverter<ItemRewardValuePerPoint>))]
	public class ItemRewardValuePerPoint : ConvertableValueModel
	{
		private int point;
		private int rewardValue;
		private decimal discount;

		public int RewardValue
		{
			get { return rewardValue; }
			set
			{
				if (rewardValue != value)
				{
					rewardValue = value;
					OnPropertyChanged("RewardValue");
				}
			}
		}

		public int Point
		{
			get { return point; }
			set
			{
				if (point != value)
				{
					point = value;
					OnPropertyChanged("Point");
				}
			}
		}

		public decimal Discount
		{
			get { return discount; }
			set
			{
				if (discount != value)
				{
					discount = value;
					OnPropertyChanged("Discount");
				}
			}
		}

		public ItemRewardValuePerPoint()
		{
			RewardValue = 1;
			Point = 10;
			Discount = decimal.One;
		}

		public override string ToString()
		{
			// The description text takes Point, RewardValue and Discount as its three arguments,
			// in that order.
			return string.Format(Strings.ModelDescription_Redemption_ItemRewardValuePerPoint, Point, RewardValue,
							Discount);
		}

		public override string ConvertTo()
		{
			// Each field is right-aligned to width 10, so the defaults give "        10/
			// 1/         1".
			return string.Format(DataParser.DataSavingCulture, "{0,10}/{1,10}/{2,10}", Point, RewardValue, Discount);
		}

		protected override bool ConvertPropertyFrom(int i, string value)
		{
			switch (i)
			{
				case 0:
					return this.FromString(value, x => x.Point);
				case 1:
					return this.FromString(value, x => x.RewardValue);
				case 2:
					return this.FromString(value, x => x.Discount);
			}
			return false;
		}
	}
}
