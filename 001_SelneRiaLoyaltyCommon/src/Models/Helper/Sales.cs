/*
 * Holds a total sales threshold and a multiplier, saved as two slash-separated fields with total
 * sales first. Neither property is initialised, so both start at zero, and OnValidate reports each
 * as invalid until it is greater than zero. Base validation errors are returned first.
 */
using System.ComponentModel;
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Resources;

namespace SelneRia.Loyalty.Common.Models.Helper
{
	[TypeConverter(typeof (ConvertableValueModelTypeConverter<Sales>))]
	public class Sales : ConvertableValueModel
	{
		private decimal multiplier;
		private decimal totalSales;

		public decimal TotalSales
		{
			get { return totalSales; }
			set
			{
				if (totalSales != value)
				{
					totalSales = value;
					OnPropertyChanged("TotalSales");
				}
			}
		}


		public decimal Multiplier
		{
			get { return multiplier; }
			set
			{
				if (multiplier != value)
				{
					multiplier = value;
					OnPropertyChanged("Multiplier");
				}
			}
		}

		public override string ToString()
		{
			return string.Format(Strings.ModelDescription_Accelerator_Sales, this.TotalSales, Multiplier);
		}

		public override string ConvertTo()
		{
			// Both fields are right-aligned to width 10, so total sales of 500 with multiplier 2
			// gives "       500/         2".
			return string.Format(DataParser.DataSavingCulture, "{0,10}/{1,10}", this.TotalSales, Multiplier);
		}

		protected override bool ConvertPropertyFrom(int i, string value)
		{
			switch (i)
			{
				// The first piece fills TotalSales and the second fills Multiplier; a third piece
				// rejects the text.
				case 0:
					return this.FromString(value, x => x.TotalSales);
				case 1:
					return this.FromString(value, x => x.Multiplier);
			}
			return false;
		}

		protected override string OnValidate(string propertyName)
		{
			var validateResult = base.OnValidate(propertyName);
			if (!string.IsNullOrWhiteSpace(validateResult))
			{
				return validateResult;
			}

			switch (propertyName)
			{
				case "TotalSales":
					if (TotalSales <= 0)
					{
						return Strings.ModelValidation_TotalSalesSmallerThanZero;
					}
					break;
				case "Multiplier":
					if (Multiplier <= 0)
					{
						return Strings.ModelValidation_MultiplierSmallerThanZero;
					}
					break;
			}

			return string.Empty;
		}
	}
}
