/*
 * IsOneOf reports whether a RelatedEntity equals any of the values passed, and returns false when
 * none are passed.
 */
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Manager.Services.Extensions
{
    public static class RelatedEntityExtensions
    {
        public static bool IsOneOf(this RelatedEntity relatedEntity, params RelatedEntity[] args)
        {
            foreach (RelatedEntity entity in args)
            {
                if (relatedEntity == entity) return true;
            }
            return false;
        }
    }
}
