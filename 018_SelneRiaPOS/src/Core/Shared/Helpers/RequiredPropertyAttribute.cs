using System;

namespace SelneRia.POS.Core.Shared.Helpers
{
    /// <summary>
    /// Marks a setting that must hold a value: the config section and key it is stored under.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class RequiredPropertyAttribute : Attribute
    {
        public RequiredPropertyAttribute(string section, string key)
        {
            Section = section;
            Key = key;
        }

        public string Section { get; }

        public string Key { get; }
    }
}
