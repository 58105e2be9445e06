using System;
using MELDADEX.Framework.DependencyInjection;

namespace MELDADEX.Framework.Attributes
{
    /// <summary>
    /// Registers the class as the type it names, with the given lifetime.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class MELDADEXFactoryAttribute : Attribute
    {
        public MELDADEXFactoryAttribute(Type type, Lifetime lifetime)
        {
            Type = type;
            Lifetime = lifetime;
        }

        public Type Type { get; }

        public Lifetime Lifetime { get; }
    }
}
