using System;

namespace MELDADEX.Framework.Attributes
{
    /// <summary>
    /// Marks a property whose change alone does not make a model count as updated by the user.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExcludedPropertyFromUpdated : Attribute
    {
    }
}
