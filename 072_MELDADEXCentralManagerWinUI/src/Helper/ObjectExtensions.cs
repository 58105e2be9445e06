using System;

namespace MELDADEX.Central.Manager.WinUI.Helper
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Applies the action to the object and hands the object back, so that settings chain.
        /// </summary>
        public static T With<T>(this T item, Action<T> action)
        {
            action(item);
            return item;
        }
    }
}
