using System;

namespace SelneRia.POS.Core.Shared.Utilities
{
    public static class EnumHelpes
    {
        /// <summary>
        /// The number behind an enum value, as it is stored in an int column.
        /// </summary>
        public static int GetIndexByEnum(object value)
        {
            return Convert.ToInt32(value);
        }
    }
}
