using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace SelneRia.POS.Receipt.Helpers
{
    /// <summary>
    /// Caches, per runtime type, which properties carry XmlElement, XmlAttribute and XmlText
    /// attributes. Names are stored lower-cased, so lookups ignore case.
    /// </summary>
    public static class XmlAttributeExtension
    {
        private static Dictionary<Type, Dictionary<string, List<PropertyInfo>>> elementDictionary = new Dictionary<Type, Dictionary<string, List<PropertyInfo>>>();
        private static Dictionary<Type, Dictionary<string, List<PropertyInfo>>> attributeDictionary = new Dictionary<Type, Dictionary<string, List<PropertyInfo>>>();
        private static Dictionary<Type, List<PropertyInfo>> textDictionary = new Dictionary<Type, List<PropertyInfo>>();

        public static List<PropertyInfo> GetPropertiesByElement<T>(this T target, string elementName)
        {
            elementName = elementName.ToLower();
            // The runtime type is the key, not T, so a derived instance passed as its base type
            // gets its own entry.
            var type = target.GetType();
            if (!elementDictionary.ContainsKey(type))
            {
                // One build fills all three caches for the type.
                BuildTypeData(target);
            }
            if (elementDictionary[type].ContainsKey(elementName))
            {
                // The cached list itself is returned, so changing it changes every later lookup.
                return elementDictionary[type][elementName];
            }
            // A fresh list is returned on each miss and is not stored in the cache.
            return new List<PropertyInfo>();
        }

        public static Dictionary<string, List<PropertyInfo>> GetPropertiesByElements<T>(this T target)
        {
            var type = target.GetType();
            if (!elementDictionary.ContainsKey(type))
            {
                BuildTypeData(target);
            }
            return elementDictionary[type];
        }

        public static List<PropertyInfo> GetPropertiesByXmlAttribute<T>(this T target, string attributeName)
        {
            attributeName = attributeName.ToLower();
            var type = target.GetType();
            if (!attributeDictionary.ContainsKey(type))
            {
                BuildTypeData(target);
            }
            if (attributeDictionary[type].ContainsKey(attributeName))
            {
                return attributeDictionary[type][attributeName];
            }
            return new List<PropertyInfo>();
        }

        public static List<PropertyInfo> GetPropertiesByText<T>(this T target)
        {
            var type = target.GetType();
            if (!textDictionary.ContainsKey(type))
            {
                BuildTypeData(target);
            }
            return textDictionary[type];
        }

        /// <summary>
        /// Entries for the type are created in all three caches before scanning, so a type with no
        /// XML attributes still gets empty entries and is not scanned again.
        /// </summary>
        private static void BuildTypeData<T>(this T target)
        {
            var type = target.GetType();
            if (!elementDictionary.ContainsKey(type))
            {
                elementDictionary.Add(type, new Dictionary<string, List<PropertyInfo>>());
            }
            if (!attributeDictionary.ContainsKey(type))
            {
                attributeDictionary.Add(type, new Dictionary<string, List<PropertyInfo>>());
            }
            if (!textDictionary.ContainsKey(type))
            {
                textDictionary.Add(type, new List<PropertyInfo>());
            }
            // Only public instance and static properties are scanned, and their order is not
            // guaranteed.
            var properties = type.GetProperties();
            foreach (var prop in properties)
            {
                var attributes = AttributeExtension.GetAttribute(target, prop);
                if (attributes.Count > 0)
                {
                    foreach (var att in attributes)
                    {
                        if (att is XmlElementAttribute)
                        {
                            var elementName = (att as XmlElementAttribute).ElementName.ToLower();
                            if (!elementDictionary[type].ContainsKey(elementName))
                            {
                                elementDictionary[type].Add(elementName, new List<PropertyInfo>());
                            }
                            // A property is listed once per name, but it appears under several
                            // names when it carries several XmlElement attributes.
                            if (!elementDictionary[type][elementName].Contains(prop))
                            {
                                elementDictionary[type][elementName].Add(prop);
                            }
                        }
                        if (att is XmlAttributeAttribute)
                        {
                            var attributeName = (att as XmlAttributeAttribute).AttributeName.ToLower();
                            if (!attributeDictionary[type].ContainsKey(attributeName))
                            {
                                attributeDictionary[type].Add(attributeName, new List<PropertyInfo>());
                            }
                            if (!attributeDictionary[type][attributeName].Contains(prop))
                            {
                                attributeDictionary[type][attributeName].Add(prop);
                            }
                        }
                        if (att is XmlTextAttribute)
                        {
                            if (!textDictionary[type].Contains(prop))
                            {
                                textDictionary[type].Add(prop);
                            }
                        }
                    }
                }
            }
        }
    }
}
