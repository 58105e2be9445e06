/*
 * Resolves a label once, when the attribute is built, by reading a static property named
 * resourceName on resourceType through reflection.
 */
using System;

namespace MELDADEX.Central.Models.ExtendedProperties
{
    [AttributeUsageAttribute(AttributeTargets.Property, AllowMultiple = false)]
    public class ResourceTextAttribute : Attribute
    {
        public string TranslatedText { get; protected set; }

        public ResourceTextAttribute(Type resourceType, string resourceName)
        {
            this.TranslatedText = ResourceHelper.GetResourceLookup<string>(resourceType, resourceName);   
        }
    }
    
    public class ResourceHelper
    {
        public static T GetResourceLookup<T>(System.Type resourceType, string resourceName)
        {
            if (resourceType != null && resourceName != null)
            {
                var prop = resourceType.GetProperty(resourceName, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                
                // A null argument or a missing property gives default(T); a value of another type
                // makes the cast throw InvalidCastException.
                if (prop == null) return default(T);
                return (T)prop.GetValue(null, null);
            }
            return default(T);
        }
    }
}
