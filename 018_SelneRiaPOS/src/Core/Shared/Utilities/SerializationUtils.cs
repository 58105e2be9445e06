/*
 * Converts objects to and from XML strings with XmlSerializer. Any exception becomes a false
 * result or a null return instead of propagating to the caller.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace SelneRia.POS.Core.Shared.Utilities
{
    public static class SerializationUtils
    {
        /// <summary>
        /// Returns false with xml set to null whenever serialising throws. This includes a null
        /// instance, because GetType fails on it.
        /// </summary>
        public static bool SerializeObject(object instance, out string xml)
        {
            try
            {
                using (var writer = new StringWriter())
                {
                    // The serializer is built from the runtime type, so a derived object is
                    // written with its own members.
                    new XmlSerializer(instance.GetType()).Serialize(writer, instance);
                    xml = writer.ToString();
                    return true;
                }
            }
            catch (Exception)
            {
                xml = null;
                return false;
            }
        }

        /// <summary>
        /// Null when the XML does not read as the type.
        /// </summary>
        public static object DeSerializeObject(string xml, Type type)
        {
            try
            {
                // A null xml string makes the StringReader constructor throw, so that case also
                // returns null.
                using (var reader = new StringReader(xml))
                {
                    return new XmlSerializer(type).Deserialize(reader);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
