/*
 * Indexes a type's public properties by the XML serialization attributes on them: XmlElement
 * names, XmlAttribute names and XmlText markers. Both stored names and queried names are
 * lowercased, so "ROW" and "row" match. On the first lookup for a runtime type, BuildTypeData
 * fills all three dictionaries together. It reads attributes through
 * AttributeExtension.GetAttribute, which has its own cache. A name with no match gives a new empty
 * list.
 */
using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace SelneRia.POS.Receipt.Helpers
{
    public static class XmlAttributeExtension
    {
        /// <summary>
        /// The three maps are keyed by runtime type. After BuildTypeData runs, a type is present in
        /// all three, even when it has no XML-attributed properties.
        /// </summary>
        static Dictionary<Type, Dictionary<string, List<System.Reflection.PropertyInfo>>> elementDictionary
            = new Dictionary<Type, Dictionary<string, List<System.Reflection.PropertyInfo>>>();
        static Dictionary<Type, Dictionary<string, List<System.Reflection.PropertyInfo>>> attributeDictionary
            = new Dictionary<Type, Dictionary<string, List<System.Reflection.PropertyInfo>>>();
        static Dictionary<Type, List<System.Reflection.PropertyInfo>> textDictionary
            = new Dictionary<Type, List<System.Reflection.PropertyInfo>>();

        public static List<System.Reflection.PropertyInfo> GetPropertiesByElement<T>(this T target, string elementName)
        {
            // A null name throws here, before any cache access.
            elementName = elementName.ToLower();
            var type = target.GetType();
            if(!elementDictionary.ContainsKey(type))
            {
                BuildTypeData(target);
            }
            if(elementDictionary[type].ContainsKey(elementName))
            {
                // The cached list itself is returned, so callers share it.
                return elementDictionary[type][elementName];
            }
            return new List<System.Reflection.PropertyInfo>();
        }
        public static Dictionary<string, List<System.Reflection.PropertyInfo>> GetPropertiesByElements<T>(this T target)
        {
            var type = target.GetType();
            if (!elementDictionary.ContainsKey(type))
            {
                BuildTypeData(target);
            }
            // The whole map, keyed by lowercased element name, for example "row" to Rows on
            // TableNode.
            return elementDictionary[type];
        }

        public static List<System.Reflection.PropertyInfo> GetPropertiesByXmlAttribute<T>(this T target, string attributeName)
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
            return new List<System.Reflection.PropertyInfo>();
        }
        public static List<System.Reflection.PropertyInfo> GetPropertiesByText<T>(this T target)
        {
            var type = target.GetType();
            if (!textDictionary.ContainsKey(type))
            {
                BuildTypeData(target);
            }
            return textDictionary[type];
        }

        /// <summary>
        /// All three entries are created before scanning. A type with no XML attributes then still
        /// gets empty entries, and later lookups do not rebuild it.
        /// </summary>
        static void BuildTypeData<T>(this T target)
        {
            var type = target.GetType();
            if (!elementDictionary.ContainsKey(type))
            {
                elementDictionary.Add(type, new Dictionary<string, List<System.Reflection.PropertyInfo>>());
            }
            if (!attributeDictionary.ContainsKey(type))
            {
                attributeDictionary.Add(type, new Dictionary<string, List<System.Reflection.PropertyInfo>>());
            }
            if (!textDictionary.ContainsKey(type))
            {
                textDictionary.Add(type, new List<System.Reflection.PropertyInfo>());
            }
            var properties = type.GetProperties();
            foreach (var property in properties)
            {
                // Properties with no custom attributes are skipped at once.
                var attributes = target.GetAttribute(property);
                if (attributes.Count == 0)
                    continue;
                foreach (var attribute in attributes)
                {
                    if(attribute is XmlElementAttribute)
                    {
                        // A property with several XmlElement attributes is listed under each of
                        // their names.
                        var elementName = (attribute as XmlElementAttribute).ElementName.ToLower();
                        if(!elementDictionary[type].ContainsKey(elementName))
                        {
                            elementDictionary[type].Add(elementName, new List<System.Reflection.PropertyInfo>());
                        }
                        // The Contains checks keep each property to a single entry per name, even
                        // if an attribute repeats a name.
                        if(!elementDictionary[type][elementName].Contains(property))
                        {
                            elementDictionary[type][elementName].Add(property);
                        }
                    }
                    if (attribute is XmlAttributeAttribute)
                    {
                        // For SetNode this yields "name", "description" and "type" among the
                        // attribute keys.
                        var attributeName = (attribute as XmlAttributeAttribute).AttributeName.ToLower();
                        if (!attributeDictionary[type].ContainsKey(attributeName))
                        {
                            attributeDictionary[type].Add(attributeName, new List<System.Reflection.PropertyInfo>());
                        }
                        if (!attributeDictionary[type][attributeName].Contains(property))
                        {
                            attributeDictionary[type][attributeName].Add(property);
                        }
                    }
                    // Every XmlText property is collected in one list, since text has no name to
                    // key on.
                    if(attribute is XmlTextAttribute)
                    {
                        if(!textDictionary[type].Contains(property))
                        {
                            textDictionary[type].Add(property);
                        }
                    }
                }
            }
        }
    }
}
