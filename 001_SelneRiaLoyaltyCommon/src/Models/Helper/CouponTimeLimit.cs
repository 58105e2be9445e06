/*
 * Holds a coupon's time limit as a number of days before and a number of days after. The pair is
 * written as two padded integers and read back by index through the ConvertableValueModel base and
 * its type converter.
 */
namespace SelneRia.Loyalty.Common.Models.Helper
{
    using System.ComponentModel;

    using SelneRia.Loyalty.Common.Helpers;
    using SelneRia.Loyalty.Resources;

    [TypeConverter(typeof(ConvertableValueModelTypeConverter<CouponTimeLimit>))]
    public class CouponTimeLimit : ConvertableValueModel
    {
        #region Fields

        private int daysBefore;
        private int daysAfter;
        #endregion

        /// <summary>
        /// Assigns the fields directly rather than through the setters, so setting the defaults of
        /// 1 and 30 raises no change notifications.
        /// </summary>
        public CouponTimeLimit()
        {
            this.daysBefore = 1;
            this.daysAfter = 30;
        }

        #region Properties

        public int DaysBefore
        {
            get { return this.daysBefore; }
            set
            {
                if (this.daysBefore != value)
                {
                    this.daysBefore = value;
                    this.OnPropertyChanged("DaysBefore");
                }
            }
        }

        public int DaysAfter
        {
            get { return this.daysAfter; }
            set
            {
                if (this.daysAfter != value)
                {
                    this.daysAfter = value;
                    this.OnPropertyChanged("DaysAfter");
                }
            }
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            return string.Format(Strings.ModelDescription_Redemption_CouponTimeLimit, this.DaysBefore, this.DaysAfter);
        }

        public override string ConvertTo()
        {
            // Each count is padded to ten characters. int.TryParse in FromString accepts the
            // leading spaces when reading back.
            return string.Format(DataParser.DataSavingCulture, "{0,10}/{1,10}", this.DaysBefore, this.DaysAfter);
        }

        protected override bool ConvertPropertyFrom(int i, string value)
        {
            switch (i)
            {
                case 0:
                    return this.FromString(value, x => x.DaysBefore);
                case 1:
                    return this.FromString(value, x => x.DaysAfter);
            }

            // Any index other than 0 or 1 is reported as not converted.
            return false;
        }

        #endregion
    }
}
