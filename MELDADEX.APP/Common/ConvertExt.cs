using System;

namespace MELDADEX.APP.Common
{
    /// <summary>
    /// Checks on the types values are converted to.
    /// </summary>
    public static class ConvertExt
    {
        /// <summary>
        /// Throws unless the type is an enum type.
        /// </summary>
        public static void CheckEnumType(Type type)
        {
            if (type == null) throw new ArgumentNullException("type");
            if (!type.IsEnum) throw new ArgumentException(type.FullName, "type");
        }
    }
}
