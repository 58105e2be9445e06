/*
 * Describes a weekly time window with a points multiplier: a day of the week, a start and end
 * time, and the multiplier. ConvertTo writes these as four slash-separated pieces, and
 * ConvertPropertyFrom reads them back by index. Times travel as tick counts through the
 * ConvertableExtension helpers. The day is written through EnumDayOfWeekConverter.Convert and read
 * back first by matching day names across all cultures, then by enum parsing. OnValidate requires
 * the start to be before the end and the multiplier to be positive.
 */
namespace SelneRia.Loyalty.Common.Models.Helper
{
    using System;
    using System.ComponentModel;

    using SelneRia.CustomExtension.Framework.UI.Converters;
    using SelneRia.Loyalty.Common.Helpers;
    using SelneRia.Loyalty.Resources;

    [TypeConverter(typeof(ConvertableValueModelTypeConverter<HappyHour>))]
    public class HappyHour : ConvertableValueModel
    {
        #region Fields

        /// <summary>
        /// With no constructor, a new instance starts on Sunday (enum value 0) with both times at
        /// zero and a zero multiplier, so it fails validation until edited.
        /// </summary>
        private DayOfWeek dayOfWeek;
        private TimeSpan timeFrom;
        private TimeSpan timeTo;
        private decimal multiplier;
        #endregion

        #region Properties

        public DayOfWeek DayOfWeek
        {
            get { return this.dayOfWeek; }
            set
            {
                if (this.dayOfWeek != value)
                {
                    this.dayOfWeek = value;
                    this.OnPropertyChanged("DayOfWeek");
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
                    // Both time names are raised because the TimeFrom/TimeTo rule in OnValidate
                    // depends on both values.
                    this.OnPropertyChanged("TimeFrom");
                    this.OnPropertyChanged("TimeTo");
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
                    this.OnPropertyChanged("TimeTo");
                    this.OnPropertyChanged("TimeFrom");
                }
            }
        }

        public decimal Multiplier
        {
            get { return this.multiplier; }
            set
            {
                if (this.multiplier != value)
                {
                    this.multiplier = value;
                    this.OnPropertyChanged("Multiplier");
                }
            }
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            // hh shows only the hours component, from 0 to 23, and drops any whole days. For
            // example, a TimeSpan of 1.02:30 displays as 02:30.
            return string.Format(
                Strings.ModelDescription_Accelerator_HappyHour,
                EnumDayOfWeekConverter.Convert(this.DayOfWeek),
                this.TimeFrom.ToString("hh\\:mm"),
                this.TimeTo.ToString("hh\\:mm"),
                this.Multiplier);
        }

        public override string ConvertTo()
        {
            // The day is written as the text EnumDayOfWeekConverter.Convert returns, not as the
            // enum's own name. That is why case 0 below tries culture day names before enum
            // parsing.
            return string.Format(
                DataParser.DataSavingCulture,
                "{0}/{1}/{2}/{3,10}",
                EnumDayOfWeekConverter.Convert(this.DayOfWeek),
                this.ToString(this.TimeFrom),
                this.ToString(this.TimeTo),
                this.Multiplier);
        }

        protected override bool ConvertPropertyFrom(int i, string value)
        {
            switch (i)
            {
                case 0:
                    // Day names from any culture are matched first. Only if none match does
                    // Enum.TryParse try the text as an enum name or number.
                    var ret = TryParseDayOfWeekCrossCulture(value);
                    if (ret != null)
                    {
                        // Assigned through the property, so a change notification is raised just
                        // as the FromString path would raise one.
                        DayOfWeek = ret.Value;
                        return true;
                    }
                    return this.FromString(value, x => x.DayOfWeek);
                case 1:
                    return this.FromString(value, x => x.TimeFrom);
                case 2:
                    return this.FromString(value, x => x.TimeTo);
                case 3:
                    return this.FromString(value, x => x.Multiplier);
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

            switch (propertyName)
            {
                case "TimeFrom":
                case "TimeTo":
                    // Equal times fail too. A window that crosses midnight, such as 22:00 to
                    // 02:00, is rejected because its start is greater than its end.
                    if (this.TimeFrom >= this.TimeTo)
                    {
                        return Strings.ModelValidation_TimeConflict;
                    }

                    break;
                case "Multiplier":
                    if (this.Multiplier <= 0m)
                    {
                        return Strings.ModelValidation_MultiplierSmallerThanZero;
                    }
                    break;
            }

            return string.Empty;
        }

        /// <summary>
        /// Tries every culture the runtime reports, comparing the text with each day's full and
        /// abbreviated name and ignoring case. The first match in culture order wins, so a name
        /// that different cultures use for different days resolves by whichever culture comes
        /// first. Each call may make up to 14 comparisons per culture. Null, empty or blank text
        /// returns null at once.
        /// </summary>
        private DayOfWeek? TryParseDayOfWeekCrossCulture(string dayName)
        {
            if (string.IsNullOrWhiteSpace(dayName))
                return null;

            var allCultures = System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.AllCultures);
            foreach (var culture in allCultures)
            {
                try
                {
                    // Casting 0 to 6 covers Sunday through Saturday.
                    for (var i = 0; i < 7; i++)
                    {
                        var day = (DayOfWeek)i;
                        if (string.Equals(culture.DateTimeFormat.GetDayName(day), dayName, StringComparison.OrdinalIgnoreCase))
                            return day;

                        if (string.Equals(culture.DateTimeFormat.GetAbbreviatedDayName(day), dayName, StringComparison.OrdinalIgnoreCase))
                            return day;
                    }
                }
                catch
                {
                    // pure day of week string will crash in some cultures
                }
            }
            // Null tells ConvertPropertyFrom to fall back to enum parsing.
            return null;
        }

        #endregion
    }
}
