using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace SelneRia.POS.Core.Shared.Utilities
{
    /// <summary>
    /// Property bag of property-value type pairs that is serializable to and from Xml. As such
    /// the types added to this property bag must also be serializable via Xml serialization.
    /// </summary>
    [XmlRoot("properties")]
    public class PropertyBag : PropertyBag<Object>
    {
        /// <summary>
        /// Serializes and deserializes a PropertyBag from Xml
        /// </summary>
        /// <returns></returns>
        public static PropertyBag CreateFromXml(string xml)
        {
            // The result of FromXml is ignored here, so unreadable XML gives an empty bag rather
            // than an error.
            var bag = new PropertyBag();
            bag.FromXml(xml);
            return bag;
        }
    }

    /// <summary>
    /// Property bag of property-value type pairs that is serializable to and from Xml. As such
    /// the types added to this property bag must also be serializable via Xml serialization.
    /// </summary>
    [XmlRoot("properties")]
    public class PropertyBag<TValue> : Dictionary<string, TValue>, IXmlSerializable
    {
        /// <summary>
        /// Always returns null and is not used.
        /// </summary>
        /// <returns>null</returns>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Writes out the Xml content.
        /// </summary>
        /// <param name="writer">Xml Writer</param>
        public void WriteXml(XmlWriter writer)
        {
            // Each entry is written as <item><key>name</key><value
            // type="...">content</value></item>, and ReadXml depends on this layout.
            foreach (string key in this.Keys)
            {
                TValue value = this[key];
                Type valueType = null;
                if (value != null)
                    valueType = value.GetType();

                writer.WriteStartElement("item");

                writer.WriteStartElement("key");
                writer.WriteString(key);
                writer.WriteEndElement();

                writer.WriteStartElement("value");

                string serializedType = ExpandoUtilities.MapTypeToXmlType(valueType);

                bool useSerializer = false;

                if (value == null)
                    writer.WriteAttributeString("type", "nil");
                else
                {
                    if (!string.IsNullOrEmpty(serializedType))
                    {
                        // Strings get no type attribute, because ReadXml treats a missing
                        // attribute as "string".
                        if (serializedType != "string")
                        {
                            writer.WriteStartAttribute("type");
                            writer.WriteString(serializedType);
                            writer.WriteEndAttribute();
                        }
                    }
                    else
                    {
                        // A type with no simple XML mapping goes through XmlSerializer. It is
                        // marked with "___" plus the full type name so ReadXml can find the type
                        // again.
                        useSerializer = true;

                        serializedType = "___" + value.GetType().FullName;

                        writer.WriteStartAttribute("type");
                        writer.WriteString(serializedType);
                        writer.WriteEndAttribute();
                    }
                }

                if (!useSerializer)
                {
                    if (value != null) // can't rely on before if serializedType is empty
                        writer.WriteValue(value);
                }
                else
                {
                    XmlSerializer serializer2 = new XmlSerializer(value.GetType());
                    serializer2.Serialize(writer, value);
                }
                // Closes <value>.
                writer.WriteEndElement();
                writer.WriteEndElement();  // <item>
            }
        }

        public void ReadXml(XmlReader reader)
        {
            // Clearing first means a bag read in place holds only what the XML contains.
            this.Clear();
            while (reader.Read())
            {
                // Any element named "key" starts an entry, wherever it sits in the document.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "key")
                {
                    string serializedType = null;
                    string key = reader.ReadElementContentAsString();

                    reader.ReadToNextSibling("value");

                    // This takes the first attribute on <value>, whatever its name; WriteXml only
                    // ever writes "type" there.
                    if (reader.MoveToNextAttribute())
                        serializedType = reader.Value;

                    if (string.IsNullOrEmpty(serializedType))
                        serializedType = "string";

                    // Position ourselves on the element
                    reader.MoveToContent();

                    TValue value;

                    // "nil" is how WriteXml marks a null value, and it reads back as
                    // default(TValue).
                    if (serializedType == "nil")
                        value = default(TValue);
                    // check for explicitly qualfiied .NET type name prefixed with ___ and use XML serializer
                    else if (serializedType.StartsWith("___"))
                    {
                        // Move forward to the value  element
                        while (reader.Read() && reader.NodeType != XmlNodeType.Element)
                        { ; }

                        // Substring(3) strips the "___" marker before the type is looked up.
                        XmlSerializer serializer = new XmlSerializer(ExpandoUtilities.GetTypeFromName(serializedType.Substring(3)));
                        value = (TValue)serializer.Deserialize(reader);
                    }
                    else
                        // Use Xml reader to read serialized value
                        value = (TValue)reader.ReadElementContentAs(ExpandoUtilities.MapXmlTypeToType(serializedType), null);

                    // Add throws if the XML holds the same key twice.
                    this.Add(key, value);
                }
            }
        }

        public string ToXml()
        {
            string xml;
            SerializationUtils.SerializeObject(this, out xml);
            return xml;
        }

        public bool FromXml(string xml)
        {
            // The bag is cleared before parsing, so a false return leaves it empty.
            this.Clear();

            // A null or empty string gives an empty bag and counts as success.
            if (string.IsNullOrEmpty(xml))
                return true;

            // This deserializes using the runtime type, so a subclass such as PropertyBag reads
            // back as itself. A null or mismatched result returns false.
            PropertyBag<TValue> nameValues = SerializationUtils.DeSerializeObject(xml, this.GetType()) as PropertyBag<TValue>;

            if (nameValues != null)
            {
                foreach (var kvp in nameValues)
                    this.Add(kvp.Key, kvp.Value);
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Serializes and deserializes a PropertyBag from Xml
        /// </summary>
        /// <returns></returns>
        public static PropertyBag<TValue> CreateFromXml(string xml)
        {
            // The result of FromXml is ignored here, so unreadable XML gives an empty bag rather
            // than an error.
            var bag = new PropertyBag<TValue>();
            bag.FromXml(xml);
            return bag;
        }
    }
}
