using System;

namespace MELDADEX.Framework.Attributes
{
    /// <summary>
    /// Marks a model property that is not a column of the model's table.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class IgnoreFieldAttribute : Attribute
    {
    }
}
