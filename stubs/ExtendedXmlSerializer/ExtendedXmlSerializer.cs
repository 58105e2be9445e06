// Stand-in for the ExtendedXmlSerializer library (the POS keeps it under its helpers' namespace): writes
// any object graph as XML through its public readable properties, with no attributes or contracts needed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;

namespace SelneRia.POS.Core.Shared.Helpers.ExtendedXmlSerializer
{
    public class ExtendedXmlSerializer
    {
        /// <summary>
        /// Returns the object as an XML document. A null object gives an empty string; an object
        /// that contains itself, directly or deeper down, throws InvalidOperationException.
        /// </summary>
        public string Serialize(object obj)
        {
            if (obj == null)
                return string.Empty;

            var text = new StringWriterUtf8();
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartDocument();
                WriteObject(writer, ElementName(obj.GetType()), obj, new HashSet<object>(ReferenceComparer.Instance), true);
                writer.WriteEndDocument();
            }
            return text.ToString();
        }

        private static void WriteObject(XmlWriter writer, string name, object value, HashSet<object> path, bool withType)
        {
            Type type = value.GetType();
            writer.WriteStartElement(name);
            if (withType)
                writer.WriteAttributeString("type", type.FullName);

            if (IsSimple(type))
            {
                writer.WriteString(SimpleText(value));
                writer.WriteEndElement();
                return;
            }

            if (!type.IsValueType && !path.Add(value))
                throw new InvalidOperationException("The object graph refers back to a " + type.FullName + " that is being written.");

            if (value is IDictionary dictionary)
            {
                foreach (DictionaryEntry entry in dictionary)
                {
                    writer.WriteStartElement("Item");
                    WriteObject(writer, "Key", entry.Key, path, true);
                    if (entry.Value != null)
                        WriteObject(writer, "Value", entry.Value, path, true);
                    writer.WriteEndElement();
                }
            }
            else if (value is IEnumerable items)
            {
                foreach (object item in items)
                {
                    if (item != null)
                        WriteObject(writer, ElementName(item.GetType()), item, path, true);
                }
            }
            else
            {
                foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (!property.CanRead || property.GetIndexParameters().Length > 0 || typeof(Delegate).IsAssignableFrom(property.PropertyType))
                        continue;
                    object propertyValue = property.GetValue(value, null);
                    if (propertyValue != null)
                        WriteObject(writer, property.Name, propertyValue, path, propertyValue.GetType() != property.PropertyType);
                }
            }

            path.Remove(value);
            writer.WriteEndElement();
        }

        private static bool IsSimple(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan)
                || type == typeof(Guid) || type == typeof(Uri) || type == typeof(Type);
        }

        private static string SimpleText(object value)
        {
            switch (value)
            {
                case DateTime date:
                    return XmlConvert.ToString(date, XmlDateTimeSerializationMode.RoundtripKind);
                case DateTimeOffset date:
                    return XmlConvert.ToString(date);
                case TimeSpan span:
                    return XmlConvert.ToString(span);
                case bool flag:
                    return XmlConvert.ToString(flag);
                case Type type:
                    return type.AssemblyQualifiedName;
                case IFormattable formattable:
                    return formattable.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return value.ToString();
            }
        }

        /// <summary>
        /// The type's name made a valid element name: List`1 of Item gives ListOfItem.
        /// </summary>
        private static string ElementName(Type type)
        {
            if (type.IsArray)
                return "ArrayOf" + ElementName(type.GetElementType());
            string name = type.Name;
            int tick = name.IndexOf('`');
            if (tick >= 0)
                name = name.Substring(0, tick) + "Of" + string.Join("And", type.GetGenericArguments().Select(ElementName));
            return XmlConvert.EncodeLocalName(name);
        }

        private sealed class StringWriterUtf8 : StringWriter
        {
            public override Encoding Encoding => Encoding.UTF8;
        }

        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();

            public new bool Equals(object x, object y) => ReferenceEquals(x, y);

            public int GetHashCode(object obj) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
        }
    }
}
