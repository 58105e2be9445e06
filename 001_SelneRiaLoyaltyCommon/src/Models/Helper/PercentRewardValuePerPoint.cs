/*
 * Holds a decimal reward value and a point count, defaulting to 0.1 and 100, and saves them as two
 * slash-separated fields with the reward value first. Reading maps the first piece to RewardValue
 * and the second to Point; a third piece rejects the text.
 */
using System.ComponentModel;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Resources;

namespace SelneRia.Loyalty.Common.Models.Helper
{
	[TypeConverter(typeof (ConvertableValueModelTypeConverter<PercentRewardValuePerPoint>))]
	public class PercentRewardValuePerPoint : ConvertableValueModel
	{
		private int point;
		private decimal rewardValue;

		public decimal RewardValue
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

		public PercentRewardValuePerPoint()
		{
			RewardValue = 0.1m;
			Point = 100;
		}

		public override string ToString()
		{
			return string.Format(Strings.ModelDescription_Redemption_PercentRewardValuePerPoint, RewardValue, Point);
		}

		public override string ConvertTo()
		{
			// Both fields are right-aligned to width 10; with a culture that uses a dot as decimal
			// separator, the defaults give "       0.1/       100".
			return string.Format(DataParser.DataSavingCulture, "{0,10}/{1,10}", RewardValue, Point);
		}

		protected override bool ConvertPropertyFrom(int i, string value)
		{
			switch (i)
			{
				case 0:
					return this.FromString(value, x => x.RewardValue);
				case 1:
					return this.FromString(value, x => x.Point);
			}
			return false;
		}
	}
}
