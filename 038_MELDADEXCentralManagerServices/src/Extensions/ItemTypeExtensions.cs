/*
 * Returns true when the ItemType equals any value in the params list; an empty list returns false.
 */
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Manager.Services.Extensions
{
    public static class ItemTypeExtensions
    {
        public static bool IsOneOf(this ItemType it, params ItemType[] args)
        {
            foreach (var itemType in args)
            {
                if (it == itemType)
                    return true;
            }

            return false;
        }
    }
}
