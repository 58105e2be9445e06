using System;

namespace CYVANO.MultiLicensingManager.Interfaces
{
    public static class ArrayExtensions
    {
        /// <summary>
        /// Find index of an element in the array matching a condition.
        /// </summary>
        public static int GetIndexOf<T>(this T[] array, Func<T, bool> condition)
        {
            // A null or empty array returns -1, the same as no match. condition runs in index
            // order and stops at the first match.
            if (array == null || array.Length == 0)
                return -1;
            for (var i = 0; i < array.Length; i++)
                if (condition(array[i]))
                    return i;
            return -1;
        }
    }
}
