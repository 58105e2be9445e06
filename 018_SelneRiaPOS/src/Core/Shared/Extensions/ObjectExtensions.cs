using System;

namespace SelneRia.POS.Core.Shared.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// A model key as a number: null or DBNull gives 0.
        /// </summary>
        public static int GetValueOrDefault(this object value)
        {
            return value == null || value is DBNull ? 0 : Convert.ToInt32(value);
        }

        /// <summary>
        /// The value of the named public property, read by reflection.
        /// </summary>
        public static object GetPropertyValue(this object value, string propertyName)
        {
            return value.GetType().GetProperty(propertyName).GetValue(value);
        }
    }
}
