/*
 * Describes a promotion window with start and end dates, start and end times of day and a
 * multiplier, saved as five slash-separated fields in that order. Each From or To setter raises
 * change notifications for both ends of its pair. That way the paired rule in OnValidate is
 * rechecked for both properties whenever either end moves. OnValidate first returns any base
 * result and only then applies its own rules.
 */
using System;
using System.ComponentModel;
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Resources;

namespace SelneRia.Loyalty.Common.Models.Helper
{
	[TypeConverter(typeof (ConvertableValueModelTypeConverter<Promo>))]
	public class Promo : ConvertableValueModel
	{
		private DateTime dateFrom;
		private DateTime dateTo;
		private TimeSpan timeFrom;
		private TimeSpan timeTo;
		private decimal multiplier;

		public DateTime DateFrom
		{
			get { return this.dateFrom; }
			set
			{
				if (this.dateFrom != value)
				{
					this.dateFrom = value;
					OnPropertyChanged("DateFrom");
					OnPropertyChanged("DateTo");
				}
			}
		}

		public DateTime DateTo
		{
			get { return this.dateTo; }
			set
			{
				if (this.dateTo != value)
				{
					this.dateTo = value;
					OnPropertyChanged("DateTo");
					OnPropertyChanged("DateFrom");
				}
			}
		}

		public TimeSpan TimeFrom
		{
			get { return this.timeFrom; }
			set
			{
				if (this.timeFrom != value)
				{
					this.timeFrom = value;
					OnPropertyChanged("TimeTo");
					OnPropertyChanged("TimeFrom");
				}
			}
		}

		public TimeSpan TimeTo
		{
			get { return this.timeTo; }
			set
			{
				if (this.timeTo != value)
				{
					this.timeTo = value;
					OnPropertyChanged("TimeTo");
					OnPropertyChanged("TimeFrom");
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

		public Promo()
		{
			// Both dates start as today inside DeferValidation; with equal dates and the
			// multiplier still zero, OnValidate reports the date and multiplier rules until those
			// values are edited.
			using (DeferValidation())
			{
				DateFrom = DateTime.Now.Date;
				DateTo = DateTime.Now.Date;
			}
		}

		public override string ToString()
		{
			return string.Format(Strings.ModelDescription_Accelerator_Promo, this.DateFrom, this.DateTo, Multiplier);
		}

		public override string ConvertTo()
		{
			// Dates and times go through the ToString helpers; only the multiplier is padded to
			// width 10.
			return string.Format(DataParser.DataSavingCulture, "{0}/{1}/{2}/{3}/{4,10}", this.ToString(DateFrom),
							this.ToString(DateTo), this.ToString(TimeFrom), this.ToString(TimeTo), Multiplier);
		}

		protected override bool ConvertPropertyFrom(int i, string value)
		{
			switch (i)
			{
				case 0:
					return this.FromString(value, x => x.DateFrom);
				case 1:
					return this.FromString(value, x => x.DateTo);
				case 2:
					return this.FromString(value, x => x.TimeFrom);
				case 3:
					return this.FromString(value, x => x.TimeTo);
				case 4:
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
				case "TimeFrom":
				case "TimeTo":
					// Equal times pass; only a start later than the end is rejected.
					if (this.TimeFrom > this.TimeTo)
					{
						return Strings.ModelValidation_TimeConflict;
					}
					break;
				case "DateFrom":
				case "DateTo":
					// Unlike the times, equal dates are rejected, so the end must be strictly
					// later than the start.
					if (this.DateFrom >= this.DateTo)
					{
						return Strings.ModelValidation_DateConflict;
					}
					break;
				case "Multiplier":
					if (Multiplier <= decimal.Zero)
					{
						return Strings.ModelValidation_MultiplierSmallerThanZero;
					}
					break;
			}

			return string.Empty;
		}
	}
}
