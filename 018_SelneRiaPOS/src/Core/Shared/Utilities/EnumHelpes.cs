using System;
using System.ComponentModel;
using System.Reflection;

namespace SelneRia.POS.Core.Shared.Utilities
{
    public static class EnumHelpes
    {
        /// <summary>
        /// The number behind an enum value, as it is stored in an int column.
        /// </summary>
        public static int GetIndexByEnum(object value)
        {
            return Convert.ToInt32(value);
        }

        /// <summary>
        /// The value of the enum type (named in full, found in the given assembly) behind a number.
        /// </summary>
        public static object GetEnumByIndex(string typeName, int index, Assembly assembly)
        {
            var type = Type.GetType(typeName) ?? assembly.GetType(typeName.Split(',')[0]);
            return Enum.ToObject(type, index);
        }

        /// <summary>
        /// The value's [Description] text, else its name.
        /// </summary>
        public static string GetEnumDescription(Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute?.Description ?? value.ToString();
        }
    }
}
