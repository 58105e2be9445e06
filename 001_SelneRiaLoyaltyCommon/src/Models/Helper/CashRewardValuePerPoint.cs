/*
 * Holds a reward amount and a point count as one value that converts to and from a slash-separated
 * text form through the ConvertableValueModel base and the type converter named in the attribute.
 * ConvertTo writes RewardValue then Point in the data-saving culture. ConvertPropertyFrom maps
 * index 0 back to RewardValue and index 1 to Point, the same order ConvertTo writes them.
 */
namespace SelneRia.Loyalty.Common.Models.Helper
{
    using System.ComponentModel;

    using SelneRia.Loyalty.Common.Helpers;
    using SelneRia.Loyalty.Resources;

    [TypeConverter(typeof(ConvertableValueModelTypeConverter<CashRewardValuePerPoint>))]
    public class CashRewardValuePerPoint : ConvertableValueModel
    {
        private int point;
        private decimal rewardValue;

        /// <summary>
        /// The defaults mean 10 of reward value for every 100 points. Both assignments go through
        /// the setters and differ from the zero field values, so each raises a change notification.
        /// </summary>
        public CashRewardValuePerPoint()
        {
            this.RewardValue = 10m;
            this.Point = 100;
        }

        #region Properties

        public decimal RewardValue
        {
            get { return this.rewardValue; }
            set
            {
                if (this.rewardValue != value)
                {
                    this.rewardValue = value;
                    this.OnPropertyChanged("RewardValue");
                }
            }
        }

        public int Point
        {
            get { return this.point; }
            set
            {
                if (this.point != value)
                {
                    this.point = value;
                    this.OnPropertyChanged("Point");
                }
            }
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            return string.Format(Strings.ModelDescription_Redemption_CashRewardValuePerPoint, this.RewardValue, this.Point);
        }

        public override string ConvertTo()
        {
            // {0,10} right-aligns each number in ten characters, so the default Point of 100 is
            // written as seven spaces then "100". int.TryParse and decimal.TryParse with
            // NumberStyles.Number both accept that leading white space when the value is read
            // back.
            return string.Format(DataParser.DataSavingCulture, "{0,10}/{1,10}", this.RewardValue, this.Point);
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

            // Any index other than 0 or 1 is reported as not converted.
            return false;
        }

        #endregion
    }
}
