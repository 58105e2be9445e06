using System;

namespace MELDADEX.Central.Manager.WinUI.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// A combo's data value as the int it holds (the matrix card's store list).
        /// </summary>
        public static int ToInt(this object value)
        {
            return Convert.ToInt32(value);
        }
    }
}
