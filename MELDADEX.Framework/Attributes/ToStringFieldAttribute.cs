using System;

namespace MELDADEX.Framework.Attributes
{
    /// <summary>
    /// Marks the property that names a model to the user, with the caption it is shown under.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ToStringFieldAttribute : Attribute
    {
        public string DisplayName { get; set; }
    }
}
