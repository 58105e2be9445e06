/*
 * Turns an enum value into display text. GetLocalizedDescription reads the
 * LocalizedDescriptionAttribute on the value's field and looks up its ResourceName in the Strings
 * resources, using the given culture or else the current UI culture. If the resource is blank it
 * falls back to the resource name itself, and without the attribute it falls back to the value's
 * name. The attribute class only carries that resource key.
 */
using SelneRia.Loyalty.Resources;
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;

namespace SelneRia.CustomExtension.Framework.Helpers
{
    public static class EnumHelper
    {
        public static string GetLocalizedDescription(this Enum value, CultureInfo culture = null)
        {
            // GetField returns null when ToString does not name a single member, for example
            // combined flags or an undefined number, so those values fall through to ToString.
            var field = value.GetType().GetField(value.ToString());
            if (field != null)
            {
                LocalizedDescriptionAttribute attribute =
                    (LocalizedDescriptionAttribute)Attribute.GetCustomAttribute(
                        field, typeof(LocalizedDescriptionAttribute));

                if (attribute != null)
                {
                    // A missing or blank resource makes the key itself the displayed text.
                    string msg = Strings.ResourceManager.GetString(attribute.ResourceName, culture ?? CultureInfo.CurrentUICulture);
                    if (!string.IsNullOrWhiteSpace(msg))
                        return msg;
                    else
                        return attribute.ResourceName;
                }
            }

            return value.ToString();
        }        
    }

    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedDescriptionAttribute : Attribute
    {
        private readonly string resourceName;
        public LocalizedDescriptionAttribute(string resourceName)
        {
            this.resourceName = resourceName;
        }

        public string ResourceName
        {
            get { return resourceName; }
        }
    }
}
