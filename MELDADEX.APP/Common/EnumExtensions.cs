using System;

namespace MELDADEX.APP.Common
{
    /// <summary>
    /// Reads enum values kept as text (in config files).
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// The value the text names (its name in any case, or its number); the default value for
        /// text that names none.
        /// </summary>
        public static T TextToEnum<T>(this string text, T defaultValue) where T : struct
        {
            T value;
            if (!string.IsNullOrWhiteSpace(text) && Enum.TryParse(text.Trim(), true, out value) && Enum.IsDefined(typeof(T), value)) return value;
            return defaultValue;
        }
    }
}
