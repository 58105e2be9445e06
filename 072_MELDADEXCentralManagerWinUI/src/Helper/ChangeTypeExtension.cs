/*
 * Converts a value with Convert.ChangeType. A Nullable<> target is first unwrapped to its
 * underlying type, and a null value for such a target returns null without any conversion.
 */
using System;

namespace MELDADEX.Central.Manager.WinUI.Helper
{
    public static class ChangeTypeExtension
    {
        public static T ChangeType<T>(object value)
        {
            var t = typeof(T);

            // Convert.ChangeType cannot target Nullable<> itself, so ChangeType<int?>("5")
            // converts to int and returns 5.
            if (t.IsGenericType && t.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
                if (value == null)
                {
                    return default(T);
                }

                t = Nullable.GetUnderlyingType(t);
            }

            return (T)System.Convert.ChangeType(value, t);
        }

        // Create an overload so I Can pass Types programatically
        public static object ChangeType(this object value, Type conversion)
        {
            // Does the same unwrapping as the generic version, for a type known only at run time.
            // The result stays boxed.
            var t = conversion;

            if (t.IsGenericType && t.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
                if (value == null)
                {
                    return null;
                }

                t = Nullable.GetUnderlyingType(t);
            }

            return System.Convert.ChangeType(value, t);
        }
    }
}
