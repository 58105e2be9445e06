/*
 * Extension helpers that ConvertableValueModel subclasses use to turn one text piece into a typed
 * property value, and for dates and time spans also to write that value as text. Each FromString
 * overload tries to parse the text, and only on success assigns the result to the property named
 * by the lambda and returns true. On failure it leaves the property unchanged and returns false.
 * The compiler picks the overload from the property type in the lambda, so x => x.Point selects
 * the int version and x => x.Multiplier the decimal one.
 */
namespace SelneRia.Loyalty.Common.Models.Helper
{
    using System;
    using System.Globalization;
    using System.Linq.Expressions;
    using System.Reflection;
    using SelneRia.Loyalty.Common.Helpers;

    public static class ConvertableExtension
    {
        /// <summary>
        /// Writes the date part only, so any time of day is lost. A value read back through the
        /// DateTime FromString overload therefore has midnight as its time.
        /// </summary>
        public static string ToString<T>(this T target, DateTime value) where T : ConvertableValueModel
        {
            return value.ToString("yyyy-MM-dd");
        }

        public static bool FromString<T>(this T target, string text, Expression<Func<T, DateTime>> setter)
            where T : ConvertableValueModel
        {
            var dateTime = DateTime.MinValue;
            // The text must match yyyy-MM-dd exactly, the pattern ToString writes. Text with a
            // time part or other separators returns false.
            if (DateTime.TryParseExact(text, "yyyy-MM-dd", null, DateTimeStyles.None, out dateTime))
            {
                target.SetValue(setter, dateTime);
                return true;
            }

            return false;
        }

        public static bool FromString<T>(this T target, string text, Expression<Func<T, int>> setter) where T : ConvertableValueModel
        {
            var dateTime = 0;
            // int.TryParse uses the default integer style, which allows the leading spaces written
            // by {0,10} padding. Out-of-range text returns false instead of overflowing.
            if (int.TryParse(text, out dateTime))
            {
                target.SetValue(setter, dateTime);
                return true;
            }

            return false;
        }

        public static bool FromString<T>(this T target, string text, Expression<Func<T, double>> setter) where T : ConvertableValueModel
        {
            var dateTime = 0.0;
            // Parses with the current culture and default number style.
            if (double.TryParse(text, out dateTime))
            {
                target.SetValue(setter, dateTime);
                return true;
            }

            return false;
        }

        /// <summary>
        /// NumberStyles.Number allows surrounding white space, a sign, a decimal point and group
        /// separators, but not an exponent.
        /// </summary>
        public static bool FromString<T>(this T target, string text, Expression<Func<T, decimal>> setter) where T : ConvertableValueModel
        {
            var dateTime = 0m;
            // Read in the culture the models write their values in (ConvertTo).
            if (decimal.TryParse(text, NumberStyles.Number, DataParser.DataSavingCulture, out dateTime))
            {
                target.SetValue(setter, dateTime);
                return true;
            }

            return false;
        }

        public static string ToString<T>(this T target, TimeSpan value) where T : ConvertableValueModel
        {
            // A TimeSpan is stored as its raw tick count. For example, 9:30 is 34200 seconds,
            // which is 342000000000 ticks.
            return value.Ticks.ToString();
        }

        public static bool FromString<T>(this T target, string text, Expression<Func<T, TimeSpan>> setter)
            where T : ConvertableValueModel
        {
            var dateTime = 0L;
            // Parsing the tick count as a long and using TimeSpan.FromTicks gives back exactly the
            // TimeSpan that was written.
            if (long.TryParse(text, out dateTime))
            {
                var timeSpan = TimeSpan.FromTicks(dateTime);

                target.SetValue(setter, timeSpan);
                return true;
            }

            return false;
        }

        public static bool FromString<T>(this T target, string text, Expression<Func<T, Guid>> setter)
            where T : ConvertableValueModel
        {
            var guid = Guid.Empty;
            // Guid.TryParse accepts the hyphenated form ConvertTo writes, as well as other
            // standard Guid formats.
            if (Guid.TryParse(text, out guid))
            {
                target.SetValue(setter, guid);
                return true;
            }

            return false;
        }

        /// <summary>
        /// TEnum is inferred from the lambda's property type. Enum.TryParse here is case-sensitive,
        /// and it also accepts numeric text, even numbers that match no named value.
        /// </summary>
        public static bool FromString<T, TEnum>(this T target, string text, Expression<Func<T, TEnum>> setter)
            where T : ConvertableValueModel
            where TEnum : struct
        {
            var guid = default(TEnum);
            if (Enum.TryParse(text, out guid))
            {
                target.SetValue(setter, guid);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The lambda body must be a direct property access such as x =&gt; x.Point; any other
        /// shape makes the casts throw. The value is assigned through the property's setter, so the
        /// model's change notification still fires.
        /// </summary>
        private static void SetValue<T>(this T target, LambdaExpression setter, object value) where T : ConvertableValueModel
        {
            ((PropertyInfo)((MemberExpression)setter.Body).Member).SetValue(target, value);
        }
    }
}
