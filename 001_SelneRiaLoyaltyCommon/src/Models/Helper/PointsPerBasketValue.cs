/*
 * Holds a basket value and the points it earns, defaulting to 10 and 1, and saves them as two
 * slash-separated fields with the basket value first. Reading maps the first piece to BasketValue
 * and the second to Point; a third piece rejects the text.
 */
using System.ComponentModel;
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Resources;

namespace SelneRia.Loyalty.Common.Models.Helper
{
	[TypeConverter(typeof (ConvertableValueModelTypeConverter<PointsPerBasketValue>))]
	public class PointsPerBasketValue : ConvertableValueModel
	{
		private int point;
		private decimal basketValue;

		public decimal BasketValue
		{
			get { return basketValue; }
			set
			{
				if (basketValue != value)
				{
					basketValue = value;
					OnPropertyChanged("BasketValue");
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

		public PointsPerBasketValue()
		{
			BasketValue = 10;
			Point = 1;
		}

		public override string ToString()
		{
			return string.Format(Strings.ModelDescription_Collection_PointsPerBasket, BasketValue, Point);
		}

		public override string ConvertTo()
		{
			// Both fields are right-aligned to width 10, so the defaults give "        10/
			// 1".
			return string.Format(DataParser.DataSavingCulture, "{0,10}/{1,10}", BasketValue, Point);
		}

		protected override bool ConvertPropertyFrom(int i, string value)
		{
			switch (i)
			{
				case 0:
					return this.FromString(value, x => x.BasketValue);
				case 1:
					return this.FromString(value, x => x.Point);
			}
			return false;
		}
	}
}
