/*
 * Holds a from/to date range that converts to and from text through the ConvertableValueModel
 * base. It is written as two yyyy-MM-dd pieces and read back by index. Each setter notifies both
 * properties, and OnValidate rejects any range whose start is not before its end.
 */
namespace SelneRia.Loyalty.Common.Models.Helper
{
    using System;
    using System.ComponentModel;

    using SelneRia.Loyalty.Common.Helpers;
    using SelneRia.Loyalty.Resources;
    
    [TypeConverter(typeof(ConvertableValueModelTypeConverter<EffectiveDate>))]
    public class EffectiveDate : ConvertableValueModel
    {
        #region Fields

        private DateTime dateFrom;
        private DateTime dateTo;
        #endregion

        /// <summary>
        /// DateTime.Now is read twice, so the two values can be equal or DateTo can be a few ticks
        /// later. Whether the new object passes validation therefore depends on timing.
        /// </summary>
        public EffectiveDate()
        {
            this.DateFrom = DateTime.Now;
            this.DateTo = DateTime.Now;
        }

        #region Properties

        public DateTime DateFrom
        {
            get { return this.dateFrom; }
            set
            {
                if (this.dateFrom != value)
                {
                    this.dateFrom = value;
                    // Both names are raised because the conflict rule in OnValidate depends on
                    // both dates. A listener re-checking either property then sees the new state.
                    this.OnPropertyChanged("DateFrom");
                    this.OnPropertyChanged("DateTo");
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
                    this.OnPropertyChanged("DateTo");
                    this.OnPropertyChanged("DateFrom");
                }
            }
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            return string.Format(Strings.ModelDescription_Loyalty_EffectiveDate, this.DateFrom, this.DateTo);
        }

        public override string ConvertTo()
        {
            // this.ToString(DateTime) binds to the ConvertableExtension overload, since
            // object.ToString takes no argument. Only dates are saved, so times of day do not
            // survive a round trip.
            return string.Format(DataParser.DataSavingCulture, "{0}/{1}", this.ToString(this.DateFrom), this.ToString(this.DateTo));
        }

        protected override bool ConvertPropertyFrom(int i, string value)
        {
            switch (i)
            {
                case 0:
                    return this.FromString(value, x => x.DateFrom);
                case 1:
                    return this.FromString(value, x => x.DateTo);
            }

            return false;
        }

        protected override string OnValidate(string propertyName)
        {
            var message = base.OnValidate(propertyName);
            if (!string.IsNullOrWhiteSpace(message))
            {
                return message;
            }

            if (propertyName == "DateFrom" || propertyName == "DateTo")
            {
                // Equal values also fail. Because only the date part is saved, a range that starts
                // and ends on the same day is rejected once it has been reloaded.
                if (this.DateFrom >= this.DateTo)
                {
                    return Strings.ModelValidation_DateConflict;
                }
            }

            return string.Empty;
        }

        #endregion
    }
}
